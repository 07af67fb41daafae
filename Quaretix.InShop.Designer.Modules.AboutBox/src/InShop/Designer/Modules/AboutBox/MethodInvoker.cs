/*
 * Handles the module's menu clicks and content-tree selections by switching on numeric IDs and
 * running a small action for each: a dialog, the help file, a browser launch, demo data or an
 * update check. Every action reads shared state from InstanceInfo, so its Infrastructure and
 * Instance fields must be assigned before any handler runs. Shop addresses come from the config
 * section named after the current warehouse index. Tree selections hand a title and a page to the
 * page control, which renders them through UpdateGui. Several handlers catch exceptions and pass
 * them to the protocol sender's log instead of letting them reach the caller.
 */
using System;
using System.Reflection;
using System.Text;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Codebooks;
using System.IO;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.AboutBox.cz.inshop.www;
using System.Windows.Forms;
using System.Net;
using System.Runtime.InteropServices;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.AboutBox
{
  public class MethodInvoker:ModuleMethodInvoker
  {
    [DllImport("User32.dll")]
    private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

    /// <summary>
    /// Opens the compiled help file at the given topic. The path is ApplicationRoot, then "help",
    /// then the selected language code, then the file name, so each UI language needs its own copy
    /// of the file. The first open form becomes the owner of the help window, so at least one form
    /// must be open.
    /// </summary>
    public void ShowHelp(string file)
    {
      string helpPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "help");
      helpPath = Path.Combine(helpPath, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
      helpPath = Path.Combine(helpPath, "i4help.chm");
      Help.ShowHelp(Application.OpenForms[0], helpPath, HelpNavigator.Topic, file);
    }
    /// <summary>
    /// Stop flag checked on each pass of the download loop in CheckManagerVersion.
    /// </summary>
    bool _ExitThread = false;
    /// <summary>
    /// Size in bytes of the buffer used for each read from the download stream.
    /// </summary>
    private static readonly int DEF_PACKET_LENGTH = 2048;
    /// <summary>
    /// Builds the same path as ShowHelp(string) but opens the help file at its default page. Any
    /// exception, for example when no form is open, is logged instead of thrown.
    /// </summary>
    private void ShowHelp()
    {
      try
      {
        string helpPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "help");
        helpPath = Path.Combine(helpPath, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
        helpPath = Path.Combine(helpPath, "i4help.chm");
        Help.ShowHelp(Application.OpenForms[0], helpPath);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }
    /// <summary>
    /// Runs the action for a clicked menu item, and any ID not listed here does nothing. The 220xx
    /// cases and 30502 only open a fixed web address through ShowWWWPage.
    /// </summary>
    public void OnMenuItemClick(MenuItemInfo menuItemInfo)
    {
      switch (menuItemInfo.MenuItemID)
      {
        case 20001:
          // The using block disposes the About form as soon as its modal loop returns.
          using (AboutBoxForm aboutBox = new AboutBoxForm(InstanceInfo.Infrastructure))
          {
            aboutBox.ShowDialog();
          }
          break;
        case 20002:
          ShowHelp();
          break;
        case 20003:
          CheckManagerVersion();
          break;

        case 3519:
          ShowShop();
          break;

        case 3520:
          ShowAdministration();
          break;

        case 22001:
          ShowWWWPage("http://www.vendor.example");
          break;

        case 22002:
          ShowWWWPage("http://www.vendor.example/inShop-4/Objednavka.aspx");
          break;

        case 22003:
          ShowWWWPage("http://www.vendor.example/Podpora/FAQ---caste-dotazy.aspx");
          break;

        case 22004:
          ShowWWWPage("http://www.product.example");
          break;

        case 22005:
          ShowWWWPage("http://help.product.example/Forum.aspx");
          break;

        case 22006:
          ShowWWWPage("http://www.vendor.example/Podpora.aspx");
          break;

        case 22007:
          ShowWWWPage("http://help.product.example");
          break;

        case 22008:
          ShowWWWPage("http://www.vendor.example/Kino.aspx");
          break;

        case 22010:
          ShowCustomizeForm();
          break;

        case 30501:
          CheckRestrictions();
          break;

        case 30502:
          ShowWWWPage("http://www.product.example/Cenik/Objednavka-prevod-licence.aspx");
          break;
        case 30200:
          // Builds a demo-data helper on the shared infrastructure and fills the demo data through
          // it.
          DemoData df = new DemoData(InstanceInfo.Infrastructure);
          df.fillDemoData();
          break;
      }
    }


    /// <summary>
    /// Shows the restrictions list modally, centred on its parent form, and logs any exception.
    /// </summary>
    private void CheckRestrictions()
    {
      try
      {
        MSRestrictionListBox restrictionListBox = new MSRestrictionListBox(InstanceInfo.Infrastructure);
        restrictionListBox.StartPosition = FormStartPosition.CenterParent;
        restrictionListBox.ShowDialog();
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }


    private void ShowCustomizeForm()
    {
      // UpdateGUI is called before ShowDialog, so the form is refreshed before it is shown
      // modally.
      CustomizeManager c = new CustomizeManager();
      c.UpdateGUI();
      c.ShowDialog();
    }

    private void CheckManagerVersion()
    {
      using (WaitFormHelper WaitHelper = new WaitFormHelper(InstanceInfo.Infrastructure, false))
      {
        try
        {
          WaitHelper.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(2453));
          WaitHelper.Show();
          // The bar has one step. It reaches 1 when the service answers and is reset to 0 once the
          // wait form is hidden, so a later download starts from an empty bar.
          WaitHelper.SetProgressBarMaxValue(1);
          string Filename = string.Empty;

          ProductsUpdatingService PUS = new ProductsUpdatingService();
          Version AssemblyVersion = Assembly.GetEntryAssembly().GetName().Version;
          FileObject fo = PUS.GetBestUpdatingFile("Inshop45_Manager", string.Format("{0}.{1}.{2}.{3}", AssemblyVersion.Major, AssemblyVersion.Minor, AssemblyVersion.Build, AssemblyVersion.Revision), "public");
          WaitHelper.SetProgressBarValue(1);
          WaitHelper.Hide();
          WaitHelper.SetProgressBarValue(0);
          if (fo != null)
          {
            if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(2454), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
              SaveFileDialog SFD = new SaveFileDialog();
              Uri fileUrl = new Uri(fo.URL);
              // The proposed name is the last segment of the update URL's path, so a path ending
              // in /files/setup.exe proposes setup.exe.
              SFD.FileName = Path.GetFileName(fileUrl.LocalPath);
              SFD.DefaultExt = Path.GetExtension(fileUrl.LocalPath);
              SFD.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2456);
              SFD.Filter = "*." + SFD.DefaultExt + "|*." + SFD.DefaultExt;
              if (SFD.ShowDialog() == DialogResult.OK)
              {
                // The download begins only after the user has confirmed the update and chosen a
                // target file.
                WebRequest wr = WebRequest.Create(fo.URL);
                HttpWebResponse webResponse = wr.GetResponse() as HttpWebResponse;
                Stream fileContent = webResponse.GetResponseStream();
                // FileMode.Create overwrites any existing file at the chosen path.
                FileStream fts = new FileStream(SFD.FileName, FileMode.Create);
                long FileLength = webResponse.ContentLength;
                // The bar's maximum is the length the response declares, and each pass of the loop
                // sets the bar to the number of bytes already written.
                WaitHelper.SetProgressBarMaxValue((int)webResponse.ContentLength);
                WaitHelper.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(2455));
                WaitHelper.Show();

                byte[] bytes = new byte[DEF_PACKET_LENGTH];
                int bytesReceived;
                // Resetting the flag means a stop request left over from an earlier download
                // cannot end this one.
                _ExitThread = false;
                try
                {
                  // The loop ends when Read returns 0 at the end of the stream or when _ExitThread
                  // is set. Filename is assigned only if the loop finishes without an exception.
                  while ((bytesReceived = fileContent.Read(bytes, 0, bytes.Length)) > 0 && !_ExitThread)
                  {
                    // The bar shows the file position before the current chunk is written: after
                    // two full chunks it reads 4096.
                    WaitHelper.SetProgressBarValue((int)fts.Position);
                    if (_ExitThread) break;
                    fts.Write(bytes, 0, bytesReceived);
                  }
                  Filename = SFD.FileName;
                }
                finally
                {
                  // The finally block closes the response and both streams whether or not the copy
                  // succeeded, so the partly written file is released too.
                  WaitHelper.Hide();
                  WaitHelper.Dispose();
                  fileContent.Close();
                  webResponse.Close();
                  fts.Close();
                  fts.Dispose();
                }
                // Two prompts guard the launch. Only after Yes and then OK is the saved file
                // started from its own directory, and Application.ExitThread then ends the current
                // thread's message loop.
                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(2457), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                  if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(2709), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                  {
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = Filename;
                    p.StartInfo.WorkingDirectory = Path.GetDirectoryName(Filename);
                    p.Start();
                    Application.ExitThread();
                  }
                }
              }
            }
          }
          else StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(2458), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        catch (Exception ex)
        {
          ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
        }
      }
    }

    /// <summary>
    /// Starts a process whose file name is the URL. If it fails, the localized text 2665 is shown
    /// with the address as its {0} argument, and nothing is rethrown.
    /// </summary>
    private void ShowWWWPage(string url)
    {
      System.Diagnostics.Process p = new System.Diagnostics.Process();
      try
      {
        p.StartInfo.FileName = url;
        p.Start();
      }
      catch (Exception)
      {
        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2665), p.StartInfo.FileName), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    private void ShowShop()
    {
      try
      {
        // The wait cursor goes on the first open form, and the finally block restores it on every
        // path, including the early return.
        Application.OpenForms[0].Cursor = Cursors.WaitCursor;
        string configSection = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
        // Only the page control's Title field changes here, and UpdateGui is not called, so the
        // label shows this title only after the next refresh.
        InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2460);
        if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(configSection))
        {
          System.Diagnostics.Process p = new System.Diagnostics.Process();
          string url = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configSection, "WWWAddress");
          if (url == string.Empty)
          {
            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), InstanceInfo.Infrastructure.LanguageManager.GetString(2534), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
          }
          try
          {
            p.StartInfo.FileName = "http://" + url;
            p.Start();
          }
          catch (Exception ex)
          {
            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2534), p.StartInfo.FileName), MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
        }
        else
        {
          StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), InstanceInfo.Infrastructure.LanguageManager.GetString(2534), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
      finally 
      {
        Application.OpenForms[0].Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Same flow as ShowShop, but the path /inshop/admin/default.aspx is added after the shop
    /// address, so the browser opens the administration page.
    /// </summary>
    private void ShowAdministration()
    {
      try
      {
        // The finally block below restores this cursor even after the early return.
        System.Windows.Forms.Application.OpenForms[0].Cursor = System.Windows.Forms.Cursors.WaitCursor;
        string configSection = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
        InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2460);
        if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(configSection))
        {
          System.Diagnostics.Process p = new System.Diagnostics.Process();
          string url = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configSection, "WWWAddress");
          if (url == string.Empty)
          {
            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), InstanceInfo.Infrastructure.LanguageManager.GetString(2534), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
          }
          try
          {
            p.StartInfo.FileName = "http://" + url + "/inshop/admin/default.aspx";
            p.Start();
          }
          catch (Exception ex)
          {
            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2534), p.StartInfo.FileName), MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
        }
        else
        {
          StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2535), InstanceInfo.Infrastructure.LanguageManager.GetString(2534), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
      finally
      {
        System.Windows.Forms.Application.OpenForms[0].Cursor = System.Windows.Forms.Cursors.Default;
      }
    }

    /// <summary>
    /// Shows the page for the selected content-tree node. Each case sets Title from a localized
    /// text and sets Page, then calls UpdateGui to render them, and an ID not listed changes
    /// nothing. Page is either a file name under the application's pages directory or an http
    /// address built from the current warehouse's connection section.
    /// </summary>
    public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
    {
      try
      {
        switch (treeItemInfo.ItemID)
        {
          case 2000:
            InstanceInfo.Instance.Page = "setting.htm";
            InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2242);
            InstanceInfo.Instance.UpdateGui();
            break;
          case 10002:
            InstanceInfo.Instance.Page = "globalsetting.htm";
            InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2250);
            InstanceInfo.Instance.UpdateGui();
            break;
          // Shows the shop's administration page inside the control, or the local "undefined" page
          // when the section is missing or its WWWAddress is null or empty.
          case 10003:
            {
              string configSection = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
              InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(3580);
              if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(configSection))
              {
                string url = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configSection, "WWWAddress");
                string user = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configSection, "ServerUser");
                string password = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configSection, "ServerPassword");
                if (!string.IsNullOrEmpty(url))
                {
                  InstanceInfo.Instance.Page = "http://" + url + "/inshop/admin/default.aspx";
                }
                else InstanceInfo.Instance.Page = "web_admin_undefined.htm";
              }
              else
              {
                InstanceInfo.Instance.Page = "web_admin_undefined.htm";
              }
              InstanceInfo.Instance.UpdateGui();
            }
            break;
          // Shows the shop's statistics page. ServerUser and ServerPassword go into the query
          // string; null counts as empty, and each value is escaped with Uri.EscapeDataString, so
          // a password "a&b" becomes "a%26b" and cannot split the query.
          case 11006:
            {
              string configSection = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
              InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2460);
              if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(configSection))
              {
                string url = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configSection, "WWWAddress");
                string user = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configSection, "ServerUser");
                string password = InstanceInfo.Infrastructure.ConfigManager.ReadValue(configSection, "ServerPassword");
                if (!string.IsNullOrEmpty(url))
                {
                  InstanceInfo.Instance.Page = "http://" + url + "/inshop/scripts/shop.aspx?action=statsmain&username=" + Uri.EscapeDataString(user ?? string.Empty) + "&password=" + Uri.EscapeDataString(password ?? string.Empty);
                }
                else InstanceInfo.Instance.Page = "stats_undefined.htm";
              }
              else
              {
                InstanceInfo.Instance.Page = "stats_undefined.htm";
              }
              InstanceInfo.Instance.UpdateGui();
            }
            break;
          // The last two cases set a local page and a title in the same way as the first two.
          case 100001:
            InstanceInfo.Instance.Page = "marketing.htm";
            InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2243);
            InstanceInfo.Instance.UpdateGui();
            break;
          case 100501:
            InstanceInfo.Instance.Page = "erp.htm";
            InstanceInfo.Instance.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(3699);
            InstanceInfo.Instance.UpdateGui();
            break;
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }
  }
}
