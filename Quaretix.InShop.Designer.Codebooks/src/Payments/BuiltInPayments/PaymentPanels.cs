/*
 * Builds the extra settings tabs of the instalment payments, one panel per payment, on a common
 * base that lays controls out top to bottom and saves them. Each panel keeps three calculator-link
 * check boxes as values of the payment's tag, and its longer settings as user texts under fixed
 * identifiers. SaveData drives a save: it writes the shared values, lets the subclass add its own
 * through StoreTagValues, saves the tag once and then calls SaveTexts. The tag, its tag group and
 * the layout module are resolved lazily when the caller did not supply them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Designer.Codebooks.Payments.BuiltInPayments
{
    /// <summary>
    /// Zalozka vlastniho nastaveni splatkove platby: odkazy na kalkulacku splatek (hodnoty tagu
    /// skupiny tagu platby) a texty platby (uzivatelske texty). Panel dostava tag a skupinu tagu
    /// z platby; dokud je platba nenacetla, najde si je podle jmena skupiny sam.
    /// </summary>
    public class InstalmentPaymentPanel : UserControl
    {
        /// <summary>
        /// Vypnute udalosti: nastavovani hodnot v kodu se nehlasi jako zmena dat.
        /// </summary>
        public bool eventsEnabled = true;

        public CheckBox cbShowCalculatorLinkCart;
        public CheckBox cbShowCalculatorLinkDetail;
        public CheckBox cbShowCalculatorLinkCheckout;

        protected Tag tag;
        protected TagGroups tagGroups;
        protected DesignerInfrastructure infrastructure;
        protected Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
        private string tagGroupName;
        /// <summary>
        /// Vertical layout cursor: each Add helper places its control at this height and moves it
        /// down, so controls stack in the order they are added. The base constructor's three check
        /// boxes take it from 8 to 80.
        /// </summary>
        protected int nextTop = 8;

        /// <summary>
        /// Subclasses add their controls after these three check boxes and then resize the panel to
        /// nextTop + 8, so the 300 pixel height stands only until then.
        /// </summary>
        protected InstalmentPaymentPanel(Tag tag, TagGroups tagGroups, DesignerInfrastructure infrastructure, Quaretix.InShop.LayoutModule.LayoutModule layoutModule, string tagGroupName)
        {
            this.tag = tag;
            this.tagGroups = tagGroups;
            this.infrastructure = infrastructure;
            this.layoutModule = layoutModule;
            this.tagGroupName = tagGroupName;

            cbShowCalculatorLinkCart = AddCheckBox("cbShowCalculatorLinkCart");
            cbShowCalculatorLinkDetail = AddCheckBox("cbShowCalculatorLinkDetail");
            cbShowCalculatorLinkCheckout = AddCheckBox("cbShowCalculatorLinkCheckout");
            this.Size = new Size(440, 300);
        }

        protected CheckBox AddCheckBox(string name)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Name = name;
            checkBox.Location = new Point(8, nextTop);
            checkBox.Size = new Size(420, 20);
            this.Controls.Add(checkBox);
            // A check box takes 24 pixels: its 20 pixel height plus a 4 pixel gap.
            nextTop += 24;
            return checkBox;
        }

        protected Label AddLabel(string name)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Name = name;
            // The label sits 4 pixels below the cursor but advances it by only 20, so the next
            // field starts 16 pixels below the label's top.
            label.Location = new Point(8, nextTop + 4);
            this.Controls.Add(label);
            nextTop += 20;
            return label;
        }

        protected AVLabeledEdit AddEdit(string name, bool multiline)
        {
            AVLabeledEdit edit = new AVLabeledEdit();
            edit.Name = name;
            edit.LabelText = string.Empty;
            edit.Location = new Point(8, nextTop);
            edit.Multiline = multiline;
            edit.Size = new Size(420, multiline ? 60 : 20);
            this.Controls.Add(edit);
            // The advance is the field height plus a 6 pixel gap: 20 + 6 = 26 for a single line,
            // 60 + 6 = 66 for multiline.
            nextTop += multiline ? 66 : 26;
            return edit;
        }

        protected Quaretix.InShop.LayoutModule.LayoutModule LayoutModule
        {
            get
            {
                // Created only on first use and then reused. Panels built with a null module need
                // infrastructure to be non-null at this point.
                if (layoutModule == null)
                    layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(infrastructure.DbEngine, infrastructure.LogObject, infrastructure.CacheManager, infrastructure.BusinessCore);
                return layoutModule;
            }
        }

        /// <summary>
        /// Tag platby; bez tagu z platby se hleda ve skupine tagu se jmenem platby.
        /// </summary>
        protected Tag PaymentTag
        {
            get
            {
                // Lookup runs only while no tag is known. A missing group is fetched by
                // tagGroupName, and the tag is searched in it under that same name. A found tag is
                // cached in the field; if nothing is found the result stays null and the lookup
                // repeats on the next access.
                if (tag == null)
                {
                    if (tagGroups == null)
                        tagGroups = LayoutModule.GetTagGroups(tagGroupName);
                    if (tagGroups != null)
                        tag = tagGroups.Tags.FindTag(tagGroupName);
                }
                return tag;
            }
        }

        /// <summary>
        /// Uzivatelsky text podle identifikatoru; null, pokud neexistuje.
        /// </summary>
        protected UserText GetUserText(string identifier)
        {
            // Only the missing-item exception becomes null; any other failure of the lookup
            // reaches the caller.
            try
            {
                return LayoutModule.GetUserText(identifier);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }

        protected void SaveUserText(string identifier, string value)
        {
            UserText userText = GetUserText(identifier);
            if (userText == null)
            {
                userText = LayoutModule.CreateUserText();
                userText.ISObject.ExternalID = identifier;
                userText.UserTextIdentifier = identifier;
                userText.ISObject.AssignAsBultIn();
            }
            // Saving only a changed value avoids writing texts the user left untouched.
            if (userText.TextValue != value)
            {
                userText.TextValue = value;
                userText.Save();
            }
        }

        /// <summary>
        /// Zapise zaskrtnuti odkazu kalkulacky (a dalsi hodnoty potomka) do tagu platby a ulozi ho.
        /// </summary>
        public void SaveData()
        {
            // All steps share one try block. The first exception is logged with the payment's
            // group name and ends the save, so an error while saving the tag also skips the texts.
            // Texts are saved even when no payment tag could be found.
            try
            {
                Tag paymentTag = PaymentTag;
                if (paymentTag != null)
                {
                    paymentTag.SetTagValue("ShowCalculatorLink_Cart", cbShowCalculatorLinkCart.Checked);
                    paymentTag.SetTagValue("ShowCalculatorLink_Detail", cbShowCalculatorLinkDetail.Checked);
                    paymentTag.SetTagValue("ShowCalculatorLink_Checkout", cbShowCalculatorLinkCheckout.Checked);
                    // Subclass values are set before the single Save, so they are written together
                    // with the calculator flags.
                    StoreTagValues(paymentTag);
                    paymentTag.Save();
                }
                SaveTexts();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure, tagGroupName);
            }
        }

        /// <summary>
        /// Hooks for subclasses; the base panel itself stores only the calculator flags and no
        /// texts.
        /// </summary>
        protected virtual void StoreTagValues(Tag paymentTag)
        {
        }

        protected virtual void SaveTexts()
        {
        }
    }

    /// <summary>
    /// Nastaveni platby Essox: odkazy na kalkulacku a podminky a jejich texty.
    /// </summary>
    public class EssoxPanel : InstalmentPaymentPanel
    {
        private const string ESSOX = "Essox";
        /// <summary>
        /// Values written for the conditions link position, indexed by the combo box's selected
        /// item.
        /// </summary>
        private static readonly string[] LINK_POSITIONS = { "none", "leftcolumn", "rightcolumn", "customersection" };

        public CheckBox cbShowConditionsLinkCheckout;
        public Label lblUsageConditionsLinkPosition;
        public ComboBox comboxUsageConditionsLinkPosition;
        public Label lblEssoxCalculatorLink;
        public AVLabeledEdit avleEssoxCalculatorLink;
        public Label lblEssoxConditionsLink;
        public AVLabeledEdit avleEssoxConditionsLink;
        public Label lblEssoxConditionsTitle;
        public AVLabeledEdit avleEssoxConditionsTitle;
        public Label lblEssoxConditionsText;
        public AVLabeledEdit avleEssoxConditionsText;

        public EssoxPanel(Tag tag, TagGroups tagGroups, DesignerInfrastructure infrastructure)
            : base(tag, tagGroups, infrastructure, null, ESSOX)
        {
            cbShowConditionsLinkCheckout = AddCheckBox("cbShowConditionsLinkCheckout");
            lblUsageConditionsLinkPosition = AddLabel("lblUsageConditionsLinkPosition");
            // The combo box is laid out by hand at the cursor and advances it by 26, like a
            // single-line edit.
            comboxUsageConditionsLinkPosition = new ComboBox();
            comboxUsageConditionsLinkPosition.DropDownStyle = ComboBoxStyle.DropDownList;
            comboxUsageConditionsLinkPosition.Location = new Point(8, nextTop);
            comboxUsageConditionsLinkPosition.Name = "comboxUsageConditionsLinkPosition";
            comboxUsageConditionsLinkPosition.Size = new Size(200, 21);
            this.Controls.Add(comboxUsageConditionsLinkPosition);
            nextTop += 26;
            lblEssoxCalculatorLink = AddLabel("lblEssoxCalculatorLink");
            avleEssoxCalculatorLink = AddEdit("avleEssoxCalculatorLink", false);
            lblEssoxConditionsLink = AddLabel("lblEssoxConditionsLink");
            avleEssoxConditionsLink = AddEdit("avleEssoxConditionsLink", false);
            lblEssoxConditionsTitle = AddLabel("lblEssoxConditionsTitle");
            avleEssoxConditionsTitle = AddEdit("avleEssoxConditionsTitle", false);
            lblEssoxConditionsText = AddLabel("lblEssoxConditionsText");
            avleEssoxConditionsText = AddEdit("avleEssoxConditionsText", true);
            // Layout trace: base 80, check box to 104, label 124, combo box 150, three label and
            // edit pairs to 288, then the last label to 308 and the multiline edit to 374, giving
            // a height of 382.
            this.Size = new Size(440, nextTop + 8);
        }

        protected override void StoreTagValues(Tag paymentTag)
        {
            paymentTag.SetTagValue("ShowConditionsLink_Checkout", cbShowConditionsLinkCheckout.Checked);
            int position = comboxUsageConditionsLinkPosition.SelectedIndex;
            // An index outside the list, such as -1 when nothing is selected, falls back to the
            // first entry, none.
            paymentTag.SetTagValue("UsageConditionsLink_Position", LINK_POSITIONS[position >= 0 && position < LINK_POSITIONS.Length ? position : 0]);
        }

        protected override void SaveTexts()
        {
            SaveUserText("EssoxCalculator_Link", avleEssoxCalculatorLink.Text);
            SaveUserText("EssoxConditions_Link", avleEssoxConditionsLink.Text);
            SaveUserText("EssoxConditions_Title", avleEssoxConditionsTitle.Text);
            SaveUserText("EssoxConditions_Text", avleEssoxConditionsText.Text);
        }
    }

    /// <summary>
    /// Nastaveni platby Cetelem: odkazy na kalkulacku splatek, jeji adresa, nadpis a popis.
    /// </summary>
    public class CetelemPanel : InstalmentPaymentPanel
    {
        private const string CETELEM = "Cetelem2";
        private const string CALCULATOR_LINK_TEXT = "CetelemCalculator_Link";
        private const string CALCULATOR_HEADER_TEXT = "CetelemCalculator_Header";
        private const string CALCULATOR_DESCRIPTION_TEXT = "CetelemCalculator_Description";

        public Label lbCalculatorLink;
        public AVLabeledEdit avleCalculatorLink;
        public Label lbCalculatorHeader;
        public AVLabeledEdit avlCalculatorHeader;
        public Label lbCalculatorDescription;
        public AVLabeledEdit avlCalculatorDescription;

        /// <summary>
        /// This panel takes a layout module from the caller, so the base class creates one lazily
        /// only when null is passed.
        /// </summary>
        public CetelemPanel(Tag tag, TagGroups tagGroups, DesignerInfrastructure infrastructure, Quaretix.InShop.LayoutModule.LayoutModule layoutModule)
            : base(tag, tagGroups, infrastructure, layoutModule, CETELEM)
        {
            lbCalculatorLink = AddLabel("lbCalculatorLink");
            avleCalculatorLink = AddEdit("avleCalculatorLink", false);
            lbCalculatorHeader = AddLabel("lbCalculatorHeader");
            avlCalculatorHeader = AddEdit("avlCalculatorHeader", false);
            lbCalculatorDescription = AddLabel("lbCalculatorDescription");
            avlCalculatorDescription = AddEdit("avlCalculatorDescription", true);
            // Height trace: 80 after the base check boxes, label and edit pairs to 126 and 172,
            // the description label to 192 and its multiline edit to 258, so 266 in total.
            this.Size = new Size(440, nextTop + 8);
        }

        /// <summary>
        /// Nacte texty kalkulacky do poli (nezadany text je prazdny).
        /// </summary>
        public void LoadTexts()
        {
            avleCalculatorLink.Text = GetTextValue(CALCULATOR_LINK_TEXT);
            avlCalculatorHeader.Text = GetTextValue(CALCULATOR_HEADER_TEXT);
            avlCalculatorDescription.Text = GetTextValue(CALCULATOR_DESCRIPTION_TEXT);
        }

        private string GetTextValue(string identifier)
        {
            UserText userText = GetUserText(identifier);
            // A missing text and a text with a null value both show as an empty field.
            return userText != null && userText.TextValue != null ? userText.TextValue : string.Empty;
        }

        protected override void SaveTexts()
        {
            SaveUserText(CALCULATOR_LINK_TEXT, avleCalculatorLink.Text);
            SaveUserText(CALCULATOR_HEADER_TEXT, avlCalculatorHeader.Text);
            SaveUserText(CALCULATOR_DESCRIPTION_TEXT, avlCalculatorDescription.Text);
        }
    }

    /// <summary>
    /// Nastaveni platby Home Credit SK: odkazy na kalkulacku a jeji adresa.
    /// </summary>
    public class HomeCreditSKPanel : InstalmentPaymentPanel
    {
        private const string HOME_CREDIT = "HomeCredit";
        private const string HOME_CREDIT_CALCULATOR_LINK = "HomeCreditCalculatorSK_Link";

        public AVLabeledEdit avleHomeCreditCalculatorLink;

        public HomeCreditSKPanel(Tag tag, TagGroups tagGroups, DesignerInfrastructure infrastructure)
            : base(tag, tagGroups, infrastructure, null, HOME_CREDIT)
        {
            // An 18 pixel gap stands in place of a label and puts the edit at 98; the panel ends
            // at 124 + 8 = 132.
            nextTop += 18;
            avleHomeCreditCalculatorLink = AddEdit("avleHomeCreditCalculatorLink", false);
            this.Size = new Size(440, nextTop + 8);
        }

        protected override void SaveTexts()
        {
            SaveUserText(HOME_CREDIT_CALCULATOR_LINK, avleHomeCreditCalculatorLink.Text);
        }
    }
}
