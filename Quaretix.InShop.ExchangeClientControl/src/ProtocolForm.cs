/*
 * Displays a data exchange protocol and lets the user save it or send it on. When the form is
 * shown, ViewDocument picks the file to display: either ProtocolFile when it already exists, or a
 * temp file built from Protocol merged with ProtocolSec. It hands that path to an
 * ExchangeProtocolControl that fills panel1, so callers must set these properties before showing
 * the form. Saving copies whichever file was picked, and offers an elevated restart when access is
 * denied. Sending asks for email, subject and note, then submits Protocol through a web service
 * together with connection settings read from the current warehouse's config section.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Warehouses;
using System.IO;

using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
	/// <summary>
	/// Infrastructure is taken from ProtocolSender.Infrastructure and may be null; in that case the
	/// system temp folder and empty connection settings are used.
	/// </summary>
	public class ProtocolForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpClientArea;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpDesc;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpHeader;
        private WebBrowser webBrowser1;
        private Button button1;

        /// <summary>
        /// Key names looked up inside the per-warehouse config section
        /// "Shop.Connection.&lt;WarehouseIndex&gt;".
        /// </summary>
        const string FTP_SERVER_ADDRESS = "FtpAddress";
        const string FTP_SERVER_UID = "FtpUser";
        const string FTP_SERVER_PWD = "FtpPassword";
        const string WWW_ADDRESS = "WWWAddress";
        const string FTP_ENABLED = "FtpIsEnabled";
        const string SERVER_UID = "ServerUser";
        const string SERVER_PWD = "ServerPassword";
        private Panel panel1;
        private Button button3;
        private Button btnSaveProtocol;
        private SaveFileDialog saveFileDialog;
        /// <summary>
        /// Path of the temp file ViewDocument last wrote; it also becomes _ProtocolFile.
        /// </summary>
        private string tempfile;

        /// <summary>
        /// Created in the constructor rather than in InitializeComponent, and it carries the actual
        /// protocol view.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl _protocolControl;

        // The Designer's infrastructure (none in the DataExchange program) and the language of the texts.
        private DesignerInfrastructure Infrastructure;
        private LanguageManager _LanguageManager;

		/// <summary>
		/// Passes null as the language manager when no infrastructure is registered.
		/// </summary>
		public ProtocolForm()
			: this(ProtocolSender.Infrastructure == null ? null : ProtocolSender.Infrastructure.LanguageManager)
		{
		}

		public ProtocolForm(LanguageManager languageManager)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);
			_LanguageManager = languageManager;
			Infrastructure = ProtocolSender.Infrastructure;
			// The title gets the shop web address only when the section exists; for example,
			// WarehouseIndex 2 looks for the section "Shop.Connection.2".
			if(Infrastructure != null && Infrastructure.ConfigManager.SectionExists("Shop.Connection." + Infrastructure.WarehouseIndex))
			{
			    string connSect = "Shop.Connection." + Infrastructure.WarehouseIndex;
                this.Text += " - " + Infrastructure.ConfigManager.ReadValue(connSect,WWW_ADDRESS);           
            }
            _protocolControl = new GUI.ExchangeProtocol.ExchangeProtocolControl();
            _protocolControl.LanguageManager = _LanguageManager;
            // Placed at 0,0 with the panel's client size and anchored on all four sides, so it
            // resizes with panel1 and covers the hidden webBrowser1.
            _protocolControl.Size = panel1.ClientSize;
            _protocolControl.Top = 0;
            _protocolControl.Left = 0;
            panel1.Controls.Add(_protocolControl);
            _protocolControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        private string TempDir
        {
            // Falls back to the system temp path when there is no infrastructure.
            get { return Infrastructure != null ? Infrastructure.DesignerPaths.Temp : System.IO.Path.GetTempPath(); }
        }

        private string _Protocol;
        public string Protocol
        {
            get { return _Protocol; }
            set { _Protocol = value; }
        }

        /// <summary>
        /// Secondary XML whose root children are appended under the main protocol's root;
        /// ReadAsXmlDocument loads it with LoadXml, so it must be well-formed XML for the merge to
        /// succeed.
        /// </summary>
        private string _ProtocolSec;
        public string ProtocolSec
        {
            get { return _ProtocolSec; }
            set { _ProtocolSec = value; }
        }

        /// <summary>
        /// If this names an existing file, that file is shown unchanged and Protocol is not parsed;
        /// otherwise ViewDocument replaces it with the temp file path.
        /// </summary>
        private string _ProtocolFile;
        public string ProtocolFile
        {
            get { return _ProtocolFile; }
            set { _ProtocolFile = value; }
        }

        /// <summary>
        /// Tries to parse text with ProtocolSec merged in. If that fails, it writes text into two
        /// fixed files in TempDir and retries the same parse once, swallowing a second failure. It
        /// returns the document in whatever state the last load attempt left it.
        /// </summary>
        System.Xml.XmlDocument GetProtocol(string text)
        {
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            System.Xml.XmlDocument xmldocsec = new System.Xml.XmlDocument();

            try
            {
                ReadAsXmlDocument(text, xmldoc, xmldocsec);
            }
            catch
            {
                string tfile;
                // Any existing file is deleted first, so only the latest failed protocol remains
                // on disk.
                tfile = System.IO.Path.Combine(TempDir, "ExchangeProtocol.xml");
                if (System.IO.File.Exists(tfile)) System.IO.File.Delete(tfile);
                System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(tfile, System.Text.Encoding.UTF8);
                try
                {
                    xw.WriteChars(text.ToCharArray(), 0, text.ToCharArray().Length);
                    xw.WriteEndDocument();
                }
                catch(System.Exception)
                {
                    xw.Close();
                }

                tfile=System.IO.Path.Combine(TempDir, "ExchangeProtocol_sec.xml");
                if (System.IO.File.Exists(tfile)) System.IO.File.Delete(tfile);

                try
                {                    
                    xw = new System.Xml.XmlTextWriter(tfile, System.Text.Encoding.UTF8);
                    xw.WriteChars(text.ToCharArray(), 0, text.ToCharArray().Length);
                    xw.WriteEndDocument();
                }
                catch
                {
                    xw.Close();
                }                
                try
                {
                    // Same inputs as the first attempt; any exception here is ignored and the
                    // partly loaded document is returned.
                    ReadAsXmlDocument(text, xmldoc, xmldocsec);
                }
                catch
                {
                }
            }
            return xmldoc; 
        }

        /// <summary>
        /// The main document is loaded before the secondary one, so if ProtocolSec fails to parse,
        /// doc already holds text. Example: text "&lt;p&gt;&lt;a/&gt;&lt;/p&gt;" and sec
        /// "&lt;s&gt;&lt;b/&gt;&lt;c/&gt;&lt;/s&gt;" give
        /// "&lt;p&gt;&lt;a/&gt;&lt;b/&gt;&lt;c/&gt;&lt;/p&gt;".
        /// </summary>
        private void ReadAsXmlDocument(string text, System.Xml.XmlDocument doc, System.Xml.XmlDocument docsec)
        {
            doc.LoadXml(text);
            docsec.LoadXml(_ProtocolSec);

            if (docsec.DocumentElement != null)
            {
                foreach (System.Xml.XmlNode n in docsec.DocumentElement)
                {
                    System.Xml.XmlNode nd;
                    // ImportNode with deep=true copies each node and its subtree into doc, because
                    // nodes owned by another XmlDocument cannot be appended directly; docsec
                    // itself is not modified, so the enumeration stays valid.
                    nd = doc.ImportNode(n, true);
                    doc.DocumentElement.AppendChild(nd);
                }
            }
        }

        /// <summary>
        /// Called from the Shown handler, so the file is produced after the form is visible.
        /// </summary>
        private void ViewDocument()
		{
			if(!System.IO.File.Exists(_ProtocolFile))
			{
                
                System.Xml.XmlDocument xmldoc = GetProtocol(Protocol);
                string content;
                
				// An XML result is written as its OuterXml to protocoltemp.xml; the other branch
				// writes the title and ProtocolSec as plain text to protocoltemp.txt.
				if(xmldoc!=null)
                {
                    content = xmldoc.OuterXml;
                    tempfile = System.IO.Path.Combine(TempDir, "protocoltemp.xml");
				}
				else
				{
					content = this.Text + "\n" + _ProtocolSec;
                    tempfile = System.IO.Path.Combine(TempDir, "protocoltemp.txt");
				}
                
                // Ensures TempDir exists; WriteAllText overwrites any earlier temp file of the
                // same name.
                System.IO.Directory.CreateDirectory(TempDir);
                System.IO.File.WriteAllText(tempfile, content);
                // Storing the path lets Save copy this same file, and a later call shows it again
                // without rebuilding it.
                _ProtocolFile = tempfile;
                _protocolControl.FileName = tempfile;
			}
            else _protocolControl.FileName = _ProtocolFile;
        }
        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
  
		/// <summary>
		/// The form's bottom padding of 40 keeps a strip free for the buttons below the gradient
		/// panel. The header and description panels dock at the top, and panel1 fills the rest.
		/// button1 is both the Accept and Cancel button, so Enter and Escape both close the form.
		/// </summary>
		private void InitializeComponent()
		{
            this.gpClientArea = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.tpDesc = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.btnSaveProtocol = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.gpClientArea.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpClientArea
            // 
            this.gpClientArea.BackColor = System.Drawing.SystemColors.Control;
            this.gpClientArea.ColorGradientEnd = System.Drawing.SystemColors.Window;
            this.gpClientArea.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpClientArea.Controls.Add(this.panel1);
            this.gpClientArea.Controls.Add(this.tpDesc);
            this.gpClientArea.Controls.Add(this.tpHeader);
            this.gpClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpClientArea.DoubleBufferedEnabled = true;
            this.gpClientArea.DrawBottomLine = true;
            this.gpClientArea.DrawGradient = true;
            this.gpClientArea.DrawLeftLine = true;
            this.gpClientArea.DrawRightLine = true;
            this.gpClientArea.DrawTopLine = false;
            this.gpClientArea.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameRightColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameTopColor = System.Drawing.Color.Gray;
            this.gpClientArea.GradientAngle = 90F;
            this.gpClientArea.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpClientArea.Image = null;
            this.gpClientArea.ImageXPos = 9;
            this.gpClientArea.ImageYPos = 18;
            this.gpClientArea.Location = new System.Drawing.Point(7, 7);
            this.gpClientArea.Name = "gpClientArea";
            this.gpClientArea.Size = new System.Drawing.Size(547, 463);
            this.gpClientArea.TabIndex = 64;
            this.gpClientArea.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.webBrowser1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 44);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.panel1.Size = new System.Drawing.Size(547, 419);
            this.panel1.TabIndex = 66;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(1, 1);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(545, 417);
            this.webBrowser1.TabIndex = 65;
            this.webBrowser1.Visible = false;
            // 
            // tpDesc
            // 
            this.tpDesc.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpDesc.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpDesc.DoubleBufferedEnabled = true;
            this.tpDesc.DrawBottomLine = true;
            this.tpDesc.DrawGradient = true;
            this.tpDesc.DrawLeftLine = true;
            this.tpDesc.DrawRightLine = true;
            this.tpDesc.DrawTopLine = true;
            this.tpDesc.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpDesc.GradientAngle = 90F;
            this.tpDesc.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpDesc.Image = null;
            this.tpDesc.ImageXPos = 4;
            this.tpDesc.ImageYPos = 3;
            this.tpDesc.Location = new System.Drawing.Point(0, 25);
            this.tpDesc.Name = "tpDesc";
            this.tpDesc.Size = new System.Drawing.Size(547, 19);
            this.tpDesc.TabIndex = 64;
            this.tpDesc.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeader.DoubleBufferedEnabled = true;
            this.tpHeader.DrawBottomLine = true;
            this.tpHeader.DrawGradient = false;
            this.tpHeader.DrawLeftLine = true;
            this.tpHeader.DrawRightLine = true;
            this.tpHeader.DrawTopLine = true;
            this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tpHeader.ForeColor = System.Drawing.Color.White;
            this.tpHeader.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameRightColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameTopColor = System.Drawing.Color.Gray;
            this.tpHeader.GradientAngle = 90F;
            this.tpHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpHeader.Image = null;
            this.tpHeader.ImageXPos = 4;
            this.tpHeader.ImageYPos = 3;
            this.tpHeader.Location = new System.Drawing.Point(0, 0);
            this.tpHeader.Name = "tpHeader";
            this.tpHeader.Size = new System.Drawing.Size(547, 25);
            this.tpHeader.TabIndex = 63;
            this.tpHeader.Text = "Protokol datové výměny";
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(480, 476);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Zavřít";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button3
            // 
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button3.Location = new System.Drawing.Point(278, 476);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(95, 23);
            this.button3.TabIndex = 2;
            this.button3.Text = "Odeslat protokol";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // btnSaveProtocol
            // 
            this.btnSaveProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveProtocol.Location = new System.Drawing.Point(379, 476);
            this.btnSaveProtocol.Name = "btnSaveProtocol";
            this.btnSaveProtocol.Size = new System.Drawing.Size(95, 23);
            this.btnSaveProtocol.TabIndex = 3;
            this.btnSaveProtocol.Text = "Uložit protokol";
            this.btnSaveProtocol.UseVisualStyleBackColor = true;
            this.btnSaveProtocol.Click += new System.EventHandler(this.btnSaveProtocol_Click);
            // 
            // ProtocolForm
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(561, 510);
            this.Controls.Add(this.btnSaveProtocol);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.gpClientArea);
            this.Name = "ProtocolForm";
            this.Padding = new System.Windows.Forms.Padding(7, 7, 7, 40);
            this.Text = "Protokol datové výměny";
            this.Activated += new System.EventHandler(this.ProtocolForm_Activated);
            this.Shown += new System.EventHandler(this.ProtocolForm_Shown);
            this.gpClientArea.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void ProtocolForm_Activated(object sender, System.EventArgs e)
		{
        }

        private void ProtocolForm_Shown(object sender, EventArgs e)
        {
            ViewDocument();
        }

		private void button1_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// Does nothing when no protocol file exists yet; otherwise it copies the file to the
        /// chosen path, overwriting any existing file there. Only UnauthorizedAccessException is
        /// handled here.
        /// </summary>
        private void btnSaveProtocol_Click(object sender, EventArgs e)
        {
            try
            {
                if (System.IO.File.Exists(_ProtocolFile))
                {
                    System.Windows.Forms.DialogResult result = saveFileDialog.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                        System.IO.File.Copy(_ProtocolFile, saveFileDialog.FileName, true);
                }
            }
            catch (System.UnauthorizedAccessException ua)
            {
                // An administrator only sees the error. Other users are offered a restart with
                // elevated rights, and if that restart reports success, ExitThread ends this
                // thread's message loop.
                if (Quaretix.InShop.Designer.Warehouses.OSSecurity.IsAdmin()) 
                { 
                    MessageBox.Show(ua.Message, ua.Source 
                        + "\n" + _LanguageManager.GetString(LanguageConstants.Message_Access_Denied)
                        , MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    System.Windows.Forms.DialogResult res = MessageBox.Show(_LanguageManager.GetString(LanguageConstants.Message_Access_Denied_Ask) 
                        +"\n\n"+ua.Message, _LanguageManager.GetString(LanguageConstants.MessageBoxError), 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    if (res == DialogResult.Yes) 
                    {
                        if (Quaretix.InShop.Designer.Warehouses.OSSecurity.RestartElevated(""))
                        {
                            System.Windows.Forms.Application.ExitThread();
                        }                
                    }
                
                }
            }
        }

        /// <summary>
        /// Copies only the FTP server, FTP login, web address and exchange login into des. When
        /// there is no infrastructure or no section for the warehouse, all four are set to empty
        /// strings.
        /// </summary>
        public void LoadSettings(cz.inshop.www.DataExchnageSettings des)
        {
            string connSect = Infrastructure == null ? null : "Shop.Connection." + Infrastructure.WarehouseIndex;
            if (Infrastructure != null && Infrastructure.ConfigManager.SectionExists(connSect))
            {      
                des.FTPServer = Infrastructure.ConfigManager.ReadValue(connSect,FTP_SERVER_ADDRESS);               
                des.LoginName = Infrastructure.ConfigManager.ReadValue(connSect, FTP_SERVER_UID);                
                des.WWWAddress = Infrastructure.ConfigManager.ReadValue(connSect, WWW_ADDRESS);                
                des.ExchangeLoginName = Infrastructure.ConfigManager.ReadValue(connSect, SERVER_UID);                        
            }
            else
            {
                des.FTPServer = des.LoginName = des.WWWAddress = des.ExchangeLoginName = string.Empty;
            }
        }

        /// <summary>
        /// Settings are loaded before the dialog opens, and the service is called only when the
        /// dialog returns OK.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                //sending protocol to hotline
                cz.inshop.www.SendProtocolService sservice = new cz.inshop.www.SendProtocolService();
                cz.inshop.www.DataExchnageSettings des = new cz.inshop.www.DataExchnageSettings();
                LoadSettings(des);
                SendProtocolForm fsp = new SendProtocolForm(_LanguageManager);
                if (fsp.ShowDialog(this) == DialogResult.OK)
                {
                    cz.inshop.www.ProtocolSendingError err = sservice.SendProtocolToHotline(Protocol, string.Empty, fsp.Email, fsp.Subject,
                                                                                fsp.Note, des, string.Empty, "<SEND_PROTOCOL_KEY>");
                    // On success the form closes. Any other result stays open and is shown by
                    // formatting the error's name into the localized message.
                    if (err == cz.inshop.www.ProtocolSendingError.OK)
                    {
                        StandardHTMLDialog.Show(this.Text, _LanguageManager.GetString(LanguageConstants.Message_Protocol_was_send),
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.Close();
                    }
                    else
                    {
                        StandardHTMLDialog.Show(this.Text,
                            string.Format(_LanguageManager.GetString(LanguageConstants.Message_Protocol_err), err.ToString()),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from the dialog, the settings or the service, shows a
                // generic not-sent warning and is then logged through ProtocolSender.Instance with
                // the current infrastructure.
                StandardHTMLDialog.Show(_LanguageManager.GetString(LanguageConstants.MessageBoxError),
                    _LanguageManager.GetString(LanguageConstants.Message_Protocol_was_not_send),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }
    }
}
