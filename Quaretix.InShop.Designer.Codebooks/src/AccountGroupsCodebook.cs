/*
 * Loads the customer groups into the codebook's sorted collection, then checks their count against
 * the licence limit and shows an informational dialog when it is exceeded. Both steps log
 * exceptions instead of throwing. A failure while loading skips the licence check and leaves
 * DataCollection as it was.
 */
using System;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Skupiny zakazniku (dealerske skupiny) a jejich ceniky a slevy.
    /// </summary>
    public class AccountGroupsCodebook : SettingsCodebook
    {
        protected override Type EditControlType
        {
            get { return typeof(AccountGroupsCodebookEdit); }
        }

        protected override int HeaderTextID
        {
            get { return 5620; }
        }

        public override void PrepareData()
        {
            try
            {
                DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetAccountGroups());

                // The licence limits the number of customer groups; the check counts the loaded list.
                CheckRestrictions();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, Infrastructure);
            }
        }

        /// <summary>
        /// Upozorni na prekroceni poctu skupin zakazniku povoleneho licenci (accountgroup_count).
        /// </summary>
        private void CheckRestrictions()
        {
            try
            {
                MSRestrictions.Instance.TryLoadData();
                // No check is made in demo mode or when the restriction data could not be loaded.
                if (MSRestrictions.Instance.IsDemo || !MSRestrictions.Instance.Loaded || MSRestrictions.Instance.RestrictionProxyList == null)
                    return;

                foreach (MSRestrictionProxy item in MSRestrictions.Instance.RestrictionProxyList)
                {
                    if (item.Key == "accountgroup_count")
                    {
                        int realCount = DataCollection.Count;
                        int maxCount = (int)item.Value;
                        // The comparison is strictly greater: with a limit of 5, five groups pass
                        // and six trigger the dialog.
                        if (realCount > maxCount)
                        {
                            // The format arguments are the group label text, the actual and
                            // allowed counts, then the installed licence and the licence the
                            // restriction comes from.
                            string text = String.Format(Infrastructure.LanguageManager.GetString(3792), Infrastructure.LanguageManager.GetString(224), realCount, maxCount, MSRestrictions.Instance.Licence, item.Licence);
                            StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(GettextConstants.ApplicationTitle), text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // Only the first accountgroup_count entry is used.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }
    }
}
