using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>Collection of ISObjects</summary>
    public class ISObjectCollectionForISObjectType : ISObjectCollection
    {
        #region Constructors
        //------------------------------------------------------------------------
        //  Name:       ISObjectCollectionForISObjectType
        //  Desrc:		Constructor
        //  Parameters:
        //          BusinessCore
        //  Return:
        //          -
        public ISObjectCollectionForISObjectType(BusinessCore Core, BaseBusinessObject Owner)
            : base(Core, Owner)
        {

        }
        #endregion
    }
}
