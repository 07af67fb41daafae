/*
 * Attribute record of a postal and contact address, keyed by IDAddress through the primary key
 * overrides, with the IDISObject of its base kept separately. Every string field starts empty, and
 * IDAddress and IDCountry start at int.MinValue.
 */
namespace Quaretix.InShop.MicroCore.Users.Subjects
{
    public class AddressAttributes : ISObjectBaseAttributes
    {
        public override void SetPrimaryKey( int Value )
        {
            IDAddress = Value;
        }

        public override int GetPrimaryKey()
        {
            return IDAddress;
        }

        /// <summary>
        /// Read and written by the key overrides above.
        /// </summary>
        public int      IDAddress   = int.MinValue;
        public string   FirstName   = string.Empty;
        public string   Surname     = string.Empty;
        public string   PreAcademic = string.Empty;
        public string   PostAcademic= string.Empty;
        public string   Street      = string.Empty;
        public string   StreetNo    = string.Empty;
        public string   StreetNo2   = string.Empty;
        public string   City        = string.Empty;
        public string   ZipCode     = string.Empty;
        public string   State       = string.Empty;
        public string   Email       = string.Empty;
        public string   Fax         = string.Empty;
        public string   Phone       = string.Empty;
        public string   CellPhone   = string.Empty;
        /// <summary>
        /// A numeric country reference, unlike State, which is free text.
        /// </summary>
        public int      IDCountry   = int.MinValue;
        public string   FirmName    = string.Empty;
        public string   CompanyID   = string.Empty;
        public string   TaxID       = string.Empty;
    }
}
