/*
 * A property collection tied to an owning Level, passing core, name and owner on to
 * PropertyCollection.
 */
namespace Quaretix.InShop.BusinessLayer {
    /// <summary>
    /// Parameters in level (detail)
    /// </summary>
    public class ParamCollectionInLevel : PropertyCollection {
        public ParamCollectionInLevel(BusinessCore inpBussinessCore, string Name,
            Level Owner)
            : base(inpBussinessCore, Name, Owner) {
        }
    }
}
