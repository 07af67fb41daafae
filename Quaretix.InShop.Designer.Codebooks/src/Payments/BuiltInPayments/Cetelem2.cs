/*
 * Adds a built-in payment method to the designer's payment codebook. It reports a fixed ID, name
 * and logo, declares three editable payment elements, and adds a settings tab for
 * instalment-calculator links. AddOnTabControl builds the settings panel, wires its controls to
 * DataChanged and loads three link flags from a layout tag. SaveData later passes saving to that
 * panel. AfterComponentsCreated finds the codebook editor above the property grid and flags any
 * minimum order price below the provider minimum. Infrastructure must be set before any member
 * that reads language strings or the database.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using System.Drawing;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Codebooks.Payments.BuiltInPayments
{
    /// <summary>
    /// Implementuje funkcionalitu platby pres Cetelem
    /// </summary>
    public class Cetelem2 : IPaymentInterface
    {
        /// <summary>
        /// Lowest minimum order price accepted without a warning; both AfterComponentsCreated and
        /// leMinPrice_Leave compare against it with a strict less-than.
        /// </summary>
        private const int PROVIDER_MIN_PRICE = 2500;
        /// <summary>
        /// Used twice in LoadValuesFromTagGroup: as the tag group name and as the name of the tag
        /// looked up inside that group.
        /// </summary>
        private const string CETELEM_TAGGROUP = "Cetelem2";
        private const string CETELEM_TEXT_GROUP = "Cetelem";
        private const string CETELEM_PROPERTIES = "Cetelem2";

        #region Vars

        /// <summary>
        /// Layout state for the settings tab; these three fields stay null until
        /// LoadValuesFromTagGroup assigns them.
        /// </summary>
        Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;
        Quaretix.InShop.LayoutModule.TagGroups tagGroups = null;
        Quaretix.InShop.LayoutModule.Tag tag = null;
        /// <summary>
        /// Created only by AddOnTabControl; until then SaveData does nothing.
        /// </summary>
        private CetelemPanel cetelemPanel;

        /// <summary>
        /// Makes the Leave handler and the first warning dialog happen once per instance, even
        /// though AfterComponentsCreated may run many times.
        /// </summary>
        bool eventLeaveCreated = false;

        UserText utConditionsLink = null;
        UserText utConditionsTitle = null;
        UserText utConditionsText = null;
        UserText utCalculatorLink = null;

        /// <summary>
        /// Keys and per-language defaults (CS, SK, EN, DE) for four user texts: conditions link,
        /// title, text and calculator link.
        /// </summary>
        const string ESSOX_CONDITIONS_LINK_TEXT = "EssoxConditions_Link";
        const string ESSOX_CONDITIONS_TITLE_TEXT = "EssoxConditions_Title";
        const string ESSOX_CONDITIONS_TEXT_TEXT = "EssoxConditions_Text";
        const string ESSOX_CALCULATOR_LINK_TEXT = "EssoxCalculator_Link";

        const string ESSOX_CONDITIONS_LINK_TEXT_CS = "http://";
        const string ESSOX_CONDITIONS_TITLE_TEXT_CS = "Podmínky nákupu na splátky (Essox)";
        const string ESSOX_CONDITIONS_TEXT_TEXT_CS = "";
        const string ESSOX_CALCULATOR_LINK_TEXT_CS = "http://";

        const string ESSOX_CONDITIONS_LINK_TEXT_SK = "http://";
        const string ESSOX_CONDITIONS_TITLE_TEXT_SK = "Podmínky nákupu na splátky (Essox)";
        const string ESSOX_CONDITIONS_TEXT_TEXT_SK = "";
        const string ESSOX_CALCULATOR_LINK_TEXT_SK = "http://";

        const string ESSOX_CONDITIONS_LINK_TEXT_EN = "http://";
        const string ESSOX_CONDITIONS_TITLE_TEXT_EN = "Terms of financing (Essox)";
        const string ESSOX_CONDITIONS_TEXT_TEXT_EN = "";
        const string ESSOX_CALCULATOR_LINK_TEXT_EN = "http://";

        const string ESSOX_CONDITIONS_LINK_TEXT_DE = "http://";
        const string ESSOX_CONDITIONS_TITLE_TEXT_DE = "Die einkaufsbedingungen (Essox)";
        const string ESSOX_CONDITIONS_TEXT_TEXT_DE = "";
        const string ESSOX_CALCULATOR_LINK_TEXT_DE = "http://";

        DesignerInfrastructure infrastructure;
        List<PaymentElement> paymentElements;
        #endregion Vars

        #region IPaymentInterface Members

        /// <summary>
        /// Must be assigned before PaymentElements, AddOnTabControl or the validation handlers run,
        /// because all of them read LanguageManager or the database through it.
        /// </summary>
        public DesignerInfrastructure Infrastructure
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


        /// <summary>
        /// Vrátí logo Cetelemu
        /// </summary>
        public System.Drawing.Image PaymetLogo
        {
            get { return Quaretix.InShop.Designer.Codebooks.Properties.Resources.Cetelem; }
        }
        /// <summary>
        /// Vrátí identifikátor platební metody, který je nutno přidat do databáze v tabulku input_values s klíčem Platby.Platforma, kongo zviditelní uživateli všechny položky, které přidá tato platba do databáze
        /// </summary>
        public string PaymentID
        {
            get { return "CETELEM2"; }
        }
        /// <summary>
        /// Vrátí dodavatele platební metody
        /// </summary>
        public string PaymentFriendlyName
        {
            get { return CETELEM_TEXT_GROUP; }
        }
        /// <summary>
        /// Vrátí vlastnosti, která se budou editovat na panelu pro Cetelem platbu.
        /// </summary>
        public List<PaymentElement> PaymentElements
        {
            get
            {
                // Built lazily on the first read and then cached. Labels are therefore taken from
                // LanguageManager only once, and later reads return the same list instance.
                if (paymentElements == null)
                {
                    paymentElements = new List<PaymentElement>();
                    // Two text elements with empty defaults and one Boolean element defaulting to
                    // false; the last argument is false for all three.
                    paymentElements.Add(new PaymentElement("Code", infrastructure.LanguageManager.GetString(4013), string.Empty,typeof(String),false));
                    paymentElements.Add(new PaymentElement("Material", infrastructure.LanguageManager.GetString(4014), string.Empty, typeof(String), false));
                    paymentElements.Add(new PaymentElement("Test", infrastructure.LanguageManager.GetString(1008), false, typeof(Boolean), false));
                }
                return paymentElements;
            }
        }
        /// <summary>
        /// Voláno při kliknutí na button.
        /// </summary>
        /// <param name="elementIndex">Index položky ve vlastnostech platby na kterou se kliklo</param>
        public bool OnButtonClick(int elementIndex)
        {
            // No element reacts to a button, so every index returns false.
            return false;
        }

        public void AfterComponentsCreated(object sender)
        {
            try
            {
                if (sender is AVPropertyGrid)
                {
                    AVPropertyGrid avProps = sender as AVPropertyGrid;
                    // Walks five parents up from the property grid to reach the codebook editor.
                    // If the layout differs, the cast yields null and the resulting exception is
                    // caught and logged below.
                    PaymentsCodebookEdit pce = avProps.Parent.Parent.Parent.Parent.Parent as PaymentsCodebookEdit;

                    // The first call subscribes to Leave and may show the warning. Later calls
                    // only refresh the background colour.
                    if (!eventLeaveCreated)
                    {
                        pce.leMinPrice.Leave +=new EventHandler(leMinPrice_Leave);
                        eventLeaveCreated = true;

                        if (pce.leMinPrice.Value < PROVIDER_MIN_PRICE) StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(3668), infrastructure.LanguageManager.GetString(4015), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // A minimum order price under PROVIDER_MIN_PRICE is shown in salmon, for example 2499
                    // is highlighted and 2500 is not.
                    if (pce.leMinPrice.Value < PROVIDER_MIN_PRICE) pce.leMinPrice.BackColor = Color.LightSalmon;
                    else pce.leMinPrice.BackColor = Color.White;
                }
            }
            catch (Exception ex)
            {
                // Failures in this callback are logged instead of being raised to the designer.
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        /// <summary>
        /// Empty handler, so value is passed back unchanged.
        /// </summary>
        public void OnValueNeeded(PaymentElement element, PaymentsCodebookEdit codebook, ref object value)
        {
        }

        /// <summary>
        /// Empty handler, so the new value is accepted as is.
        /// </summary>
        public void OnSettingNewValue(PaymentElement element, PaymentsCodebookEdit codebook, ref object value)
        {
        }


        #endregion IPaymentInterface Members



        /// <summary>
        /// No payment form exists; ShowFormButton returns false, so no button leads here.
        /// </summary>
        public void ShowPaymentForm(PaymentsCodebookEdit codebook)
        {
        }

        /// <summary>
        /// Nastavi, zda se ma zobrazit button v parametrech platby.
        /// </summary>
        public bool ShowFormButton 
        {
            get { return false; }
        }

        public void AddOnTabControl(TabControl tabControl)
        {
            try
            {
                // The page name acts as a guard, so repeated calls with the same TabControl add
                // the tab only once.
                if (!tabControl.TabPages.ContainsKey("CetelemParametry"))
                {
                    TabPage tpBilateral = new TabPage(infrastructure.LanguageManager.GetString(3602));
                    tpBilateral.Name = "CetelemParametry";
                    tpBilateral.AutoScroll = true;
                    // On the first call tag, tagGroups and layoutModule are still null here,
                    // because LoadValuesFromTagGroup below is what assigns them.
                    cetelemPanel = new CetelemPanel(tag, tagGroups, infrastructure, layoutModule);
                    cetelemPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    // The panel's eventsEnabled flag stays false while labels, handlers and loaded
                    // values are applied. It is set true only after the page is in the TabControl.
                    cetelemPanel.eventsEnabled = false;
                    cetelemPanel.cbShowCalculatorLinkCart.Text = infrastructure.LanguageManager.GetString(3603);  // Zobrazit odkaz na kalkulačku splátek v košíku
                    cetelemPanel.cbShowCalculatorLinkDetail.Text = infrastructure.LanguageManager.GetString(3604);  // Zobrazit odkaz na kalkulačku splátek na detailu zboží
                    cetelemPanel.cbShowCalculatorLinkCheckout.Text = infrastructure.LanguageManager.GetString(3605);  // Zobrazit odkaz na kalkulačku splátek v pokladně
                    cetelemPanel.avleCalculatorLink.LabelText = String.Empty;
                    cetelemPanel.lbCalculatorLink.Text = infrastructure.LanguageManager.GetString(3607);    // URL kalkulačky
                    cetelemPanel.lbCalculatorHeader.Text = infrastructure.LanguageManager.GetString(4017);  // Nadpis
                    cetelemPanel.lbCalculatorDescription.Text = infrastructure.LanguageManager.GetString(4016); // Popis
                    // All six controls share one handler, so any checkbox toggle or text edit
                    // raises DataChanged with that control as sender.
                    cetelemPanel.cbShowCalculatorLinkCart.CheckedChanged += new EventHandler(CheckedChanged);
                    cetelemPanel.cbShowCalculatorLinkDetail.CheckedChanged += new EventHandler(CheckedChanged);
                    cetelemPanel.cbShowCalculatorLinkCheckout.CheckedChanged += new EventHandler(CheckedChanged);
                    cetelemPanel.avleCalculatorLink.TextChanged += new EventHandler(CheckedChanged);
                    cetelemPanel.avlCalculatorHeader.TextChanged += new EventHandler(CheckedChanged);
                    cetelemPanel.avlCalculatorDescription.TextChanged += new EventHandler(CheckedChanged);
                    // Runs after the handlers are attached, so setting the checkboxes while
                    // loading also goes through CheckedChanged.
                    LoadValuesFromTagGroup(cetelemPanel);

                    tpBilateral.Controls.Add(cetelemPanel);
                    tabControl.TabPages.Add(tpBilateral);
                    cetelemPanel.eventsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                // Errors while building the tab are logged with an extra context label and leave
                // the TabControl without the page.
                ProtocolSender.Instance.LogException(ex, infrastructure, "Essox platba");
            }
        }



        void CheckedChanged(object sender, EventArgs e)
        {
            // Forwards the control event to DataChanged subscribers, if there are any.
            if (DataChanged != null) DataChanged(sender, e);
        }

        #region IPaymentInterface Members

        /// <summary>
        /// Event kdyby se menily data.
        /// </summary>
        public event EventHandler DataChanged;

        #endregion IPaymentInterface Members

        #region IPaymentInterface Members

        public void SaveData()
        {
            // Skipped when AddOnTabControl has not created the panel yet, so saving before the tab
            // exists is a no-op.
            if (cetelemPanel != null)
                cetelemPanel.SaveData();
        }

        #endregion

        private void LoadValuesFromTagGroup(CetelemPanel cetelemPanel)
        {
            try
            {
                // A new LayoutModule is built from the infrastructure services on each load. The
                // result replaces the field that was passed to the panel earlier.
                layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(infrastructure.DbEngine, infrastructure.LogObject, infrastructure.CacheManager, infrastructure.BusinessCore);
                tagGroups = layoutModule.GetTagGroups(CETELEM_TAGGROUP);
                tag = tagGroups.Tags.FindTag(CETELEM_TAGGROUP);

                // Each flag is checked only when the stored value is a Boolean. A missing value or
                // one of another type, such as the string "true", leaves the checkbox unchecked.
                Object o = tag.GetTagValue("ShowCalculatorLink_Cart");
                if (o != null && o is Boolean)
                    cetelemPanel.cbShowCalculatorLinkCart.Checked = (Boolean)o;
                else
                    cetelemPanel.cbShowCalculatorLinkCart.Checked = false;

                o = tag.GetTagValue("ShowCalculatorLink_Detail");
                if (o != null && o is Boolean)
                    cetelemPanel.cbShowCalculatorLinkDetail.Checked = (Boolean)o;
                else
                    cetelemPanel.cbShowCalculatorLinkDetail.Checked = false;

                o = tag.GetTagValue("ShowCalculatorLink_Checkout");
                if (o != null && o is Boolean)
                    cetelemPanel.cbShowCalculatorLinkCheckout.Checked = (Boolean)o;
                else
                    cetelemPanel.cbShowCalculatorLinkCheckout.Checked = false;

                // Reached only if all three tag reads succeed. If FindTag returns null, the
                // exception is logged, LoadTexts is skipped and the checkboxes keep their previous
                // state.
                cetelemPanel.LoadTexts();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        /// <summary>
        /// Runs every time the field loses focus, unlike the one-time warning in
        /// AfterComponentsCreated. For example, leaving at 1800 shows the dialog and turns the
        /// field salmon, while 2500 or more restores white.
        /// </summary>
        private void leMinPrice_Leave(object sender, EventArgs e)
        {
            try
            {
                // Any other sender is ignored, which keeps the cast below from producing null.
                if (sender is LabeledCurrencyEdit)
                {
                    LabeledCurrencyEdit lce = sender as LabeledCurrencyEdit;

                    if (lce.Value < PROVIDER_MIN_PRICE)
                    {
                        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(3668), infrastructure.LanguageManager.GetString(4015), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        lce.BackColor = Color.LightSalmon;
                    }
                    else lce.BackColor = Color.White;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }
    }
}
