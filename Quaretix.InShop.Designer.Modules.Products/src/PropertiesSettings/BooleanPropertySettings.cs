/*
 * Edits one logical (boolean) product property: a disabled radio pair shows the inherited default,
 * and the user either keeps that default, stored as null, or sets an own on/off value. ShowData
 * fills the controls through showData and loads a snapshot of the stored object for undo. User
 * clicks go through the CheckedChanged handlers into AcceptData, which writes DB_DefaultBool on
 * CodebookEdit.ActualObjectProperty, raises OnDataChanged and then redraws. The eventsDisabled
 * flag is shared between showData and those handlers. CodebookEdit must be set before ShowData or
 * any handler runs, since each of them reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.PropertiesSettings
{
    public class BooleanPropertySettings : UserControl, IProductPropertyInterface
    {
        public BooleanPropertySettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised by AcceptData and by a successful ResetData with EventArgs.Empty; ShowData alone
        /// does not raise it.
        /// </summary>
        public event EventHandler OnDataChanged;


        #region otevene interne properties
        /// <summary>
        /// True only while showData is assigning control states; the CheckedChanged handlers return
        /// at once while it is set.
        /// </summary>
        private bool eventsDisabled = false;
        /// <summary>
        /// Fresh copy read by primary key in ShowData, not the edited in-memory object, so
        /// ResetData can return to the stored values; null for an inserted property.
        /// </summary>
        private ProductPropertyRefinement originalObject;
        private ProductsCodebookEdit codebookEdit;


        /// <summary>
        /// The default pair and the own pair get the same string IDs, so both rows carry the same
        /// captions.
        /// </summary>
        private void UpdateGUI()
        {
            //nastaveni lokalizovanych retezcu 
            cbUseDefault.Text = CodebookEdit.Infrastructure.LanguageManager.GetString(775); //Použít výchozí hodnotu
            rbOn.Text = CodebookEdit.Infrastructure.LanguageManager.GetString(829);          //1/Ano 
            rbOff.Text = CodebookEdit.Infrastructure.LanguageManager.GetString(830);         // 0/Ne 
            rbDefOn.Text = CodebookEdit.Infrastructure.LanguageManager.GetString(829); //1/Ano 
            rbDefOff.Text = CodebookEdit.Infrastructure.LanguageManager.GetString(830); // 0/Ne 
            // inicializace ostatnich guicek
            CodebookEdit.Infrastructure.LanguageManager.LocalizeControl(this);
        }


        /// <summary>
        /// Each set runs UpdateGUI, which dereferences the new value at once, so a null value
        /// cannot be assigned.
        /// </summary>
        public ProductsCodebookEdit CodebookEdit
        {
            get
            {
                return codebookEdit;
            }
            set
            {
                codebookEdit = value;
                // Localized texts need the language manager from CodebookEdit, so they are applied
                // when it is set.
                UpdateGUI();
            }
        }



        #endregion


        #region verejne properties interface


        public EnumPropertyType PropertyType
        {
            get { return EnumPropertyType.LOGICAL; }
        }

        /// <summary>
        /// The controls are filled before the snapshot is taken, and the reset button starts
        /// enabled only for an object whose total save state is UPDATED.
        /// </summary>
        public void ShowData()
        {
            showData();

            // A snapshot is reloaded only for objects that already exist; a new one has no stored
            // state to reset to.
            if (CodebookEdit.ActualObjectProperty.GetTotalSaveState() !=  EnumSaveState.INSERTED)
                originalObject = new ProductPropertyRefinement(CodebookEdit.Infrastructure.BusinessCore, CodebookEdit.ActualObjectProperty.PrimaryKey);
            else
                originalObject = null;

            btnReset.Enabled = CodebookEdit.ActualObjectProperty.GetTotalSaveState() == EnumSaveState.UPDATED;
        }

        private void showData()
        {
            // Suppresses the CheckedChanged handlers while controls are set from the data; without
            // it each programmatic Checked assignment would call AcceptData and write the value
            // back.
            eventsDisabled = true;
            try
            {
                ulPropertyName.Text = CodebookEdit.Infrastructure.LanguageManager.GetString(808);  //Nastavvení upřesnění

                // The default row comes from Property.DefaultBool, while the own row below is
                // filled from ActualObjectProperty.
                rbDefOn.Checked = CodebookEdit.ActualObjectProperty.Property.DefaultBool;
                // The default pair lives in its own panel, so it forms a separate radio group from
                // rbOn and rbOff.
                rbDefOff.Checked = !rbDefOn.Checked;


                //základní hodnota
                rbOn.Font = new System.Drawing.Font(rbDefOn.Font, FontStyle.Regular);
                // All four fonts are first reset to regular, derived from rbDefOn's font, so bold
                // left by an earlier redraw is cleared before one option is bolded below.
                rbOff.Font = new System.Drawing.Font(rbDefOn.Font, FontStyle.Regular);
                rbDefOn.Font = new System.Drawing.Font(rbDefOn.Font, FontStyle.Regular);
                rbDefOff.Font = new System.Drawing.Font(rbDefOn.Font, FontStyle.Regular);



                if (CodebookEdit.ActualObjectProperty != null)
                {
                    // Null means no own value is set, so the inherited default is shown in bold;
                    // otherwise the own value is bolded.
                    if (CodebookEdit.ActualObjectProperty.DB_DefaultBool == null)
                    { //property nemá definovanou hodnotu
                        cbUseDefault.Checked = true;
                        rbUseDefault.Checked = true;
                        rbOn.Enabled = rbOff.Enabled = true;

                        // Example: DB_DefaultBool null and DefaultBool true gives rbUseDefault and
                        // rbOn checked and rbDefOn bold.
                        if (CodebookEdit.ActualObjectProperty.DefaultBool)
                        {
                            rbOn.Checked = true;
                            rbDefOn.Font = new System.Drawing.Font(rbDefOn.Font, FontStyle.Bold);
                        }
                        else
                        {
                            rbOff.Checked = true;
                            rbDefOff.Font = new System.Drawing.Font(rbDefOn.Font, FontStyle.Bold);
                        }
                    }
                    else
                    {
                        cbUseDefault.Checked = false;
                        rbUseOwn.Checked = true;
                        rbOn.Enabled = rbOff.Enabled = true;

                        // The null case is handled above, so the else branch here means an own
                        // value of false. Example: false gives rbOff checked and bold.
                        if (CodebookEdit.ActualObjectProperty.DB_DefaultBool == true)
                        {
                            rbOn.Checked = true;
                            rbOn.Font = new System.Drawing.Font(rbDefOn.Font, FontStyle.Bold);
                        }
                        else
                        {
                            rbOff.Checked = true;
                            rbOff.Font = new System.Drawing.Font(rbDefOn.Font, FontStyle.Bold);
                        }
                    }
                }

            }


            finally
            {
                // Cleared in finally so an exception while filling the controls does not leave the
                // panel ignoring all later user input.
                eventsDisabled = false;
            }
        }




        public void Focus()
        {
            rbOn.Focus();
        }


        #endregion


        #region UI udalosti

        /// <summary>
        /// Shared by cbUseDefault, rbUseDefault and rbUseOwn; switching between default and own
        /// value is stored at once.
        /// </summary>
        private void cbUseDefault_CheckedChanged(object sender, EventArgs e)
        {
            // The same handler is wired to rbUseDefault and rbUseOwn, so it also runs when
            // RadioCheckedChanged switches rbUseOwn on.
            if (eventsDisabled)
                return;

            // Stores first, then redraws, so the bold marking and the checked states follow the
            // stored value rather than the clicked control.
            AcceptData();
            showData();
        }


        /// <summary>
        /// Copies the snapshot back into the live object, undoing every change since ShowData, not
        /// only the last one.
        /// </summary>
        private void ResetData()
        {
            // Without a snapshot nothing is restored and no change is announced.
            if (originalObject != null)
            {
                originalObject.CopyTo(CodebookEdit.ActualObjectProperty);
                showData();
                // Reset returns to the saved state, so the button is enabled again only if that
                // state still counts as modified.
                btnReset.Enabled = CodebookEdit.ActualObjectProperty.GetTotalSaveState() == EnumSaveState.UPDATED;
                if (OnDataChanged != null)
                    OnDataChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads rbUseDefault, not the hidden cbUseDefault. Example: rbUseOwn and rbOff checked
        /// store false; rbUseDefault checked stores null whatever rbOn shows.
        /// </summary>
        private void AcceptData()
        {
            // A null value means the inherited default applies; any other value is the own setting
            // taken from rbOn.
            if (rbUseDefault.Checked)
                CodebookEdit.ActualObjectProperty.DB_DefaultBool = null;
            else
                CodebookEdit.ActualObjectProperty.DB_DefaultBool = this.rbOn.Checked;

            // Undo is offered only when a saved copy exists; for a new property there is nothing
            // to return to.
            btnReset.Enabled = originalObject != null;
            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
        }


        /// <summary>
        /// Wired to both rbOn and rbOff. If rbUseOwn was not yet checked, setting it fires the
        /// shared handler, which already stores and redraws; the AcceptData call below then stores
        /// the same value again.
        /// </summary>
        private void RadioCheckedChanged(object sender, EventArgs e)
        {
            if (eventsDisabled)
                return;

            // Touching either value radio switches the panel to an own value, so AcceptData stores
            // rbOn's state instead of clearing it to null.
            rbUseOwn.Checked = true;
            AcceptData();
            // Redraws from the stored data so the bold marking follows the new value.
            showData();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            ResetData();
        }

        /// <summary>
        /// Swaps the icon to the grey variant so a disabled undo button looks inactive.
        /// </summary>
        private void btnReset_EnabledChanged(object sender, EventArgs e)
        {
            if (btnReset.Enabled)
                btnReset.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.Undo_16x16;
            else
                btnReset.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.Undo_grey_16x16;
        }

        /// <summary>
        /// Arrow keys move focus between the two value options.
        /// </summary>
        private void rbOn_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Right on rbOn and Left on rbOff are handled; other keys keep the default radio
            // button behaviour.
            if (e.KeyCode == Keys.Right) rbOff.Focus();
        }

        private void rbOff_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left) rbOn.Focus();
        }


        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Nothing is added to this container in InitializeComponent, so it stays null and Dispose
        /// only calls the base.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Hidden in InitializeComponent. showData still sets its Checked state, but AcceptData
        /// decides from rbUseDefault.
        /// </summary>
        private System.Windows.Forms.CheckBox cbUseDefault;
        private System.Windows.Forms.RadioButton rbOff;
        private System.Windows.Forms.RadioButton rbOn;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulPropertyName;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.RadioButton rbUseOwn;
        private System.Windows.Forms.RadioButton rbUseDefault;
        private System.Windows.Forms.RadioButton rbDefOff;
        private System.Windows.Forms.RadioButton rbDefOn;
        /// <summary>
        /// panel1 holds rbDefOn and rbDefOff, and panel2 holds rbOn and rbOff, so each pair is its
        /// own radio group, apart from rbUseDefault and rbUseOwn on the control itself.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;

        /// <summary>
        /// Creates the controls and wires every handler. rbDefOn and rbDefOff are disabled here, so
        /// the default is shown only, never edited.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbUseDefault = new System.Windows.Forms.CheckBox();
            this.rbOff = new System.Windows.Forms.RadioButton();
            this.rbOn = new System.Windows.Forms.RadioButton();
            this.btnReset = new System.Windows.Forms.Button();
            this.rbUseOwn = new System.Windows.Forms.RadioButton();
            this.rbUseDefault = new System.Windows.Forms.RadioButton();
            this.rbDefOff = new System.Windows.Forms.RadioButton();
            this.rbDefOn = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ulPropertyName = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbUseDefault
            // 
            this.cbUseDefault.AutoSize = true;
            this.cbUseDefault.Location = new System.Drawing.Point(15, 33);
            this.cbUseDefault.Name = "cbUseDefault";
            this.cbUseDefault.Size = new System.Drawing.Size(137, 17);
            this.cbUseDefault.TabIndex = 0;
            this.cbUseDefault.Text = "Použít výchozí hodnotu";
            this.cbUseDefault.UseVisualStyleBackColor = true;
            this.cbUseDefault.Visible = false;
            this.cbUseDefault.CheckedChanged += new System.EventHandler(this.cbUseDefault_CheckedChanged);
            // 
            // rbOff
            // 
            this.rbOff.AutoSize = true;
            this.rbOff.Location = new System.Drawing.Point(83, 3);
            this.rbOff.Name = "rbOff";
            this.rbOff.Size = new System.Drawing.Size(54, 17);
            this.rbOff.TabIndex = 6;
            this.rbOff.Text = "0 / Ne";
            this.rbOff.UseVisualStyleBackColor = true;
            this.rbOff.CheckedChanged += new System.EventHandler(this.RadioCheckedChanged);
            this.rbOff.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rbOff_KeyDown);
            // 
            // rbOn
            // 
            this.rbOn.AutoSize = true;
            this.rbOn.Checked = true;
            this.rbOn.Location = new System.Drawing.Point(3, 3);
            this.rbOn.Name = "rbOn";
            this.rbOn.Size = new System.Drawing.Size(60, 17);
            this.rbOn.TabIndex = 5;
            this.rbOn.TabStop = true;
            this.rbOn.Text = "1 / Ano";
            this.rbOn.UseVisualStyleBackColor = true;
            this.rbOn.CheckedChanged += new System.EventHandler(this.RadioCheckedChanged);
            this.rbOn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rbOn_KeyDown);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.FlatAppearance.BorderSize = 0;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.Undo_16x16;
            this.btnReset.Location = new System.Drawing.Point(384, 4);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(18, 18);
            this.btnReset.TabIndex = 24;
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.EnabledChanged += new System.EventHandler(this.btnReset_EnabledChanged);
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // rbUseOwn
            // 
            this.rbUseOwn.AutoSize = true;
            this.rbUseOwn.Location = new System.Drawing.Point(15, 100);
            this.rbUseOwn.Name = "rbUseOwn";
            this.rbUseOwn.Size = new System.Drawing.Size(87, 17);
            this.rbUseOwn.TabIndex = 23;
            this.rbUseOwn.TabStop = true;
            this.rbUseOwn.Text = "radioButton2";
            this.rbUseOwn.UseVisualStyleBackColor = true;
            this.rbUseOwn.CheckedChanged += new System.EventHandler(this.cbUseDefault_CheckedChanged);
            // 
            // rbUseDefault
            // 
            this.rbUseDefault.AutoSize = true;
            this.rbUseDefault.Location = new System.Drawing.Point(15, 33);
            this.rbUseDefault.Name = "rbUseDefault";
            this.rbUseDefault.Size = new System.Drawing.Size(87, 17);
            this.rbUseDefault.TabIndex = 22;
            this.rbUseDefault.TabStop = true;
            this.rbUseDefault.Text = "radioButton1";
            this.rbUseDefault.UseVisualStyleBackColor = true;
            this.rbUseDefault.CheckedChanged += new System.EventHandler(this.cbUseDefault_CheckedChanged);
            // 
            // rbDefOff
            // 
            this.rbDefOff.AutoSize = true;
            this.rbDefOff.Enabled = false;
            this.rbDefOff.Location = new System.Drawing.Point(83, 3);
            this.rbDefOff.Name = "rbDefOff";
            this.rbDefOff.Size = new System.Drawing.Size(54, 17);
            this.rbDefOff.TabIndex = 26;
            this.rbDefOff.Text = "0 / Ne";
            this.rbDefOff.UseVisualStyleBackColor = true;
            // 
            // rbDefOn
            // 
            this.rbDefOn.AutoSize = true;
            this.rbDefOn.Checked = true;
            this.rbDefOn.Enabled = false;
            this.rbDefOn.Location = new System.Drawing.Point(3, 3);
            this.rbDefOn.Name = "rbDefOn";
            this.rbDefOn.Size = new System.Drawing.Size(60, 17);
            this.rbDefOn.TabIndex = 25;
            this.rbDefOn.TabStop = true;
            this.rbDefOn.Text = "1 / Ano";
            this.rbDefOn.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbDefOn);
            this.panel1.Controls.Add(this.rbDefOff);
            this.panel1.Location = new System.Drawing.Point(32, 52);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 34);
            this.panel1.TabIndex = 27;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbOn);
            this.panel2.Controls.Add(this.rbOff);
            this.panel2.Location = new System.Drawing.Point(32, 119);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 31);
            this.panel2.TabIndex = 28;
            // 
            // ulPropertyName
            // 
            this.ulPropertyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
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
            this.ulPropertyName.TabIndex = 7;
            this.ulPropertyName.Text = "underlineLabel1";
            // 
            // BooleanPropertySettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.rbUseOwn);
            this.Controls.Add(this.rbUseDefault);
            this.Controls.Add(this.ulPropertyName);
            this.Controls.Add(this.cbUseDefault);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "BooleanPropertySettings";
            this.Size = new System.Drawing.Size(418, 301);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Destruktor

        /// <summary>
        /// Disposes the designer container when present, then the child controls through the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
