/*
 * Holds one auction's record as public fields, with IDAuction acting as the primary key that the
 * base class reads and writes through the GetPrimaryKey and SetPrimaryKey overrides.
 */
using System;
using System.Xml.Serialization;


using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.Modules.Aukro
{
    public class AuctionAttributes : Quaretix.InShop.MicroCore.ISObjectBaseAttributes
    {
        public override int GetPrimaryKey()
        {
            return this.IDAuction;
        }

        public override void SetPrimaryKey(int Value)
        {
            this.IDAuction = Value;
        }

        /// <summary>
        /// Every numeric field starts at int.MinValue, including the long and double ones, and both
        /// dates start at DateTime.MinValue, so a new instance carries these values until each
        /// field is assigned.
        /// </summary>
        public int IDAuction = int.MinValue;
        public int IDProduct = int.MinValue;
        public long IDProviderAuction = int.MinValue;
        public int Status = int.MinValue;
        public int IDProvider = int.MinValue;
        public int IDAuctionCategory = int.MinValue;

        public DateTime End=DateTime.MinValue;
        public DateTime Begin=DateTime.MinValue;
        public int QuantityAct = int.MinValue;
        public int QuantityStart = int.MinValue;

        public double PriceAct = int.MinValue;
        public double PriceStart = int.MinValue;
        public double PriceBuyNow = int.MinValue;

    }



}
