using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Zobrazì seznam vybraný
    /// </summary>
    public class ComponentOfOrderedProductCollection : BasicCollection
    {
        /// <summary>
        /// Vytvoøí kolekci obsahující pøíslušenství pro nákupní košík.
        /// </summary>
        public ComponentOfOrderedProductCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
        /// <summary>
        /// Naète kolekci na základì ParentCollection
        /// </summary>
        /// <param name="inParentCollection"></param>
        public ComponentOfOrderedProductCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        /// <summary>
        /// Returns the payment method module as the backing module of this collection.
        /// </summary>
        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return this._BusinessCore.MicroCore.Orders.PaymentMethod;
        }

        /// <summary>
        /// Vrací objekt a daném indexu
        /// </summary>
        /// <param name="index">index objektu v kolekci</param>
        /// <returns>objektu na daným indexu, jinak null</returns>		
        public ComponentOfOrderedProduct this[int index]
        {
            get { return (ComponentOfOrderedProduct)GetObject(index); }
        }


    }
}
