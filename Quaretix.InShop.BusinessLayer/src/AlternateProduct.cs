using System.Reflection;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// A link with significance ALTERNATIVE (5); its summaries point application code to the
    /// manager class.
    /// </summary>
    public class AlternateProduct : CoupledProduct
    {
        /// <summary>
        /// Zabudovaný konstruktor pro aplikace. U speciálních vazeb může docházet k deadlockům - NEPOUZÍVAT!
        /// V aplikaci volat metodu ve třídě CoupledProductManager.
        /// </summary>
        public AlternateProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { Significance = (short)EnumCoupledSignficance.ALTERNATIVE; }

        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="PrimaryKey">Primární klíč</param>
        public AlternateProduct(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        public AlternateProduct(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        /// <summary>
        /// Zabudovaný konstruktor pro aplikace. U speciálních vazeb může docházet k deadlockům - NEPOUZÍVAT!
        /// V aplikaci volat metodu ve třídě CoupledProductManager.
        /// </summary>
        public AlternateProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects, EnumCoupledSignficance.ALTERNATIVE)
        {;}

        /// <summary>
        /// Loads the alternative link for the product pair, or creates it when CreateNewIfNotExists
        /// allows.
        /// </summary>
        internal AlternateProduct(BusinessCore inBusinessCore, Product inProduct, Product inCoupledProduct, bool CreateNewIfNotExists)
            : base(inBusinessCore, inProduct, inCoupledProduct, CreateNewIfNotExists,
                (short)EnumCoupledSignficance.ALTERNATIVE)
        { ;}
    }
}
