namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Common price values of an item for the current user, from catalogue price to the price for
    /// the required count.
    /// </summary>
    public interface ISubItemForPriceCalc
    {
        ProductDiscountCollection ProductDiscounts {get;}

        Product Product{get;}

		/// <summary>
		/// Katalogová cena
		/// </summary>
		double CataloguePrice {get;}
		
		/// <summary>
		/// Katalogová cena s DPH
		/// </summary>
		double CataloguePriceWithVat {get;}


		/// <summary>
		/// Základní cena pro aktuální uživatele
		/// </summary>
		double BasicPrice {get;}
		
		/// <summary>
		/// Základní cena s DPH pro aktuální uživatele
		/// </summary>
		double BasicPriceWithVat {get;}
		

		/// <summary>
		/// Cena pro aktuálního uživatele a při pofelavani standardni mnozstvi
		/// </summary>
		double CustomerPrice {get;}

		/// <summary>
		/// Cena s DPH pro aktuálního uživatele a při pofelavani standardni mnozstvi
		/// </summary>
		double CustomerPriceWithVat {get;}

		/// <summary>
		/// Cena s DPH pro aktuálního uživatele a pro požadované množství
		/// </summary>
        double CustomerPriceForRequiredCountWithVat { get; }

        /// <summary>
        /// Cena pro aktuálního uživatele a pro požadované množství
        /// </summary>
        double CustomerPriceForRequiredCount { get; }

    }
}
