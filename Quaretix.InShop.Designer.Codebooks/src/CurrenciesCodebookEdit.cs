/*
 * Edits one Currency: its name in the active language, a code of up to three upper-case letters, a
 * symbol, the exchange rate to the root currency, a price format string and the product and order
 * rounding values. The root currency's rate is shown but locked, and it is never written back.
 * CheckData requires only the name and the code; the symbol, format and rounding values are stored
 * without any check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Editace meny: nazev v aktivnim jazyce, kod, symbol, kurz k zakladni mene, format ceny
    /// a zaokrouhleni cen vyrobku a objednavky.
    /// </summary>
    public class CurrenciesCodebookEdit : CodebookEditControl
    {
        private const int TEXT_NAME = 742;
        private const int TEXT_CODE = 3674;
        private const int TEXT_FORMAT = 2787;
        private const int TEXT_EXCHANGE_RATE = 2948;

        private AVLabeledEdit leName;
        private AVLabeledEdit leCode;
        private AVLabeledEdit leSymbol;
        private LabeledCurrencyEdit leExchangeRate;
        private AVLabeledEdit leCurrencyFormat;
        private LabeledCurrencyEdit leRoundProductPrice;
        private LabeledCurrencyEdit leRoundOrderPrice;

        public CurrenciesCodebookEdit()
        {
            leName = AddTextField("leName", 0, 300);
            leCode = AddTextField("leCode", 1, 60);
            leCode.CharacterCasing = CharacterCasing.Upper;
            // MaxLength stops typing beyond three characters and CharacterCasing upper-cases them;
            // StoreData still trims the result.
            leCode.MaxLength = 3;
            leSymbol = AddTextField("leSymbol", 1, 60);
            // The code and symbol share row 1. The code box ends at 12 + 60 = 72, so the symbol
            // starts at x 92.
            leSymbol.Left = leCode.Right + 20;
            leExchangeRate = AddNumberField("leExchangeRate", 2, 120);
            leCurrencyFormat = AddTextField("leCurrencyFormat", 3, 200);
            leRoundProductPrice = AddNumberField("leRoundProductPrice", 4, 120);
            leRoundOrderPrice = AddNumberField("leRoundOrderPrice", 4, 120);
            // The two rounding fields share row 4 the same way: the product field ends at 12 + 120
            // = 132, so order rounding starts at x 152.
            leRoundOrderPrice.Left = leRoundProductPrice.Right + 20;
            this.Size = new Size(330, 240);
        }

        public Currency ActualCurrency
        {
            get { return ActualItem as Currency; }
        }

        public override void UpdateGUI()
        {
            leName.LabelText = GetText(TEXT_NAME);
            leCode.LabelText = GetText(TEXT_CODE);
            // The symbol and rounding labels are looked up by this control and field name; the
            // other labels use shared numeric text IDs.
            leSymbol.LabelText = Infrastructure.LanguageManager.GetString(this, "leSymbol");
            leExchangeRate.LabelText = GetText(TEXT_EXCHANGE_RATE);
            leCurrencyFormat.LabelText = GetText(TEXT_FORMAT);
            leRoundProductPrice.LabelText = Infrastructure.LanguageManager.GetString(this, "leRoundProductPrice");
            leRoundOrderPrice.LabelText = Infrastructure.LanguageManager.GetString(this, "leRoundOrderPrice");
        }

        public override BaseBusinessObject CreateNewItem()
        {
            return Infrastructure.BusinessCore.CreateCurrency();
        }

        protected override void LoadData()
        {
            leName.Text = ReadLanguageText(() => ActualCurrency.Name);
            leCode.Text = ActualCurrency.Code;
            leSymbol.Text = ActualCurrency.Symbol;
            // The rate is loaded for every currency, the root included, so the locked field still
            // shows a value.
            leExchangeRate.Value = ActualCurrency.RootCurrencyExchangeRate;
            // The root currency is the base of every rate, so its own rate is not edited.
            leExchangeRate.Enabled = !ActualCurrency.IsRoot;
            leCurrencyFormat.Text = ActualCurrency.CurrencyFormat;
            leRoundProductPrice.Value = ActualCurrency.RoundProductPrice;
            leRoundOrderPrice.Value = ActualCurrency.RoundOrderPrice;
        }

        protected override bool CheckData(bool showMessage)
        {
            if (leName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            if (leCode.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leCode, TEXT_CODE);
            return true;
        }

        protected override void StoreData()
        {
            ActualCurrency.AddLanguageAttrs(ActiveLanguage).Name = leName.Text.Trim();
            ActualCurrency.Code = leCode.Text.Trim();
            ActualCurrency.Symbol = leSymbol.Text.Trim();
            // Mirrors the lock in LoadData: for the root currency the field's value is discarded,
            // so this editor never changes the root's stored rate.
            if (!ActualCurrency.IsRoot)
                ActualCurrency.RootCurrencyExchangeRate = leExchangeRate.Value;
            ActualCurrency.CurrencyFormat = leCurrencyFormat.Text;
            ActualCurrency.RoundProductPrice = leRoundProductPrice.Value;
            ActualCurrency.RoundOrderPrice = leRoundOrderPrice.Value;
        }

        /// <summary>
        /// Mena se v titulku okna uvadi svym kodem (napr. CZK).
        /// </summary>
        public override string CurrentWindowText
        {
            get { return ActualCurrency != null && ActualCurrency.PrimaryKey > 0 ? ActualCurrency.Code : string.Empty; }
        }
    }
}
