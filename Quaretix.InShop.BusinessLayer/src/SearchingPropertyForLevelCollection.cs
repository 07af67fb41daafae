/*
 * Collection of searching properties for a level, offering only the base constructors for a parent
 * collection or for a named, owned collection.
 */
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce vyhledavacich vlastnosti.
    /// </summary>
    public class SearchingPropertyForLevelCollection : BasicCollection
    {
        public SearchingPropertyForLevelCollection(BasicCollection ParentCollection)
			: base(ParentCollection)
		{
        }

		public SearchingPropertyForLevelCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
			: base(inpBussinessCore, inpName, Owner)
		{
        }
	}
}
