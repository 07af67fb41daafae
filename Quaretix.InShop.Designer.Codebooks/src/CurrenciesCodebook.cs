/*
 * Plugs currencies into SettingsCodebook. It names the edit control and the header text ID, and
 * PrepareData loads every currency from BusinessCore into a SortedCollection.
 */
using System;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Meny, jejich kurzy, zaokrouhlovani a formatovani cen.
    /// </summary>
    public class CurrenciesCodebook : SettingsCodebook
    {
        protected override Type EditControlType
        {
            get { return typeof(CurrenciesCodebookEdit); }
        }

        protected override int HeaderTextID
        {
            get { return 5623; }
        }

        public override void PrepareData()
        {
            DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetCurrencies());
        }
    }
}
