/*
 * Holds one row of the e-shop list built by MoneyS5Access.GetEShopGUIDs, with a display Name that
 * combines Nazev and Kod.
 */
namespace Quaretix.InShop.MoneyS5Connectors.Utils
{
    public class MoneyS5eShopGUID
    {
        private string _GUID;
        private string _Kod;
        private string _Nazev;
        public MoneyS5eShopGUID(string GUID, string Kod, string Nazev)
        {
            this._GUID = GUID;
            _Kod = Kod;
            _Nazev = Nazev;

        }
        public string GUID
        {
            get { return this._GUID; }
            set { this._GUID = value; }
        }

        public string Kod
        {
            set { this._Kod = value; }
            get { return this._Kod; }
        }

        public string Nazev
        {
            get { return this._Nazev; }
            set { this._Nazev = value; }
        }
        
        /// <summary>
        /// Puts Kod in parentheses after Nazev, so Nazev "Main" and Kod "E1" give "Main (E1)".
        /// Assignments to Name are ignored.
        /// </summary>
        public string Name
        {
            get { return Nazev+ " ("+Kod+")" ; }
            set { ; }
        }
    }
}
