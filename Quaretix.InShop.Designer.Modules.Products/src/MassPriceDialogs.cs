/*
 * Dialogs for bulk price edits that share one base form. The base form offers currency, an
 * optional price list and rounding. Each dialog lays its inputs out as rows of a two-column table,
 * and a subclass appends its own rows after the base rows because its constructor runs later.
 * Before the dialog is shown, the caller must assign Infrastructure. That fills the currency and
 * price-list combos together with parallel ID lists. After the dialog closes, the properties
 * report the choices, with int.MinValue as the marker for "no selection" or "not a number". The
 * quantity-price variant also refuses to close with OK until a valid minimum quantity is entered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Spolecny zaklad dialogu hromadnych uprav cen: vyber meny, ceniku a zaokrouhleni.
	/// </summary>
	public class MassPriceDialog : Form
	{
		/// <summary>
		/// Null until Infrastructure is assigned; filling the combos and the error message in
		/// MassAmountPrice both read through it.
		/// </summary>
		private DesignerInfrastructure infrastructure;
		protected TableLayoutPanel layout;
		protected ComboBox cbCurrency;
		protected ComboBox cbPriceList;
		protected CheckBox chbSelectByPriceList;
		protected CheckBox chbRounding;
		protected Button btnOK;
		protected Button btnCancel;
		/// <summary>
		/// These lists are kept parallel to the combo items: the entry at index i holds the ID of
		/// item i, which is how SelectCurrencyID and SelectedPriceList turn a selection into an ID.
		/// </summary>
		private List<int> currencyIDs = new List<int>();
		private List<int> priceListIDs = new List<int>();

		public MassPriceDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(420, 320);

			layout = new TableLayoutPanel();
			layout.Dock = DockStyle.Fill;
			layout.ColumnCount = 2;
			layout.Padding = new Padding(8);
			// A 45/55 split puts the captions in the narrower left column and the inputs in the
			// wider right one.
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55));
			Controls.Add(layout);

			cbCurrency = new ComboBox();
			cbCurrency.DropDownStyle = ComboBoxStyle.DropDownList;
			AddRow("Měna", cbCurrency);
			chbSelectByPriceList = new CheckBox();
			chbSelectByPriceList.Text = "Podle ceníku";
			// The anonymous handler reads cbPriceList only when the box changes, which happens
			// after cbPriceList is created below; it keeps the price-list combo usable only while
			// "by price list" is ticked.
			chbSelectByPriceList.CheckedChanged += delegate { cbPriceList.Enabled = chbSelectByPriceList.Checked; };
			AddRow(string.Empty, chbSelectByPriceList);
			cbPriceList = new ComboBox();
			cbPriceList.DropDownStyle = ComboBoxStyle.DropDownList;
			// Starts disabled to match the unticked checkbox above.
			cbPriceList.Enabled = false;
			AddRow("Ceník", cbPriceList);
			chbRounding = new CheckBox();
			chbRounding.Text = "Zaokrouhlit";
			AddRow(string.Empty, chbRounding);

			btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnCancel = new Button();
			btnCancel.Text = "Storno";
			btnCancel.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 36;
			// With right-to-left flow, the first control added ends up rightmost, so Cancel sits
			// at the right edge and OK to its left.
			buttons.Controls.Add(btnCancel);
			buttons.Controls.Add(btnOK);
			Controls.Add(buttons);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		/// <summary>
		/// A two-column TableLayoutPanel places controls in order, so each call fills one row: the
		/// label in column 0 and the docked control in column 1. An empty label just leaves column
		/// 0 blank.
		/// </summary>
		protected void AddRow(string label, Control control)
		{
			Label l = new Label();
			l.Text = label;
			l.AutoSize = true;
			l.Anchor = AnchorStyles.Left;
			control.Dock = DockStyle.Fill;
			layout.Controls.Add(l);
			layout.Controls.Add(control);
		}

		/// <summary>
		/// Clears and refills both the combo and its ID list so they stay index-aligned even when
		/// called again.
		/// </summary>
		protected void FillCurrencies(ComboBox combo, List<int> ids)
		{
			combo.Items.Clear();
			ids.Clear();
			CurrencyCollection currencies = infrastructure.BusinessCore.GetCurrencies();
			for (int i = 0; i < currencies.Count; i++)
			{
				ids.Add(currencies[i].IDCurrency);
				combo.Items.Add(currencies[i].SelectedLangAttrs != null ? currencies[i].SelectedLangAttrs.Name : currencies[i].IDCurrency.ToString());
				// Preselects the currency that the price module reports as active. If that
				// currency is not in the list, the line below falls back to the first item, and it
				// stays at no selection only when the list is empty.
				if (currencies[i].IDCurrency == infrastructure.BusinessCore.PriceModule.ActiveCurrency.IDCurrency)
					combo.SelectedIndex = i;
			}
			if (combo.SelectedIndex < 0 && combo.Items.Count > 0) combo.SelectedIndex = 0;
		}

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			// Each assignment reloads the currencies and price lists from BusinessCore, so the
			// value must not be null. The price list picks its first entry, but the combo stays
			// disabled until the box is ticked.
			set
			{
				infrastructure = value;
				FillCurrencies(cbCurrency, currencyIDs);
				cbPriceList.Items.Clear();
				priceListIDs.Clear();
				PriceListCollection priceLists = infrastructure.BusinessCore.GetPriceLists();
				for (int i = 0; i < priceLists.Count; i++)
				{
					priceListIDs.Add(priceLists[i].IDPriceList);
					cbPriceList.Items.Add(priceLists[i].Description);
				}
				if (cbPriceList.Items.Count > 0) cbPriceList.SelectedIndex = 0;
			}
		}

		public bool RoundingEnabled { get { return chbRounding.Checked; } }

		public bool SelectByPriceList { get { return chbSelectByPriceList.Checked; } }

		/// <summary>
		/// int.MinValue marks "no price list" when the combo is empty; otherwise the index maps
		/// through priceListIDs.
		/// </summary>
		public int SelectedPriceList { get { return cbPriceList.SelectedIndex < 0 ? int.MinValue : priceListIDs[cbPriceList.SelectedIndex]; } }

		public int SelectCurrencyID { get { return cbCurrency.SelectedIndex < 0 ? int.MinValue : currencyIDs[cbCurrency.SelectedIndex]; } }

		protected static double ReadNumber(TextBox tb)
		{
			double d;
			// Parsing follows the current culture, so the decimal separator depends on the
			// machine. Empty or non-numeric text yields int.MinValue as a double, the same value
			// as ProductConstants.NOT_SPECIFIED_PRICE.
			return double.TryParse(tb.Text, out d) ? d : int.MinValue;
		}
	}

	/// <summary>
	/// Prepocet cen do jine meny kurzem.
	/// </summary>
	public class CurrencyRate : MassPriceDialog
	{
		private ComboBox cbTargetCurrency = new ComboBox();
		private TextBox tbRate = new TextBox();
		private CheckBox chbReverseRate = new CheckBox();
		private CheckBox chbNotOverWrite = new CheckBox();
		private List<int> targetIDs = new List<int>();

		public CurrencyRate()
		{
			Text = "Přepočet cen kurzem";
			cbTargetCurrency.DropDownStyle = ComboBoxStyle.DropDownList;
			AddRow("Cílová měna", cbTargetCurrency);
			AddRow("Kurz", tbRate);
			chbReverseRate.Text = "Obrácený kurz";
			AddRow(string.Empty, chbReverseRate);
			chbNotOverWrite.Text = "Nepřepisovat zadané ceny";
			AddRow(string.Empty, chbNotOverWrite);
		}

		/// <summary>
		/// The base property is hidden with new, not overridden. The target-currency combo is
		/// therefore filled only when assignment goes through a CurrencyRate-typed reference;
		/// assigning through a MassPriceDialog reference fills only the base combos.
		/// </summary>
		public new DesignerInfrastructure Infrastructure
		{
			get { return base.Infrastructure; }
			set
			{
				base.Infrastructure = value;
				FillCurrencies(cbTargetCurrency, targetIDs);
			}
		}

		public int TargetCurrencyID { get { return cbTargetCurrency.SelectedIndex < 0 ? int.MinValue : targetIDs[cbTargetCurrency.SelectedIndex]; } }

		/// <summary>
		/// Looks up the currency by TargetCurrencyID, which is int.MinValue when nothing is
		/// selected.
		/// </summary>
		public Currency TargetCurrency { get { return Infrastructure.BusinessCore.GetCurrency(TargetCurrencyID); } }

		/// <summary>
		/// Returns int.MinValue when the rate box is empty or not a number, so the caller must test
		/// for that marker.
		/// </summary>
		public double Rate { get { return ReadNumber(tbRate); } }

		public bool ReverseRate { get { return chbReverseRate.Checked; } }

		public bool NotOverWritePrices { get { return chbNotOverWrite.Checked; } }
	}

	/// <summary>
	/// Hromadna zmena cen o procento nebo o castku.
	/// </summary>
	public class MassPriceReplace : MassPriceDialog
	{
		/// <summary>
		/// Protected so that MassAmountPrice inherits these rows and values.
		/// </summary>
		protected CheckBox chbProcentual = new CheckBox();
		protected TextBox tbProcentual = new TextBox();
		protected TextBox tbValue = new TextBox();
		protected TextBox tbValueWithVat = new TextBox();

		public MassPriceReplace()
		{
			Text = "Hromadná změna cen";
			chbProcentual.Text = "Změna v procentech";
			AddRow(string.Empty, chbProcentual);
			AddRow("Procento", tbProcentual);
			AddRow("Částka bez DPH", tbValue);
			AddRow("Částka s DPH", tbValueWithVat);
		}

		public bool ProcentualChanges { get { return chbProcentual.Checked; } }

		public double ProcentualValue { get { return ReadNumber(tbProcentual); } }

		public double Value { get { return ReadNumber(tbValue); } }

		public double ValueWithVat { get { return ReadNumber(tbValueWithVat); } }
	}

	/// <summary>
	/// Hromadne zalozeni mnozstevni ceny (sleva od zadaneho mnozstvi).
	/// </summary>
	public class MassAmountPrice : MassPriceReplace
	{
		private TextBox tbMinAmount = new TextBox();

		public MassAmountPrice()
		{
			Text = "Hromadné množstevní ceny";
			// Appended after the MassPriceReplace rows, so the minimum quantity is the last row.
			AddRow("Od množství", tbMinAmount);
		}

		public double MinAmount { get { return ReadNumber(tbMinAmount); } }

		/// <summary>
		/// Runs for every close, but only an OK result is checked; Cancel and the window close
		/// button pass straight through.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Bez mnozstvi by se prepsala zakladni cena; OK se odmitne.
			if (DialogResult == DialogResult.OK && MinAmount == int.MinValue)
			{
				// Shows the error through Infrastructure, so it depends on Infrastructure having
				// been set.
				StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(267), string.Format(Infrastructure.LanguageManager.GetString(2626), "Od množství"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				tbMinAmount.Focus();
				// Setting Cancel keeps the dialog open with the focus on the quantity box. The
				// base call still runs afterwards, so FormClosing subscribers see the cancelled
				// close.
				e.Cancel = true;
			}
			base.OnFormClosing(e);
		}
	}
}
