/*
 * Edits one DeliveryMethod: its name and description in the active language, a packing lump price,
 * a maximum weight and the UsageEnabled flag. Only the name is required. Both texts are trimmed
 * before StoreData writes them into the active language's texts, while the numbers and the flag go
 * straight onto the method. The window title shows the Name of a saved method and is empty for a
 * new one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Editace zpusobu dopravy: nazev a popis v aktivnim jazyce, balne, nejvyssi hmotnost zasilky
    /// a povoleni.
    /// </summary>
    public class DeliveryMethodsCodebookEdit : CodebookEditControl
    {
        private const int TEXT_NAME = 742;
        private const int TEXT_DESCRIPTION = 491;
        private const int TEXT_PRICE = 744;
        private const int TEXT_WEIGHT = 716;

        private AVLabeledEdit leName;
        private AVLabeledEdit leDescription;
        private LabeledCurrencyEdit lePackingLumpPrice;
        private LabeledCurrencyEdit leMaxWeight;
        private CheckBox cbUsageEnabled;

        public DeliveryMethodsCodebookEdit()
        {
            leName = AddTextField("leName", 0, 300);
            leDescription = AddTextField("leDescription", 1, 300);
            lePackingLumpPrice = AddNumberField("lePackingLumpPrice", 2, 120);
            leMaxWeight = AddNumberField("leMaxWeight", 2, 120);
            // Price and weight share row 2: the price field ends at 12 + 120 = 132, so the weight
            // field starts at x 152.
            leMaxWeight.Left = lePackingLumpPrice.Right + 20;
            // The checked state maps directly to UsageEnabled in both LoadData and StoreData, with
            // no further check.
            cbUsageEnabled = AddCheckBox("cbUsageEnabled", 3, 300);
            this.Size = new Size(330, 170);
        }

        public DeliveryMethod ActualDeliveryMethod
        {
            get { return ActualItem as DeliveryMethod; }
        }

        public override void UpdateGUI()
        {
            leName.LabelText = GetText(TEXT_NAME);
            leDescription.LabelText = GetText(TEXT_DESCRIPTION);
            lePackingLumpPrice.LabelText = GetText(TEXT_PRICE);
            leMaxWeight.LabelText = GetText(TEXT_WEIGHT);
            // Only the check box caption comes from a per-control key; the other labels use
            // numeric text IDs.
            cbUsageEnabled.Text = Infrastructure.LanguageManager.GetString(this, "cbUsageEnabled");
        }

        public override BaseBusinessObject CreateNewItem()
        {
            return Infrastructure.BusinessCore.CreateDeliveryMethod();
        }

        protected override void LoadData()
        {
            leName.Text = ReadLanguageText(() => ActualDeliveryMethod.Name);
            leDescription.Text = ReadLanguageText(() => ActualDeliveryMethod.Description);
            lePackingLumpPrice.Value = ActualDeliveryMethod.PackingLumpPrice;
            leMaxWeight.Value = ActualDeliveryMethod.MaxWeight;
            cbUsageEnabled.Checked = ActualDeliveryMethod.UsageEnabled;
        }

        protected override bool CheckData(bool showMessage)
        {
            if (leName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            return true;
        }

        protected override void StoreData()
        {
            LanguageAttrs texts = ActualDeliveryMethod.AddLanguageAttrs(ActiveLanguage);
            texts.Name = leName.Text.Trim();
            // Unlike the name, an empty or whitespace-only description is accepted and stored as
            // an empty string.
            texts.Description = leDescription.Text.Trim();
            ActualDeliveryMethod.PackingLumpPrice = lePackingLumpPrice.Value;
            ActualDeliveryMethod.MaxWeight = leMaxWeight.Value;
            ActualDeliveryMethod.UsageEnabled = cbUsageEnabled.Checked;
        }

        public override string CurrentWindowText
        {
            get { return ActualDeliveryMethod != null && ActualDeliveryMethod.PrimaryKey > 0 ? ActualDeliveryMethod.Name : string.Empty; }
        }
    }
}
