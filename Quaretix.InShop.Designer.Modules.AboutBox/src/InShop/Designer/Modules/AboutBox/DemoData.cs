/*
 * Fills the designer with demo data after the user confirms. A zip is downloaded into the common
 * application data folder while a wait form shows progress, then unpacked into a folder under the
 * application root. An exchange form then imports the files asynchronously and reports back
 * through ExchangeCompleted. The ExchangeRunning flag blocks a second start until completion or
 * teardown clears it.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.DataExchange;

using System.Net;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.Designer;

namespace Quaretix.InShop.Designer.Modules.AboutBox
{
  public class DemoData
  {
    /// <summary>
    /// Read buffer size in bytes, so each read in DownloadFile moves at most 2048 bytes.
    /// </summary>
    private static readonly int DEF_PACKET_LENGTH = 2048;
    private DesignerInfrastructure _Infrastructure;
    private static readonly string DEMODATA_URL = "http://www.product.example/update/inshop4/demodata.zip";
    private static readonly string DEMODATA_DIR = "demodata";
    private static readonly string DEMODATA_ZIP = "demodata.zip";
    private ExchangeForm exchangeForm;
    /// <summary>
    /// Set by ExchangeInit before the import starts, and cleared by DisposeExchangeForm and
    /// ExchangeCompleted; while it is true, fillDemoData returns at once.
    /// </summary>
    private bool ExchangeRunning = false;


    public DemoData(DesignerInfrastructure infrastructure)
    {
      _Infrastructure = infrastructure;
    }

    internal void ExchangeInit()
    {
      ExchangeRunning = true;
    }

    /// <summary>
    /// Only set while DownloadUnZip runs, so DownloadFile, UnZipFile and packing_OnOperation must
    /// be reached only through it.
    /// </summary>
    private WaitFormHelper waitHelperForDemoData = null;

    /// <summary>
    /// Stahne ZIP soubor a vybali obsah
    /// </summary>
    public void DownloadUnZip()
    {
      string localPath = Path.Combine(Application.CommonAppDataPath, DEMODATA_ZIP);
      string Directory = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, DEMODATA_DIR);
      
      waitHelperForDemoData = new WaitFormHelper(_Infrastructure, false);

      try
      {
        // Unpacking runs only when DownloadFile returns true, which happens only if its copy loop
        // finished without an exception.
        if (DownloadFile(DEMODATA_URL, localPath))
        {
          UnZipFile(localPath, Directory);
        }
      }
      finally
      {
        // Runs even when downloading or unpacking throws, so the wait form never stays open and
        // the field returns to null.
        if (waitHelperForDemoData != null)
        {
          waitHelperForDemoData.Hide();
          waitHelperForDemoData.Dispose();
        }
        waitHelperForDemoData = null;
      }
    }

    /// <summary>
    /// Prevede ze stazeneho ZIP souboru vsechny obrazovky do adresare
    /// </summary>
    /// <param name="localPath"></param>
    /// <param name="Directory"></param>
    private void UnZipFile(string localPath, string Directory)
    {
      DataPacking packing = new DataPacking();
      packing.Directory = Directory;
      packing.ZipFile = localPath;
      waitHelperForDemoData.SetInfoLabel(_Infrastructure.LanguageManager.GetString(1245));
      // Subscribed before UnPackFile so that progress is reported from the first entry on.
      packing.OnOperation += new DataPacking.RunOperation(packing_OnOperation);
      packing.UnPackFile(localPath);      
    }

    /// <summary>
    /// Udalost operaci. O kazde nahrati a zapsani na disk.
    /// </summary>
    /// <param name="position">Pozice ve streamu.</param>
    /// <param name="filename">Soubor, ktery se prave uklada nebo zakazuje.</param>
    /// <param name="count">Velikost vsech streamu.</param>
    /// <param name="cancel">Jestli se tak stalo zrusil jsem operaci.</param>
    void packing_OnOperation(long position, long count, string filename, out bool cancel)
    {
      // The maximum is set again on every event because count arrives with each callback.
      waitHelperForDemoData.SetProgressBarMaxValue((int)count);
      waitHelperForDemoData.SetProgressBarValue((int)position);
      // Always false, so unpacking is never stopped from here.
      cancel = false;
    }

    /// <summary>
    /// Stahne soubor
    /// </summary>
    /// <param name="url"></param>
    /// <param name="outFile"></param>
    /// <returns></returns>
    private bool DownloadFile(string url, string outFile)
    {
      bool ret = false;
      //stazeni souboru
      WebRequest wr = WebRequest.Create(url);
      HttpWebResponse webResponse = wr.GetResponse() as HttpWebResponse;
      Stream fileContent = webResponse.GetResponseStream();
      // FileMode.Create replaces any earlier download left at the same path.
      FileStream fts = new FileStream(outFile, FileMode.Create);
      try
      {
        long FileLength = webResponse.ContentLength;
        // The response length becomes the progress bar maximum, measured in bytes.
        waitHelperForDemoData.SetProgressBarMaxValue((int)webResponse.ContentLength);
        waitHelperForDemoData.SetInfoLabel(_Infrastructure.LanguageManager.GetString(1244));
        waitHelperForDemoData.Show();

        byte[] bytes = new byte[DEF_PACKET_LENGTH];
        int bytesReceived;
        bool _ExitThread = false;
        while ((bytesReceived = fileContent.Read(bytes, 0, bytes.Length)) > 0 && !_ExitThread)
        {
          // The position is taken before the chunk is written, so the bar trails by one packet;
          // after the first 2048-byte read it still shows 0.
          waitHelperForDemoData.SetProgressBarValue((int)fts.Position);
          if (_ExitThread) break;
          fts.Write(bytes, 0, bytesReceived);
        }
        
        // Only reached when the loop ends normally; an exception skips this line, is caught, and
        // leaves ret false.
        ret = true;
      }
      catch
      {
      }
      finally
      {
        // The response stream, the response and the file are all closed, whether or not the copy
        // succeeded.
        fileContent.Close();
        webResponse.Close();
        fts.Close();
        fts.Dispose();
      }
      return ret;
    }

    private void DisposeExchangeForm()
    {
      if (exchangeForm != null)
      {
        try
        {
          // Exceptions from DeInitCore or Close are ignored, so the finally block always disposes
          // the form and clears the running flag.
          exchangeForm.ExchangeClientControl.DeInitCore();
          exchangeForm.Close();
        }
        catch
        { }
        finally
        {
          exchangeForm.Dispose();
          exchangeForm = null;
          ExchangeRunning = false;
        }
      }
    }

    /// <summary>
    /// Provede vypln demo dat
    /// </summary>
    public void fillDemoData()
    {
      // Prevents a second import while one is still running.
      if (ExchangeRunning) return;
      // Only a Yes answer proceeds to the download and import.
      if (MessageBox.Show(_Infrastructure.LanguageManager.GetString(4500), _Infrastructure.LanguageManager.GetString(4501), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
      {
        //stahneme a vybali soubory
        DownloadUnZip();

        //importujeme z csv do systemoveho zaznamu
        exchangeForm = new ExchangeForm(_Infrastructure);
        // Subscribed before RunActionAsync so that completion cannot be missed.
        exchangeForm.ExchangeClientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(ExchangeCompleted);
        exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.FILLDEMODATA;
        exchangeForm.ExchangeClientControl.ForcedImportType = EnumImportMode.ALL;
        exchangeForm.ExchangeClientControl.ProtocolPath = Path.Combine(_Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");
        //note: po ukonceni je zavolana event ExchangeCompleted(..)
        try
        {
          // The flag is set before the form is shown, so repeated calls during the import return
          // early.
          ExchangeInit();
          exchangeForm.WindowState = FormWindowState.Normal;
          exchangeForm.Show();
          exchangeForm.ExchangeClientControl.RunActionAsync();
        }
        catch (ERemoteExchangeRunning ere)
        {
          // A refused start shows the error and tears down the form, which also resets the running
          // flag.
          MessageBox.Show(ere.Message, _Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
          DisposeExchangeForm();
        }
      }
    }

    private void ExchangeCompleted(ResultData Args)
    {
      try
      {
        string title = string.Empty;
        bool Initialize = false;
        // The flag is reset and the form disposed before any message is shown, so a new fill can
        // start afterwards.
        ExchangeRunning = false;
        DisposeExchangeForm();

        if (Args.Result == EnumFinishState.SUCCESS)
        {
          MessageBox.Show(_Infrastructure.LanguageManager.GetString(4503), _Infrastructure.LanguageManager.GetString(4502), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else
        {
          MessageBox.Show(_Infrastructure.LanguageManager.GetString(4504), _Infrastructure.LanguageManager.GetString(4502), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        //obnova obrazovek
        InstanceInfo.Infrastructure.ModuleManager.InvokeAllModulesMethod("LazyRefresh");
      }
      catch (Exception ex)
      {
        // Any exception is logged here instead of propagating out of the completion callback.
        ProtocolSender.Instance.LogException(ex, _Infrastructure);
      }
    }

  }
}
