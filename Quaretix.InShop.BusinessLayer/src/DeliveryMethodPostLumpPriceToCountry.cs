using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Cena přepravy do státu
    /// </summary>
    public class DeliveryMethodPostLumpPriceToCountry
    {
        #region Definice vnitřních proměnných

        /// <summary>
        /// This is a plain value holder with no persistence logic; changing a price here saves
        /// nothing.
        /// </summary>
        double _Price;
        /// <summary>
        /// Price and PriceWithVAT are stored independently, and neither is computed from the other.
        /// </summary>
        double _PriceWithVAT;
        /// <summary>
        /// The two IDs have no setters, so outside this class they keep their default of 0.
        /// </summary>
        int _IDDeliveryMethod;
        int _IDCountry;

        // Odkazy na ostatní objekty - přiřadí se při načítání při požadavku na získání původních dat
        DeliveryMethod _related_DeliveryMethod = null;
        /// <summary>
        /// The related objects are private and never assigned in this class, so they stay null.
        /// </summary>
        Country _related_Country = null;

        #endregion // Definice vnitřních proměnných

        #region Standardní properties
        /// <summary>
        /// Price cena za paušál
        /// </summary>
        public double Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        /// <summary>
        /// PriceWithVAT - Cena s DPH
        /// </summary>
        public double PriceWithVAT
        {
            get { return _PriceWithVAT; }
            set { _PriceWithVAT = value; }
        }

        /// <summary>
        /// IDDeliveryMethod - IDDeliveryMethod
        /// id Způsobu dopravy
        /// </summary>
        public int IDDeliveryMethod
        {
            get { return _IDDeliveryMethod; }
        }

        /// <summary>
        /// IDCountry - IDCountry
        /// </summary>
        public int IDCountry
        {
            get { return _IDCountry; }
        }

        #endregion // Standardní properties

        #region Odpovídající remote objekty
    
        /// <summary>
        /// related_DeliveryMethod -  
        /// DeliveryMethod
        /// </summary>
        private DeliveryMethod related_DeliveryMethod
        {
            get { return _related_DeliveryMethod; }
            set { _related_DeliveryMethod = value; }
        }
    
    
    
        /// <summary>
        /// related_Country -  
        /// Country
        /// </summary>
        private Country related_Country
        {
            get { return _related_Country; }
            set { _related_Country = value; }
        }
    
#endregion // Odpovídající remote objekty

    
    }
}
