/*
 * Edits the default date and the per-unit charge of the codebook editor's selected date-interval
 * property. Assigning CodebookEdit sets captions and formats, and ShowData copies the property's
 * values into the controls. One handler, wired to all four inputs, clamps and corrects the
 * entries, stores them, raises OnDataChanged, notifies the editor and calls ShowData again. The
 * disableEvents flag keeps ShowData's own assignments out of that handler. CodebookEdit must be
 * assigned before ShowData runs or any input changes, since both dereference it.
 */
using System;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.PropertiesForSelectionSettings
{
	/// <summary>
	/// Edits a date option's default date, kept within DateFrom to DateTo, and an optional extra
	/// charge per IntervalStep units.
	/// </summary>
	public class DateIntervalSelectablePropertySettings : UserControl, IProductSelectablePropertyInterface
	{
		/// <summary>
		/// Set through CodebookEdit. It supplies the language manager, the default currency and the
		/// selected property that every method here reads.
		/// </summary>
		private ProductsCodebookEdit codebookEdit;
		private GroupBox gbCharges;
		/// <summary>
		/// Number of units per charge step. When charges are on, its value is written to
		/// IntervalStep.
		/// </summary>
		private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceChargeStep;
		private Label lblChargeUnit;
		private Label lblChargeStep;
		/// <summary>
		/// Amount charged per step. When charges are on, its value is written to
		/// IntervalStepExtraCharge.
		/// </summary>
		private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit leCharge;
		private CheckBox cbUseCharges;
		private Label lblValue;
		private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulPropertyName;
		private DateTimePicker dtpValue;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Set while ShowData fills the controls, so their change events do not run the shared
		/// handler, which writes back and calls ShowData again.
		/// </summary>
		private bool disableEvents = false;

		public DateIntervalSelectablePropertySettings()
		{
			InitializeComponent();
		}

		#region IProductSelectablePropertyInterface Members

		/// <summary>
		/// Needs a selected property, as the caption shows its DateFrom and DateTo. The Trim drops
		/// the trailing space of the currency format when the symbol is empty.
		/// </summary>
		private void UpdateGUI()
		{
			// The template receives DateFrom as {0} and DateTo as {1}, both formatted with the
			// designer's date format.
			lblValue.Text = string.Format(this.codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Values_in_Days_Format_Template), this.codebookEdit.ActualObjectSelectableProperty.DateFrom.ToString(this.codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.idDesigner_DateTime_format)), this.codebookEdit.ActualObjectSelectableProperty.DateTo.ToString(this.codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.idDesigner_DateTime_format)));
			this.dtpValue.CustomFormat = this.codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.idDesigner_DateTime_format);

			this.gbCharges.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Charges);
			this.cbUseCharges.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Use_Charges_For_Each_Unit);
			this.leCharge.LabelText = this.codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Charge);
			this.lblChargeStep.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Each);
			this.lblChargeUnit.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Units);
			this.leCharge.CurrencyFormat = ("{0} " + this.codebookEdit.Infrastructure.DefaultCurrency.Symbol).Trim();
		}

		/// <summary>
		/// The setter only refreshes captions and formats through UpdateGUI. Values are loaded only
		/// when the host calls ShowData.
		/// </summary>
		public ProductsCodebookEdit CodebookEdit 
		{
			get { return this.codebookEdit; }
			set
			{
				this.codebookEdit = value;
				this.UpdateGUI();
			}
		}

		public EnumPropertyType PropertyType
		{
			get { return EnumPropertyType.DATETIMEINTERVAL; }
		}

		public void ShowData()
		{
			this.disableEvents = true;
			// The heading is set before the null check, so it also shows when no property is
			// selected.
			this.ulPropertyName.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Date);
			if (this.codebookEdit.ActualObjectSelectableProperty != null)
			{
				lblValue.Enabled = dtpValue.Enabled = true;
				this.gbCharges.Enabled = this.cbUseCharges.Enabled = true;
				// DateTime.MinValue means no stored default; the picker then starts at DateFrom.
				if (this.codebookEdit.ActualObjectSelectableProperty.DefaultDate == DateTime.MinValue)
				{
					if (this.codebookEdit.ActualObjectSelectableProperty.DefaultDate != DateTime.MinValue)
						this.dtpValue.Value = this.codebookEdit.ActualObjectSelectableProperty.DefaultDate;
					else
						this.dtpValue.Value = this.codebookEdit.ActualObjectSelectableProperty.DateFrom;
				}
				else
					this.dtpValue.Value = this.codebookEdit.ActualObjectSelectableProperty.DefaultDate;

				// int.MinValue marks charges as off; the fields then show a charge of 0 for every
				// 1 unit.
				if (this.codebookEdit.ActualObjectSelectableProperty.IntervalStepExtraCharge == int.MinValue)
				{
					this.cbUseCharges.Checked = false;
					this.leCharge.Value = 0;
					this.ceChargeStep.Value = 1;
				}
				else
				{
					this.cbUseCharges.Checked = true;
					this.leCharge.Value = this.codebookEdit.ActualObjectSelectableProperty.IntervalStepExtraCharge;
					this.ceChargeStep.Value = this.codebookEdit.ActualObjectSelectableProperty.IntervalStep;
				}
				// The charge fields follow the check box, so no amount or step can be typed while
				// charges are off.
				this.leCharge.Enabled = this.lblChargeUnit.Enabled = this.lblChargeStep.Enabled = ceChargeStep.Enabled = this.cbUseCharges.Checked;
			}
			else
			{
				// With no selected property, every input is disabled and keeps whatever value it
				// showed before.
				lblValue.Enabled = dtpValue.Enabled = false;

				this.gbCharges.Enabled = this.cbUseCharges.Enabled = this.leCharge.Enabled = this.lblChargeStep.Enabled = this.lblChargeUnit.Enabled = this.ceChargeStep.Enabled = false;
			}
			// Cleared only after all controls are filled, so none of the assignments above reach
			// the handler.
			this.disableEvents = false;
		}
		#endregion

		#region events

		/// <summary>
		/// Raised by the handler after each stored edit, with this control as the sender.
		/// </summary>
		public event EventHandler OnDataChanged;

		/// <summary>
		/// Shared by the check box, both amount fields and the date picker, so any edit stores the
		/// date, step and charge together.
		/// </summary>
		private void cbUseCharges_CheckedChanged(object sender, EventArgs e)
		{
			// Also returns during ShowData's redisplay, which is what ends the store-and-redisplay
			// cycle.
			if (this.disableEvents)
				return;

			// Clamp the date into the allowed range before storing it. Assigning the picker raises
			// ValueChanged and re-enters this handler, which then sees an in-range value.
			if (this.dtpValue.Value < this.codebookEdit.ActualObjectSelectableProperty.DateFrom)
				this.dtpValue.Value = this.codebookEdit.ActualObjectSelectableProperty.DateFrom;
			if (this.dtpValue.Value > this.codebookEdit.ActualObjectSelectableProperty.DateTo)
				this.dtpValue.Value = this.codebookEdit.ActualObjectSelectableProperty.DateTo;

			// The date is stored on every call, even when only a charge field changed, because all
			// inputs share this handler.
			this.codebookEdit.ActualObjectSelectableProperty.DB_DefaultDate = this.dtpValue.Value;

			this.leCharge.Enabled = this.lblChargeUnit.Enabled = this.lblChargeStep.Enabled = this.ceChargeStep.Enabled = this.cbUseCharges.Checked;

			if (this.cbUseCharges.Checked)
			{
				// A step below 1 becomes 1 and a negative charge becomes 0 before saving.
				if (this.ceChargeStep.Value <= 0)
					this.ceChargeStep.Value = 1;
				if (this.leCharge.Value < 0)
					this.leCharge.Value = 0;

				// The values are copied after the corrections above. For example, a step of 0 and
				// a charge of -20 are stored as a charge of 0 for every 1 unit.
				this.codebookEdit.ActualObjectSelectableProperty.IntervalStep = this.ceChargeStep.Value;
				this.codebookEdit.ActualObjectSelectableProperty.IntervalStepExtraCharge = this.leCharge.Value;
			}
			else
			{
				// int.MinValue in both is the marker ShowData reads as charges off.
				this.codebookEdit.ActualObjectSelectableProperty.IntervalStep = int.MinValue;
				this.codebookEdit.ActualObjectSelectableProperty.IntervalStepExtraCharge = int.MinValue;
			}

			// Subscribers are told before the editor's DataChanged and before the redisplay.
			if (this.OnDataChanged != null)
				this.OnDataChanged(this, EventArgs.Empty);

			// Reloading through ShowData makes corrected values, such as a clamped date or a step
			// raised to 1, appear in the fields.
			this.codebookEdit.DataChanged();
			// The redisplay runs with events suppressed, so it does not loop back here.
			this.ShowData();
		}
		#endregion

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The shared handler is attached here to four events: the check box's CheckedChanged,
		/// OnValueChanged on both currency fields, and the picker's ValueChanged. The fixed texts
		/// set here are replaced by UpdateGUI once CodebookEdit is assigned.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbCharges = new System.Windows.Forms.GroupBox();
			this.ceChargeStep = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.lblChargeUnit = new System.Windows.Forms.Label();
			this.lblChargeStep = new System.Windows.Forms.Label();
			this.leCharge = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.cbUseCharges = new System.Windows.Forms.CheckBox();
			this.lblValue = new System.Windows.Forms.Label();
			this.ulPropertyName = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.dtpValue = new System.Windows.Forms.DateTimePicker();
			this.gbCharges.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbCharges
			// 
			this.gbCharges.Controls.Add(this.ceChargeStep);
			this.gbCharges.Controls.Add(this.lblChargeUnit);
			this.gbCharges.Controls.Add(this.lblChargeStep);
			this.gbCharges.Controls.Add(this.leCharge);
			this.gbCharges.Controls.Add(this.cbUseCharges);
			this.gbCharges.Location = new System.Drawing.Point(21, 84);
			this.gbCharges.Name = "gbCharges";
			this.gbCharges.Size = new System.Drawing.Size(372, 93);
			this.gbCharges.TabIndex = 24;
			this.gbCharges.TabStop = false;
			this.gbCharges.Text = "Priplatky";
			// 
			// ceChargeStep
			// 
			this.ceChargeStep.CurrencyFormat = "{0}";
			this.ceChargeStep.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ceChargeStep.Location = new System.Drawing.Point(222, 51);
			this.ceChargeStep.MaxLength = 20;
			this.ceChargeStep.Name = "ceChargeStep";
			this.ceChargeStep.NullString = "";
			this.ceChargeStep.NumberFormat = "#,##0.00";
			this.ceChargeStep.Size = new System.Drawing.Size(48, 21);
			this.ceChargeStep.TabIndex = 7;
			this.ceChargeStep.Text = "        ";
			this.ceChargeStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceChargeStep.TruncateNumberFormat = "#,##0.";
			this.ceChargeStep.Value = -2147483648D;
			this.ceChargeStep.OnValueChanged += new System.EventHandler(this.cbUseCharges_CheckedChanged);
			// 
			// lblChargeUnit
			// 
			this.lblChargeUnit.AutoSize = true;
			this.lblChargeUnit.Location = new System.Drawing.Point(276, 54);
			this.lblChargeUnit.Name = "lblChargeUnit";
			this.lblChargeUnit.Size = new System.Drawing.Size(49, 13);
			this.lblChargeUnit.TabIndex = 6;
			this.lblChargeUnit.Text = "jednotek";
			// 
			// lblChargeStep
			// 
			this.lblChargeStep.AutoSize = true;
			this.lblChargeStep.Location = new System.Drawing.Point(156, 54);
			this.lblChargeStep.Name = "lblChargeStep";
			this.lblChargeStep.Size = new System.Drawing.Size(60, 13);
			this.lblChargeStep.TabIndex = 3;
			this.lblChargeStep.Text = "za kazdych";
			// 
			// leCharge
			// 
			this.leCharge.CurrencyFormat = "{0} Kč";
			this.leCharge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.leCharge.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.leCharge.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leCharge.LabelSpacing = 3;
			this.leCharge.LabelText = "Priplatek";
			this.leCharge.Location = new System.Drawing.Point(72, 51);
			this.leCharge.MaxLength = 20;
			this.leCharge.Name = "leCharge";
			this.leCharge.NullString = "";
			this.leCharge.NumberFormat = "#,##0.00";
			this.leCharge.Size = new System.Drawing.Size(75, 21);
			this.leCharge.TabIndex = 1;
			this.leCharge.Text = "0 Kč";
			this.leCharge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.leCharge.TruncateNumberFormat = "#,##0.";
			this.leCharge.Value = 0D;
			this.leCharge.OnValueChanged += new System.EventHandler(this.cbUseCharges_CheckedChanged);
			// 
			// cbUseCharges
			// 
			this.cbUseCharges.AutoSize = true;
			this.cbUseCharges.Location = new System.Drawing.Point(15, 24);
			this.cbUseCharges.Name = "cbUseCharges";
			this.cbUseCharges.Size = new System.Drawing.Size(204, 17);
			this.cbUseCharges.TabIndex = 0;
			this.cbUseCharges.Text = "Uctovat priplatky za kazdou jednotku";
			this.cbUseCharges.UseVisualStyleBackColor = true;
			this.cbUseCharges.CheckedChanged += new System.EventHandler(this.cbUseCharges_CheckedChanged);
			// 
			// lblValue
			// 
			this.lblValue.AutoSize = true;
			this.lblValue.Location = new System.Drawing.Point(18, 36);
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new System.Drawing.Size(91, 13);
			this.lblValue.TabIndex = 22;
			this.lblValue.Text = "Implicitni hodnota";
			// 
			// ulPropertyName
			// 
			this.ulPropertyName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.ulPropertyName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.ulPropertyName.GradientEndColor = System.Drawing.Color.Transparent;
			this.ulPropertyName.GradientHeight = 1;
			this.ulPropertyName.GradientLength = 80;
			this.ulPropertyName.GradientStartColor = System.Drawing.SystemColors.ControlDark;
			this.ulPropertyName.LineStartLeft = 0;
			this.ulPropertyName.LineStartTop = 14;
			this.ulPropertyName.Location = new System.Drawing.Point(9, 9);
			this.ulPropertyName.Name = "ulPropertyName";
			this.ulPropertyName.Size = new System.Drawing.Size(396, 15);
			this.ulPropertyName.TabIndex = 21;
			this.ulPropertyName.Text = "Property name";
			// 
			// dtpValue
			// 
			this.dtpValue.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpValue.Location = new System.Drawing.Point(21, 51);
			this.dtpValue.Name = "dtpValue";
			this.dtpValue.Size = new System.Drawing.Size(237, 21);
			this.dtpValue.TabIndex = 25;
			this.dtpValue.ValueChanged += new System.EventHandler(this.cbUseCharges_CheckedChanged);
			// 
			// DateIntervalSelectablePropertySettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dtpValue);
			this.Controls.Add(this.gbCharges);
			this.Controls.Add(this.lblValue);
			this.Controls.Add(this.ulPropertyName);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.Name = "DateIntervalSelectablePropertySettings";
			this.Size = new System.Drawing.Size(418, 241);
			this.gbCharges.ResumeLayout(false);
			this.gbCharges.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
