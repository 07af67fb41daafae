/*
 * The form hosts a multi-step exchange wizard. Setting ExchangeDirect creates the matching data
 * object, and Initialize fills wizList with that direction's pages before showing the first.
 * ShowPage docks one page into the client panel, sets the buttons and hands the page the shared
 * data through LoadConfig. Next validates the current page before moving forward. Back first saves
 * the page's input through FillData, and closing asks the current page's CancelAction whether to
 * proceed. The shared cursor is Index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Codebooks;
using LumenWorks.Framework.IO.Csv;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
	public partial class WizzForm : Form
	{
		private IExchangeData _Data;
		private EnumExchangeDirect _ExchangeDirect = EnumExchangeDirect.UNDEFINED;
        public List<IWizzardItem> wizList= new List<IWizzardItem>();
        /// <summary>
        /// Index stays -1 until the first ShowPage.
        /// </summary>
        int Index = -1;

		public WizzForm()
		{
			InitializeComponent();
			GUI.Components.ThemeColorManager.ThemeForm(this);
		}

		private void ShowFirst()
		{
			ShowPage(0);
		}

		public void ShowPage(int index)
		{
            try 
            {
                // Index is set first so that the click handlers work on the new page even if a
                // later step throws.
                this.Index = index;

                // Only one page is in the panel at a time. The page objects live on in wizList, so
                // their state survives navigation.
                pnlClientPanel.Controls.Clear();
                pnlClientPanel.Controls.Add(wizList[index] as System.Windows.Forms.UserControl);
                (wizList[index] as System.Windows.Forms.UserControl).Dock = System.Windows.Forms.DockStyle.Fill;

                // Back is off on the first page and at index 3. For XML imports it is instead off
                // at index 1, which is that flow's last page.
                btnBack.Enabled = (index > 0) && (index != 3);

                switch (_ExchangeDirect)
                {
                    case EnumExchangeDirect.EXPORT: break;
                    case EnumExchangeDirect.IMPORT:

                        if (ImportData.ImportFileType == EnumExchangeFile.XML)
                            btnBack.Enabled = (index > 0) && (index != 1);

                        break;
                    }

                // Next is off on the last page. With four export pages, for example, it is enabled
                // only at indexes 0 to 2.
                btnNext.Enabled = index < wizList.Count - 1;

                // LoadConfig runs after the page is parented, because pages such as the price
                // import page reach the form through ParentForm.
                wizList[index].LoadConfig(Data);
            } 
            catch (Exception ex)
            {
                // Any failure while showing a page is reported as fatal and closes the wizard.
                MessageBox.Show(ex.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.AppErrorFatal), MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
		}
		
		private void btnNext_Click(object sender, EventArgs e)
		{
			try
			{
				bool bOK = true;
                // A page that fails validation keeps the user on it.
                if (Index > -1) bOK = wizList[Index].ValidateForm();
				
                if (bOK) bOK = Index < wizList.Count - 1;
				
				if (bOK)
				{
					ShowPage(Index + 1);
				}
                }
            catch (DuplicateColumnNameException dEx)
            {
                // A duplicate CSV column name is shown to the user, then the wizard steps back one
                // page, which also runs FillData on the current page.
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.CSVDuplicateColumnNameCaption),
                    String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.CSVDuplicateColumnName), dEx.ColumnName),
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

                btnBack_Click(sender, e);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			try
			{
				bool bOK = true;
				// FillData runs before leaving, so what was entered is kept in the shared data
				// when the user returns.
				if (Index > -1) wizList[Index].FillData();

				bOK = Index > 0;
				
				if (bOK)
				{
					ShowPage(Index - 1);
				}
			}
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			try
			{
				this.Close();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
		}

		private void WizzForm_Paint(object sender, PaintEventArgs e)
		{
			// The gradient is sized to the form's client area although it is painted on pnlBack.
			// The brush is disposed in finally.
			LinearGradientBrush backBrush = new LinearGradientBrush(this.ClientRectangle,
													SystemColors.ControlLightLight, 
													SystemColors.ControlLight, LinearGradientMode.Vertical);
			try
			{
			e.Graphics.FillRectangle(backBrush, this.ClientRectangle);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
			finally
				{
				backBrush.Dispose();
			}
			}

		private void WizzForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
                // A false result from CancelAction cancels the close. If Index is still -1, the
                // indexer throws, the exception is logged and the close goes ahead.
                e.Cancel = !wizList[Index].CancelAction();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
		}
	}
}
