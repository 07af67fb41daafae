using System.Reflection;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// A link with significance GROUPED (6); AUTOGROUPED (7) has no subclass in this file.
    /// </summary>
    public class GroupedProduct : CoupledProduct
    {
        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="PrimaryKey">Primární klíč</param>
        public GroupedProduct(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        public GroupedProduct(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        /// <summary>
        /// The significance is fixed through the base constructor.
        /// </summary>
        public GroupedProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects, EnumCoupledSignficance.GROUPED)
        {;}

        /// <summary>
        /// Loads the grouped link for the product pair, or creates it when CreateNewIfNotExists
        /// allows.
        /// </summary>
        internal GroupedProduct(BusinessCore inBusinessCore, Product inProduct, Product inCoupledProduct, bool CreateNewIfNotExists)
            : base(inBusinessCore, inProduct, inCoupledProduct, CreateNewIfNotExists,
                (short)EnumCoupledSignficance.GROUPED)
        { }
    }
}
