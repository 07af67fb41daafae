/*
 * Holds the column values of one product as public fields with defaults, and is marked
 * serializable so the object can be copied or transferred as a whole. It plugs into
 * ISObjectBaseAttributes by exposing IDProduct as the primary key through the two overrides.
 * ProductBasicOpsModule reads these fields one by one to fill its stored-procedure parameters.
 */
using System;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore.Catalogue.Products
{
    /// <summary>
    /// Basic attributes of a product.
    /// </summary>
    [Serializable]
    public class ProductAttributes : ISObjectBaseAttributes
    {
        /// <summary>
        /// Returns IDProduct, which stays Int32.MinValue until SetPrimaryKey or a direct assignment
        /// gives it a value.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return IDProduct;
        }

        public override void SetPrimaryKey( int Value )
        {
            IDProduct = Value;
        }

        /// <summary>
        /// Int32.MinValue (-2147483648) is the default for this and the other ID fields, a value no
        /// ID of 0 or above can take.
        /// </summary>
        public int IDProduct = Int32.MinValue;
        public String Thumbnail = String.Empty;
        public String Picture = String.Empty;
        public String IDThumbnail = String.Empty;
        public String IDPicture = String.Empty;
        /// <summary>
        /// Dates start at DBEngine.DATETIME_NULL_VALUE instead of a real date.
        /// </summary>
        public DateTime AddedOn = DBEngine.DATETIME_NULL_VALUE;
        /// <summary>
        /// The int constant converts implicitly to the double -2147483648.0; Weight, PackingWeight,
        /// PriceInPoints and PointsGain use the same default.
        /// </summary>
        public double AmountInStore = Int32.MinValue;
        public bool InclusionInAutoOffers = false;
        public double DailySaleSimulationAmount = 0;
        public bool OnlySellWholePackages = false;
        public bool Action = false;
        public bool Hidden = false;
        public bool New = false;
        public bool NotInStore = false;
        public bool Preparing = false;
        public bool PriceHidden = false;
        public bool Sale = false;
        public bool SaleForbidden = false;
        public bool Tip = false;
        public bool Sign1 = false;
        public bool Sign2 = false;
        public bool Sign3 = false;
        public int IDProductBase = Int32.MinValue;
        public int IDStoreroom = Int32.MinValue;
        public int IDSupplier = Int32.MinValue;
        public int IDManufacturer = Int32.MinValue;
        public int IDVATRate = Int32.MinValue;
        public int IDEndPriceList = Int32.MinValue;
        public int IDRecommendedPriceList = Int32.MinValue;
        public int IDBuyingPriceList = Int32.MinValue;
        public int IDCurrency = Int32.MinValue;
        public bool CanChooseFromAllParts = false;
        public double Weight = Int32.MinValue;
        public double PackingWeight = Int32.MinValue;
        /// <summary>
        /// The default unit is the string "ks", with UnitAmount and PieceAmount both 1.
        /// </summary>
        public String MeasurementUnit = "ks";
        public double UnitAmount = 1;
        public double PieceAmount = 1;
        public bool SupportPartialPacking = false;
        public bool DiscountsDisabled = false;
        public bool FreeShipping = false;
        public String EAN = String.Empty;
        public String ProductNo = String.Empty;
        public int DBFreeShipping = Int32.MinValue;
        public bool Forbidden = false;
        public bool XMLForbidden = false;
        public DateTime NextSupply = DBEngine.DATETIME_NULL_VALUE;
        public bool Sign4 = false;
        public bool Sign5 = false;
        public bool Sign6 = false;
        public bool Sign7 = false;
        public bool Sign8 = false;
        public bool Sign9 = false;
        public bool Sign10 = false;
        public double PriceInPoints = Int32.MinValue;
        /// <summary>
        /// Declared short rather than bool, and starts at 0.
        /// </summary>
        public short CanBuyForPoints = 0;
        public double PointsGain = Int32.MinValue;
        public int AGIDTemplateProduct = Int32.MinValue;

        public ProductAttributes()
        {
        }
    }
}
