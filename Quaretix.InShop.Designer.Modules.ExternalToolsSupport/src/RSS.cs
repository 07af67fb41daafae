/*
 * Edits the RSS feed settings of a layout module: on/off, domain, product count, short
 * description, thumbnail and its size, the "new" flag and a per-level feed. Most values live as
 * named values of the "RSS" tag in the "EXTERNALTOOLS" tag group, while shop name and description
 * live in two user texts. The LayoutModule property must be set before LoadSettings, which fills
 * the controls while EventsDisabled keeps the change handlers from writing back. Afterwards each
 * handler copies its control's value into the tag or user text and calls ChangeData. SaveSettings
 * persists the group and the texts and clears the change flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    using Quaretix.InShop.Designer.Codebooks;
    using Quaretix.InShop.LayoutModule;

    public partial class RSS : UserControl, ISettingsInterface
    {
        #region members
        /// <summary>
        /// Source of the tag group and user texts; if it is null, LoadSettings fails inside its
        /// try, the exception is logged and the controls keep their defaults.
        /// </summary>
        private LayoutModule layModule = null;
        /// <summary>
        /// The "RSS" tag that the change handlers write into; SaveSettings persists anything only
        /// when it is non-null.
        /// </summary>
        private Tag tag = null;  //do settings
        /// <summary>
        /// User text "RSS_ShopName", fed by the shop name edit; loaded only when the tag was found.
        /// </summary>
        private UserText textName = null;
        /// <summary>
        /// User text "RSS_ShopDescription", fed by the description edit; loaded only when the tag
        /// was found.
        /// </summary>
        private UserText textDescription = null;
        private TagGroups tagGroups = null;
        /// <summary>
        /// Set by ChangeData, cleared by SaveSettings and exposed through DataChanged.
        /// </summary>
        private bool _dataChanged = false;
        /// <summary>
        /// True while LoadSettings assigns control values, so the change events those assignments
        /// raise neither write back into the tag nor mark the data as changed.
        /// </summary>
        private bool EventsDisabled = false;
        #endregion

        /// <summary>
        /// Kostruktor
        /// </summary>
        public RSS()
        {
            InitializeComponent();
            // Replaces the designer texts with localized strings and rebuilds the level list in
            // the order that RSS_LevelType indexes.
            UpdateGui();
        }

        /// <summary>
        /// ulozi data z controlu do XML
        /// </summary>
        /// <returns></returns>
        public bool SaveSettings()
        {
            // The licence check runs only when RSS is switched on; a failed check returns false
            // before anything is saved, and the change flags stay set.
            if (chbRSSEnabled.Checked)
            {
                if (!CheckRestrictions())
                {
                    return false;
                }
            }

            // Moving focus raises Leave on a numeric edit that still has focus; its Leave handler
            // writes the current Value into the tag before the tag is saved.
            chbRSSEnabled.Focus();



            // With no tag loaded there is nothing to persist, but the change flags are still
            // cleared below.
            if (tag != null)
            {
                tagGroups.Save(true);
                if (textName != null) textName.Save();
                if (textDescription != null) textDescription.Save();
            }
            // Clears both the local flag and the application-wide flag set by ChangeData.
            _dataChanged = false;
            InstanceInfo.Instance.ChangeData = false;
            return true;
        }


        /// <summary>
        /// Nakresli do udanej ikony image, orizne a zakresli puvodni img do Graphicsu
        /// </summary>
        /// <param name="img">Obrazek</param>
        /// <param name="size">velikost na jakou bude oriznut </param>
        /// <param name="keepAspectRatio">zachovat pomer stran?</param>
        /// <returns>Icon</returns>
        private Icon MakeIcon(System.Drawing.Image img, int size, bool keepAspectRatio)
        {
            // The square bitmap of side size is the canvas; parts of it not covered by the drawn
            // image stay transparent.
            Bitmap bitmap = new Bitmap(size, size);
            Graphics g = Graphics.FromImage(bitmap);
            int X, Y, Width, Height;
            float aspectRatio;

            // Only calculate if we're keeping ratio and the image is not a square
            if (keepAspectRatio && img.Height != img.Width)
            {
                // Example with size 32: a 200x100 image gives ratio 2, so it is drawn 32x16 at Y =
                // 8; a 100x200 image gives ratio 0.5, so it is drawn 16x32 at X = 8.
                aspectRatio = (float)img.Width / (float)img.Height;

                // Work out new width and height
                if (aspectRatio > 1) // Landscape
                {
                    Width = size;
                    Height = (int)(size / aspectRatio);
                    X = 0;
                    Y = (size - Height) / 2;
                }
                else // Portrait
                {
                    Width = (int)(size * aspectRatio);
                    Height = size;
                    Y = 0;
                    X = (size - Width) / 2;
                }
            }
            else
            {
                // Square images, or keepAspectRatio false, are stretched over the whole canvas.
                X = Y = 0;
                Width = Height = size;
            }

            // Bicubic interpolation keeps the downscaled image smooth.
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(img, X, Y, Width, Height);
            g.Flush();

            // The icon is built from an HICON created from the drawn bitmap.
            return Icon.FromHandle(bitmap.GetHicon());
        }

        /// <summary>
        /// nacte data z XML do controlu
        /// </summary>
        /// <returns></returns>
        public bool LoadSettings()
        {
            // Reset in the finally block, so the handlers work again even after a failed load.
            EventsDisabled = true;
            try
            {
                tagGroups = layModule.GetTagGroups("EXTERNALTOOLS");

                if (tagGroups != null)
                    tag = tagGroups.Tags.FindTag("RSS");

                // Every control assignment below runs only when the "RSS" tag exists.
                if (tag != null)
                {
                    object val;

                    val = tag.GetTagValue("RSS_Enabled");
                    // Each stored value is applied only when it has the expected type; otherwise
                    // the control keeps its current value.
                    if (val is bool) chbRSSEnabled.Checked = (bool)val;

                    // Here the check only shows the licence message; its result does not change
                    // the loaded checkbox. The assignment above has already fired the checkbox
                    // handler, which enables the settings panel before testing EventsDisabled.
                    if (chbRSSEnabled.Checked)
                    {
                        CheckRestrictions();
                    }

                    val = tag.GetTagValue("RSS_Domain");
                    if (val is string) lDomainRSS.Text = (string)val;

                    // An empty domain falls back to the WWWAddress entry of the config section
                    // "Shop.Connection." plus the warehouse index, e.g. index 2 reads section
                    // "Shop.Connection.2". The value is written into the tag so it gets saved, but
                    // the change flags are not set.
                    if (String.IsNullOrEmpty(lDomainRSS.Text))
                    {
                        String iniKey = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
                        lDomainRSS.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(iniKey, "WWWAddress");
                        tag.SetTagValue("RSS_Domain", lDomainRSS.Text);
                    }

                    val = tag.GetTagValue("RSS_ProductCount");
                    if (val is Int32) ceRSSCount.Value = (Int32)val;

                    val = tag.GetTagValue("RSS_ShortDescription");
                    if (val is bool) chbRSSDescrEnabled.Checked = (bool)val;

                    val = tag.GetTagValue("RSS_Thumbnail");
                    if (val is bool) chbRSSThumbEnabled.Checked = (bool)val;

                    val = tag.GetTagValue("RSS_ThumbWidth");
                    if (val is Int32) chbRSSThumbWidth.Value = (Int32)val;

                    val = tag.GetTagValue("RSS_ThumbHeight");
                    if (val is Int32) chbRSSThumbHeight.Value = (Int32)val;

                    val = tag.GetTagValue("RSS_FlagNewEnabled");
                    if (val is bool) cbFlagNewEnabled.Checked = (bool)val;

                    val = tag.GetTagValue("RSS_LevelEnabled");
                    if (val is bool) chbRSS_LevelEnabled.Checked = (bool)val;

                    val = tag.GetTagValue("RSS_LevelType");
                    // The level is kept as a string holding the list index, e.g. "2" selects the
                    // third item. A non-numeric or out-of-range value throws, which skips the shop
                    // name and description loading below.
                    if (val is string) cbbRSSLevel.SelectedIndex = System.Convert.ToInt32(val);

                    textName = layModule.GetUserText("RSS_ShopName");
                    if (textName != null) lShopNameRSS.Text = textName.TextValue;
                    // An empty RSS shop name shows the layout module's "ShopName" text instead;
                    // the user text itself is not changed here.
                    if (String.IsNullOrEmpty(lShopNameRSS.Text))
                    {
                        lShopNameRSS.Text = layModule.GetTextValue("ShopName");
                    }

                    textDescription = layModule.GetUserText("RSS_ShopDescription");
                    if (textDescription != null) lRSSDescr.Text = textDescription.TextValue;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the method still reports success.
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                EventsDisabled = false;
            }
            return true;
        }

        /// <summary>
        /// handler zmeny dat - signalizace
        /// </summary>
        public void ChangeData()
        {
            // Marks both this page and the whole application as holding unsaved changes.
            _dataChanged = true;
            InstanceInfo.Instance.ChangeData = true;
        }



        private void UpdateGui()
        {
            try
            {
                // Each text is the language manager string with the given id.
                txDescription.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2981);

                this.chbRSSEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2973);

                lShopNameRSS.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2974);
                lRSSDescr.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2976);
                lDomainRSS.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2975);
                lProductCount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2977);
                lProductImageHeight.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2980);
                lProductImageWidth.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2979);
                cbFlagNewEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2991);
                chbRSSDescrEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2990);
                chbRSSThumbEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2989);

                this.gbRSSItems.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2982);

                // The item order must match the indexes stored in RSS_LevelType.
                this.cbbRSSLevel.Items.Clear();
                this.cbbRSSLevel.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2984));
                this.cbbRSSLevel.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2985));
                this.cbbRSSLevel.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2986));
                this.cbbRSSLevel.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2987));
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }


        private Boolean CheckRestrictions()
        {
            // Starts as true, so demo mode, unloaded restrictions, a missing key or an exception
            // all allow RSS.
            Boolean retVal = true;
            try
            {
                MSRestrictions.Instance.TryLoadData();
                if (MSRestrictions.Instance.IsDemo)
                {
                }
                else
                {
                    if (MSRestrictions.Instance.Loaded && MSRestrictions.Instance.RestrictionProxyList != null)
                    {
                        // Scans for the first "rss_enabled" restriction; the break below stops
                        // after it, so later duplicates are ignored.
                        foreach (MSRestrictionProxy proxy in MSRestrictions.Instance.RestrictionProxyList)
                        {
                            if (proxy.Key == "rss_enabled")
                            {
                                // A non-boolean value throws here; the catch logs it and the check
                                // still passes.
                                bool value = (Boolean)proxy.Value;
                                // Fails only when RSS is being enabled and the licence forbids it;
                                // the message is formatted with the proxy's licence text.
                                if ((chbRSSEnabled.Checked) && !value)
                                {
                                    retVal = false;
                                    StandardHTMLDialog.Show(
                                       InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                                       string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3797), proxy.Licence),
                                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            return retVal;
        }

        #region ISettingsInterface Members

        /// <summary>
        /// popis
        /// </summary>
        public string Description
        {
            get
            {
                // Localized page caption.
                return InstanceInfo.Infrastructure.LanguageManager.GetString(2983);
            }
        }

        /// <summary>
        /// data byly zmeneny ?
        /// </summary>
        public bool DataChanged
        {
            get
            {
                return _dataChanged;
            }
        }

        /// <summary>
        /// image
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                return Quaretix.InShop.Designer.Modules.ExternalToolsSupport.Properties.Resources.search_rss_nadpis;
            }
        }
        #endregion

        #region LayoutModule Members

        /// <summary>
        /// layout modul - samotna props mozna jde pouzit jen jako prop do @designeru
        /// </summary>
        public LayoutModule LayoutModule
        {
            get
            {
                return layModule;
            }
            set
            {
                // Must be assigned before LoadSettings, which reads the tag group and user texts
                // from it.
                layModule = value;
            }
        }
        #endregion

        #region eventy
        /// <summary>
        /// Wired to both TextChanged and Leave, so the count is written on every edit and again
        /// when focus leaves the field.
        /// </summary>
        private void currencyEdit3_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {
                    this.tag.SetTagValue("RSS_ProductCount", this.ceRSSCount.Value);
                    this.ChangeData();
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Stores whether items show a short description.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {
                    this.tag.SetTagValue("RSS_ShortDescription", this.chbRSSDescrEnabled.Checked);
                    this.ChangeData();
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Stores whether items show a product thumbnail.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {
                    this.tag.SetTagValue("RSS_Thumbnail", this.chbRSSThumbEnabled.Checked);
                    this.ChangeData();
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void chbOpenSearchEnabled_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs before the EventsDisabled test, so the panel also follows the value set
                // during LoadSettings.
                this.pOpenSearch.Enabled = this.chbRSSEnabled.Checked;
                if (!EventsDisabled)
                {
                    // Unchecking re-enters this handler: that nested call passes the check,
                    // because it fails only when checked, disables the panel, writes false and
                    // marks the change; this outer call then writes false again.
                    if (!CheckRestrictions())
                    {
                        this.chbRSSEnabled.Checked = false;
                    }
                    this.tag.SetTagValue("RSS_Enabled", this.chbRSSEnabled.Checked);
                    this.ChangeData();
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void lDomainOpenSearch_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {
                    // Stores the domain typed by the user.
                    this.tag.SetTagValue("RSS_Domain", this.lDomainRSS.Text);
                    this.ChangeData();
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Wired to TextChanged and Leave, like the product count.
        /// </summary>
        private void chbOpenSearchThumbWidth_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {
                    this.tag.SetTagValue("RSS_ThumbWidth", this.chbRSSThumbWidth.Value);
                    this.ChangeData();
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Wired to TextChanged and Leave, like the product count.
        /// </summary>
        private void chbOpenSearchThumbHeight_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {
                    this.tag.SetTagValue("RSS_ThumbHeight", this.chbRSSThumbHeight.Value);
                    this.ChangeData();
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void lShopNameOpenSearch_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {
                    // Writes into the user text, not the tag; it reaches storage through
                    // textName.Save in SaveSettings.
                    textName.TextValue = this.lShopNameRSS.Text;
                    this.ChangeData();
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void lOpenSearchDescr_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {
                    // Writes into the user text, not the tag; it reaches storage through
                    // textDescription.Save in SaveSettings.
                    textDescription.TextValue = this.lRSSDescr.Text;
                    this.ChangeData();
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void chbRSS_LevelEnabled_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The level list is enabled only while per-level feeds are allowed, including when
                // the value comes from LoadSettings.
                cbbRSSLevel.Enabled = chbRSS_LevelEnabled.Checked;
                if (!EventsDisabled)
                {
                    this.tag.SetTagValue("RSS_LevelEnabled", this.chbRSS_LevelEnabled.Checked);
                    this.ChangeData();
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbbRSSLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {
                    // Stored as the index string that LoadSettings converts back with
                    // Convert.ToInt32.
                    this.tag.SetTagValue("RSS_LevelType", cbbRSSLevel.SelectedIndex.ToString());
                    this.ChangeData();
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbFlagNewEnabled_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!EventsDisabled)
                {
                    // Stores whether the "new" flag applies when new products are selected.
                    this.tag.SetTagValue("RSS_FlagNewEnabled", this.cbFlagNewEnabled.Checked);
                    this.ChangeData();
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        #endregion
    }
}
