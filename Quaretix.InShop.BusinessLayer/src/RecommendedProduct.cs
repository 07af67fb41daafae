using System.Reflection;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// A link with significance RECOMMENDED (3).
    /// </summary>
    public class RecommendedProduct : CoupledProduct
    {
        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="PrimaryKey">Primární klíč</param>
        public RecommendedProduct(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        public RecommendedProduct(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        /// <summary>
        /// The significance is passed to the base constructor, so no SetAttrribute change is
        /// recorded.
        /// </summary>
        public RecommendedProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects, EnumCoupledSignficance.RECOMMENDED)
        {;}

        /// <summary>
        /// The significance is assigned through the property after base construction, so it goes
        /// through SetAttrribute.
        /// </summary>
        public RecommendedProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { Significance = (short)EnumCoupledSignficance.RECOMMENDED; }

        /// <summary>
        /// Konstruktor pro aplikační kód
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="inProduct">Vázný produkt</param>
        /// <param name="inCoupledProduct">Vazební produkt</param>
        public RecommendedProduct(BusinessCore inBusinessCore, Product inProduct, Product inCoupledProduct)
            : base(inBusinessCore, inProduct, inCoupledProduct, false, 
                (short)EnumCoupledSignficance.RECOMMENDED)
        {}

        /// <summary>
        /// Internal callers may choose to create the link when it is missing.
        /// </summary>
        internal RecommendedProduct(BusinessCore inBusinessCore, Product inProduct, Product inCoupledProduct, bool CreateNewIfNotExists)
            : base(inBusinessCore, inProduct, inCoupledProduct, CreateNewIfNotExists, 
                (short)EnumCoupledSignficance.RECOMMENDED)
        { }
    }
}
