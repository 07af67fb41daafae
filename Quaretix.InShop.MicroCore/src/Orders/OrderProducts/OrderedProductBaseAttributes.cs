/*
 * Attribute record for one ordered-product base row, keyed by IDOrderedProductBase. It carries the
 * VAT rate and the catalogue, piece and all-pieces prices with and without VAT. It also holds the
 * quantity, VAT rate and storeroom IDs, and descriptive strings such as names, EAN and three user
 * fields. Numbers start at Int32.MinValue and strings start empty.
 */
using System;

namespace Quaretix.InShop.MicroCore.Orders.OrderProducts
{
    public class OrderedProductBaseAttributes: BaseAttributes
    {
        public override int GetPrimaryKey ()
        {
            return IDOrderedProductBase;
        }

        public override void SetPrimaryKey (int Value)
        {
            IDOrderedProductBase = Value;
        }

        /// <summary>
        /// Returned and set by the primary key overrides above.
        /// </summary>
        public int      IDOrderedProductBase                = System.Int32.MinValue;
        /// <summary>
        /// Double fields start at -2147483648.0, which is Int32.MinValue widened.
        /// </summary>
        public double   VATRate                             = System.Int32.MinValue;
        public double   CataloguePrice                      = System.Int32.MinValue;
        public double   CataloguePriceWithVAT               = System.Int32.MinValue;
        /// <summary>
        /// Pieces is a double, so fractional quantities fit.
        /// </summary>
        public double   Pieces                              = System.Int32.MinValue;
        public double   PiecePrice                          = System.Int32.MinValue;
        public double   PiecePriceWithVAT                   = System.Int32.MinValue;
        public double   AllPiecesPrice                      = System.Int32.MinValue;
        public double   AllPiecesPriceWithVAT               = System.Int32.MinValue;
        public int      IDVATRate                           = System.Int32.MinValue;
        public int      IDStoreroom                         = System.Int32.MinValue;
        /// <summary>
        /// Strings start empty rather than null, so concatenation or Length on an untouched field
        /// does not throw.
        /// </summary>
        public string   CatalogueNumber                     = string.Empty;
        public string   ProductNameForMerch                 = string.Empty;
        public string   ProductNameForCust                  = string.Empty;
        public string   IDES                                = string.Empty;
        public string   MeasurementUnit                     = string.Empty;
        public string   ExtraPay                            = string.Empty;
        public string   EAN                                 = string.Empty;
        public string   ProductNo                           = string.Empty;
        public string   UserField1                          = string.Empty;
        public string   UserField2                          = string.Empty;
        public string   UserField3                          = string.Empty;
    }
}
