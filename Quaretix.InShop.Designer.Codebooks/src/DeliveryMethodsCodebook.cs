/*
 * Plugs delivery methods into SettingsCodebook. It names the edit control and the header text ID,
 * and PrepareData loads into a SortedCollection what BusinessCore.GetDeliveryMethods returns when
 * called with false.
 */
using System;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Zpusoby dopravy vcetne zakazanych.
    /// </summary>
    public class DeliveryMethodsCodebook : SettingsCodebook
    {
        protected override Type EditControlType
        {
            get { return typeof(DeliveryMethodsCodebookEdit); }
        }

        protected override int HeaderTextID
        {
            get { return 5624; }
        }

        public override void PrepareData()
        {
            DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetDeliveryMethods(false));
        }
    }
}
