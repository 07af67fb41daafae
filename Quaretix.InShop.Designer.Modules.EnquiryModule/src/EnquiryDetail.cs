/*
 * A Windows Forms panel shows one enquiry's title, question, settings and non-empty answers, and
 * draws its vote results as a 3D pie chart. UpdateGuiData fills the controls and remembers the
 * enquiry in _enquiry, which both button handlers then use. Each handler reads the shop connection
 * from configuration via GetWWW, points an EnquiryService proxy at that host and either fetches
 * the vote counts or resets them. A reset that succeeds calls the show handler again, so the chart
 * is redrawn from the new counts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Anoop.Graph;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.EnquiryModule.testinshop16;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.EnquiryModule.Properties;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    public partial class EnquiryDetail : UserControl
    {
        /// <summary>
        /// Set from the constructor argument and used only in UpdateGuiData for the captcha and
        /// yes/no strings; the other texts come from InstanceInfo.Infrastructure.
        /// </summary>
        private DesignerInfrastructure infrastructure = null;
        /// <summary>
        /// The enquiry shown last; it is null until UpdateGuiData receives a non-null enquiry. The
        /// button handlers read its answers and UniqueID, and UpdateGuiData compares the next
        /// enquiry with it to decide whether the old chart stays.
        /// </summary>
        private Quaretix.InShop.Modules.Enquiry.Enquiry _enquiry = null;

        public EnquiryDetail(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();
            this.infrastructure = infrastructure;
            // The captions are set once here, so the group and button texts keep the language that
            // was active when the control was built.
            UpdateGui();
        }

        private void UpdateGui()
        {
            gpQuestion.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3020);
            gpAnswers.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3021);
            gpResults.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3023);
            gpSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3024);
            btnShowResult.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3536);
            btnClearResults.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3537);
        }

        /// <summary>
        /// Maps the availability state to a 32-pixel cube icon. PREPARE and any unlisted value give
        /// yellow, ACTUAL and NOTDISPLAY share orange, and ALREADYDISPLAYED gives red.
        /// </summary>
        public System.Drawing.Bitmap GetImage(Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability state)
        {
            switch (state)
            {
                case Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.PREPARE:
                    return Quaretix.InShop.Designer.Modules.EnquiryModule.Properties.Resources.cube_yellow_32;

                case Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.ACTUAL:
                    return Quaretix.InShop.Designer.Modules.EnquiryModule.Properties.Resources.cube_orange_32;

                case Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.NOTDISPLAY:
                    return Quaretix.InShop.Designer.Modules.EnquiryModule.Properties.Resources.cube_orange_32;

                case Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.ALREADYDISPLAYED:
                    return Quaretix.InShop.Designer.Modules.EnquiryModule.Properties.Resources.cube_red_32;

                default:
                    return Quaretix.InShop.Designer.Modules.EnquiryModule.Properties.Resources.cube_yellow_32;
            }
        }

        public void UpdateGuiData(Quaretix.InShop.Modules.Enquiry.Enquiry enquiry)
        {
            // With no enquiry the whole client area is hidden and _enquiry is left unchanged, so
            // the buttons still act on the enquiry shown before.
            if (enquiry == null)
            {
                pnlClientArea.Visible = false;
                return;
            }
            else
            {
                pnlClientArea.Visible = true;
            }

            pbImage.Image = GetImage(enquiry.Enabled);
            tbItemName.Text = enquiry.Title;
            leQuestion.Text = enquiry.Question;
            // A period of int.MinValue is shown as "5"; any other value is printed as it is, for
            // example 7 gives "7".
            lePerioda.Text = enquiry.Period == int.MinValue ? "5" : enquiry.Period.ToString();
            leCaptcha.Text = enquiry.Captcha ? infrastructure.LanguageManager.GetString(1325) : infrastructure.LanguageManager.GetString(1326);
            leEnabled.Text = EnquiryCodebook.GetEnquiryState(enquiry.Enabled);

            // Answers are listed in slot order 1 to 10, and null or empty slots are skipped. If
            // only answers 1, 2 and 4 are set, the list holds three items with no gap.
            lbAnswers.Items.Clear();
            if (!string.IsNullOrEmpty(enquiry.Answer1))
                lbAnswers.Items.Add(enquiry.Answer1);
            if (!string.IsNullOrEmpty(enquiry.Answer2))
                lbAnswers.Items.Add(enquiry.Answer2);
            if (!string.IsNullOrEmpty(enquiry.Answer3))
                lbAnswers.Items.Add(enquiry.Answer3);
            if (!string.IsNullOrEmpty(enquiry.Answer4))
                lbAnswers.Items.Add(enquiry.Answer4);
            if (!string.IsNullOrEmpty(enquiry.Answer5))
                lbAnswers.Items.Add(enquiry.Answer5);
            if (!string.IsNullOrEmpty(enquiry.Answer6))
                lbAnswers.Items.Add(enquiry.Answer6);
            if (!string.IsNullOrEmpty(enquiry.Answer7))
                lbAnswers.Items.Add(enquiry.Answer7);
            if (!string.IsNullOrEmpty(enquiry.Answer8))
                lbAnswers.Items.Add(enquiry.Answer8);
            if (!string.IsNullOrEmpty(enquiry.Answer9))
                lbAnswers.Items.Add(enquiry.Answer9);
            if (!string.IsNullOrEmpty(enquiry.Answer10))
                lbAnswers.Items.Add(enquiry.Answer10);

            // The chart is cleared when there was no earlier enquiry or Compare reports a
            // difference, so counts from one enquiry are not left beside another. The assignment
            // comes after the comparison so that it runs against the enquiry shown before.
            if ((_enquiry == null) || (!(enquiry.Compare(_enquiry))))
            {
                pBox.Image = null;
            }

            _enquiry = enquiry;
        }

        /// <summary>
        /// Reads the web address and server credentials from the section
        /// "Shop.Connection.&lt;WarehouseIndex&gt;"; for index 2 that is "Shop.Connection.2". If
        /// the section is missing, all three values stay empty, and callers treat an empty address
        /// as nothing to do.
        /// </summary>
        private string GetWWW(out string username, out string password)
        {
            string respond = string.Empty;
            username = string.Empty;
            password = string.Empty;

            string sectionName = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
            if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(sectionName))
            {
                respond = InstanceInfo.Infrastructure.ConfigManager.ReadValue(sectionName, "WWWAddress");
                username = InstanceInfo.Infrastructure.ConfigManager.ReadValue(sectionName, "ServerUser");
                password = InstanceInfo.Infrastructure.ConfigManager.ReadValue(sectionName, "ServerPassword");
            }

            return respond;
        }

        private void btnShowResult_Click(object sender, EventArgs e)
        {
            string username = string.Empty;
            string password = string.Empty;

            // The try/finally puts the wait cursor back to Default on every path: success, error
            // dialog, exception, or an empty server address. An empty address returns silently.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                EnquiryService proxy = new EnquiryService();
                string server = GetWWW(out username, out password);
                if (!string.IsNullOrEmpty(server))
                {
                    proxy.Url = string.Format("https://{0}/inshop/webservices/enquiryservice.asmx", server);

                    try
                    {
                        EnquiryResult res = proxy.GetEnquiryResult(username, password, _enquiry.UniqueID);
                        if (res.Result)
                        {
                            // The two lists are filled in step, so index i of answers and results
                            // always belongs to the same slot. Skipping an empty answer also drops
                            // its count, so answers 1, 2 and 4 give Count1, Count2 and Count4 at
                            // positions 0, 1 and 2.
                            List<string> answers = new List<string>();
                            List<float> results = new List<float>();

                            if (!string.IsNullOrEmpty(_enquiry.Answer1))
                            {
                                answers.Add(_enquiry.Answer1);
                                results.Add(res.Count1);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer2))
                            {
                                answers.Add(_enquiry.Answer2);
                                results.Add(res.Count2);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer3))
                            {
                                answers.Add(_enquiry.Answer3);
                                results.Add(res.Count3);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer4))
                            {
                                answers.Add(_enquiry.Answer4);
                                results.Add(res.Count4);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer5))
                            {
                                answers.Add(_enquiry.Answer5);
                                results.Add(res.Count5);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer6))
                            {
                                answers.Add(_enquiry.Answer6);
                                results.Add(res.Count6);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer7))
                            {
                                answers.Add(_enquiry.Answer7);
                                results.Add(res.Count7);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer8))
                            {
                                answers.Add(_enquiry.Answer8);
                                results.Add(res.Count8);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer9))
                            {
                                answers.Add(_enquiry.Answer9);
                                results.Add(res.Count9);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer10))
                            {
                                answers.Add(_enquiry.Answer10);
                                results.Add(res.Count10);
                            }

                            // Both arrays are reversed together, so each label still lines up with
                            // its value. Only the order passed to DrawGraph changes, for example
                            // [A1, A2, A4] becomes [A4, A2, A1].
                            string[] alegend = answers.ToArray();
                            Array.Reverse(alegend);
                            float[] aFloats = results.ToArray();
                            Array.Reverse(aFloats);

                            DrawGraph graph = new DrawGraph(alegend, aFloats, string.Empty, string.Empty, "Courier", 255) ;
                            // The chart image replaces whatever UpdateGuiData left in pBox, and
                            // wbResults is then sized to the picture box's preferred size.
                            pBox.Image = graph.Draw3DPieGraph();
                            wbResults.Size = pBox.PreferredSize;
                        }
                        else
                        {
                            // The error code is compared after ToUpper, so "LoginFailed" and
                            // "LOGINFAILED" both get the localized login message. ITEMNOTEXISTS
                            // gets its own localized text, and any other code is shown as the
                            // server sent it.
                            if (res.Error.ToUpper() == "LOGINFAILED")
                                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3114), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            else
                                if (res.Error.ToUpper() == "ITEMNOTEXISTS")
                                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3113), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                else
                                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), res.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);                            
                        }
                    }
                    catch (Exception exc)
                    {
                        // Any exception from the proxy call or from building the chart is shown as
                        // its message text instead of leaving the handler.
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnClearResults_Click(object sender, EventArgs e)
        {
            // The reset is sent only when the user answers Yes; No does nothing, and the cursor is
            // not touched.
            if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3115), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string username = string.Empty;
                string password = string.Empty;

                this.Cursor = Cursors.WaitCursor;
                try
                {
                    EnquiryService proxy = new EnquiryService();
                    string server = GetWWW(out username, out password);
                    if (!string.IsNullOrEmpty(server))
                    {
                        proxy.Url = string.Format("https://{0}/inshop/webservices/enquiryservice.asmx", server);

                        try
                        {
                            // ResetCount uses the same connection lookup, URL and credentials as
                            // the show handler and identifies the enquiry by the same UniqueID.
                            EnquirySimpleResult res = proxy.ResetCount(username, password, _enquiry.UniqueID);
                            if (res.Result)
                            {
                                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3116), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // After the success message the show handler runs again with the
                                // same sender and arguments, so the chart is fetched and drawn
                                // from the reset counts. That handler sets and restores the cursor
                                // itself, and this method's finally then restores it once more.
                                btnShowResult_Click(sender, e);
                            }
                            else
                            {
                                // Failures are handled the same way as when showing results: the
                                // error code is upper-cased and matched against LOGINFAILED and
                                // ITEMNOTEXISTS, and any other text is shown raw.
                                if (res.Error.ToUpper() == "LOGINFAILED")
                                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3114), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                else
                                    if (res.Error.ToUpper() == "ITEMNOTEXISTS")
                                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3113), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    else
                                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), res.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception exc)
                        {
                            // Exceptions from the reset call are shown as a dialog. An exception
                            // from the nested show handler is caught inside that handler and never
                            // reaches this catch.
                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }
    }
}
