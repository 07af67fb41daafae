/*
 * Edits one payment method in two tabs. The common fields are made with the base class helpers and
 * then moved onto the first tab. The merchant tab holds a property grid and is shown only while
 * the method is a saved built-in payment. LoadData fills the fields, and LoadPayment then finds
 * the payment object by PaymentIdent, adds one grid row per PaymentElement from the stored
 * merchant attributes, and lets the payment adjust values and add tabs. StoreData writes the rows
 * back as invariant-culture text attributes, pairing them with elements by index. SaveItem then
 * lets the payment save its own data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks.Payments
{
    /// <summary>
    /// Editace platebni metody: nazev, popis, poplatek, meze ceny objednavky a povoleni; u vestavene
    /// platby (IPaymentInterface podle ExternalID platby) i jeji parametry obchodnika v mrizce a
    /// zalozky, ktere si platba prida.
    /// Mrizka parametru lezi pet urovni pod editorem (mrizka - panel - zalozka - zalozky - panel -
    /// editor); vestavene platby editor podle teto cesty hledaji.
    /// </summary>
    public class PaymentsCodebookEdit : CodebookEditControl
    {
        /// <summary>
        /// These are text IDs passed to GetText for tab titles and field labels; the min and max
        /// price labels and the check box use LanguageManager keys instead.
        /// </summary>
        private const int TEXT_NAME = 742;
        private const int TEXT_DESCRIPTION = 491;
        private const int TEXT_PRICE = 744;
        private const int TEXT_PAYMENT = 1399;
        private const int TEXT_PARAMETERS = 690;

        /// <summary>
        /// Caches every concrete class in the assembly of IPaymentInterface that implements it and
        /// has a public parameterless constructor. It is static, so the first CreateBuiltInPayment
        /// call fills it and all editors share it.
        /// </summary>
        private static List<Type> builtInPaymentTypes;

        private Panel pnlMain;
        private TabControl tcMain;
        private TabPage tpCommon;
        private TabPage tpMerchant;
        private Panel pnlGrid;
        private AVPropertyGrid propertyGrid;
        private Button btnPaymentForm;
        private AVLabeledEdit leName;
        private AVLabeledEdit leDescription;
        private LabeledCurrencyEdit lePrice;
        public LabeledCurrencyEdit leMinPrice;
        private LabeledCurrencyEdit leMaxPrice;
        private CheckBox cbUsageEnabled;
        private PictureBox pbLogo;

        /// <summary>
        /// Every LoadPayment replaces this; while it is set, its DataChanged event is subscribed to
        /// this editor.
        /// </summary>
        private IPaymentInterface payment;

        public PaymentsCodebookEdit()
        {
            pnlMain = new Panel();
            tcMain = new TabControl();
            tpCommon = new TabPage();
            tpMerchant = new TabPage();
            pnlGrid = new Panel();
            propertyGrid = new AVPropertyGrid();
            btnPaymentForm = new Button();

            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Name = "pnlMain";
            tcMain.Dock = DockStyle.Fill;
            tcMain.Name = "tcMain";
            tpCommon.Name = "tpCommon";
            tpMerchant.Name = "tpMerchant";
            pnlGrid.Dock = DockStyle.Fill;
            pnlGrid.Name = "pnlGrid";
            propertyGrid.Dock = DockStyle.Fill;
            propertyGrid.Name = "propertyGrid";
            propertyGrid.ValueChanged += new AVPropertyGrid.OnValueChanged(propertyGrid_ValueChanged);
            propertyGrid.ButtonClick += new AVPropertyGrid.OnButtonClick(propertyGrid_ButtonClick);
            btnPaymentForm.Dock = DockStyle.Bottom;
            btnPaymentForm.Name = "btnPaymentForm";
            btnPaymentForm.Visible = false;
            btnPaymentForm.Click += new EventHandler(btnPaymentForm_Click);

            pnlGrid.Controls.Add(propertyGrid);
            tpMerchant.Controls.Add(pnlGrid);
            tpMerchant.Controls.Add(btnPaymentForm);
            tcMain.TabPages.Add(tpCommon);
            tcMain.TabPages.Add(tpMerchant);
            pnlMain.Controls.Add(tcMain);

            // The common fields are laid out on this control and then moved to their tab.
            leName = AddTextField("leName", 0, 300);
            leDescription = AddTextField("leDescription", 1, 300);
            lePrice = AddNumberField("lePrice", 2, 120);
            leMinPrice = AddNumberField("leMinPrice", 3, 120);
            leMaxPrice = AddNumberField("leMaxPrice", 4, 120);
            cbUsageEnabled = AddCheckBox("cbUsageEnabled", 5, 300);
            pbLogo = new PictureBox();
            pbLogo.Location = new Point(340, 18);
            pbLogo.Name = "pbLogo";
            pbLogo.Size = new Size(100, 60);
            pbLogo.SizeMode = PictureBoxSizeMode.Zoom;
            // The snapshot is needed because adding a control to tpCommon removes it from
            // this.Controls, which would change the collection during the loop.
            Control[] fields = new Control[this.Controls.Count];
            this.Controls.CopyTo(fields, 0);
            foreach (Control field in fields)
                tpCommon.Controls.Add(field);
            tpCommon.Controls.Add(pbLogo);

            // pnlMain is added only after the snapshot, so it is not itself moved to tpCommon.
            this.Controls.Add(pnlMain);
            this.Size = new Size(470, 330);
        }

        public PaymentMethod ActualPaymentMethod
        {
            get { return ActualItem as PaymentMethod; }
        }

        /// <summary>
        /// Mrizka parametru obchodnika vestavene platby.
        /// </summary>
        public AVPropertyGrid PropertyGrid
        {
            get { return propertyGrid; }
        }

        /// <summary>
        /// Vestavena platba editovane platebni metody; null u vlastni platby.
        /// </summary>
        public IPaymentInterface Payment
        {
            get { return payment; }
        }

        /// <summary>
        /// Ulozena hodnota parametru obchodnika; prazdny text, pokud neni zadana.
        /// </summary>
        public string GetPaymentMerchantValue(string name)
        {
            // When ActualItem is null or not a PaymentMethod, there is nothing to look up and the
            // result is empty text.
            if (ActualPaymentMethod == null)
                return string.Empty;
            // The lookup is by attribute name. A missing attribute and a null Value both give
            // empty text, which ParseValue turns into the element's default.
            PaymentMethodMerchantAttrs attr = ActualPaymentMethod.PaymentMethodMerchantAttrs[name];
            return attr != null && attr.Value != null ? attr.Value : string.Empty;
        }

        public override void UpdateGUI()
        {
            tpCommon.Text = GetText(TEXT_PAYMENT);
            tpMerchant.Text = GetText(TEXT_PARAMETERS);
            leName.LabelText = GetText(TEXT_NAME);
            leDescription.LabelText = GetText(TEXT_DESCRIPTION);
            lePrice.LabelText = GetText(TEXT_PRICE);
            leMinPrice.LabelText = Infrastructure.LanguageManager.GetString(this, "leMinPrice");
            leMaxPrice.LabelText = Infrastructure.LanguageManager.GetString(this, "leMaxPrice");
            cbUsageEnabled.Text = Infrastructure.LanguageManager.GetString(this, "cbUsageEnabled");
        }

        public override BaseBusinessObject CreateNewItem()
        {
            return Infrastructure.BusinessCore.CreatePaymentMethod();
        }

        protected override void LoadData()
        {
            PaymentMethod method = ActualPaymentMethod;
            leName.Text = ReadLanguageText(() => method.Name);
            leDescription.Text = ReadLanguageText(() => method.Description);
            lePrice.Value = method.PaymentPrice;
            leMinPrice.Value = method.MinPrice;
            leMaxPrice.Value = method.MaxPrice;
            cbUsageEnabled.Checked = method.UsageEnabled;

            LoadPayment();
        }

        /// <summary>
        /// Najde vestavenou platbu metody a naplni mrizku jejich parametru.
        /// </summary>
        private void LoadPayment()
        {
            // Unsubscribing first stops a previous payment instance from raising DataChanged on
            // this editor after another method is loaded.
            if (payment != null)
                payment.DataChanged -= new EventHandler(payment_DataChanged);
            payment = null;
            propertyGrid.DeleteItems();
            pbLogo.Image = null;

            // Only a saved method (PrimaryKey above 0) is matched to a built-in payment; a new
            // method, or one with an empty ident, gets none.
            string ident = ActualPaymentMethod.PrimaryKey > 0 ? ActualPaymentMethod.PaymentIdent : null;
            if (!string.IsNullOrEmpty(ident))
                payment = CreateBuiltInPayment(ident);

            // Setting Parent to null removes the merchant tab from tcMain, so a method without a
            // built-in payment shows only the common tab; setting it back adds the tab again.
            tpMerchant.Parent = payment != null ? tcMain : null;
            if (payment == null)
                return;

            payment.Infrastructure = Infrastructure;
            payment.DataChanged += new EventHandler(payment_DataChanged);
            pbLogo.Image = payment.PaymetLogo;
            btnPaymentForm.Visible = payment.ShowFormButton;
            btnPaymentForm.Text = payment.PaymentFriendlyName;

            // Rows are added in PaymentElements order; StoreData and propertyGrid_ValueChanged
            // rely on this to pair row i with element i. Each value goes from the stored text
            // through ParseValue to OnValueNeeded, which may replace it through ref before it
            // reaches the grid.
            foreach (PaymentElement element in payment.PaymentElements)
            {
                object value = ParseValue(element, GetPaymentMerchantValue(element.ValueName));
                payment.OnValueNeeded(element, this, ref value);
                AddGridItem(element, value);
            }
            // Both calls run only after every element row exists, so the payment gets the complete
            // grid and the tab control with the merchant tab already in place.
            payment.AfterComponentsCreated(propertyGrid);
            payment.AddOnTabControl(tcMain);
        }

        private void AddGridItem(PaymentElement element, object value)
        {
            // A value of the wrong runtime type is not converted: a bool row gets false, and an
            // int or double row gets int.MinValue, which FormatValue treats as unset. For example,
            // a null default on an int row shows as empty and is later stored as empty text.
            if (element.ValueType == typeof(bool))
                propertyGrid.AddBooleanPropertyItem(element.ValueName, element.FriendlyName, value is bool && (bool)value, element.WithButton);
            else if (element.ValueType == typeof(int))
                propertyGrid.AddIntegerPropertyItem(element.ValueName, element.FriendlyName, value is int ? (int)value : int.MinValue, element.WithButton);
            else if (element.ValueType == typeof(double))
                propertyGrid.AddFloatPropertyItem(element.ValueName, element.FriendlyName, value is double ? (double)value : int.MinValue, element.WithButton);
            else
                propertyGrid.AddStringPropertyItem(element.ValueName, element.FriendlyName, value == null ? string.Empty : value.ToString(), element.WithButton);
        }

        /// <summary>
        /// Text atributu na hodnotu typu parametru; prazdny nebo nectitelny text da vychozi hodnotu.
        /// </summary>
        private static object ParseValue(PaymentElement element, string text)
        {
            // The default is returned unconverted and may itself be null.
            if (string.IsNullOrEmpty(text))
                return element.DefaultValue;
            try
            {
                // Strings skip conversion. Other types are parsed with the invariant culture, so
                // stored text such as 1.5 reads as 1.5 for a double whatever the UI culture is.
                if (element.ValueType == typeof(string))
                    return text;
                return Convert.ChangeType(text, element.ValueType, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return element.DefaultValue;
            }
        }

        /// <summary>
        /// Hodnota z mrizky jako text atributu; nezadane cislo (Int32.MinValue) je prazdny text.
        /// Celociselny parametr prichazi z mrizky po uprave jako double.
        /// </summary>
        private static string FormatValue(PaymentElement element, object value)
        {
            if (value == null)
                return string.Empty;
            if (element.ValueType == typeof(int) || element.ValueType == typeof(double))
            {
                double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (number == int.MinValue)
                    return string.Empty;
                // Math.Round rounds midpoints to even, so 12.6 is stored as 13 and 2.5 as 2. A
                // double row keeps its invariant text, for example 0.25.
                if (element.ValueType == typeof(int))
                    return ((int)Math.Round(number)).ToString(CultureInfo.InvariantCulture);
                return number.ToString(CultureInfo.InvariantCulture);
            }
            // Other types are stored as invariant text; for example, a bool row stores True or
            // False, which ParseValue reads back through Convert.ChangeType.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Vestavena platba s danym PaymentID (bez ohledu na velikost pismen); null, pokud neni.
        /// </summary>
        public static IPaymentInterface CreateBuiltInPayment(string paymentID)
        {
            // The assembly is scanned only once. Each call then creates a new instance of every
            // cached type just to read its PaymentID, returns the first case-insensitive match and
            // drops the rest, so every caller gets a new instance.
            if (builtInPaymentTypes == null)
            {
                List<Type> types = new List<Type>();
                foreach (Type type in typeof(IPaymentInterface).Assembly.GetTypes())
                {
                    if (type.IsClass && !type.IsAbstract && typeof(IPaymentInterface).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                        types.Add(type);
                }
                builtInPaymentTypes = types;
            }

            foreach (Type type in builtInPaymentTypes)
            {
                IPaymentInterface candidate = (IPaymentInterface)Activator.CreateInstance(type);
                if (string.Compare(candidate.PaymentID, paymentID, StringComparison.OrdinalIgnoreCase) == 0)
                    return candidate;
            }
            return null;
        }

        protected override bool CheckData(bool showMessage)
        {
            // The common tab is selected before refusing, so the empty name field is visible even
            // when the merchant tab was open.
            if (leName.Text.Trim().Length == 0)
            {
                tcMain.SelectedTab = tpCommon;
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            }
            return true;
        }

        protected override void StoreData()
        {
            PaymentMethod method = ActualPaymentMethod;
            // The trimmed name and description go to the attribute set of ActiveLanguage returned
            // by AddLanguageAttrs.
            LanguageAttrs texts = method.AddLanguageAttrs(ActiveLanguage);
            texts.Name = leName.Text.Trim();
            texts.Description = leDescription.Text.Trim();
            method.PaymentPrice = lePrice.Value;
            method.MinPrice = leMinPrice.Value;
            method.MaxPrice = leMaxPrice.Value;
            method.UsageEnabled = cbUsageEnabled.Checked;

            if (payment == null)
                return;
            // The loop stops at the shorter of the two lists, so grid rows beyond the elements are
            // not stored here. A missing attribute is created under the element's ValueName and
            // added to the method before its value is set.
            for (int i = 0; i < payment.PaymentElements.Count && i < propertyGrid.Items.Count; i++)
            {
                PaymentElement element = payment.PaymentElements[i];
                PaymentMethodMerchantAttrs attr = method.PaymentMethodMerchantAttrs[element.ValueName];
                if (attr == null)
                {
                    attr = new PaymentMethodMerchantAttrs(Infrastructure.BusinessCore, method);
                    attr.Name = element.ValueName;
                    method.PaymentMethodMerchantAttrs.Add(attr);
                }
                attr.Value = FormatValue(element, propertyGrid.Items[i].Value);
            }
        }

        protected override void SaveItem(bool checkVersion)
        {
            // The payment's own SaveData runs only after the base save returns without throwing,
            // and only for a built-in payment.
            base.SaveItem(checkVersion);
            if (payment != null)
                payment.SaveData();
        }

        public override string CurrentWindowText
        {
            get { return ActualPaymentMethod != null && ActualPaymentMethod.PrimaryKey > 0 ? ActualPaymentMethod.Name : string.Empty; }
        }

        private void propertyGrid_ValueChanged(object sender, int rowIndex)
        {
            try
            {
                // Rows past the element list are not passed to the payment but still mark the item
                // as changed. OnSettingNewValue may replace the edited value through ref, and the
                // result is written back to the row.
                if (payment != null && rowIndex < payment.PaymentElements.Count)
                {
                    object value = propertyGrid.Items[rowIndex].Value;
                    payment.OnSettingNewValue(payment.PaymentElements[rowIndex], this, ref value);
                    propertyGrid.Items[rowIndex].Value = value;
                }
                DataChanged();
            }
            catch (Exception ex)
            {
                // Exceptions are logged instead of leaving the grid event handler.
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        private void propertyGrid_ButtonClick(object sender, int rowIndex)
        {
            try
            {
                if (payment != null && payment.OnButtonClick(rowIndex))
                    DataChanged();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        private void btnPaymentForm_Click(object sender, EventArgs e)
        {
            try
            {
                if (payment != null)
                    payment.ShowPaymentForm(this);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        private void payment_DataChanged(object sender, EventArgs e)
        {
            DataChanged();
        }
    }
}
