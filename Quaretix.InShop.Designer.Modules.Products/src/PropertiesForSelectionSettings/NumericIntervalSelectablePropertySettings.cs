/*
 * Edits the numeric-interval settings of the product selectable property held by the assigned
 * ProductsCodebookEdit: a default value kept within NumberFrom..NumberTo, and an optional extra
 * charge per step of units. CodebookEdit must be assigned first, because its setter localizes the
 * labels; ShowData then copies the property into the controls. Edits flow back through the change
 * handlers, which validate the input, write the property and call DataChanged on the codebook
 * edit. The charge handler also refreshes the controls through ShowData. int.MinValue marks both
 * an unset default and charges that are switched off.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.PropertiesForSelectionSettings
{
    /// <summary>
    /// Nastavení vlastnosti pro výběr vlastnosti zboží s číselným intervalem.
    /// </summary>
    public partial class NumericIntervalSelectablePropertySettings : UserControl, IProductSelectablePropertyInterface
    {
        /// <summary>
        /// Backing delegate for OnDataChanged; it is invoked only from the charge handler, not when
        /// the default value changes.
        /// </summary>
        private EventHandler on_DataChanged;
        /// <summary>
        /// Codebook editor whose ActualObjectSelectableProperty every handler reads and writes; it
        /// stays null until CodebookEdit is assigned.
        /// </summary>
        private ProductsCodebookEdit m_codebookEdit;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public NumericIntervalSelectablePropertySettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nastaví texty do komponent (na základě jazyka).
        /// </summary>
        private void UpdateGUI()
        {
            // The format string receives NumberFrom and NumberTo as arguments, so the label shows
            // the allowed range; the property is read without a null check, so one must be
            // selected when CodebookEdit is set.
            lblValue.Text = string.Format(m_codebookEdit.Infrastructure.LanguageManager.GetString(869),
                m_codebookEdit.ActualObjectSelectableProperty.NumberFrom, m_codebookEdit.ActualObjectSelectableProperty.NumberTo);
            gbCharges.Text = m_codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Charges);
            cbUseCharges.Text = m_codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Use_Charges_For_Each_Unit);
            leCharge.LabelText = m_codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Charge);
            lblChargeStep.Text = m_codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Each);
            lblChargeUnit.Text = m_codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Units);
            // Places the default currency's symbol after the number; Trim removes surrounding
            // whitespace from the assembled format.
            leCharge.CurrencyFormat = ("{0} " + m_codebookEdit.Infrastructure.DefaultCurrency.Symbol).Trim();
        }

        /// <summary>
        /// Controlovaný objekt.
        /// </summary>
        public ProductsCodebookEdit CodebookEdit
        {
            get { return this.m_codebookEdit; }
            set 
            {
                this.m_codebookEdit = value;
                // Labels are relocalized on every assignment, so assign this before calling
                // ShowData.
                UpdateGUI();
            }
        }

        /// <summary>
        /// Ukládaný typ údají.
        /// </summary>
        public EnumPropertyType PropertyType
        {
            get { return EnumPropertyType.NUMERICINTERVAL; }
        }

        public event EventHandler OnDataChanged
        {
            add { this.on_DataChanged += value; }
            remove { this.on_DataChanged -= value; }
        }

        /// <summary>
        /// Zobrazení dat.
        /// </summary>
        public void ShowData()
        {
            this.ulPropertyName.Text = m_codebookEdit.Infrastructure.LanguageManager.GetString(810);

            if (m_codebookEdit.ActualObjectSelectableProperty != null)
            {
                this.ceValue.Enabled = this.lblValue.Enabled = true;
                this.cbUseCharges.Enabled = this.gbCharges.Enabled = true;

                // An unset default (int.MinValue) is shown as NumberFrom, because Math.Max of
                // int.MinValue and any int returns that int; for example, NumberFrom 5 gives 5.
                if(m_codebookEdit.ActualObjectSelectableProperty.DefaultNumber == int.MinValue)
                    this.ceValue.Value = Math.Max(m_codebookEdit.ActualObjectSelectableProperty.DefaultNumber, m_codebookEdit.ActualObjectSelectableProperty.NumberFrom);
                else
                    this.ceValue.Value = m_codebookEdit.ActualObjectSelectableProperty.DefaultNumber;

                // int.MinValue in the extra charge means charges are off; the inputs then get the
                // neutral values 0 and 1, which the charge handler stores if the box is later
                // checked.
                if (m_codebookEdit.ActualObjectSelectableProperty.IntervalStepExtraCharge == int.MinValue)
                {
                    this.cbUseCharges.Checked = false;
                    this.leCharge.Value = 0;
                    this.ceChargeStep.Value = 1;
                }
                else
                {
                    this.cbUseCharges.Checked = true;
                    this.leCharge.Value = m_codebookEdit.ActualObjectSelectableProperty.IntervalStepExtraCharge;
                    this.ceChargeStep.Value = m_codebookEdit.ActualObjectSelectableProperty.IntervalStep;
                }

                // The charge inputs are editable only while the check box is ticked.
                this.leCharge.Enabled = this.lblChargeUnit.Enabled = this.lblChargeStep.Enabled = this.ceChargeStep.Enabled = this.cbUseCharges.Checked;
            }
            else
            {
                // With no property selected, all editing controls are disabled.
                this.ceValue.Enabled = this.lblValue.Enabled = 
                    this.leCharge.Enabled = this.lblChargeUnit.Enabled = this.lblChargeStep.Enabled = 
                    this.ceChargeStep.Enabled = this.cbUseCharges.Enabled = this.gbCharges.Enabled = false;
            }
        }

        private void ceValue_OnValueChanged_1(object sender, EventArgs e)
        {
            // int.MinValue is treated as an empty entry and replaced by the lower bound.
            if (ceValue.Value == int.MinValue) ceValue.Value = m_codebookEdit.ActualObjectSelectableProperty.NumberFrom;

            // Clamps the value into the range before it is stored in DB_DefaultNumber; with 1..10,
            // an entry of 15 becomes 10 and -3 becomes 1.
            if (ceValue.Value < m_codebookEdit.ActualObjectSelectableProperty.NumberFrom)
                ceValue.Value = m_codebookEdit.ActualObjectSelectableProperty.NumberFrom;
            if (ceValue.Value > m_codebookEdit.ActualObjectSelectableProperty.NumberTo)
                ceValue.Value = m_codebookEdit.ActualObjectSelectableProperty.NumberTo;

            m_codebookEdit.ActualObjectSelectableProperty.DB_DefaultNumber = ceValue.Value;
            m_codebookEdit.DataChanged();
        }

        /// <summary>
        /// Shared by the check box and by the value changes of leCharge and ceChargeStep, so any
        /// edit in the group rewrites both interval fields.
        /// </summary>
        private void cbUseCharges_CheckedChanged(object sender, EventArgs e)
        {
            this.leCharge.Enabled = this.lblChargeUnit.Enabled = this.lblChargeStep.Enabled = this.ceChargeStep.Enabled = this.cbUseCharges.Checked;
            if (cbUseCharges.Checked)
            {
                // A step of zero or less becomes 1 and a negative charge becomes 0; a charge of 0
                // is kept, and since only int.MinValue means charges off, ShowData leaves the box
                // checked.
                if (this.ceChargeStep.Value <= 0) this.ceChargeStep.Value = 1;
                if (this.leCharge.Value < 0) this.leCharge.Value = 0;

                m_codebookEdit.ActualObjectSelectableProperty.IntervalStep = this.ceChargeStep.Value;
                m_codebookEdit.ActualObjectSelectableProperty.IntervalStepExtraCharge = this.leCharge.Value;
            }
            else
            {
                // Both fields get int.MinValue, the value ShowData reads as no charges.
                m_codebookEdit.ActualObjectSelectableProperty.IntervalStep = int.MinValue;
                m_codebookEdit.ActualObjectSelectableProperty.IntervalStepExtraCharge = int.MinValue;
            }
            if (on_DataChanged != null) on_DataChanged(this, EventArgs.Empty);
            m_codebookEdit.DataChanged();
            // Reloads the controls from the property, so they show the values that were actually
            // stored.
            ShowData();
        }
    }
}
