/*
 * Builds a small toolbar that works on a TextBox assigned from outside. Both visible buttons do
 * nothing until TextBox is set. The load button reads a chosen file into the box, choosing the
 * encoding from the file's first bytes. An MKHtmlTextBox receives the file through HtmlText, and
 * any other box through Text. The edit button opens a WYSIWYG editor form without blocking, seeded
 * with the box's text, and writes the edited code back only if that form closes with OK. Assigning
 * LanguageManager localizes the control's texts at once.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.Web;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class TextEditToolBar: UserControl
    {
        /// <summary>
        /// Native entry points that P/Invoke binds only when they are first called, so the DLL is
        /// loaded only if one of them is invoked.
        /// </summary>
        [DllImport("ZIHTMLEdit.dll", EntryPoint = "EditFile1")]
        static extern bool EditFile1(Int32 AppHandle,
                                     string FileName,
                                     bool Pictures,
                                     bool ShowStyles);

        [DllImport("ZIHTMLEdit.dll", EntryPoint = "IsSupport")]
        static extern bool IsSupport();

        #region  designer generated part

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextEditToolBar));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.btnLoadFile = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowMerge = false;
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton3,
            this.btnLoadFile,
            this.btnEdit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(96, 27);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 24);
            this.toolStripButton3.Text = "Náhled";
            this.toolStripButton3.Visible = false;
            // 
            // btnLoadFile
            // 
            this.btnLoadFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLoadFile.Image = ((System.Drawing.Image)(resources.GetObject("btnLoadFile.Image")));
            this.btnLoadFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLoadFile.Name = "btnLoadFile";
            this.btnLoadFile.Size = new System.Drawing.Size(23, 24);
            this.btnLoadFile.Text = "Načíst ze souboru";
            this.btnLoadFile.Click += new System.EventHandler(this.btnLoadFile_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(23, 24);
            this.btnEdit.Text = "Editovat ve WYSIWYG editoru";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // TextEditToolBar
            // 
            this.openFileDialog.DefaultExt = "*.txt";
            this.openFileDialog.FileName = "openFileDialog1";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.toolStrip1);
            this.Name = "TextEditToolBar";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Size = new System.Drawing.Size(96, 27);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.ToolStrip toolStrip1;
        public System.Windows.Forms.ToolStripButton btnLoadFile;
        public System.Windows.Forms.ToolStripButton btnEdit;
        public System.Windows.Forms.ToolStripButton toolStripButton3;
        public System.Windows.Forms.OpenFileDialog openFileDialog;

        #endregion

        #region Instance varialbes
        /// <summary>
        /// Copied into btnEdit.Enabled in the constructor only.
        /// </summary>
        private bool ExplEnabled = true;

        /// <summary>
        /// Passed to the editor form each time it is opened, so a change applies to the next edit.
        /// </summary>
        private bool _insertImageEnabled = false;

        #endregion Instance 

        private TextBox _TextBox;
        /// <summary>
        /// Set to true whenever an editor form closes, whatever its result.
        /// </summary>
        private bool _WasShowForm = false;

        public TextEditToolBar()
        {
            InitializeComponent();

            ExplEnabled = true;
            btnEdit.Enabled = ExplEnabled;

            openFileDialog.Filter = "textové soubory (*.txt)|*.txt|Všechny soubory (*.*)|*.*";

            _insertImageEnabled = false;

        }

        public TextBox TextBox 
        {
            get { return _TextBox; }
            set { 
                _TextBox = value;
            } 
        }

        public bool InsertImageEnabled
        {
            get { return _insertImageEnabled;}
            set { _insertImageEnabled = value; }
        }

        private List<string> _localimages;

        /// <summary>
        /// Passed to the editor as is, together with LocalImagesRoot, on each edit.
        /// </summary>
        public List<string> LocalImages
        {
            get { return _localimages; }
            set { _localimages = value; }
        }

        string _localimagesRoot;

        public string LocalImagesRoot
        {
            get { return _localimagesRoot; }
            set { _localimagesRoot = value; }
        }

               
        #region Localization

        private LanguageManager _languageManager = null;

        /// <summary>
        /// The setter localizes the control immediately, and a null manager leaves the designer
        /// texts in place.
        /// </summary>
        public LanguageManager LanguageManager
        {
            get
            {
                return _languageManager;
            }
            set
            {
                _languageManager = value;
                UpdateGUI();
            }
        }

        private FormPlacementManager _formPlacementManager;
        /// <summary>
        /// Vraci nebo nastavuje spravce polohy formulare.
        /// </summary>
        public FormPlacementManager FormPlacementManager
        {
            get
            {
                return _formPlacementManager;
            }
            set
            {
                _formPlacementManager = value;
            }
        }

        private void UpdateGUI()
        {
            if (_languageManager != null)
            {
                _languageManager.LocalizeControl(this);
            }
        }
        #endregion

        /// <summary>
        /// Writes the box's content to a fixed file in the user's local application data folder,
        /// overwriting any earlier copy. Text that SafeHtml.IsHtml accepts is wrapped in a minimal
        /// HTML page, and an MKHtmlTextBox contributes its HtmlText. The finally block closes the
        /// writer even when writing fails, and the path is returned.
        /// </summary>
        private String CreateHTMLFile()
        {
            String tmpName = Path.Combine(Application.LocalUserAppDataPath, "showtext.html");
            StreamWriter stream = new StreamWriter(tmpName, false, Encoding.Default);

            try
            {
                if (Misc.General.SafeHtml.IsHtml(TextBox.Text))
                {   // HTML
                    stream.WriteLine("<HTML>");
                    stream.WriteLine("<HEAD></HEAD>");
                    stream.WriteLine("<BODY>");

                    if (TextBox is MKHtmlTextBox)
                        stream.Write((TextBox as MKHtmlTextBox).HtmlText);
                    else
                        stream.Write(TextBox.Text);

                    stream.WriteLine("</BODY>");
                    stream.WriteLine("</HTML>");
                }
                else
                    stream.Write(TextBox.Text);
            }
            finally
            {
                stream.Close();
            }

            return tmpName;
        }

        /// <summary>
        /// Reads with Encoding.Default, the same encoding CreateHTMLFile writes with. Without body
        /// markers the whole content is kept, and an empty file clears the box.
        /// </summary>
        private void ReadTextFromHTMLFile(String Name)
        {
            StreamReader stream = new StreamReader(Name, Encoding.Default);
            String s = stream.ReadToEnd();

            if(s == null)
                s = String.Empty;

            stream.Close();

            String ss = s.ToLower();

            int i = ss.IndexOf("<body");

            int j;
            if(i > 0)
                j = ss.IndexOf("/>", i);
            else
                j = 0;

            int k = ss.IndexOf("</body>");

            if(k < 0)
                k = s.Length - 1;

            if(k < 0)
                TextBox.Text = String.Empty;
            else
            {
                if (TextBox is MKHtmlTextBox)
                {
                    s = s.Substring(j, k - j + 1).Trim();
                    (TextBox as MKHtmlTextBox).HtmlText = s;
                }
                else
                    TextBox.Text = s.Substring(j, k - j + 1).Trim();
            }

            // Decoded after assignment, so entities such as &amp; appear as plain characters in
            // Text.
            TextBox.Text = HttpUtility.HtmlDecode(TextBox.Text).Trim();
            TextBox.Focus();
        }

        /// <summary>
        /// Show returns at once, so the edited text comes back later in editor_FormClosed rather
        /// than here.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (TextBox == null)
                return;

            WYSIWYGEditorForm frm = new WYSIWYGEditorForm(LanguageManager, this.FormPlacementManager);
            frm.InsertImageEnabled = _insertImageEnabled;

            frm.Editor.LocalImages = LocalImages;
            frm.Editor.LocalImagesRoot = LocalImagesRoot;
            frm.Editor.WarnOnDataLost = true;
            frm.Editor.SwitchMode(true);

            frm.XhtmlBodyCode = TextBox.Text;
            frm.Show();
            frm.FormClosed += new FormClosedEventHandler(editor_FormClosed);
        }

        /// <summary>
        /// Only an OK result replaces the box's Text. Any other result leaves it unchanged.
        /// </summary>
        private void editor_FormClosed(object sender, FormClosedEventArgs e)
        {
            WYSIWYGEditorForm frm = (WYSIWYGEditorForm)sender;

            if (frm.DialogResult == DialogResult.OK)
            {
                string code = frm.XhtmlBodyCode;
                TextBox.Text = code;
            }

            _WasShowForm = true;
        }

        int GetAppHandle()
        {
            System.Diagnostics.Process p = System.Diagnostics.Process.GetCurrentProcess();
            return p.MainWindowHandle.ToInt32();
        }

        /// <summary>
        /// Opens the dialog owned by the parent form. Code page 1250 is the starting encoding,
        /// replaced by the detected one when a file name is present. ReadAllText still honours a
        /// byte-order mark it recognises, so the chosen encoding matters mostly for files without
        /// one.
        /// </summary>
        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            if (TextBox == null)
                return;

            if (openFileDialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                Encoding encType = System.Text.Encoding.GetEncoding(1250);
                if (!string.IsNullOrEmpty(openFileDialog.FileName))
                {
                     encType = GetEncodingFromFile(openFileDialog.FileName);}

                if (TextBox is MKHtmlTextBox)
                    (TextBox as MKHtmlTextBox).HtmlText = File.ReadAllText(openFileDialog.FileName, encType);
                else
                    TextBox.Text = File.ReadAllText(openFileDialog.FileName, encType);


            }
        }

        /// <summary>
        /// Reads the first four bytes. FE FF gives big-endian UTF-16 and EF BB BF gives UTF-8.
        /// Every other start, a file of four bytes or fewer, or any exception while opening or
        /// reading gives code page 1250.
        /// </summary>
        public Encoding GetEncodingFromFile(string strFile)
        {
            Encoding encType = System.Text.Encoding.GetEncoding(1250);
            try
            {
                FileStream objFStream = new FileStream(strFile, FileMode.Open, FileAccess.Read);
                if (objFStream.Length > 4)
                {
                    BinaryReader objBinReader = new BinaryReader(objFStream);
                    byte[] bArr = objBinReader.ReadBytes(4);
                    if (bArr[0] == 0xFF && bArr[1] == 0xFE)
                    {
                    }
                    else if (bArr[0] == 0xFE && bArr[1] == 0xFF)
                    {
                        encType = Encoding.BigEndianUnicode;
                    }
                    else if (bArr[0] == 0xEF && bArr[1] == 0xBB && bArr[2] == 0xBF)
                    {
                        encType = Encoding.UTF8;
                    }
                    else if (bArr[0] == 0xFF && bArr[1] == 0xFE && bArr[2] == 0 && bArr[3] == 0)
                    {
                    }
                    else if (bArr[0] == 0 && bArr[1] == 0 && bArr[2] == 0xFE && bArr[3] == 0xFF)
                    {
                    }
                    else
                    {
                    }
                }
                objFStream.Close();
                objFStream.Dispose();

                return encType;
            }
            catch (Exception)
            {
                return encType;
            }
        }	

    }
}
