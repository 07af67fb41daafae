/*
 * Lists payment methods for the settings codebook and edits them with PaymentsCodebookEdit.
 * PrepareData wraps GetPayments(false) in a SortedCollection, and HeaderTextID gives the header's
 * text ID.
 */
using System;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Zpusoby platby vcetne zakazanych; vestavene platby maji sve parametry obchodnika.
    /// </summary>
    public class PaymentsCodebook : SettingsCodebook
    {
        protected override Type EditControlType
        {
            get { return typeof(Payments.PaymentsCodebookEdit); }
        }

        protected override int HeaderTextID
        {
            get { return 5627; }
        }

        public override void PrepareData()
        {
            DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetPayments(false));
        }
    }
}
