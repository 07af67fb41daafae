/*
 * Hosts the auction module's designer screen as a WinForms user control. CreateTab builds one of
 * two layouts: a category tree beside an auctions grid with a detail pane, or a single
 * auction-deals grid. The constructor lays out, themes and loads the provider for a fixed
 * identity, and the AuctionProvider setter pushes that provider into the tree and grid. Grid
 * selection fills one lazily created AuctionDetail, whose edit events call back into the codebook.
 * UpdateProvidersData validates the shop and login, then refreshes category and attribute data
 * when remote versions differ, with connector callbacks driving a wait form through the shared
 * _WaitForm field.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    public class ModuleControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Identity key that UpdateGuiData passes to GetAuctionProvider to pick the provider this
        /// control shows.
        /// </summary>
        private const string AUKRO_IDENTITY = "AUKRO_CZ_PROVIDER";
               
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Only CreateAuctionsTab sets tree and codebook, and only CreateAuctionDealsTab sets
        /// auctionDealCodebook, so all three stay null until CreateTab runs; callers null-check
        /// them for that reason.
        /// </summary>
        private TreeControl tree = null;
        private AuctionsCodebook codebook = null;
        private AuctionDealCodebook auctionDealCodebook = null;

        /// <summary>
        /// Created in the constructor; if an earlier step there throws, it stays null.
        /// </summary>
        private AukroBaseModule aukroModule = null;
        /// <summary>
        /// Backing field for the AuctionProvider property, filled by UpdateGuiData.
        /// </summary>
        private AuctionProvider provider = null;
        
        private bool FirstRun = false; 

        /// <summary>
        /// InitializeComponent sets this, and the default branch of CreateTab replaces it with a
        /// new SplitContainer.
        /// </summary>
        private SplitContainer splitter = null;

        /// <summary>
        /// Set only when CreateTab builds the deals layout.
        /// </summary>
        private Panel panel = null;

        /// <summary>
        /// Built once on the first selection change and then reused for every later selection.
        /// </summary>
        private Controls.AuctionDetail fullDetail;
        /// <summary>
        /// Non-null only while UpdateProvidersData runs; the progress helpers check for null, so
        /// connector callbacks outside that window do nothing.
        /// </summary>
        private WaitFormHelper _WaitForm;

        public ModuleControl()
        {
            // Any exception here is logged and swallowed, leaving the control partly built; for
            // example, if theming throws, aukroModule stays null and no provider is loaded.
            try
            {
                InitializeComponent();
                CreateComponents();

                //theme colors
                GUI.Components.ThemeColorManager.ThemeForm(this); 

                //aukro
                aukroModule = new AukroBaseModule(
                    InstanceInfo.Infrastructure.BusinessCore);

                // Runs last because UpdateGuiData reads aukroModule, which must exist by then.
                UpdateGuiData();
            }
            catch (Exception e)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(
                    e, InstanceInfo.Infrastructure);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; child controls are left to
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Base layout: one splitter filling the control. CreateTab later clears Controls and
        /// builds its own layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitter = new System.Windows.Forms.SplitContainer();
            this.splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitter.Location = new System.Drawing.Point(0, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(846, 457);
            this.splitter.SplitterDistance = 282;
            this.splitter.TabIndex = 0;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitter);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(846, 457);
            this.splitter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void ShowAuctionDetail()
        {
            try
            {
                // The detail control is added to the codebook's DetailClientArea and its edit
                // handler is subscribed only on this first pass, so the handler is never attached
                // twice.
                if (fullDetail == null)
                {
                    fullDetail = new Controls.AuctionDetail();
                    fullDetail.Infrastructure = InstanceInfo.Infrastructure;
                    fullDetail.EditProductProperty += new EventHandler(
                        fullDetail_EditAuctionProperty);
                    codebook.DetailClientArea.Controls.Add(fullDetail);
                    fullDetail.Dock = DockStyle.Fill;                    
                }

                // A selection that is not an Auction, including no selection, hides the detail
                // instead of showing stale data.
                Auction auction = codebook.GetSelectedObject() as Auction;
                if (auction != null)
                {
                    fullDetail.ShowAuctionInfo(auction);
                    fullDetail.Visible = true;
                }
                else
                    fullDetail.Visible = false;
            }
            catch (Exception e)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(
                    e, InstanceInfo.Infrastructure);
            }
        }

        public void fullDetail_EditAuctionProperty(object sender, EventArgs e)
        {
            try
            {
                // Maps the clicked PictureBox's Name to an edit mode; names that match none of the
                // four do nothing. If the sender is not a PictureBox, the cast yields null and the
                // exception is caught and logged below.
                if ((sender as PictureBox).Name == "picEditCommonProperties")
                    codebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditCommon);

                if ((sender as PictureBox).Name == "picEditAuctionState")
                    codebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditCommon);

                if ((sender as PictureBox).Name == "picEditDescription")
                    codebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditCommon);

                if ((sender as PictureBox).Name == "picEditPicture")
                    codebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditPictures);
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(
                    ex, InstanceInfo.Infrastructure);
            }
        }

        public AuctionCategory ActiveCategory
        {
            get
            {
				// The category comes from the Tag of the selected tree node. It is null when there
				// is no tree yet, nothing is selected, or the Tag is not an AuctionCategory.
				if (tree != null && tree.TreeView.SelectedNode != null)
                    return tree.TreeView.SelectedNode.Tag as AuctionCategory;
                else
                    return null;
            }
        }
           
        public AukroBaseModule AukroModule
        {
            get
            {
                return aukroModule;
            }
        }

        /// <summary>
        /// Outcome codes of the private UpdateProvidersData; the public overload turns them into
        /// dialogs.
        /// </summary>
        private enum EnumInstallErr
        {
            OK,
            INVALIDSHOPURL,
            SHOPNOTENABLED,
            EMPTYAUKROLOGIN,
            AUKRONOTLOGIN,
            UPGRADEERROR
        }

        /// <summary>
        /// Connector callback that starts a new phase: sets the label and maximum, resets the bar
        /// to 0 and shows the form.
        /// </summary>
        private void progressSet(string s, int max)
        {
            if (_WaitForm != null)
            {
                _WaitForm.SetInfoLabel(s);
                _WaitForm.SetProgressBarMaxValue(max);
                _WaitForm.progressBar.Value = 0;
                _WaitForm.Show();
            }
        }

        /// <summary>
        /// Connector callback that resets the bar and hides the form without disposing it.
        /// </summary>
        private void progressEnd()
        {
            if (_WaitForm != null)
            {
                _WaitForm.progressBar.Value = 0;
                _WaitForm.Hide();
            }
        }

        private void progressStep()
        {
            if (_WaitForm != null)
            {
                // Advances the bar by one from its current value.
                _WaitForm.SetProgressBarValue(_WaitForm.progressBar.Value + 1);
            }
        }

        private void progressSetStep(int i)
        {
            if (_WaitForm != null)
            {
                // A step at or above the bar maximum is replaced by 5 before it is set; for
                // example, with a maximum of 10, a step of 12 shows as 5.
                if (i >= _WaitForm.progressBar.Maximum)
                {
                    i = 5;
                }
                _WaitForm.SetProgressBarValue(i);
            }
        }

        public void UpdateProvidersData()
        {
            string m;
            // OK produces no dialog. Both login failures show the same language string, and
            // UPGRADEERROR formats the exception message m into its text.
            EnumInstallErr errType = UpdateProvidersData(out m);
            if (errType == EnumInstallErr.AUKRONOTLOGIN)
                Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(Application.ProductName,
                    InstanceInfo.Infrastructure.LanguageManager.GetString(4279),
                    MessageBoxButtons.OK);
            else if (errType == EnumInstallErr.EMPTYAUKROLOGIN)
                Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(Application.ProductName,
                    InstanceInfo.Infrastructure.LanguageManager.GetString(4279),
                    MessageBoxButtons.OK);
            else if (errType == EnumInstallErr.INVALIDSHOPURL || errType == EnumInstallErr.SHOPNOTENABLED)
                Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(Application.ProductName,
                    InstanceInfo.Infrastructure.LanguageManager.GetString(4277),
                    MessageBoxButtons.OK);
            else if (errType == EnumInstallErr.UPGRADEERROR)
                Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(Application.ProductName,
                    String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4277), m),
                    MessageBoxButtons.OK);
        }

        private EnumInstallErr UpdateProvidersData(out string errMessage)
        {
            try
            {
                // Checks run in order (shop domain, stored login data, live login), and each
                // failure returns before the wait form exists, so no progress UI appears.
                errMessage = String.Empty;
                AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore,
                    InstanceInfo.Instance.AuctionProvider);

                string url = AuctionsCodebook.GetShopDomain();
                connector.url = url;
                if (!AuctionsCodebook.ValidDomain(connector.url))
                    return EnumInstallErr.INVALIDSHOPURL;
                                
                //musi bejt vyplnene login a heslo k aukru
                if (!InstanceInfo.Instance.AuctionProvider.CheckFillLoginData())
                    return EnumInstallErr.EMPTYAUKROLOGIN;
                if (!connector.getLogin())
                    return EnumInstallErr.AUKRONOTLOGIN;  

                // Creates the wait form only after all checks pass; the progress helpers depend on
                // this field.
                _WaitForm = new WaitFormHelper(InstanceInfo.Infrastructure, false);
                try
                {                    
                    _WaitForm.SetProgressBarValue(0);
                    _WaitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4283));
                    _WaitForm.Show(); 
                                        
                    //kontrola verze kategorií a atributů
                    progressStep();
                    // One progress step per version query, so the bar moves twice before the
                    // comparison.
                    string ver_cat = connector.getCatVer();
                    progressStep();
                    string ver_atr = connector.getAtrVer();
                    // A difference in either the category or the attribute version triggers a full
                    // refresh of both.
                    if (InstanceInfo.Instance.AuctionProvider.CategoryVersion != ver_cat || 
                        InstanceInfo.Instance.AuctionProvider.AttributeVersion != ver_atr)
                    {
                        //osetreni zobrazovani progressbaru
                        connector.waitProgress += new delegStep(progressStep);
                        connector.waitSet += new delegSet(progressSet);
                        connector.waitSetStep += new delegSetStep(progressSetStep);
                        connector.waitEnd += new delegEnd(progressEnd);
                        
                        try
                        {
                            //aktualizuju data v inshopu
                            connector.aktualizujKategorie();
                            // Each version is stored only after its data update returns. If the
                            // attribute update then throws, the new category version is kept and
                            // the old attribute version stays, so the mismatch triggers the
                            // refresh again on the next run.
                            InstanceInfo.Instance.AuctionProvider.CategoryVersion = ver_cat;
                            connector.aktualizujSeznamAtributu();
                            InstanceInfo.Instance.AuctionProvider.AttributeVersion = ver_atr;
                            
                            //ulozim poledni updaty jeste pred propojenim s aukro column a kontrolou auction property
                            InstanceInfo.Instance.AuctionProvider.Save();

                            connector.RepairAuctionProperties();
                        }
                        catch (Exception e)
                        {
                            errMessage = e.Message;
                            // Returning here still runs the finally block, so the wait form is
                            // hidden and disposed even on failure.
                            return EnumInstallErr.UPGRADEERROR;
                        }
                    }
                    else
                    {
                        // Properties are repaired even when both versions already match.
                        connector.RepairAuctionProperties();
                    }
                }
                finally
                {
                    // Hides the form, restores the cursor, then disposes and clears _WaitForm so
                    // any later connector callback is ignored.
                    progressEnd();
                    Cursor.Current = Cursors.Default;
                    if (_WaitForm != null)
                    {
                        _WaitForm.Dispose();
                        _WaitForm = null;
                    }
                }
                // Any exception outside the inner catch, including ones from the connector
                // constructor or login, reaches the outer catch and becomes UPGRADEERROR with its
                // message.
                return EnumInstallErr.OK;
            }
            catch (Exception e)
            {
                errMessage = e.Message;
                return EnumInstallErr.UPGRADEERROR;
            }
        }

        public AuctionProvider AuctionProvider
        {
            get
            {
                return provider;
            }
            set
            {
                // Besides storing the value, the setter reloads the tree and refreshes the grid,
                // but only if CreateAuctionsTab has already created them.
                provider = value;
                if (tree != null)
                    tree.UpdateGuiData(provider);

                if (codebook != null)
                    codebook.RefreshGrid();
            }
        }

        public void ShowProviderSettings()
        {
            ProviderSettings dlg = new ProviderSettings();
            // The dialog reads InstanceInfo.Instance.AuctionProvider, not this control's provider
            // field.
            dlg.UpdateGuiData(InstanceInfo.Instance.AuctionProvider);
            dlg.ShowDialog(this);
        }

        public void UpdateGuiData()
        {
            AuctionProvider = aukroModule.GetAuctionProvider(AUKRO_IDENTITY);
        }

        public AuctionsCodebook Codebook
        {
            get
            {
                return codebook;
            }
        }       

        public void CreateTab(int tabID)
        {
            // Removes every child control, including the splitter from InitializeComponent, before
            // building the chosen layout.
            this.Controls.Clear();

            switch (tabID)
            {
                case 151003://AuctionDeals
                    panel = new System.Windows.Forms.Panel();
                    panel.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.Controls.Add(this.panel);
                    CreateAuctionDealsTab();
                    break;
                // Any id other than the deals id builds the tree-and-grid layout.
                default:
                    this.splitter = new System.Windows.Forms.SplitContainer();
                    this.splitter.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.Controls.Add(this.splitter);
                    CreateAuctionsTab();
                    break;
            }
            
        }

        private void CreateComponents()
        {
            try
            {
            }
            catch (Exception e)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(
                    e, InstanceInfo.Infrastructure);
            }
        }

        public void RefreshCodeBooks()
        {
            // Refreshes whichever codebooks exist; before CreateTab both are null and nothing
            // happens.
            if (auctionDealCodebook != null)
                auctionDealCodebook.RefreshGrid();            
            if (codebook != null)
                codebook.RefreshGrid();
        }

        private void CreateAuctionDealsTab()
        {
            auctionDealCodebook = new AuctionDealCodebook();
            this.Controls.Add(auctionDealCodebook);
            auctionDealCodebook.Dock = System.Windows.Forms.DockStyle.Fill;
            // The deals codebook is hosted in the panel that CreateTab created and added just
            // before this call.
            Quaretix.InShop.Designer.Codebooks.CodebookHelper.InstantiateCodebook(panel, true,
                auctionDealCodebook,
                InstanceInfo.Infrastructure,
                InstanceInfo.Invoker);
        }

        private void CreateAuctionsTab()
        {
            //tree
            tree = new TreeControl();
            this.splitter.Panel1.Controls.Add(tree);
            tree.Dock = DockStyle.Fill; 

            //codebook
            codebook = new AuctionsCodebook();
            codebook.Tree = tree;
            Quaretix.InShop.Designer.Codebooks.CodebookHelper.InstantiateCodebook(splitter.Panel2, true,
                codebook,
                InstanceInfo.Infrastructure,
                InstanceInfo.Invoker);
            
            codebook.OnGridSelectionChanged += new EventHandler(auctionsCodebook_OnGridSelectionChanged);

            // Uses the provider already loaded by the constructor, so the tree shows data without
            // waiting for a later setter call.
            tree.UpdateGuiData(AuctionProvider);            
            
            codebook.RefreshGrid();            
        }

        private void auctionsCodebook_OnGridSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Any failure while building or filling the detail is logged instead of
                // propagating into the grid's event.
                ShowAuctionDetail();
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(
                    ex, InstanceInfo.Infrastructure);
            }
        }
    }
}
