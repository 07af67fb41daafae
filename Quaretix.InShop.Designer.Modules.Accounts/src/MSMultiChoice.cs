/*
 * Builds a modal question dialog. The caller passes the message to the constructor, adds its own
 * choice controls with AddControl, shows the form, and afterwards reads Result, ListOfControls and
 * DoTheSameForAll. OK and Cancel record the button pressed and close the form, and
 * DoTheSameForAllVisibility can hide the do-the-same-for-all box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Dialog s otázkou a volbami, které do něj vloží volající (AddControl), s tlačítky OK / Storno
    /// a volbou "provést pro všechny" pro opakované dotazy v jedné hromadné akci.
    /// </summary>
    public class MSMultiChoice : Form
    {
        private const int TEXT_OK = 10;
        private const int TEXT_CANCEL = 13;

        private Label lblMessage;
        private FlowLayoutPanel pnlControls;
        private Panel pnlButtons;
        private CheckBox chbDoTheSameForAll;
        private Button btnOK;
        private Button btnCancel;
        private List<Control> listOfControls = new List<Control>();
        /// <summary>
        /// Starts as Cancel, so closing the window any way other than OK reports Cancel.
        /// </summary>
        private DialogResult result = DialogResult.Cancel;

        public MSMultiChoice(DesignerInfrastructure infrastructure, string message)
        {
            InitializeComponent();

            lblMessage.Text = message;
            btnOK.Text = infrastructure.LanguageManager.GetString(TEXT_OK);
            btnCancel.Text = infrastructure.LanguageManager.GetString(TEXT_CANCEL);
            chbDoTheSameForAll.Text = infrastructure.LanguageManager.GetString(this, "chbDoTheSameForAll");
        }

        /// <summary>
        /// The fill panel is added first and the message label last; WinForms docks in reverse
        /// order of adding, so the label takes the top, the buttons the bottom, and the choice
        /// panel the space between.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.pnlControls = new FlowLayoutPanel();
            this.pnlButtons = new Panel();
            this.chbDoTheSameForAll = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = DockStyle.Top;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new Padding(8, 8, 8, 0);
            this.lblMessage.Size = new Size(380, 48);
            // 
            // pnlControls
            // 
            this.pnlControls.Dock = DockStyle.Fill;
            this.pnlControls.FlowDirection = FlowDirection.TopDown;
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Padding = new Padding(12, 4, 8, 4);
            this.pnlControls.WrapContents = false;
            // 
            // chbDoTheSameForAll
            // 
            this.chbDoTheSameForAll.Location = new Point(12, 10);
            this.chbDoTheSameForAll.Name = "chbDoTheSameForAll";
            this.chbDoTheSameForAll.Size = new Size(190, 20);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOK.Location = new Point(212, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.Location = new Point(295, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.chbDoTheSameForAll);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(380, 40);
            // 
            // MSMultiChoice
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(380, 180);
            this.Controls.Add(this.pnlControls);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MSMultiChoice";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Přidá volbu (RadioButton, pole...) pod otázku.
        /// </summary>
        public void AddControl(Control control)
        {
            // Radio buttons and check boxes keep their own width; other controls are stretched to
            // the panel's inner width, for example 360 for a panel 380 wide with 12 and 8 pixels
            // of side padding.
            if (!(control is RadioButton) && !(control is CheckBox))
                control.Width = pnlControls.ClientSize.Width - pnlControls.Padding.Horizontal;
            pnlControls.Controls.Add(control);
            // Controls are kept in the order added, so the caller can read its choices back in the
            // same order.
            listOfControls.Add(control);
        }

        public List<Control> ListOfControls
        {
            get { return listOfControls; }
        }

        /// <summary>
        /// Tlačítko, kterým uživatel dialog zavřel (OK, jinak Cancel).
        /// </summary>
        public DialogResult Result
        {
            get { return result; }
        }

        public bool DoTheSameForAll
        {
            get { return chbDoTheSameForAll.Checked; }
        }

        public bool DoTheSameForAllVisibility
        {
            get { return chbDoTheSameForAll.Visible; }
            set { chbDoTheSameForAll.Visible = value; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            result = DialogResult.OK;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            result = DialogResult.Cancel;
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
