/*
 * Edits one UserText through a checkbox and an HTML text box. Checked means the default text is
 * used; it is then shown read-only, while unchecked enables the user's own text. UpdateGuiData
 * copies the object into the controls, UpdateObjectData copies the controls back and saves, and
 * DataChanged reports user edits in between. Infrastructure must be set before UpdateGui, and
 * UserText before UpdateGuiData.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
    public class TagText : UserControl
    {

        private Quaretix.InShop.Designer.GUI.Components.MKHtmlTextBox lTagText;
        private System.Windows.Forms.CheckBox chbDefault;
        private IContainer components = null;
        /// <summary>
        /// Raised on checkbox or text changes, but not while IgnoreEvents is true.
        /// </summary>
        public EventHandler DataChanged;
        private DesignerInfrastructure infrastructure;
        private global::Quaretix.InShop.LayoutModule.UserText _UserText;
        /// <summary>
        /// Set by UpdateGuiData while it fills the controls, so loading is not reported as a user
        /// change.
        /// </summary>
        private bool IgnoreEvents = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vlastní nastavení komponent


        private void InitializeComponent()
        {
            this.chbDefault = new System.Windows.Forms.CheckBox();
            this.lTagText = new Quaretix.InShop.Designer.GUI.Components.MKHtmlTextBox();
            this.SuspendLayout();
            // 
            // chbDefault
            // 
            this.chbDefault.AutoSize = true;
            this.chbDefault.Location = new System.Drawing.Point(3, 48);
            this.chbDefault.Name = "chbDefault";
            this.chbDefault.Size = new System.Drawing.Size(80, 17);
            this.chbDefault.TabIndex = 2;
            this.chbDefault.Text = "checkBox1";
            this.chbDefault.UseVisualStyleBackColor = true;
            this.chbDefault.CheckedChanged += new System.EventHandler(this.chbDefault_CheckedChanged);
            // 
            // lTagText
            // 
            this.lTagText.AcceptsReturn = true;
            this.lTagText.AcceptsTab = true;
            this.lTagText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lTagText.HtmlText = "";
            this.lTagText.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lTagText.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lTagText.LabelSpacing = 8;
            this.lTagText.LabelText = "AVLabeledEdit";
            this.lTagText.Location = new System.Drawing.Point(3, 23);
            this.lTagText.Multiline = true;
            this.lTagText.Name = "lTagText";
            this.lTagText.Size = new System.Drawing.Size(274, 19);
            this.lTagText.TabIndex = 0;
            this.lTagText.TextChanged += new System.EventHandler(this.lTagText_TextChanged);
            // 
            // TagText
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.chbDefault);
            this.Controls.Add(this.lTagText);
            this.Name = "TagText";
            this.Size = new System.Drawing.Size(280, 80);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion




        public TagText()
        {
            InitializeComponent();
            
        }


        #region public properties

        public DesignerInfrastructure Infrastructure
        {
            set { infrastructure = value; }
            get { return infrastructure; }
        }


        
        public global::Quaretix.InShop.LayoutModule.UserText UserText
        {
            set { _UserText = value; }
            get { return _UserText; }
        }

        #endregion


        #region public methods


        public void UpdateGui()
        {
            chbDefault.Text = infrastructure.LanguageManager.GetString(2370);             
            lTagText.Label.Font = new Font(lTagText.Label.Font, FontStyle.Bold);            
        }


        public void UpdateObjectData()
        {
            if(_UserText!=null)
            {
                // UseUserText is the inverse of the checkbox. Text is copied only when the user's
                // own text is chosen, so the default text shown in the box is never stored as user
                // text.
                _UserText.UserLanguageText.UseUserText = !chbDefault.Checked;
                if (chbDefault.Checked == false)
                {
                    _UserText.UserLanguageText.Text = lTagText.HtmlText;
                }
                _UserText.Save(true);
            }                        
        }       


        public void UpdateGuiData()
        {
            
            if (_UserText != null)
            {
                this.IgnoreEvents = true;

                this.Visible = true;
                // The label shows the text ID of the object being edited.
                lTagText.LabelText = _UserText.ISObject.TextID;
                
                // A language text is created when missing, because the lines below read it.
                if(_UserText.UserLanguageText == null)
                    _UserText.CreateUserLanguageText();
                
                chbDefault.Enabled = true;
                
                chbDefault.Checked = !_UserText.UserLanguageText.UseUserText;
                // Called directly because assigning the same Checked value raises no
                // CheckedChanged, yet the text and enabled state must still be refreshed.
                chbDefault_CheckedChanged(chbDefault, EventArgs.Empty);

                this.IgnoreEvents = false;
            }
            else
                this.Visible = false;
        }


        #endregion


        #region gui events


        /// <summary>
        /// Změněno použití výchozího textu - přepsání z jazykového souboru, nebo vlastní text v INI je. false - vlastní text
        /// </summary>        
        private void chbDefault_CheckedChanged(object sender, EventArgs e)
        {
            // Reads _UserText.UserLanguageText, so it needs a loaded UserText.
            if (chbDefault.Checked == true)
            {
                lTagText.Enabled = false;
                lTagText.HtmlText = _UserText.UserLanguageText.DefaultText;
            }
            else
            {
                lTagText.Enabled = true;
                lTagText.HtmlText = _UserText.UserLanguageText.Text;
            }

            if (DataChanged != null && IgnoreEvents == false)
                DataChanged(sender, e);
            
        }

        #endregion

        /// <summary>
        /// Forwards text edits to DataChanged under the same IgnoreEvents rule as the checkbox.
        /// </summary>
        private void lTagText_TextChanged(object sender, EventArgs e)
        {
            if(this.DataChanged != null && this.IgnoreEvents == false)
                this.DataChanged(sender, e);
        }

    }

}
