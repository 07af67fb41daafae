/*
 * Holds the plain field values of one price calculation level. The base class reads and writes the
 * primary key through GetPrimaryKey and SetPrimaryKey.
 */
using System;

using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    #region PriceCalculationLevelAttributes
    public class PriceCalculationLevelAttributes : BaseAttributes
    {
        /// <summary>
        /// Int32.MinValue marks a level with no primary key yet.
        /// </summary>
        public int IDPriceCalculationLevel = System.Int32.MinValue;
        /// <summary>
        /// Fields start as empty strings, zero or false rather than null, so a new level always has
        /// defined values.
        /// </summary>
        public string Description = string.Empty;
        public short RoundingType = 0;
        public bool CheckBuyingPrice = false;
        public short DiscountApplicationType = 0;
        public string EnumName = string.Empty;
        public short DiscountApplyWayOnPrice = 0;
        public string strExternalModules = string.Empty;

        public override int GetPrimaryKey()
        {
            return IDPriceCalculationLevel;
        }

        /// <summary>
        /// No check is made, so writing int.MinValue marks the level as keyless again.
        /// </summary>
        public override void SetPrimaryKey(int Value)
        {
            IDPriceCalculationLevel = Value;
        }
    }


    #endregion
}
