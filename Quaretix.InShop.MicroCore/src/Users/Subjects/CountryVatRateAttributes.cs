/*
 * Serializable country VAT rate record whose primary key accessors read and write IDRow. Every
 * numeric field, including the Double Rate, starts at Int32.MinValue.
 */
using System;

namespace Quaretix.InShop.MicroCore.Users.Subjects
{
    [Serializable()]
    public class CountryVatRateAttributes : BaseAttributes
    {
        public int IDRow = Int32.MinValue;
        public Double Rate = Int32.MinValue;
        public int IDCountry = Int32.MinValue;
        public int IDVatRate = Int32.MinValue;

        public override int GetPrimaryKey()
        {
            return IDRow;
        }
        public override void SetPrimaryKey(int Value)
        {
            IDRow = Value;
        }
    }
}
