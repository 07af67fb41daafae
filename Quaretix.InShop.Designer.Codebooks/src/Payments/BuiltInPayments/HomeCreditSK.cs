/*
 * Plugs the Home Credit payment (ID HOMECREDIT_SK) into the designer's payments codebook. It
 * declares the gateway's grid settings, replaces a non-positive expiration with 30, and adds a tab
 * for the calculator link. When that tab is first added, LoadTags finds or creates a built-in
 * "HomeCredit" tag group and tag with three boolean properties and copies them into the panel's
 * checkboxes, and LoadUserTexts reads the calculator link user text into the panel. Edits in the
 * tab are re-raised as DataChanged, and SaveData hands saving to the panel, so AddOnTabControl
 * must have run first. Infrastructure must be set before PaymentElements or the tab are used,
 * since both read language strings from it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Designer.Codebooks.Payments;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Designer.Codebooks.Payments.BuiltInPayments
{
	public class HomeCreditSK : IPaymentInterface
	{
        /// <summary>
        /// Created in AddOnTabControl and kept for SaveData; stays null until the tab has been
        /// added.
        /// </summary>
        HomeCreditSKPanel homeCreditSKPanel = null;
        Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;
        /// <summary>
        /// User text record keyed by HOME_CREDIT_CALCULATOR_LINK, loaded or newly created by
        /// LoadUserTexts; its TextValue fills the link editor.
        /// </summary>
        UserText homeCreditCalculatorLink = null;

        /// <summary>
        /// Key of the user text that holds the calculator link; also used as the context label when
        /// loading that text fails.
        /// </summary>
        const string HOME_CREDIT_CALCULATOR_LINK = "HomeCreditCalculatorSK_Link";
        /// <summary>
        /// Used as the tag group's ExternalID and Name and as the tag's Name, so the lookups and
        /// the creation in LoadTags must agree on it.
        /// </summary>
        const string HOME_CREDIT = "HomeCredit";
        
        /// <summary>
        /// Filled by LoadTags and kept in fields across calls rather than reset.
        /// </summary>
        TagGroups tagGroups = null;
        Tag tag = null;

        /// <summary>
        /// Infrastruktura
        /// </summary>
		DesignerInfrastructure infrastructure;

        public Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure
		{
			get
			{
				return infrastructure;
			}
			set
			{
				infrastructure = value;
			}
		}

		List<PaymentElement> paymentElements;

	    public System.Drawing.Image PaymetLogo
		{
			get { return Properties.Resources.image001; }
		}

		public string PaymentID
		{
			get { return "HOMECREDIT_SK"; }
		}

		public string PaymentFriendlyName
		{
			get { return "Home Credit, Home Credit International"; }
		}

		/// <summary>
		/// Built on first read and then reused, so infrastructure must be set beforehand. The
		/// position of each element is the item index the grid uses elsewhere: Expiration is sixth,
		/// which is why AfterComponentsCreated and OnSettingNewValue address Items[5], and
		/// inserting or reordering elements means updating those indices. Expiration starts at
		/// int.MinValue, a non-positive value that OnSettingNewValue replaces with 30 when a value
		/// is set.
		/// </summary>
		public List<PaymentElement> PaymentElements
		{
			get
			{
				if (paymentElements == null)
				{
					paymentElements = new List<PaymentElement>();
					paymentElements.Add(new PaymentElement("ShopIdentity", infrastructure.LanguageManager.GetString(2144), string.Empty, typeof(string), false));
					paymentElements.Add(new PaymentElement("Key", infrastructure.LanguageManager.GetString(2145), string.Empty, typeof(string), false));
					paymentElements.Add(new PaymentElement("Test", infrastructure.LanguageManager.GetString(1008), false, typeof(bool), false));
					paymentElements.Add(new PaymentElement("SetOrderAsPaid", infrastructure.LanguageManager.GetString(2146), false, typeof(bool), false));
					paymentElements.Add(new PaymentElement("ProductSet", infrastructure.LanguageManager.GetString(2147), string.Empty, typeof(string), false));
					paymentElements.Add(new PaymentElement("Expiration", infrastructure.LanguageManager.GetString(996), int.MinValue, typeof(int), false));
				}
				return paymentElements;
			}

		}

		public bool OnButtonClick(int elementIndex)
		{
			return false;
		}
        
        /// <summary>
        /// Turns the Expiration editor (item 5) into a whole-number field: left aligned, decimal
        /// separator ignored, number formats cleared and input limited to 3 characters, so at most
        /// 999.
        /// </summary>
        public void AfterComponentsCreated(object sender)
		{
			((CurrencyEdit)((AVPropertyGrid)sender).Items[5].Component).TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			((CurrencyEdit)((AVPropertyGrid)sender).Items[5].Component).IgnoreDecimalSeparator = true;
			((CurrencyEdit)((AVPropertyGrid)sender).Items[5].Component).NumberFormat = ((CurrencyEdit)((AVPropertyGrid)sender).Items[5].Component).TruncateNumberFormat = string.Empty;
			((CurrencyEdit)((AVPropertyGrid)sender).Items[5].Component).MaxLength = 3;
		}

		public void OnValueNeeded(PaymentElement element, PaymentsCodebookEdit codebook, ref object value)
		{
		}

		/// <summary>
		/// Only the Expiration element is handled; every other element passes through untouched.
		/// </summary>
		public void OnSettingNewValue(PaymentElement element, PaymentsCodebookEdit codebook, ref object value)
		{
			// The name match is case-insensitive. The value must arrive as a boxed double, since
			// unboxing a boxed int as double throws InvalidCastException. A value of 0 or -5
			// becomes 30.0 and is written back to grid item 5 so the editor shows the substitute,
			// while positive values pass unchanged.
			if (element.ValueName.ToLower().CompareTo("expiration") == 0)
				if ((double)value <= 0)
				{
					value = Convert.ToDouble(30);
					codebook.PropertyGrid.Items[5].Value = value;
				}

		}

		public void ShowPaymentForm(PaymentsCodebookEdit codebook)
		{
		}

		public bool ShowFormButton
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Adds the tab only once: if a tab named "EssoxParametry" already exists the call does
		/// nothing, so repeated calls neither duplicate it nor reload the panel. Any exception is
		/// logged under "Home Credit SK" and swallowed, and if it happens before TabPages.Add the
		/// tab is not shown.
		/// </summary>
		public void AddOnTabControl(System.Windows.Forms.TabControl tabControl)
		{
            try
            {
                // zobrazit pouze v pripade, ze neexistuje
                if (!tabControl.TabPages.ContainsKey("EssoxParametry"))
                {
                    TabPage tabPage = new TabPage(infrastructure.LanguageManager.GetString(3602));
                    tabPage.Name = "EssoxParametry";
                    tabPage.AutoScroll = true;

                    homeCreditSKPanel = new HomeCreditSKPanel(tag, tagGroups, infrastructure);
                    homeCreditSKPanel.Dock = DockStyle.Fill;
                    // Held false while labels, handlers and loaded values are applied, and set
                    // true only after the tab has been added.
                    homeCreditSKPanel.eventsEnabled = false;

                    homeCreditSKPanel.avleHomeCreditCalculatorLink.LabelText = infrastructure.LanguageManager.GetString(3685); //Link na kalkulačku

                    homeCreditSKPanel.cbShowCalculatorLinkCart.Text = infrastructure.LanguageManager.GetString(3686);  //Zobrazit v košíku
                    homeCreditSKPanel.cbShowCalculatorLinkDetail.Text = infrastructure.LanguageManager.GetString(3687);  //Zobrazit v detailu zboží
                    homeCreditSKPanel.cbShowCalculatorLinkCheckout.Text = infrastructure.LanguageManager.GetString(3688);  //Zobrazit v objednávce

                    // Handlers are attached before LoadTags fills the checkboxes, so a loaded
                    // value that changes a checkbox already fires CheckedChanged and so
                    // DataChanged.
                    homeCreditSKPanel.avleHomeCreditCalculatorLink.TextChanged +=new EventHandler(Changed);
                    homeCreditSKPanel.cbShowCalculatorLinkCart.CheckedChanged += new EventHandler(Changed);
                    homeCreditSKPanel.cbShowCalculatorLinkDetail.CheckedChanged += new EventHandler(Changed);
                    homeCreditSKPanel.cbShowCalculatorLinkCheckout.CheckedChanged += new EventHandler(Changed);

                    LoadTags(homeCreditSKPanel);
                   
                    LoadUserTexts(homeCreditSKPanel);

                    tabPage.Controls.Add(homeCreditSKPanel);
                    tabControl.TabPages.Add(tabPage);
                    homeCreditSKPanel.eventsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, infrastructure, "Home Credit SK");
            }
		}

        /// <summary>
        /// Nacist nastaveni tag
        /// </summary>
        private void LoadTags(HomeCreditSKPanel homeCreditSKPanel)
        {
            try
            {
                // One LayoutModule is created lazily and kept in the field for later calls.
                if (layoutModule == null)
                    layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(infrastructure.DbEngine, infrastructure.LogObject, infrastructure.CacheManager, infrastructure.BusinessCore);
                
                // A failed lookup is swallowed and treated like a missing group, which is then
                // created as a built-in group with HOME_CREDIT as its ExternalID and Name.
                try
                {
                    tagGroups = layoutModule.GetTagGroups(HOME_CREDIT);
                }
                catch { }
                if (tagGroups == null)
                {
                    tagGroups = layoutModule.CreateTagGroup();
                    tagGroups.ISObject.ExternalID = HOME_CREDIT;
                    tagGroups.Name = HOME_CREDIT;
                    tagGroups.Description = "Home Credit";
                    tagGroups.ISObject.AssignAsBultIn();
                }

                // Same pattern for the tag: when FindTag throws or returns null, a new tag is
                // built with three boolean properties whose names are the keys read back below.
                try
                {
                    tag = tagGroups.Tags.FindTag(HOME_CREDIT);
                }
                catch { }
                if (tag == null)
                {
                    tag = new Tag(infrastructure.BusinessCore);
                    tag.TagGroups = tagGroups;
                    tag.Name = HOME_CREDIT;
                    tag.Description = "Home Credit";
                    tag.TagGroups.Tags.Add(tag);

                    TagProperties tp;

                    tp = new TagProperties(infrastructure.BusinessCore);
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

                    // Save runs only on this creation path; a tag that was found is only read,
                    // never saved here.
                    tagGroups.Save();
                }

                // Anything other than a stored bool, including null, leaves the checkbox
                // unchecked; the same rule holds for the Detail and Checkout values below.
                object value = tag.GetTagValue("ShowCalculatorLink_Cart");
                if (value != null && value is bool)
                    homeCreditSKPanel.cbShowCalculatorLinkCart.Checked = (bool)value;
                else
                    homeCreditSKPanel.cbShowCalculatorLinkCart.Checked = false;

                value = tag.GetTagValue("ShowCalculatorLink_Detail");
                if (value != null && value is bool)
                    homeCreditSKPanel.cbShowCalculatorLinkDetail.Checked = (bool)value;
                else
                    homeCreditSKPanel.cbShowCalculatorLinkDetail.Checked = false;

                value = tag.GetTagValue("ShowCalculatorLink_Checkout");
                if (value != null && value is bool)
                    homeCreditSKPanel.cbShowCalculatorLinkCheckout.Checked = (bool)value;
                else
                    homeCreditSKPanel.cbShowCalculatorLinkCheckout.Checked = false;

            }
            catch (Exception ex)
            {
                // Logged and swallowed; checkboxes set before the failure keep their states.
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, infrastructure, "Home Credit SK");
            }
        }

        /// <summary>
        /// Nahrát data z usetext
        /// </summary>
        private void LoadUserTexts(HomeCreditSKPanel homeCreditSKPanel)
        {
            try
            {
                // Creates a fresh LayoutModule on each call, replacing the one LoadTags kept in
                // the field.
                layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(infrastructure.DbEngine, infrastructure.LogObject, infrastructure.CacheManager, infrastructure.BusinessCore);
                
                try
                {
                    // Only EdbItmNotExists is handled here: the missing text is created in memory
                    // with its TextID set, and the exception is still logged under the link key.
                    homeCreditCalculatorLink = layoutModule.GetUserText(HOME_CREDIT_CALCULATOR_LINK);
                }
                catch (EdbItmNotExists ex)
                {
                    homeCreditCalculatorLink = layoutModule.CreateUserText();
                    homeCreditCalculatorLink.TextID = HOME_CREDIT_CALCULATOR_LINK;
                    Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, infrastructure, HOME_CREDIT_CALCULATOR_LINK);
                }

                homeCreditSKPanel.avleHomeCreditCalculatorLink.Text = homeCreditCalculatorLink.TextValue;
            }
            catch (Exception ex)
            {
                // Other failures end here and leave the link editor's text unchanged.
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, infrastructure, "Home Credit SK: " + HOME_CREDIT_CALCULATOR_LINK);
            }
        }

        /// <summary>
        /// Udalost po vyvolani libovolne zmeny v tabu Home Credit SK
        /// </summary>
        private void Changed(object sender, EventArgs e)
        {
            try
            {
                // Forwards the original sender and event args; with no subscribers the change is
                // dropped.
                if (DataChanged != null)
                    DataChanged(sender, e);
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, infrastructure, "Home Credit SK");
            }
        }
        
		public event EventHandler DataChanged;

		#region IPaymentInterface Members

        /// <summary>
        /// Uloz data
        /// </summary>
		public void SaveData()
		{
            // Delegates saving to the panel created by AddOnTabControl, so the tab must have been
            // added before this is called.
            homeCreditSKPanel.SaveData();
		}

		#endregion

	}
}
