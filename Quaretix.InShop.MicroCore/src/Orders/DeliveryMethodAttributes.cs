/*
 * Attribute record of one delivery method, keyed by IDDeliveryMethod, while IDISObject comes from
 * the inherited ISObject base. IDs, prices and weights start at Int32.MinValue. Usage starts
 * enabled and neither lump price is forced, and the short interval and account fields start at 0.
 */
using System;

namespace Quaretix.InShop.MicroCore.Orders
{
    public class DeliveryMethodAttributes: ISObjectBaseAttributes
    {
        public override int GetPrimaryKey()
        {
            return IDDeliveryMethod;
        }

        public override void SetPrimaryKey( int Value )
        {
            IDDeliveryMethod = Value;
        }

        public int      IDDeliveryMethod                = System.Int32.MinValue;
        public bool     UsageEnabled                    = true;
        public bool     MustSetPostageAndPackingPrices  = false;
        public bool     AlwaysUsePostageLumpPrice       = false;
        public short    PostageIntervalsBy              = 0;
        /// <summary>
        /// Int32.MinValue widens to -2147483648.0 for each double field such as this lump price.
        /// </summary>
        public double   PackingLumpPrice                = System.Int32.MinValue;
        public double   PackingLumpPriceWithVAT         = System.Int32.MinValue;
        public bool     AlwaysUsePackingLumpPrice       = false;
        public short    PackingIntervalsBy              = 0;
        public int      IDPackingVATRate                = System.Int32.MinValue;
        public int      IDPostageVATRate                = System.Int32.MinValue;
        /// <summary>
        /// Separate from IDLanguage on BaseData; this field belongs to the attribute record itself.
        /// </summary>
        public int      IDLanguageDependant             = System.Int32.MinValue;
        public double   MaxWeight                       = System.Int32.MinValue;
        public double   MinWeight                       = System.Int32.MinValue;
        public double   MaxPrice                        = System.Int32.MinValue;
        public double   MinPrice                        = System.Int32.MinValue;
        public short    AccountType                     = 0;
    }
}
