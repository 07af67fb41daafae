/*
 * Plugs countries into SettingsCodebook. It names the edit control and the header text ID, and
 * PrepareData loads every country from BusinessCore into a SortedCollection.
 */
using System;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Zeme, do nichz lze dorucovat.
    /// </summary>
    public class CountriesCodebook : SettingsCodebook
    {
        protected override Type EditControlType
        {
            get { return typeof(CountriesCodebookEdit); }
        }

        protected override int HeaderTextID
        {
            get { return 5622; }
        }

        public override void PrepareData()
        {
            DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetCountries());
        }
    }
}
