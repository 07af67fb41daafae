using System.Reflection;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// A link with significance SPECIALLYRECOMMENDED (4); its summaries point application code to
    /// the manager class.
    /// </summary>
    public class SpeciallyRecommendedProduct : CoupledProduct
    {
        /// <summary>
        /// Zabudovaný konstruktor pro aplikace. U speciálních vazeb může docházet k deadlockům - NEPOUZÍVAT!
        /// V aplikaci volat metodu ve třídě CoupledProductManager.
        /// </summary>
        public SpeciallyRecommendedProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { Significance = (short)EnumCoupledSignficance.SPECIALLYRECOMMENDED; }
        
        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="PrimaryKey">Primární klíč</param>
        public SpeciallyRecommendedProduct(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        public SpeciallyRecommendedProduct(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        /// <summary>
        /// Zabudovaný konstruktor pro aplikace. U speciálních vazeb může docházet k deadlockům - NEPOUZÍVAT!
        /// V aplikaci volat metodu ve třídě CoupledProductManager.
        /// </summary>
        public SpeciallyRecommendedProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects, EnumCoupledSignficance.SPECIALLYRECOMMENDED)
        {;}

        /// <summary>
        /// The only constructor here that loads or creates a link by product pair; creation depends
        /// on CreateNewIfNotExists.
        /// </summary>
        internal SpeciallyRecommendedProduct(BusinessCore inBusinessCore, Product inProduct, Product inCoupledProduct, bool CreateNewIfNotExists)
            : base(inBusinessCore, inProduct, inCoupledProduct, CreateNewIfNotExists,
                (short)EnumCoupledSignficance.SPECIALLYRECOMMENDED)
        { }
    }
}
