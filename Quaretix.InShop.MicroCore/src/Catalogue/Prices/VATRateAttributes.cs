/*
 * Serializable VAT rate record with an empty Description, whose primary key accessors read and
 * write IDVATRate; that key starts at Int32.MinValue until it is set.
 */
using System;

namespace Quaretix.InShop.MicroCore.Catalogue.Prices
{
    [Serializable()]
    public class VATRateAttributes : ISObjectBaseAttributes
    {
        public int IDVATRate = Int32.MinValue;
        public string Description = String.Empty;

        public override int GetPrimaryKey()
        {
            return IDVATRate;
        }
        public override void SetPrimaryKey(int Value)
        {
            IDVATRate = Value;
        }
	}
}
