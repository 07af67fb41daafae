/*
 * Typed BasicCollection of WeightIntervalPriceToCountry items, with Get_Module naming the module
 * that BasicCollection loads through.
 */
using Quaretix.InShop.MicroCore.Orders;
namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Typed collection of WeightIntervalPriceToCountry. It is loaded through the PaymentMethod
	/// module.
	/// </summary>
	public class WeightIntervalPriceToCountryCollection: BasicCollection
	{
		#region Constructors



		/// <summary>
		/// This type has no unowned constructor, so a collection built by name is always tied to an
		/// owner.
		/// </summary>
		public WeightIntervalPriceToCountryCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
		{
		}

        /// <summary>
        /// Built from a parent collection.
        /// </summary>
        public WeightIntervalPriceToCountryCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
		{
		}


		#endregion

		#region Interface
		internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
		{
			return this._BusinessCore.MicroCore.Orders.PaymentMethod;
		}

		
		#endregion

        public WeightIntervalPriceToCountry this[int index]
        {
            // Casts the item GetObject returns. An item of another type raises
            // InvalidCastException.
            get { return (WeightIntervalPriceToCountry)this.GetObject(index); }
        }
		
	}
}
