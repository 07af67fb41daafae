/*
 * Field holder behind AuctionDeal, extending ISObjectBaseAttributes with IDDeal as primary key.
 * Int32.MinValue in an int field and DateTime.MinValue in a timestamp mark a value not yet set.
 * EventType holds the numeric value of an EnumDealType.
 */
using System;

using Quaretix.InShop.MicroCore;


namespace Quaretix.InShop.Modules.Aukro
{
    public class AuctionDealAttributes : ISObjectBaseAttributes
    {
        public int IDDeal = Int32.MinValue;
        public int IDAuction = Int32.MinValue;
        /// <summary>
        /// Cislo transakce v AUKROU.
        /// </summary>
        public int DealAukroID = Int32.MinValue;

        /// <summary>
        /// Typ ukonu na Aukro - winproced.
        /// </summary>
        public int EventType = Int32.MinValue;
        public int IDProvider = Int32.MinValue;
        public int IDOrder = Int32.MinValue;
        public int IDTransaction = Int32.MinValue;
        
        /// <summary>
        /// One timestamp per deal event; AuctionDeal exposes these as its datetime_ properties.
        /// </summary>
        public DateTime WIN = DateTime.MinValue;
        public DateTime DELIVERYFILL = DateTime.MinValue;
        public DateTime CANCELED = DateTime.MinValue;
        public DateTime PAYD = DateTime.MinValue;

        /// <summary>
        /// ID kupujiciho v podvitu AUKROU (Winning.UserID).
        /// </summary>
        public int BuyerAukroID = Int32.MinValue;

        public string ObjectDescription = String.Empty;

        public override int GetPrimaryKey() { return IDDeal; }
        public override void SetPrimaryKey(int Value) { IDDeal = Value; }
    }
}
