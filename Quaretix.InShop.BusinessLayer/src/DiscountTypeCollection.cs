namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Kolekce typu slevy/přirážky.
	/// Typy slev/přirážek se nají v kolekcích, do kterých nezasahuje uživatel.
	/// Položky jsou nastaveny na to, aby nedocházelo ke zbytečným dotazům do SQL
	/// </summary>
	public class DiscountTypeCollection : BasicCollection
	{
		/// <summary>
		/// Constructor is for init fields.
		/// </summary>
		/// <param name="inpBussinessCore">Instance of BusinessCore.</param>
		/// <param name="inpName">Name of collections.</param>
		public DiscountTypeCollection( BusinessCore inpBussinessCore, string inpName )
			:base( inpBussinessCore, inpName )
		{
		}

		/// <summary>
		/// Constructor is for init fields. Connect collection with parent object.
		/// </summary>
		/// <param name="inpBussinessCore">Instance of BusinessCore.</param>
		/// <param name="inpName">Name of collections.</param>
		/// <param name="Owner">the owning object - See AttributeOptionCollection</param>
		public DiscountTypeCollection( BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner )
            : base( inpBussinessCore, inpName, Owner )
		{
		}

		/// <summary>
		/// Constructor is for init fields.
		/// </summary>
        /// <param name="inParentCollection">Parent collection.</param>
		public DiscountTypeCollection( BasicCollection inParentCollection )
			:base( inParentCollection )
		{
		}

		#region Module

		internal override InShop.MicroCore.BaseModule Get_Module()
		{
			// Discount types are exchanged through the price module.
			return _BusinessCore.MicroCore.Catalogue.Prices.Price;
		}

		#endregion Module
		#region Operators

		/// <summary>
		///  Indexer pro kolekci
		/// </summary>
		public DiscountType this[ int index ]
		{
			get
			{
				// The cast throws InvalidCastException if the stored item is not a DiscountType.
				return (DiscountType)GetObject( index );
			}
		}

		#endregion

		#region subQueryProperties

		private SubQueryPageCollection _DisableDiscounts = null;
		public SubQueryPageCollection DisableDiscounts
		{
			get
			{
				// The sub-query collection is created once and shared by all DiscountType items in
				// this collection.
				if (_DisableDiscounts == null)
					_DisableDiscounts = new SubQueryPageCollection(this, typeof(DisableDiscountCollection), "DisableDiscounts");
				return
					_DisableDiscounts;
			}
		}

		private SubQueryPageCollection _DisableDiscountsForPriceList = null;
		public SubQueryPageCollection DisableDiscountsForPricelist
		{
			get
			{
				if (_DisableDiscountsForPriceList == null)
					_DisableDiscountsForPriceList = new SubQueryPageCollection(this, typeof(DisableDiscountForPriceListCollection), "DisableDiscounts");
				return
					_DisableDiscountsForPriceList;
			}
		}

		#endregion subQueryProperties


        #region Cache info
        /// <summary>
        /// Funkce, která umožňuje cachování
        /// </summary>
        /// <returns>vrací, zda je možné objekt cachovat</returns>
        public override bool CanBeCached()
        {
            // In XmlFeedMode the collection is always cacheable. Otherwise the base class decides.
            if (_BusinessCore.XmlFeedMode)
                return true;
            else
                return base.CanBeCached();            
        }
        #endregion //Cache info
    }
}
