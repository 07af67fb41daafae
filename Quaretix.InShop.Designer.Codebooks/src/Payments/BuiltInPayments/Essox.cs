/*
 * Adds an instalment-financing payment type to the designer's payments codebook through
 * IPaymentInterface. The host reads its ID, name, logo and a lazily built list of four merchant
 * settings, and calls AfterComponentsCreated so the codebook's minimum price is checked against
 * 3000 when the property grid appears and again each time the field is left. AddOnTabControl
 * builds a settings tab around an EssoxPanel, fills it from a built-in tag group and four
 * multilingual user texts, creating any that are missing, and forwards every control change
 * through DataChanged. SaveData hands persistence to that panel, so it does nothing until the tab
 * has been built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Designer.Modules;
using System.Drawing;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.GUI.Dialogs;
using System.Windows.Forms;



namespace Quaretix.InShop.Designer.Codebooks.Payments.BuiltInPayments
{
    public class Essox : IPaymentInterface
    {
        #region Private prommenne
        /// <summary>
        /// The same key is used as the tag group's name, external ID and description, and also as
        /// the name of the single tag inside it, so lookups and creation in LoadValuesFromTagGroup
        /// must agree on this one value.
        /// </summary>
        private const string ESSOX_TAGGROUP = "Essox";
        private const string ESSOX_TEXT_GROUP = "Essox";

        private const string ESSOX_PROPERTIES = "Essox";
        /// <summary>
        /// Identifiers under which LoadTexts looks up the four user texts and, when a lookup yields
        /// nothing, creates them; changing one makes the next load create a new text instead of
        /// finding the stored one.
        /// </summary>
        private const string ESSOX_CONDITIONS_LINK_TEXT = "EssoxConditions_Link";
        private const string ESSOX_CONDITIONS_TITLE_TEXT = "EssoxConditions_Title";
        private const string ESSOX_CONDITIONS_TEXT_TEXT = "EssoxConditions_Text";
        private const string ESSOX_CALCULATOR_LINK_TEXT = "EssoxCalculator_Link";

        /// <summary>
        /// Per-language defaults handed to a user text only when LoadTexts creates it; texts that
        /// already exist keep whatever value is stored and never see these constants again.
        /// </summary>
        private const string ESSOX_CONDITIONS_LINK_TEXT_CS = @"http://";
        private const string ESSOX_CONDITIONS_TITLE_TEXT_CS = @"Podmínky nákupu na splátky (Essox)";
        private const string ESSOX_CONDITIONS_TEXT_TEXT_CS = @"";
        private const string ESSOX_CALCULATOR_LINK_TEXT_CS = @"http://";
        private const string ESSOX_CONDITIONS_LINK_TEXT_SK = @"http://";
        private const string ESSOX_CONDITIONS_TITLE_TEXT_SK = @"Podmínky nákupu na splátky (Essox)";
        private const string ESSOX_CONDITIONS_TEXT_TEXT_SK = @"";
        private const string ESSOX_CALCULATOR_LINK_TEXT_SK = @"http://";
        private const string ESSOX_CONDITIONS_LINK_TEXT_EN = @"http://";
        private const string ESSOX_CONDITIONS_TITLE_TEXT_EN = @"Terms of financing (Essox)";
        private const string ESSOX_CONDITIONS_TEXT_TEXT_EN = @"";
        private const string ESSOX_CALCULATOR_LINK_TEXT_EN = @"http://";
        private const string ESSOX_CONDITIONS_LINK_TEXT_DE = @"http://";
        private const string ESSOX_CONDITIONS_TITLE_TEXT_DE = @"Die einkaufsbedingungen (Essox)";
        private const string ESSOX_CONDITIONS_TEXT_TEXT_DE = @"";
        private const string ESSOX_CALCULATOR_LINK_TEXT_DE = @"http://";

        /// <summary>
        /// Set by LoadValuesFromTagGroup on every load; LoadTexts depends on layoutModule being
        /// assigned first, so it must only be called from there.
        /// </summary>
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;
        private Quaretix.InShop.LayoutModule.TagGroups tagGroups = null;
        private Quaretix.InShop.LayoutModule.Tag tag = null;
        /// <summary>
        /// Ensures the Leave handler on the codebook's minimum-price field is attached once per
        /// instance, so repeated AfterComponentsCreated calls do not stack handlers and show the
        /// warning several times per leave.
        /// </summary>
        private bool eventLeaveCreated = false;
        /// <summary>
        /// Hold the four user texts found or created by LoadTexts; each keeps its previous value if
        /// a later lookup throws, because the catch blocks leave the field untouched.
        /// </summary>
        private UserText utConditionsLink = null;
        private UserText utConditionsTitle = null;
        private UserText utConditionsText = null;
        private UserText utCalculatorLink = null;
        #endregion

        #region Proměnné
        private DesignerInfrastructure infrastructure;
        private List<PaymentElement> paymentElements;
        #endregion

        #region Properties
        public DesignerInfrastructure Infrastructure
        {
            get
            {
                return this.infrastructure;
            }
            set
            {
                this.infrastructure = value;
            }
        }

        public System.Drawing.Image PaymetLogo
        {
            get
            {
                return Properties.Resources.Essox;
            }
        }

        public string PaymentID
        {
            get
            {
                return "ESSOX_LITE";
            }
        }

        public string PaymentFriendlyName
        {
            get
            {
                return "Essox";
            }
        }

        /// <summary>
        /// Built on first access and then cached, so Infrastructure must be set before the first
        /// read, and the captions are taken from the language manager only once. Three text
        /// settings start empty and the boolean one starts false.
        /// </summary>
        public List<PaymentElement> PaymentElements
        {
            get
            {
                if (this.paymentElements == null)
                {
                    this.paymentElements = new List<PaymentElement>();

                    this.paymentElements.Add(new PaymentElement("UserName", this.infrastructure.LanguageManager.GetString(3673), string.Empty, typeof(string), false));
                    this.paymentElements.Add(new PaymentElement("Code", this.infrastructure.LanguageManager.GetString(3674), string.Empty, typeof(string), false));
                    this.paymentElements.Add(new PaymentElement("OM", this.infrastructure.LanguageManager.GetString(3675), string.Empty, typeof(string), false));
                    this.paymentElements.Add(new PaymentElement("Test", this.infrastructure.LanguageManager.GetString(1008), false, typeof(bool), false));
                }
                return this.paymentElements;
            }
        }
        #endregion

        #region IPaymentInterface Members

        /// <summary>
        /// No element needs a custom button action here; returning false leaves the click to the
        /// host.
        /// </summary>
        public bool OnButtonClick(int elementIndex)
        {
            return false;
        }

        /// <summary>
        /// The sender must be the AVPropertyGrid; anything else is ignored. The codebook editor is
        /// reached by walking five Parent levels up from the grid, so if the control nesting
        /// changes, the as-cast yields null, the next access throws, and the exception is only
        /// logged. Example: a minimum price of 2500 on the first call shows the warning and colours
        /// the field salmon; 3000 or more gives white with no dialog.
        /// </summary>
        public void AfterComponentsCreated(object sender)
        {
            #region Zobrazení hlášky při nízké částce

            try
            {
                if (sender is AVPropertyGrid)
                {
                    AVPropertyGrid tmpPropertygrid = (AVPropertyGrid)sender;

                    PaymentsCodebookEdit tmpc = tmpPropertygrid.Parent.Parent.Parent.Parent.Parent as PaymentsCodebookEdit;

                    // Only the first call subscribes and shows the dialog; later calls just
                    // refresh the background colour below.
                    if (!eventLeaveCreated)
                    {
                        tmpc.leMinPrice.Leave += new EventHandler(leMinPrice_Leave);
                        eventLeaveCreated = true;

                        if (tmpc.leMinPrice.Value < 3000)
                        {
                            StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(3668), infrastructure.LanguageManager.GetString(3669), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    // Runs on every call so the colour follows the current value even after the
                    // one-time warning has already been shown.
                    if (tmpc.leMinPrice.Value < 3000)
                        tmpc.leMinPrice.BackColor = Color.LightSalmon;
                    else
                        tmpc.leMinPrice.BackColor = Color.White;
                }
            }
            catch (Exception exc)
            {
                // Any failure, including a broken Parent chain, is logged and swallowed so the
                // codebook editor keeps working.
                ProtocolSender.Instance.LogException(exc, this.infrastructure);
            }

            #endregion
        }

        /// <summary>
        /// The body is empty, so the ref value passes back unchanged for every element.
        /// </summary>
        public void OnValueNeeded(PaymentElement element, PaymentsCodebookEdit codebook, ref object value)
        {
        }

        /// <summary>
        /// Unlike the first check in AfterComponentsCreated, this shows the warning on every leave
        /// while the value stays below 3000, and resets the colour to white as soon as the value
        /// reaches 3000.
        /// </summary>
        private void leMinPrice_Leave(object sender, EventArgs e)
        {
            try
            {
                if (sender is LabeledCurrencyEdit)
                {
                    LabeledCurrencyEdit tmpLCE = sender as LabeledCurrencyEdit;
                    if (tmpLCE.Value < 3000)
                    {
                        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(3668), infrastructure.LanguageManager.GetString(3669), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tmpLCE.BackColor = Color.LightSalmon;
                    }
                    else
                        tmpLCE.BackColor = Color.White;

                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, this.infrastructure);
            }
        }
        /// <summary>
        /// Empty body: the new value reaches the codebook exactly as entered.
        /// </summary>
        public void OnSettingNewValue(PaymentElement element, PaymentsCodebookEdit codebook, ref object value)
        {
        }

        /// <summary>
        /// The form is shown modally only when InitPageFor3DSecure reports success with the
        /// merchant's referrer protocol and domain; on failure nothing is shown and no error is
        /// raised here.
        /// </summary>
        public void ShowPaymentForm(PaymentsCodebookEdit codebook)
        {
            PaymentForm pf = new PaymentForm();

            if (pf.InitPageFor3DSecure("3DSecureForm.html", codebook.GetPaymentMerchantValue("referrerprotocol"), codebook.GetPaymentMerchantValue("referrerdomain"), this.infrastructure))
            {
                pf.Text = infrastructure.LanguageManager.GetString(2680);
                pf.ShowDialog(codebook.ParentForm);
            }
        }

        /// <summary>
        /// Returning false means the host has no reason to offer a button that opens
        /// ShowPaymentForm.
        /// </summary>
        public bool ShowFormButton
        {
            get { return false; }
        }
        #endregion
        /// <summary>
        /// Null until AddOnTabControl builds the tab; SaveData checks it and skips saving while it
        /// is null.
        /// </summary>
        private EssoxPanel essoxPanel = null;

        /// <summary>
        /// The tab is keyed by the name EssoxParametry, so a second call on the same TabControl
        /// does nothing and the existing panel and field stay as they are.
        /// </summary>
        public void AddOnTabControl(TabControl tabControl)
        {
            try
            {
                if (!tabControl.TabPages.ContainsKey("EssoxParametry"))
                {
                    TabPage tabGridPage = new TabPage(infrastructure.LanguageManager.GetString(3602));
                    tabGridPage.Name = "EssoxParametry";
                    tabGridPage.AutoScroll = true;

                    essoxPanel = new EssoxPanel(tag, tagGroups, this.infrastructure);
                    essoxPanel.Dock = DockStyle.Fill;
                    // The panel's flag is cleared while its controls are filled and set again only
                    // after the page has been added to the tab control.
                    essoxPanel.eventsEnabled = false;

                    essoxPanel.cbShowCalculatorLinkCart.Text = infrastructure.LanguageManager.GetString(3603);
                    essoxPanel.cbShowCalculatorLinkDetail.Text = infrastructure.LanguageManager.GetString(3604);
                    essoxPanel.cbShowCalculatorLinkCheckout.Text = infrastructure.LanguageManager.GetString(3605);
                    essoxPanel.cbShowConditionsLinkCheckout.Text = infrastructure.LanguageManager.GetString(3606);
                    // Each edit field's built-in label is blanked and the caption goes into the
                    // separate label beside it, prefixed with a dash.
                    essoxPanel.avleEssoxCalculatorLink.LabelText = string.Empty;
                    essoxPanel.lblEssoxCalculatorLink.Text = " - " + infrastructure.LanguageManager.GetString(3607);
                    essoxPanel.avleEssoxConditionsLink.LabelText = string.Empty;
                    essoxPanel.lblEssoxConditionsLink.Text = " - " + infrastructure.LanguageManager.GetString(3608);
                    essoxPanel.avleEssoxConditionsText.LabelText = string.Empty;
                    essoxPanel.lblEssoxConditionsText.Text = " - " + infrastructure.LanguageManager.GetString(3609);
                    essoxPanel.avleEssoxConditionsTitle.LabelText = string.Empty;
                    essoxPanel.lblEssoxConditionsTitle.Text = " - " + infrastructure.LanguageManager.GetString(3610);
                    // Item order is significant: LoadValuesFromTagGroup maps none, leftcolumn,
                    // rightcolumn and customersection to indexes 0 to 3, so adding or reordering
                    // items needs the same change in that switch.
                    essoxPanel.comboxUsageConditionsLinkPosition.Items.Add(infrastructure.LanguageManager.GetString(3611));
                    essoxPanel.comboxUsageConditionsLinkPosition.Items.Add(infrastructure.LanguageManager.GetString(3612));
                    essoxPanel.comboxUsageConditionsLinkPosition.Items.Add(infrastructure.LanguageManager.GetString(3613));
                    essoxPanel.comboxUsageConditionsLinkPosition.Items.Add(infrastructure.LanguageManager.GetString(3614));
                    essoxPanel.comboxUsageConditionsLinkPosition.SelectedIndex = 0;
                    essoxPanel.lblUsageConditionsLinkPosition.Text = " - " + infrastructure.LanguageManager.GetString(3615) + ": ";

                    // All nine controls share one handler that re-raises the change as
                    // DataChanged. Because they are attached before LoadValuesFromTagGroup fills
                    // the controls, loading stored values can itself raise DataChanged for any
                    // subscriber.
                    essoxPanel.cbShowCalculatorLinkCart.CheckedChanged += new EventHandler(CheckedChanged);
                    essoxPanel.cbShowCalculatorLinkDetail.CheckedChanged += new EventHandler(CheckedChanged);
                    essoxPanel.cbShowCalculatorLinkCheckout.CheckedChanged += new EventHandler(CheckedChanged);
                    essoxPanel.cbShowConditionsLinkCheckout.CheckedChanged += new EventHandler(CheckedChanged);
                    essoxPanel.comboxUsageConditionsLinkPosition.SelectedIndexChanged += new EventHandler(CheckedChanged);
                    essoxPanel.avleEssoxCalculatorLink.TextChanged += new EventHandler(CheckedChanged);
                    essoxPanel.avleEssoxConditionsLink.TextChanged += new EventHandler(CheckedChanged);
                    essoxPanel.avleEssoxConditionsText.TextChanged += new EventHandler(CheckedChanged);
                    essoxPanel.avleEssoxConditionsTitle.TextChanged += new EventHandler(CheckedChanged);

                    // The essoxPanel field is already assigned at this point, which LoadTexts
                    // relies on, since it writes to the field and not to this parameter.
                    LoadValuesFromTagGroup(essoxPanel);

                    tabGridPage.Controls.Add(essoxPanel);

                    tabControl.TabPages.Add(tabGridPage);

                    essoxPanel.eventsEnabled = true;
                }
            }
            catch (Exception exc)
            {
                // A failure anywhere in building the tab is logged with a context label and the
                // tab may simply be absent.
                ProtocolSender.Instance.LogException(exc, this.infrastructure, "Essox platba");
            }
        }

        /// <summary>
        /// Backing delegate for the public DataChanged event, whose accessors add and remove
        /// subscribers here.
        /// </summary>
        event EventHandler ce;

        /// <summary>
        /// Passes the original control as sender, so subscribers can tell which setting changed.
        /// </summary>
        private void CheckedChanged(object sender, EventArgs e)
        {
            if (ce != null)
                ce(sender, e);
        }

        public event EventHandler DataChanged
        {
            add { ce += value; }
            remove { ce -= value; }
        }

        /// <summary>
        /// Persisting is entirely up to the panel; if AddOnTabControl never ran, this is a no-op.
        /// </summary>
        public void SaveData()
        {
            if (essoxPanel != null)
                essoxPanel.SaveData();
        }

        /// <summary>
        /// Creates a fresh LayoutModule on each call, then finds or creates the tag group and its
        /// tag, copies the five stored settings into the panel, and finally loads the user texts.
        /// Any exception after the lookups is logged, leaving the panel with whatever was already
        /// set.
        /// </summary>
        private void LoadValuesFromTagGroup(EssoxPanel essoxPanel)
        {
            try
            {
                layoutModule = new LayoutModule.LayoutModule(infrastructure.DbEngine, infrastructure.LogObject, infrastructure.CacheManager, infrastructure.BusinessCore);

                // Any exception from the lookup is swallowed, so on a first load tagGroups stays
                // null and the group is created below.
                try
                {
                    tagGroups = layoutModule.GetTagGroups(ESSOX_TAGGROUP);
                }
                catch
                {
                }
                if (tagGroups == null)
                {
                    // A new group is marked built-in; it is only saved later if the tag also has
                    // to be created.
                    tagGroups = layoutModule.CreateTagGroup();
                    tagGroups.ISObject.ExternalID = ESSOX_TAGGROUP;
                    tagGroups.Name = ESSOX_TAGGROUP;
                    tagGroups.Description = ESSOX_TAGGROUP;
                    tagGroups.ISObject.AssignAsBultIn();
                }

                try
                {
                    tag = tagGroups.Tags.FindTag(ESSOX_TAGGROUP);
                }
                catch
                {
                }
                // Creating the tag also defines its five properties: four booleans for where the
                // calculator and conditions links appear, and one string for the conditions link
                // position. The whole group is saved once at the end of this block.
                if (tag == null)
                {
                    tag = new Tag(infrastructure.BusinessCore);
                    tag.TagGroups = tagGroups;
                    tag.Name = ESSOX_TAGGROUP;
                    tag.Description = ESSOX_TAGGROUP;
                    tag.TagGroups.Tags.Add(tag);

                    TagProperties tp = new TagProperties(infrastructure.BusinessCore);
                    tp.Name = "ShowCalculatorLink_Cart";
                    tp.TagItem = tag;
                    tp.strType = "System.Boolean";
                    tp.TextID = "ShowCalculatorLink_Cart";
                    tp.Description = infrastructure.LanguageManager.GetString(3603);
                    tag.TagProperties.Add(tp);

                    tp = new TagProperties(infrastructure.BusinessCore);
                    tp.TagItem = tag;
                    tp.Name = "ShowCalculatorLink_Detail";
                    tp.strType = "System.Boolean";
                    tp.TextID = "ShowCalculatorLink_Detail";
                    tp.Description = infrastructure.LanguageManager.GetString(3604);
                    tag.TagProperties.Add(tp);

                    tp = new TagProperties(infrastructure.BusinessCore);
                    tp.TagItem = tag;
                    tp.Name = "ShowCalculatorLink_Checkout";
                    tp.strType = "System.Boolean";
                    tp.TextID = "ShowCalculatorLink_Checkout";
                    tp.Description = infrastructure.LanguageManager.GetString(3605);
                    tag.TagProperties.Add(tp);

                    tp = new TagProperties(infrastructure.BusinessCore);
                    tp.TagItem = tag;
                    tp.Name = "ShowConditionsLink_Checkout";
                    tp.strType = "System.Boolean";
                    tp.TextID = "ShowConditionsLink_Checkout";
                    tp.Description = infrastructure.LanguageManager.GetString(3606);
                    tag.TagProperties.Add(tp);

                    tp = new TagProperties(infrastructure.BusinessCore);
                    tp.TagItem = tag;
                    tp.Name = "UsageConditionsLink_Position";
                    tp.strType = "System.String";
                    tp.TextID = "UsageConditionsLink_Position";
                    tp.Description = infrastructure.LanguageManager.GetString(3615);
                    tag.TagProperties.Add(tp);

                    tagGroups.Save();
                }

                // Each flag falls back to unchecked when the stored value is missing or not a
                // bool, e.g. a property that has never been set.
                object value = tag.GetTagValue("ShowCalculatorLink_Cart");
                if (value != null && value is bool)
                    essoxPanel.cbShowCalculatorLinkCart.Checked = (bool)value;
                else
                    essoxPanel.cbShowCalculatorLinkCart.Checked = false;

                value = tag.GetTagValue("ShowCalculatorLink_Detail");
                if (value != null && value is bool)
                    essoxPanel.cbShowCalculatorLinkDetail.Checked = (bool)value;
                else
                    essoxPanel.cbShowCalculatorLinkDetail.Checked = false;

                value = tag.GetTagValue("ShowCalculatorLink_Checkout");
                if (value != null && value is bool)
                    essoxPanel.cbShowCalculatorLinkCheckout.Checked = (bool)value;
                else
                    essoxPanel.cbShowCalculatorLinkCheckout.Checked = false;

                value = tag.GetTagValue("ShowConditionsLink_Checkout");
                if (value != null && value is bool)
                    essoxPanel.cbShowConditionsLinkCheckout.Checked = (bool)value;
                else
                    essoxPanel.cbShowConditionsLinkCheckout.Checked = false;

                // Stored positions map to combo indexes 0 to 3; a missing, non-string or unknown
                // value selects index 0, the same as none.
                value = tag.GetTagValue("UsageConditionsLink_Position");
                if (value != null && value is string)
                {
                    switch ((string)value)
                    {
                        case "none":
                            essoxPanel.comboxUsageConditionsLinkPosition.SelectedIndex = 0;
                            break;
                        case "leftcolumn":
                            essoxPanel.comboxUsageConditionsLinkPosition.SelectedIndex = 1;
                            break;
                        case "rightcolumn":
                            essoxPanel.comboxUsageConditionsLinkPosition.SelectedIndex = 2;
                            break;
                        case "customersection":
                            essoxPanel.comboxUsageConditionsLinkPosition.SelectedIndex = 3;
                            break;
                        default:
                            essoxPanel.comboxUsageConditionsLinkPosition.SelectedIndex = 0;
                            break;
                    }
                }
                else
                    essoxPanel.comboxUsageConditionsLinkPosition.SelectedIndex = 0;

                // Must run after layoutModule has been created above, since each text lookup goes
                // through it.
                LoadTexts();


            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, this.infrastructure);
            }
        }

        /// <summary>
        /// Repeats one pattern for each of the four texts: look it up by identifier, and if nothing
        /// is found create it with defaults in four languages, mark it built-in and save it, then
        /// add it to the shared text group. Either way the text's current value is copied into the
        /// matching panel field. An exception in any step is logged and stops the remaining texts
        /// from loading.
        /// </summary>
        private void LoadTexts()
        {
            try
            {
                try
                {
                    // A lookup that throws is treated like one that finds nothing, so on first use
                    // a new text is created.
                    utConditionsLink = layoutModule.GetUserText(ESSOX_CONDITIONS_LINK_TEXT);
                }
                catch { }

                if (utConditionsLink == null)
                {
                    utConditionsLink = layoutModule.CreateUserText();
                    utConditionsLink.ISObject.ExternalID = ESSOX_CONDITIONS_LINK_TEXT;
                    utConditionsLink.UserTextIdentifier = ESSOX_CONDITIONS_LINK_TEXT;
                    utConditionsLink.DefaultTextCS = ESSOX_CONDITIONS_LINK_TEXT_CS;
                    utConditionsLink.DefaultTextEN = ESSOX_CONDITIONS_LINK_TEXT_EN;
                    utConditionsLink.DefaultTextSK = ESSOX_CONDITIONS_LINK_TEXT_SK;
                    utConditionsLink.DefaultTextDE = ESSOX_CONDITIONS_LINK_TEXT_DE;
                    utConditionsLink.ISObject.AssignAsBultIn();
                    utConditionsLink.Save();

                    // The text group is only opened or created when a new text has to be added to
                    // it; texts that already exist are never re-added.
                    TextGroup tg = null;
                    try
                    {
                        // This constructor is expected to load the existing group by its name; if
                        // it throws, a new built-in group with the same external and text ID is
                        // created instead.
                        tg = new TextGroup(infrastructure.BusinessCore, ESSOX_TEXT_GROUP, 1, true);
                    }
                    catch { }
                    if (tg == null)
                    {
                        tg = new TextGroup(infrastructure.BusinessCore);
                        tg.ISObject.ExternalID = ESSOX_TEXT_GROUP;
                        tg.ISObject.TextID = ESSOX_TEXT_GROUP;
                        tg.ISObject.AssignAsBultIn();
                    }
                    tg.Add(utConditionsLink);
                    tg.Save();
                    // Shows the value the new text reports after saving, which comes from the
                    // defaults set above.
                    essoxPanel.avleEssoxConditionsLink.Text = utConditionsLink.TextValue;
                }
                else
                {
                    essoxPanel.avleEssoxConditionsLink.Text = utConditionsLink.TextValue;
                }

                // Same find-or-create sequence as above, for the conditions title.
                try
                {
                    utConditionsTitle = layoutModule.GetUserText(ESSOX_CONDITIONS_TITLE_TEXT);
                }
                catch { }

                if (utConditionsTitle == null)
                {
                    utConditionsTitle = layoutModule.CreateUserText();
                    utConditionsTitle.ISObject.ExternalID = ESSOX_CONDITIONS_TITLE_TEXT;
                    utConditionsTitle.UserTextIdentifier = ESSOX_CONDITIONS_TITLE_TEXT;
                    utConditionsTitle.DefaultTextCS = ESSOX_CONDITIONS_TITLE_TEXT_CS;
                    utConditionsTitle.DefaultTextEN = ESSOX_CONDITIONS_TITLE_TEXT_EN;
                    utConditionsTitle.DefaultTextSK = ESSOX_CONDITIONS_TITLE_TEXT_SK;
                    utConditionsTitle.DefaultTextDE = ESSOX_CONDITIONS_TITLE_TEXT_DE;
                    utConditionsTitle.ISObject.AssignAsBultIn();
                    utConditionsTitle.Save();

                    TextGroup tg = null;
                    try
                    {
                        tg = new TextGroup(infrastructure.BusinessCore, ESSOX_TEXT_GROUP, 1, true);
                    }
                    catch { }
                    if (tg == null)
                    {
                        tg = new TextGroup(infrastructure.BusinessCore);
                        tg.ISObject.ExternalID = ESSOX_TEXT_GROUP;
                        tg.ISObject.TextID = ESSOX_TEXT_GROUP;
                        tg.ISObject.AssignAsBultIn();
                    }
                    tg.Add(utConditionsTitle);
                    tg.Save();
                    essoxPanel.avleEssoxConditionsTitle.Text = utConditionsTitle.TextValue;
                }
                else
                {
                    essoxPanel.avleEssoxConditionsTitle.Text = utConditionsTitle.TextValue;
                }


                // Same sequence for the conditions body text, whose defaults are empty in all four
                // languages.
                try
                {
                    utConditionsText = layoutModule.GetUserText(ESSOX_CONDITIONS_TEXT_TEXT);
                }
                catch { }

                if (utConditionsText == null)
                {
                    utConditionsText = layoutModule.CreateUserText();
                    utConditionsText.ISObject.ExternalID = ESSOX_CONDITIONS_TEXT_TEXT;
                    utConditionsText.UserTextIdentifier = ESSOX_CONDITIONS_TEXT_TEXT;
                    utConditionsText.DefaultTextCS = ESSOX_CONDITIONS_TEXT_TEXT_CS;
                    utConditionsText.DefaultTextEN = ESSOX_CONDITIONS_TEXT_TEXT_EN;
                    utConditionsText.DefaultTextSK = ESSOX_CONDITIONS_TEXT_TEXT_SK;
                    utConditionsText.DefaultTextDE = ESSOX_CONDITIONS_TEXT_TEXT_DE;
                    utConditionsText.ISObject.AssignAsBultIn();
                    utConditionsText.Save();

                    TextGroup tg = null;
                    try
                    {
                        tg = new TextGroup(infrastructure.BusinessCore, ESSOX_TEXT_GROUP, 1, true);
                    }
                    catch { }
                    if (tg == null)
                    {
                        tg = new TextGroup(infrastructure.BusinessCore);
                        tg.ISObject.ExternalID = ESSOX_TEXT_GROUP;
                        tg.ISObject.TextID = ESSOX_TEXT_GROUP;
                        tg.ISObject.AssignAsBultIn();
                    }
                    tg.Add(utConditionsText);
                    tg.Save();
                    essoxPanel.avleEssoxConditionsText.Text = utConditionsText.TextValue;
                }
                else
                {
                    essoxPanel.avleEssoxConditionsText.Text = utConditionsText.TextValue;
                }

                // Same sequence for the calculator link, the last of the four texts.
                try
                {
                    utCalculatorLink = layoutModule.GetUserText(ESSOX_CALCULATOR_LINK_TEXT);
                }
                catch { }

                if (utCalculatorLink == null)
                {
                    utCalculatorLink = layoutModule.CreateUserText();
                    utCalculatorLink.ISObject.ExternalID = ESSOX_CALCULATOR_LINK_TEXT;
                    utCalculatorLink.UserTextIdentifier = ESSOX_CALCULATOR_LINK_TEXT;
                    utCalculatorLink.DefaultTextCS = ESSOX_CALCULATOR_LINK_TEXT_CS;
                    utCalculatorLink.DefaultTextEN = ESSOX_CALCULATOR_LINK_TEXT_EN;
                    utCalculatorLink.DefaultTextSK = ESSOX_CALCULATOR_LINK_TEXT_SK;
                    utCalculatorLink.DefaultTextDE = ESSOX_CALCULATOR_LINK_TEXT_DE;
                    utCalculatorLink.ISObject.AssignAsBultIn();
                    utCalculatorLink.Save();

                    TextGroup tg = null;
                    try
                    {
                        tg = new TextGroup(infrastructure.BusinessCore, ESSOX_TEXT_GROUP, 1, true);
                    }
                    catch { }
                    if (tg == null)
                    {
                        tg = new TextGroup(infrastructure.BusinessCore);
                        tg.ISObject.ExternalID = ESSOX_TEXT_GROUP;
                        tg.ISObject.TextID = ESSOX_TEXT_GROUP;
                        tg.ISObject.AssignAsBultIn();
                    }
                    tg.Add(utCalculatorLink);
                    tg.Save();
                    essoxPanel.avleEssoxCalculatorLink.Text = utCalculatorLink.TextValue;
                }
                else
                {
                    essoxPanel.avleEssoxCalculatorLink.Text = utCalculatorLink.TextValue;
                }
            }
            catch (Exception exc)
            {
                // Logged and swallowed; fields already loaded keep their values and the rest of
                // the panel stays as it was.
                ProtocolSender.Instance.LogException(exc, this.infrastructure);
            }
        }
    }
}
