using System.Reflection;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// A link with significance BANDED (1).
    /// </summary>
    public class BandedProduct : CoupledProduct
    {
        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="PrimaryKey">Primární klíč</param>
        public BandedProduct(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        public BandedProduct(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        /// <summary>
        /// The significance is fixed through the base constructor.
        /// </summary>
        public BandedProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects, EnumCoupledSignficance.BANDED)
        { }

        /// <summary>
        /// Konstruktor pro aplikační kód
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="inProduct">Vázný produkt</param>
        /// <param name="inCoupledProduct">Vazební produkt</param>
        internal BandedProduct(BusinessCore inBusinessCore, Product inProduct, Product inCoupledProduct, bool CreateNewIfNotExists)
            : base(inBusinessCore, inProduct, inCoupledProduct, CreateNewIfNotExists, 
                (short)EnumCoupledSignficance.BANDED)
        { }
    }
}
