/*
 * Edits the sequence part of an order number: a format text, the kind of order number, the
 * numbering type, and a day and month used only by the OwnDate numbering type. Every editor raises
 * DoDataChanged. The numbering-type combo and the NumericArrayType and NumericArrayTypeEnabled
 * setters also call UpdateOwnDate, which enables the day and month editors only while that combo
 * is enabled and OwnDate is selected.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Nastavení pořadového čísla v čísle objednávky: formát, druh číselné řady (jedna řada, řada
    /// za období, řada pro každého zákazníka) a kdy se řada za období nuluje (i vlastní den a měsíc).
    /// </summary>
    public class OrderNumberOrderNumberSettings : OrderNumberBaseSettings
    {
        private readonly TextBox tbFormat = new TextBox();
        private readonly ComboBox cbOrderNumberType = new ComboBox();
        private readonly ComboBox cbNumericArrayType = new ComboBox();
        private readonly NumericUpDown nudOwnDateDay = new NumericUpDown();
        private readonly NumericUpDown nudOwnDateMonth = new NumericUpDown();

        public OrderNumberOrderNumberSettings()
        {
            tbFormat.Name = "tbFormat";
            tbFormat.SetBounds(8, 8, 100, 20);
            cbOrderNumberType.Name = "cbOrderNumberType";
            cbOrderNumberType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbOrderNumberType.SetBounds(8, 34, 200, 20);
            // The items are the enum values themselves, so SelectedItem can be cast straight back
            // to OrderNumberType.
            cbOrderNumberType.Items.AddRange(new object[] { Quaretix.InShop.Modules.OrderNumberType.GlobalOrderNumber, Quaretix.InShop.Modules.OrderNumberType.OrderNumber, Quaretix.InShop.Modules.OrderNumberType.CustomerOrderNumber });
            cbNumericArrayType.Name = "cbNumericArrayType";
            cbNumericArrayType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbNumericArrayType.SetBounds(8, 60, 200, 20);
            // Every value of the enum is listed, in the order of their underlying values.
            foreach (Quaretix.InShop.Modules.OrderNumberNumericArrayType t in Enum.GetValues(typeof(Quaretix.InShop.Modules.OrderNumberNumericArrayType)))
                cbNumericArrayType.Items.Add(t);
            nudOwnDateDay.Name = "nudOwnDateDay";
            nudOwnDateDay.SetBounds(8, 86, 50, 20);
            // The day runs from 1 to 31 whatever month is chosen; the month runs from 1 to 12.
            nudOwnDateDay.Minimum = 1;
            nudOwnDateDay.Maximum = 31;
            nudOwnDateMonth.Name = "nudOwnDateMonth";
            nudOwnDateMonth.SetBounds(64, 86, 50, 20);
            nudOwnDateMonth.Minimum = 1;
            nudOwnDateMonth.Maximum = 12;
            tbFormat.TextChanged += delegate { DoDataChanged(); };
            cbOrderNumberType.SelectedIndexChanged += delegate { DoDataChanged(); };
            // UpdateOwnDate runs before DoDataChanged, so the day and month editors are already
            // enabled or disabled when listeners react.
            cbNumericArrayType.SelectedIndexChanged += delegate { UpdateOwnDate(); DoDataChanged(); };
            nudOwnDateDay.ValueChanged += delegate { DoDataChanged(); };
            nudOwnDateMonth.ValueChanged += delegate { DoDataChanged(); };
            Controls.AddRange(new Control[] { tbFormat, cbOrderNumberType, cbNumericArrayType, nudOwnDateDay, nudOwnDateMonth });
        }

        /// <summary>Vlastní den a měsíc nulování lze zadat jen pro řadu nulovanou k vlastnímu datu.</summary>
        private void UpdateOwnDate()
        {
            // Disabling the combo through NumericArrayTypeEnabled also disables the day and month,
            // even while OwnDate is selected.
            nudOwnDateDay.Enabled = nudOwnDateMonth.Enabled = cbNumericArrayType.Enabled && NumericArrayType == Quaretix.InShop.Modules.OrderNumberNumericArrayType.OwnDate;
        }

        public string Format
        {
            get { return tbFormat.Text; }
            set { tbFormat.Text = value; }
        }

        public Quaretix.InShop.Modules.OrderNumberType OrderNumberType
        {
            // With nothing selected, as right after construction, GlobalOrderNumber is returned.
            get { return cbOrderNumberType.SelectedItem == null ? Quaretix.InShop.Modules.OrderNumberType.GlobalOrderNumber : (Quaretix.InShop.Modules.OrderNumberType)cbOrderNumberType.SelectedItem; }
            set { cbOrderNumberType.SelectedItem = value; }
        }

        public Quaretix.InShop.Modules.OrderNumberNumericArrayType NumericArrayType
        {
            // With nothing selected, None is returned, which also keeps the day and month editors
            // disabled.
            get { return cbNumericArrayType.SelectedItem == null ? Quaretix.InShop.Modules.OrderNumberNumericArrayType.None : (Quaretix.InShop.Modules.OrderNumberNumericArrayType)cbNumericArrayType.SelectedItem; }
            set { cbNumericArrayType.SelectedItem = value; UpdateOwnDate(); }
        }

        public int OwnDateDay
        {
            get { return (int)nudOwnDateDay.Value; }
            // Clamped to the editor's range because NumericUpDown.Value throws outside
            // Minimum..Maximum; e.g. 0 becomes 1 and 40 becomes 31.
            set { nudOwnDateDay.Value = Math.Max(nudOwnDateDay.Minimum, Math.Min(nudOwnDateDay.Maximum, value)); }
        }

        public int OwnDateMonth
        {
            get { return (int)nudOwnDateMonth.Value; }
            // The same clamping applies, e.g. 13 becomes 12.
            set { nudOwnDateMonth.Value = Math.Max(nudOwnDateMonth.Minimum, Math.Min(nudOwnDateMonth.Maximum, value)); }
        }

        public bool NumericArrayTypeEnabled
        {
            get { return cbNumericArrayType.Enabled; }
            // Re-evaluates the day and month editors, which depend on this flag.
            set { cbNumericArrayType.Enabled = value; UpdateOwnDate(); }
        }
    }
}
