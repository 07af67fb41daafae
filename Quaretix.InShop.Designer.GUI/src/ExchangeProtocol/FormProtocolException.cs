/*
 * A dialog that shows one ProtocolException as caption/value rows in a list view, with a read-only
 * text box below for the full detail and stack trace. The caller may assign LanguageManager to
 * replace the default captions, and must assign Tips and Exception before showing, because
 * showValue reads both without null checks. When the form is Shown, the rows, the tip panel and
 * the detail text are all built in one pass. An inner exception's row gets an embedded "*" button
 * that opens another instance of this form for that inner exception. The text column is refitted
 * whenever the list resizes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
    public class FormProtocolException : Form
    {
        /// <summary>
        /// Owns toolTip1, which is created with this container, so disposing the container also
        /// releases the tooltip.
        /// </summary>
        private IContainer components = null;

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.ToolTip toolTip1;
        private ListViewEmbeddedControls.ListViewEx listView1;
        private System.Windows.Forms.ColumnHeader colDescription;
        private System.Windows.Forms.ColumnHeader colText;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Panel panelTip;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblTip;

        /// <summary>
        /// Releases the component container only on an explicit dispose, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout from top to bottom is listView1, panelTip at y 179, then richTextBox1 at y 224.
        /// button1 is both AcceptButton and CancelButton, so Enter and Esc each close the dialog
        /// with OK. The Resize and Shown handlers are hooked here, and the design-time text of
        /// lblTip is replaced in showValue.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button1 = new System.Windows.Forms.Button();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.listView1 = new ListViewEmbeddedControls.ListViewEx();
            this.colDescription = new System.Windows.Forms.ColumnHeader();
            this.colText = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.panelTip = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblTip = new System.Windows.Forms.Label();
            this.panelTip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(540, 413);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Zavřít";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBox1.Location = new System.Drawing.Point(32, 224);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(583, 183);
            this.richTextBox1.TabIndex = 2;
            this.richTextBox1.Text = "";
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDescription,
            this.colText,
            this.columnHeader4});
            this.listView1.Location = new System.Drawing.Point(32, 13);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(583, 159);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Resize += new System.EventHandler(this.listView1_Resize);
            // 
            // colDescription
            // 
            this.colDescription.Text = "Popis";
            this.colDescription.Width = 167;
            // 
            // colText
            // 
            this.colText.Text = "Text";
            this.colText.Width = 205;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "";
            this.columnHeader4.Width = 25;
            // 
            // panelTip
            // 
            this.panelTip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTip.Controls.Add(this.pictureBox1);
            this.panelTip.Controls.Add(this.lblTip);
            this.panelTip.Location = new System.Drawing.Point(38, 179);
            this.panelTip.Name = "panelTip";
            this.panelTip.Size = new System.Drawing.Size(567, 44);
            this.panelTip.TabIndex = 5;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(5, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(35, 40);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // lblTip
            // 
            this.lblTip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTip.Location = new System.Drawing.Point(45, 0);
            this.lblTip.Margin = new System.Windows.Forms.Padding(3);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(515, 41);
            this.lblTip.TabIndex = 0;
            this.lblTip.Text = "Tip - dlouhý vysvětlující text se spoustou dalších slov, abc defgadůfjaů dfkjaů jů" +
                "adjsf ůkladsůfjiadfjvyůc vjjkyh j asdůfljaůs fjcuiovyotzolsjcnycxjhvůjk ůsdf as" +
                "l  dfhyhjcv hlyhx vl";
            // 
            // FormProtocolException
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(643, 442);
            this.Controls.Add(this.panelTip);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.button1);
            this.Name = "FormProtocolException";
            this.Text = "Chyba datové výměny";
            this.Shown += new System.EventHandler(this.FormProtocolException_Shown);
            this.panelTip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        Languages.LanguageManager _LanguageManager = null;

        /// <summary>
        /// The setter reloads every text at once, so assign the manager before the form is shown,
        /// since captions are read when the rows are built.
        /// </summary>
        public Quaretix.InShop.Designer.Languages.LanguageManager LanguageManager
        {
            get { return _LanguageManager; }
            set { _LanguageManager = value; UpdateTexts(); }
        }

        /// <summary>
        /// With no manager, the field initializer texts stay in use.
        /// </summary>
        private void UpdateTexts()
        {
            if (_LanguageManager != null)
            {
                _showErrorDetailTooltip = getText("showErrorDetailTooltip");
                _captionErrorType = getText("captionErrorType");
                _captionErrorDescription = getText("captionErrorDescription");
                _captionErrorDetail = getText("captionErrorDetail");
                _captionSystemMessage = getText("captionSystemMessage");
                _captionExceptionName = getText("captionExceptionName");
                _captionTime = getText("captionTime");
                _captionErrorRemark = getText("captionErrorRemark");
                _captionErrorTip = getText("captionErrorTip");
                _captionInnerError = getText("captionInnerError");

                Text = getText("WindowCaption");
                button1.Text = getText("ButtonClose");
                      
                colDescription.Text = getText("colDescriptionHeader");
                colText.Text = getText("colTextHeader");
                
            } // if
        }
        
        /// <summary>
        /// Keys are looked up in the "Exchanges" section with a fixed prefix, so "captionTime"
        /// becomes "ExchangeProtocol.Exception.captionTime".
        /// </summary>
        private string getText(string textKey)
        {
            if (_LanguageManager != null)
                return _LanguageManager.GetString("Exchanges", "ExchangeProtocol.Exception." + textKey);
            else
                return string.Empty;
        }
        
        /// <summary>
        /// These defaults apply whenever no LanguageManager is assigned, including in the child
        /// forms opened from btn_ClickErrorDetail.
        /// </summary>
        string _showErrorDetailTooltip = "Zobrazit detail chyby";
        string _captionErrorType= "Druh chyby";
        string _captionErrorDescription = "Popis";
        string _captionErrorDetail = "Detaily";
        string _captionSystemMessage = "Zpráva systému";
        string _captionExceptionName = "Typ vyjímky";
        string _captionTime = "Čas";
        string _captionErrorRemark = "Detaily: ";
        string _captionErrorTip = "Tip";
        string _captionInnerError = "Vnitřní chyba";
        
        public FormProtocolException()
        {
            InitializeComponent();
            // The image is set after InitializeComponent because pictureBox1 exists only from then
            // on.
            pictureBox1.Image = Properties.Resources.Information_24x24;
        }

        private ErrorTips _tips;

        internal ErrorTips Tips
        {
            get { return _tips; }
            set { _tips = value; }
        }

        private ProtocolException _exception;
        internal ProtocolException Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }

        private void addHead(params string[] line)
        {
            addHead(null, line);
        }

        private void addHead(Color? color, params string[] line)
        {
            addHead(null, color, line);
        }

        /// <summary>
        /// Each string fills one column in order. A colour or data argument touches SubItems[1], so
        /// those calls need at least two strings. UseItemStyleForSubItems must be false, or the
        /// subitem colour is ignored.
        /// </summary>
        private void addHead(object data, Color? color, params string[] line)
        {
            ListViewItem item = new ListViewItem(line);
            item.Tag = data;
            listView1.Items.Add(item);

            if (color != null)
            {
                item.UseItemStyleForSubItems = false;
                item.SubItems[1].ForeColor = color.Value;
            }

            if (data != null)
            {
                Button btn = null;

                // Only ProtocolException data gets a button; a row with any other data has none.
                if (data is ProtocolException)
                {
                    btn = new Button();
                    btn.Text = "*";
                    btn.Tag = data;
                    btn.Click += new EventHandler(btn_ClickErrorDetail);
                    item.SubItems[1].ForeColor = Color.Red;
                    toolTip1.SetToolTip(btn, _showErrorDetailTooltip);
                }

                if (btn != null)
                {
                    // The row index Count - 1 targets the item just added, so the button must be
                    // embedded after the Add call. Setting Width to Height makes the button
                    // square.
                    listView1.AddEmbeddedControl(btn, 2, listView1.Items.Count - 1, DockStyle.Left);
                    btn.Width = btn.Height;
                    btn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                    item.Bounds.Inflate(0, 2);                    
                }
            }
        }

        /// <summary>
        /// Sizes the list to fill the space above the text box. Worked example: list top 13 and
        /// text box top 224 give a height of 224 - 44 - 6 - 13 = 161 with a tip, or 224 - 13 - 3 =
        /// 208 without one.
        /// </summary>
        private void showLongTip(string tip)
        {            
            if (String.IsNullOrEmpty(tip))
            {                
                panelTip.Visible = false;
                listView1.Height = richTextBox1.Top - listView1.Top - 3;
            }
            else
            {
                listView1.Height = richTextBox1.Top - panelTip.Height - 6 - listView1.Top;
                panelTip.Visible = true;
                lblTip.Text = tip;                
            }
        }

        /// <summary>
        /// Opens a modal child dialog for the exception stored in the button's Tag, sharing this
        /// form's tips.
        /// </summary>
        void btn_ClickErrorDetail(object sender, EventArgs e)
        {
            ProtocolException ex = (sender as Button).Tag as ProtocolException;
            if (ex != null)
            {
                FormProtocolException form = new FormProtocolException();
                form.Tips = _tips;
                form.Exception = ex;
                form.ShowDialog();
            }
        }        

        private void FormProtocolException_Shown(object sender, EventArgs e)
        {
            showValue();            
        }
        
        /// <summary>
        /// Rows are added in a fixed order: type, tip description (red), remark, system message
        /// (red), name, time, long tip, inner error. showLongTip("") hides the panel first. The
        /// collected long tips, joined with newlines, are then shown in a second call.
        /// </summary>
        private void showValue()
        {
            string head = _captionErrorType;
            string val = _exception.knownErrorTypeStr;
            string longTips = "";
            lblTip.Text = String.Empty;

            addHead(head, val);

            ErrorTip tip = _tips.getItem(_exception);

            if (tip != null)
            {
                head = _captionErrorDescription;
                val = tip.shortText;
                addHead(Color.Red, head, val);
            }

            if (!string.IsNullOrEmpty(_exception.errorRemark))
                addHead(_captionErrorDetail, _exception.errorRemark);
            
            addHead(Color.Red, _captionSystemMessage, this._exception.Message);            
            addHead(_captionExceptionName, this._exception.Name);                        
            
            // A time equal to DateTime.MinValue counts as no time, and that row is skipped.
            if (this._exception.Time > DateTime.MinValue)
                addHead(_captionTime, this._exception.Time.ToString());

            showLongTip("");

            if (tip != null && !(String.IsNullOrEmpty(tip.longText)))
            {
                head = _captionErrorTip;
                val = tip.longText;                
                addHead(head, val);
                if (!String.IsNullOrEmpty(val)) longTips += val + "\n";
            }

            if (this._exception.InnerException != null)
            {                
                head = _captionInnerError;
                val = _exception.InnerException.knownErrorTypeStr;
                // If the inner exception has no known type string, the value falls back to "Name:
                // Message".
                if (String.IsNullOrEmpty(val)) val = _exception.InnerException.Name + ": " + _exception.InnerException.Message;
                string innerLongTip = "";
                ErrorTip ien = _tips.getItem(_exception.InnerException);
                // A matching tip overrides the value with its short text and adds its long text to
                // the tip panel.
                if (ien != null)
                {
                    val = ien.shortText;
                    innerLongTip = ien.longText;
                }

                addHead(_exception.InnerException, Color.Red, head, val);

                if (!String.IsNullOrEmpty(innerLongTip))
                {
                    longTips += innerLongTip + "\n";
                }
                
            }

            showLongTip(longTips);

            // zobrazeni detailu chyby ...
            richTextBox1.Text = "";

            // The detail text holds the tip texts, then the remark. A blank separator line follows
            // only if either of those was written. Then come "Name: Message", a blank line and the
            // stack trace.
            if (tip != null)
            {
                richTextBox1.Text += tip.shortText + "\n";
                if (!string.IsNullOrEmpty(tip.longText))
                    richTextBox1.Text += tip.longText + "\n";
            }

            if (!string.IsNullOrEmpty(_exception.errorRemark))
                richTextBox1.Text += _captionErrorRemark+" " + _exception.errorRemark + "\n";
            
            if (richTextBox1.Text !="") richTextBox1.Text += "\n";
            richTextBox1.Text += this._exception.Name + ": " + this._exception.Message;
            richTextBox1.Text += "\n\n";
            richTextBox1.Text += this._exception.StackTrace;
            
            // The column is refitted after the rows exist.
            resizeTextCol();
        }

        /// <summary>
        /// Adds the width of column 0 (the loop body runs only for i = 0) to column 2, the button
        /// column, and subtracts the sum from the client width. For example, 579 - (167 + 25) =
        /// 387. A result under 30 keeps column 1's current width.
        /// </summary>
        private int getLastColWidth(ListView list)
        {
            int w=0;
            for (int i = 0; i < 1; i++)
                w += list.Columns[i].Width;

            w += list.Columns[2].Width; // embedded button;

            int res = list.ClientRectangle.Width - w;
            if (res < 30)
                return list.Columns[1].Width;
            else
                return res;
        }
        
        /// <summary>
        /// Keeps the text column filling the remaining width as the list is resized.
        /// </summary>
        private void listView1_Resize(object sender, EventArgs e)
        {            
            resizeTextCol();            
        }

        private void resizeTextCol()
        {
            listView1.Columns[1].Width = getLastColWidth(listView1);
        }
    }
}
