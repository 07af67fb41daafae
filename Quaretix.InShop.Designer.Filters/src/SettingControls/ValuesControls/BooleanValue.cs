/*
 * Boolean editor for a condition value: a check box whose state is the Value, with a suffix label
 * just to its right. Setting Value goes through Convert.ToBoolean. Any change of the check box, by
 * the user or by that setter, raises OnDataChanged. Infrastructure only sets the check box caption
 * from a language key, and Control hands out the inner check box rather than this user control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Описывает компонент для ввода логического значения
    /// </summary>
    public class BooleanValue : System.Windows.Forms.UserControl, IConditionSettingControlInterface
    {
        /// <summary>
        /// Происходит при изменении значения
        /// </summary>
        public event EventHandler OnDataChanged;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox chbValue;
        private System.Windows.Forms.Label lblSuffix;

        /// <summary>
        /// Инициализирует новый экземпляр класса BooleanValue
        /// </summary>
        public BooleanValue()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Получает или задает значение
        /// </summary>
        public object Value
        {
            get
            {
                return chbValue.Checked;
            }
            set
            {
                // null je false
                chbValue.Checked = Convert.ToBoolean(value);
            }
        }

        private void chbValue_CheckedChanged(object sender, EventArgs e)
        {
            // Forwards the check box as sender, not this control; with no subscribers nothing
            // happens.
            if (OnDataChanged != null)
                OnDataChanged(sender, e);
        }

        /// <summary>
        /// Устанавливает объект, содержащий различную значимую информацию  о конструкторе
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            set
            {
                // Without a language manager, the check box keeps its empty caption.
                if (value != null && value.LanguageManager != null)
                    chbValue.Text = value.LanguageManager.GetString("FilterConstructor.ConditionValue.True");
            }
        }

        /// <summary>
        /// Получает сам компонент ввода логического значения
        /// </summary>
        public Control Control
        {
            get { return chbValue; }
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
            // The container is disposed only when present; base.Dispose then disposes the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        private void InitializeComponent()
        {
            this.chbValue = new System.Windows.Forms.CheckBox();
            this.lblSuffix = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // chbValue
            // 
            this.chbValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.chbValue.Location = new System.Drawing.Point(0, 0);
            this.chbValue.Name = "chbValue";
            this.chbValue.Size = new System.Drawing.Size(121, 21);
            this.chbValue.TabIndex = 0;
            this.chbValue.CheckedChanged += new System.EventHandler(this.chbValue_CheckedChanged);
            // 
            // lblSuffix
            // 
            this.lblSuffix.AutoSize = true;
            this.lblSuffix.Location = new System.Drawing.Point(127, 3);
            this.lblSuffix.Name = "lblSuffix";
            this.lblSuffix.Size = new System.Drawing.Size(0, 13);
            this.lblSuffix.TabIndex = 1;
            // 
            // BooleanValue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblSuffix);
            this.Controls.Add(this.chbValue);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "BooleanValue";
            this.Size = new System.Drawing.Size(232, 35);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
