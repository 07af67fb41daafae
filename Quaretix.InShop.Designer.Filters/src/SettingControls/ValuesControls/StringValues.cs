/*
 * Drop-down editor for one condition value: it lists the Constraint's possible values, shows each
 * with the description at the same index and raises OnDataChanged on selection changes. Assigning
 * Constraint refills the list and reselects the earlier value if it is still offered, while Value
 * reads and writes the selection by item equality. Control exposes only the combo box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Описывает компонент для выбора значения из списка возможных значений условия
    /// </summary>
    public class StringValues : System.Windows.Forms.UserControl, IConditionSettingControlInterface
    {
        /// <summary>
        /// Происходит при изменении значения
        /// </summary>
        public event EventHandler OnDataChanged;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cbValue;
        private System.Windows.Forms.Label lblSuffix;

        private Constraint constraint;

        /// <summary>
        /// Инициализирует новый экземпляр класса StringValues
        /// </summary>
        public StringValues()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Условие, чьи возможные значения предлагаются в списке
        /// </summary>
        public Constraint Constraint
        {
            get { return constraint; }
            set
            {
                constraint = value;
                // Read while the old selection still exists; after the refill the same value is
                // reselected only if the new list contains it.
                object oldValue = Value;
                // The finally block resumes redraw even if adding the values throws.
                cbValue.BeginUpdate();
                try
                {
                    cbValue.Items.Clear();
                    // A null constraint leaves the list empty, so no item ends up selected.
                    if (constraint != null)
                        cbValue.Items.AddRange(constraint.PossibleValues.ToArray());
                }
                finally
                {
                    cbValue.EndUpdate();
                }
                Value = oldValue;
            }
        }

        /// <summary>
        /// Получает или задает значение - одно из возможных значений условия
        /// </summary>
        public object Value
        {
            get
            {
                return cbValue.SelectedItem;
            }
            // Null clears the selection without a lookup; other values are matched by Equals, so
            // an equal boxed value finds the stored item.
            set
            {
                // hodnota mimo seznam nic nevybere
                cbValue.SelectedIndex = value == null ? -1 : cbValue.Items.IndexOf(value);
            }
        }

        /// <summary>
        /// Also fires for changes made by the Value and Constraint setters, and passes the combo
        /// box, not this control, as sender.
        /// </summary>
        private void cbValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (OnDataChanged != null)
                OnDataChanged(sender, e);
        }

        /// <summary>
        /// Popis hodnoty je na stejnem indexu v PossibleValuesDescription
        /// </summary>
        private void cbValue_Format(object sender, ListControlConvertEventArgs e)
        {
            if (constraint == null || e.ListItem == null)
                return;
            // A value listed twice gets the first description. With values a, b, c and
            // descriptions A, B, item c keeps its default text.
            int index = constraint.PossibleValues.IndexOf(e.ListItem);
            if (index >= 0 && index < constraint.PossibleValuesDescription.Count)
                e.Value = constraint.PossibleValuesDescription[index];
        }

        /// <summary>
        /// Устанавливает объект, содержащий различную значимую информацию  о конструкторе
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            set { }
        }

        /// <summary>
        /// Получает сам компонент выбора значения
        /// </summary>
        public Control Control
        {
            get { return cbValue; }
        }

        /// <summary>
        /// Получает или задает суффикс, отображаемый после введенного значения
        /// </summary>
        public string Suffix
        {
            get
            {
                return lblSuffix.Text;
            }
            set
            {
                lblSuffix.Text = value;
            }
        }

        /// <summary>
        /// Освобождает все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// DropDownList style allows only listed items, so Value returns one of them or null.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbValue = new System.Windows.Forms.ComboBox();
            this.lblSuffix = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbValue
            // 
            this.cbValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValue.FormattingEnabled = true;
            this.cbValue.Location = new System.Drawing.Point(0, 0);
            this.cbValue.Name = "cbValue";
            this.cbValue.Size = new System.Drawing.Size(200, 21);
            this.cbValue.TabIndex = 0;
            this.cbValue.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbValue_Format);
            this.cbValue.SelectedIndexChanged += new System.EventHandler(this.cbValue_SelectedIndexChanged);
            // 
            // lblSuffix
            // 
            this.lblSuffix.AutoSize = true;
            this.lblSuffix.Location = new System.Drawing.Point(206, 3);
            this.lblSuffix.Name = "lblSuffix";
            this.lblSuffix.Size = new System.Drawing.Size(0, 13);
            this.lblSuffix.TabIndex = 1;
            // 
            // StringValues
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblSuffix);
            this.Controls.Add(this.cbValue);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "StringValues";
            this.Size = new System.Drawing.Size(232, 35);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
