/*
 * Hosts a second, maximized editor docked over the whole form, above a bottom strip with OK and
 * Cancel. The constructor localizes that editor, turns off its own full-screen button and hands it
 * the placement manager. XhtmlBodyCode and InsertImageEnabled pass straight through to the editor.
 * Both buttons go to one click handler, which copies the button's DialogResult onto the form and
 * then closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Full-screen window of WYSIWYGEditor (its "open full screen" button): a second editor filling
    /// the form with OK and Cancel. The caller copies the content in, and takes XhtmlBodyCode back
    /// when the form closes with DialogResult.OK. The placement is kept by the FormPlacementManager.
    /// </summary>
    public class WYSIWYGEditorForm : Form
    {
        private WYSIWYGEditor editor;
        private Panel pnlButtons;
        private Button btnOK;
        private Button btnCancel;

        public WYSIWYGEditorForm(LanguageManager languageManager, FormPlacementManager formPlacementManager)
        {
            InitializeComponent();
            // A null language manager leaves the editor with its default texts.
            if (languageManager != null)
                editor.UpdateGui(languageManager);
            // The full-screen editor cannot open another one.
            editor.IsFullScreenEnabled = false;
            editor.FormPlacementManager = formPlacementManager;
            // Registration is skipped when no placement manager is given, but the editor still
            // receives the null value above.
            if (formPlacementManager != null)
                formPlacementManager.RegisterForm(this, "WYSIWYGEditor");
        }

        private void InitializeComponent()
        {
            this.editor = new WYSIWYGEditor();
            this.pnlButtons = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // editor
            // 
            this.editor.Dock = DockStyle.Fill;
            this.editor.Name = "editor";
            this.editor.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(526, 6);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(81, 22);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.button_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(613, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(81, 22);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.button_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(700, 34);
            this.pnlButtons.TabIndex = 1;
            // 
            // WYSIWYGEditorForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(700, 500);
            this.Controls.Add(this.editor);
            this.Controls.Add(this.pnlButtons);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WYSIWYGEditorForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "HTML editor";
            this.WindowState = FormWindowState.Maximized;
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The editor shown in the form.
        /// </summary>
        public WYSIWYGEditor Editor
        {
            get { return editor; }
        }

        public string XhtmlBodyCode
        {
            get { return editor.XhtmlBodyCode; }
            set { editor.XhtmlBodyCode = value; }
        }

        public bool InsertImageEnabled
        {
            get { return editor.InsertImageEnabled; }
            set { editor.InsertImageEnabled = value; }
        }

        /// <summary>
        /// The form is shown modelessly, where a button's DialogResult does not close it.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            // Reading DialogResult from the sender lets OK and Cancel share this one handler.
            this.DialogResult = ((Button)sender).DialogResult;
            Close();
        }
    }
}
