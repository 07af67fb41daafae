/*
 * Shows auction deals from the current auction provider in a read-only grid: adding, editing and
 * deleting are switched off, and downloading is the only enabled sync action. PrepareData loads
 * the deals into DataCollection, and CellValueNeeded maps grid rows back to that collection by
 * index. The context menu works on the selected rows: it can open a new order for deals from a
 * single buyer, or show the contact for the first selected deal. A download builds an ExchangeForm
 * and runs it asynchronously. When it finishes, DownloadCompleted reports the result, releases the
 * form, rebuilds the provider and reloads the grid.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.IO;
  using System.Windows.Forms;
  using Quaretix.InShop.BusinessLayer;
  using Quaretix.InShop.Designer.Codebooks;
  using Quaretix.InShop.Designer.GUI.Dialogs;
    using Quaretix.InShop.Designer.Modules.Aukro.Controls;
    using Quaretix.InShop.Designer.Modules.Exchange;
  using Quaretix.InShop.Designer.Modules.Menu;
  using Quaretix.InShop.Designer.Modules.Products;
  using Quaretix.InShop.DataExchange;
  using Quaretix.InShop.Modules.Aukro;

  public class AuctionDealCodebook:BaseCodebook
  {
    /// <summary>
    /// Created fresh for each download and released only by DisposeExchangeForm, which
    /// DownloadCompleted calls after reading the protocol path from it.
    /// </summary>
    private ExchangeForm exchangeForm = null;
    /// <summary>
    /// Set true by ExchangeInit just before the exchange form is shown, and set back to false at
    /// the start of DownloadCompleted.
    /// </summary>
    private bool ExchangeRunning = false;
    /// <summary>
    /// Created once in UpdateContextMenu; GridMenuOpen dereferences both menu items, so the context
    /// menu must be built before it opens.
    /// </summary>
    private ToolStripMenuItem tsCreateOrders = null;
    private ToolStripMenuItem tsShowContact = null;
    private bool disableEvents = false;
    private System.Windows.Forms.ImageList imageList;
    private ToolStripComboBox cbFilter;

    public override void PrepareGUI()
    {
      // Reusing and clearing the existing list keeps repeated PrepareGUI calls from piling up
      // copies; the order of the Add calls below fixes each image's index.
      if (imageList == null)
        this.imageList = new System.Windows.Forms.ImageList();
      else
        this.imageList.Images.Clear();
      imageList.Images.Add(Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.status_blue);
      imageList.Images.Add(Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.status_dark_blue);
      imageList.Images.Add(Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.status_gray);
      imageList.Images.Add(Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.status_green);
      imageList.Images.Add(Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.status_orange);
      imageList.Images.Add(Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.status_pink);
      imageList.Images.Add(Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.status_red);
      imageList.Images.Add(Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.status_violet);
      imageList.Images.Add(Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.status_yellow);
      imageList.Images.Add(Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.status_light_green);
      imageList.Images.Add(Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.status_orange_ok);
      imageList.Images.Add(Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.status_orange_fail);

      HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(4326);
      RecordMenu.Visible = false;

            // add help button
            if (ToolStrip.Items.IndexOfKey("btnAukroHelp") == -1)
            {
                ToolStripDropDownButton btnHelp = new ToolStripDropDownButton();
                btnHelp.Name = "btnAukroHelp";
                btnHelp.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4331);
                ToolStripMenuItem tsItem = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4332), null);
                tsItem.Click += new EventHandler(btnTutorial_Click);
          btnHelp.DropDownItems.Add(tsItem);
                ToolStrip.Items.Add(btnHelp);
            }
      // The filter combo is inserted into the filter toolbar before the base class prepares the
      // rest of the GUI.
      UpdateFilterToolbar();
      base.PrepareGUI();
      
      DownloadAllText      = InstanceInfo.Infrastructure.LanguageManager.GetString(4328);
			DownloadChangedText  = InstanceInfo.Infrastructure.LanguageManager.GetString(4329);
      SynchronizationText = InstanceInfo.Infrastructure.LanguageManager.GetString(4330);
      // Disabled after the base setup, which matches SupportAdd returning false.
      btnAdd.Enabled = false;
    }

        private void btnTutorial_Click(object sender, EventArgs e)
        {
            AuctionsCodebook.ShowHelp(this);
        }

    protected override void GridMenuOpen(object sender, CancelEventArgs e)
    {
      bool Enabled = false ;
      // Tag carries the clicked cell; a null Tag or a RowIndex of -1 (the header row) leaves both
      // items disabled.
      if(ContextMenuStrip.Tag != null)
      {
        DataGridViewCell cll = ContextMenuStrip.Tag as DataGridViewCell ;
        if(cll.RowIndex > -1 )
          Enabled = true ;
      }
      tsCreateOrders.Enabled = Enabled ;
      tsShowContact.Enabled = Enabled ;
    }

    protected override void UpdateContextMenu()
    {

      try
      {
      // The flag keeps both items from being added twice; it is set only after both have been
      // added.
      if(ContextMenuUpdated==false)
      {
        tsCreateOrders = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4314));
        tsCreateOrders.Click += new EventHandler(tsCreateOrders_Click);
        ContextMenuStrip.Items.Add(tsCreateOrders);

        tsShowContact = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4317));
        tsShowContact.Click += new EventHandler(tsShowContact_Click);
        ContextMenuStrip.Items.Add(tsShowContact);


        ContextMenuUpdated = true ;
      }
      }
      catch(Exception e)
      {
      }
    }

    void tsShowContact_Click(object sender, EventArgs e)
    {
      // Only the first selected row is used; with no selection the click does nothing. The row
      // index is used directly as the index into DataCollection.
      if (DataGrid.SelectedRows.Count>0)
      {
        ShowContactForm contactForm= new ShowContactForm();
        contactForm.UpdateGui();
        contactForm.UpdateGuiData(DataCollection[DataGrid.SelectedRows[0].Index] as AuctionDeal);
        contactForm.ShowDialog();
      }

 
    }

    void tsCreateOrders_Click(object sender, EventArgs e)
    {
      List <AuctionDeal>  Deals = new  List <AuctionDeal>();
      // BuyerID starts at 0 and takes the buyer of the first deal; a deal from another buyer
      // shows the dialog below and returns without opening the form.
      int BuyerID=0;

      // Worked example: rows whose buyers are 7, 7, 9 add the first two deals, then the third
      // shows the dialog and returns. With no selected rows, the loop does nothing and the order
      // form opens with an empty list.
      for(int i=0;i<DataGrid.SelectedRows.Count;i++)
      {
        AuctionDeal Deal = DataCollection[DataGrid.SelectedRows[i].Index] as AuctionDeal;
        if(BuyerID==0)
        {
          BuyerID = (int)Deal.BuyerAukroID;
          Deals.Add(Deal);
        }
        else
          if(BuyerID==Deal.BuyerAukroID)
          Deals.Add(Deal);
        else
        {
          StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(4315),
                               MessageBoxButtons.OK);

          return;
        }
      }
      NewOrderForm newOrder= new NewOrderForm();
      newOrder.UpdateGui();
      newOrder.UpdateGuiData(Deals);
      newOrder.ShowDialog();


    }

    private void DownloadAllAuctionDealEvent(object sender, EventArgs e)
    {
      DownloadAuctionDealEvent(sender, e, true);
    }

    private void DownloadChangedAuctionDealEvent(object sender, EventArgs e)
    {
      DownloadAuctionDealEvent(sender, e, false);
    }

    /// <summary>
    /// AllDeals chooses the ALL exchange mode, otherwise CHANGES. ERemoteExchangeRunning is caught
    /// only around the start of the run; ELocalExchangeRunning is caught for the whole setup.
    /// </summary>
    private void DownloadAuctionDealEvent(object sender, EventArgs e, bool AllDeals)
    {
      try
      {
        exchangeForm = new ExchangeForm();
        // The handler is attached before the run starts, so the finished exchange always reaches
        // DownloadCompleted.
        exchangeForm.ExchangeClientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(DownloadCompleted);
        exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.DOWNLOADFROMSERVERTODB;
        exchangeForm.ExchangeClientControl.ExchangeType = "AUCTIONDEALS";
        if (AllDeals)
          exchangeForm.ExchangeClientControl.ExchangeMode = (int)Quaretix.InShop.DataTransfer.EnumExchangeMode.ALL;
        else
          exchangeForm.ExchangeClientControl.ExchangeMode = (int)Quaretix.InShop.DataTransfer.EnumExchangeMode.CHANGES;
        exchangeForm.ExchangeClientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");
        // The schema is auctiondeals.xml in an ExchangeClient folder beside the executable's
        // directory.
        exchangeForm.ExchangeClientControl.ImportXmlSchema = Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"..\ExchangeClient"), "auctiondeals.xml");
        try
        {
          // The running flag is set before the form is shown. RunActionAsync returns before the
          // download ends; the outcome arrives later through DownloadCompleted.
          ExchangeInit();
          exchangeForm.Show(base.ParentForm);
          exchangeForm.ExchangeClientControl.RunActionAsync();
        }
        catch (ERemoteExchangeRunning erre)
        {
          MessageBox.Show(erre.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      catch (ELocalExchangeRunning elre)
      {
        MessageBox.Show(elre.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

    }

    internal void ExchangeInit()
    {
      ExchangeRunning = true;
    }

    protected override void SetSyncStructure()
    {
      // The base values are filled in first and then overridden, so only the two download actions
      // stay enabled.
      base.SetSyncStructure();
      syncStructure.SyncType = "ORDERS"; //dirty hack 

      syncStructure.SyncEnabled = false;
      syncStructure.DownloadAll = true;
      syncStructure.DownloadChanges = true;
      syncStructure.UploadChanges = false;
      syncStructure.UploadAll = false;
    }

    private void DownloadCompleted(ResultData Args)
    {
      try
      {
        string message = string.Empty;
        bool iszip = false;
        ExchangeRunning = false;
        MessageBoxIcon icon = MessageBoxIcon.None;
        bool hasError = false;
        // Each result state picks a message and an icon; iszip and hasError stay false in every
        // branch.
        switch (Args.Result)
        {
          case EnumFinishState.SUCCESS:
            message = InstanceInfo.Infrastructure.LanguageManager.GetString(4265);
            icon = MessageBoxIcon.Information;
            break;
          case EnumFinishState.WITHERRORS:
            message = InstanceInfo.Infrastructure.LanguageManager.GetString(4266);
            iszip = false;
            icon = MessageBoxIcon.Error;
            break;
          case EnumFinishState.ABORT:
            // On abort, the error text is appended when an exception is available, and a generic
            // message is used otherwise.
            if (Args.Error != null)
              message = InstanceInfo.Infrastructure.LanguageManager.GetString(4267) + "\n" + Args.Error.Message;
            else
              message = InstanceInfo.Infrastructure.LanguageManager.GetString(2210);
            iszip = false;
            hasError = false;
            icon = MessageBoxIcon.Warning;
            break;
          default:
            message = InstanceInfo.Infrastructure.LanguageManager.GetString(4273);
            iszip = false;
            hasError = false;
            icon = MessageBoxIcon.Error;
            break;
        }
        // Read before DisposeExchangeForm, which sets exchangeForm to null.
        string protocolPath = exchangeForm.ExchangeClientControl.Exchanger.UserData.ProtocolPath;
        DisposeExchangeForm();
        // The cache is cleared and a new provider is installed before RefreshGrid, because
        // PrepareData reads its deals from InstanceInfo.Instance.AuctionProvider.
        InstanceInfo.Infrastructure.BusinessCore.Cache.ClearCache();
        InstanceInfo.Instance.AuctionProvider = InstanceInfo.Instance.AukroModule.GetAukroczProvider();
        InstanceInfo.Instance.UpdateProvidersData();
        // Success shows a plain message box; every other state opens ResultForm with the protocol
        // path so the log can be inspected.
        if (Args.Result == EnumFinishState.SUCCESS)
          MessageBox.Show(message, InstanceInfo.Infrastructure.LanguageManager.GetString(2211), MessageBoxButtons.OK, icon);
        else
          ResultForm.ShowForm(Application.ProductName, message, iszip, hasError, null, protocolPath, icon);
        RefreshGrid();
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void DisposeExchangeForm()
    {
      if (exchangeForm != null)
      {
        try
        {
          // The inner catch discards any error from shutdown or close, so the finally block always
          // disposes the form and clears the field.
          try
          {
            exchangeForm.ExchangeClientControl.DeInitCore();
            exchangeForm.Close();
          }
          catch
          {
          }
        }
        finally
        {
          exchangeForm.Dispose();
          exchangeForm = null;
        }
      }
    }

    protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      // When no deal is found at the row, the column switch is skipped, but the first-column
      // padding below still applies to e.Value.
      AuctionDeal Deal = GetItemFromCollection(e.RowIndex) as AuctionDeal;
      if (Deal != null)
      {
        string ColHeaderText = DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;
        // Column names are compared in lower case. "idorder" shows Yes or No depending on whether
        // the deal has an order, and "auctionname" falls back to an empty string when there is no
        // auction.
        switch (ColHeaderText.ToLower())
        {
          case "idorder" :
                if (Deal.Order == null)
                    e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConstants.No);
                else
                    e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConstants.Yes);
            break;
          case "auctionname":
            e.Value = (Deal.Auction!=null ? Deal.Auction.Title : string.Empty);
            break;
          default:
            base.CellValueNeeded(sender, e);
            break;
        }
      }
      // Whatever column is displayed first gets leading spaces prepended to its value, after the
      // base class or the switch has set it.
      if (DataGrid.GridDefinition.Columns[e.ColumnIndex].DisplayIndex == 0)
        e.Value = @"       " + e.Value;
       
    }

    private void UpdateFilterToolbar()
    {
        // The combo is built only when the toolbar exists, has no "sepStatus" item, and contains
        // "tsSeparatorSearch". It is inserted at that separator's index, so it appears just before
        // it.
        ToolStrip TS = FilterToolbarControl.ToolBar;
        if (TS != null)
        {
            if (TS.Items.IndexOfKey("sepStatus") == -1)
            {
                int pos = TS.Items.IndexOfKey("tsSeparatorSearch");
                if (pos > -1)
                {
                    this.cbFilter = new ToolStripComboBox();
                    cbFilter.SelectedIndexChanged += new EventHandler(cbFilter_SelectedIndexChanged);
                    this.cbFilter.DropDownStyle = ComboBoxStyle.DropDownList;

                    // The combo gets two entries, a localized "all deals" item and a second item
                    // named "ts".
                    ToolStripMenuItem tsItem = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4319));
                    tsItem.Name = "tsAllDeals";
                    cbFilter.Items.Add(tsItem);
                    tsItem = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4320));
                    tsItem.Name = "ts";
                    cbFilter.Items.Add(tsItem);

                    TS.Items.Insert(pos, this.cbFilter);
                }
            } 
        }
    }
    private void cbFilter_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Together with SupportDelete and SupportEdit, this makes the codebook read-only.
    /// </summary>
    public override bool SupportAdd()
    {
      return false;
    }


    public override bool SupportDelete()
    {
      return false;
    }


    public override bool SupportEdit()
    {
      return false;
    }

    public override void PrepareData()
    {
      // The provider's deals are refreshed first, then wrapped in a SortedCollection that the grid
      // indexes by row.
      InstanceInfo.Instance.AuctionProvider.AuctionDeals.Refresh();
      DataCollection = new SortedCollection(InstanceInfo.Instance.AuctionProvider.AuctionDeals);
    }

    public override void RefreshGrid()
    {
      // Errors from loading or redrawing are logged, and the grid keeps whatever it showed before.
      try
      {
        PrepareData();
        base.RefreshGrid ();
      }
      catch(Exception e)
      {
        ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
      }
    }

  }
}
