/*
 * A designer module that contributes menu entries, agenda tree nodes and an empty client control,
 * and checks for a newer build of the running program. Its state lives in the static InstanceInfo,
 * which InitInfrastructure fills and which CreatingInstance, Show and DisposingInstance read and
 * reset, so InitInfrastructure must run first. CreateMenuItems asks the updating service for a
 * newer build and, if one exists, offers it at once. Accepting leads to DownloadNewManagerVersion,
 * which saves the file with a progress window and can start it and exit.
 */
using System;
using System.Text;
using Quaretix.InShop.Designer.Modules.Menu;
using System.Drawing;
using Quaretix.InShop.Designer.Codebooks;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.AboutBox.cz.inshop.www;
using System.Net;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using Quaretix.InShop.Designer.WaitForm;
using System.Data;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.AboutBox
{
    /// <summary>
    /// Menu building, restriction setup and the download path log their failures through
    /// ProtocolSender instead of throwing to the host; the tree, instance and invoke methods catch
    /// nothing.
    /// </summary>
    public class AboutBox : IDesignerModule
    {
        public const String HELPFILE = "i4help.chm";

		#region IDesignerModule Members

		public Guid ModuleUniqueID
		{
			// A new Guid object is built on each call, but always from the same literal, so every
			// menu and tree entry created here carries the same module ID in every run.
			get { return new Guid("{88f9b369-720f-4483-ab45-06c92c4941aa}"); }
		}

		public string ModuleName
		{
            // Uses the runtime class name, so a subclass would report its own name.
            get { return this.GetType().Name; }
		}

		public DesignerModuleInstanceType InstanceType
		{
			get { return DesignerModuleInstanceType.StandardMode; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.ClientArea; }
        }

		public System.Windows.Forms.UserControl ClientInstance
		{
            get 
            {
                // Returns whatever instance CreatingInstance stored, or null before it has run or
                // after DisposingInstance.
                if (InstanceInfo.Instance == null)
                    return null;
                else
                    return InstanceInfo.Instance;
            }
		}

        public bool CanDispose
        {
            get { return true; }
        }

		public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
			// These statics are shared by every method here and by the forms that read
			// InstanceInfo.Infrastructure, so this call must come before any of them.
			InstanceInfo.Infrastructure = infrastructure;
			InstanceInfo.Invoker = invoker;
			InstanceInfo.ModuleInstance = moduleInstance;
		}

		public void CreateMenuItems(MenuItems menuItems)
		{
            try
            {
                //informace o produktu
                ToolStripMenuItem oProductInfo = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2658));
                // The third argument links children to a parent ID: the next two items pass 21000,
                // the ID of this item, while top-level items such as this one pass -1.
                MenuItemInfo oProductInfoInfo = new MenuItemInfo(ModuleUniqueID, 21000, -1, 9900, oProductInfo);
                oProductInfoInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oProductInfoInfo);

                //titulní stránka
                ToolStripMenuItem oTitlePage = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3519));
                oTitlePage.Image = Properties.Resources.titulni_stranka_menu2;
                MenuItemInfo oTitlePageInfo = new MenuItemInfo(ModuleUniqueID, 3519, 21000, 1, oTitlePage);
                oTitlePageInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oTitlePageInfo);

                //adresa zimageru
                ToolStripMenuItem oZImageURL = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3520));
                oZImageURL.Image = Properties.Resources.webadmin_menu2;
                MenuItemInfo oZImageURLInfo = new MenuItemInfo(ModuleUniqueID, 3520, 21000, 2, oZImageURL);
                oZImageURLInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oZImageURLInfo);

                //nápověda
			    ToolStripMenuItem oHelp = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(49));
                // 20000 is the parent of the help topics, about and internet links items below.
                MenuItemInfo oHelpInfo = new MenuItemInfo(ModuleUniqueID, 20000, -1, 10500, oHelp);
                oHelpInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oHelpInfo);
                    
                //verze upravená pro ZIM
                ToolStripMenuItem oZimVzersion = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2783));
                oZimVzersion.Image = Properties.Resources.prizpusobit_zim;
                // Parent 30000 is not created in this method; this item, the download item and the
                // licence report item all attach to it.
                MenuItemInfo oZimVzersionInfo = new MenuItemInfo(ModuleUniqueID, 22010, 30000, 10000, oZimVzersion);
                oZimVzersionInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oZimVzersionInfo);

                //témata nápovědy
                ToolStripMenuItem oHelpTopic = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2295));
                oHelpTopic.Image = Properties.Resources.temata_napovedy;
                oHelpTopic.ShortcutKeys = Keys.F1;
                MenuItemInfo oHelpTopicInfo = new MenuItemInfo(ModuleUniqueID, 20002, 20000, 0, oHelpTopic);
                oHelpTopicInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oHelpTopicInfo);

                //o aplikaci
                ToolStripMenuItem oAboutApplication = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(50));
                oAboutApplication.Image = Properties.Resources.ico_16;
                MenuItemInfo oAboutApplicationInfo = new MenuItemInfo(ModuleUniqueID, 20001, 20000, 10000, oAboutApplication);
                oAboutApplicationInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oAboutApplicationInfo);

                //stáhnout nejnovější sestavení
                ToolStripMenuItem oDownloadNewManagerVersion = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2459));
                // The update check runs synchronously inside menu building. When it finds a build,
                // the download question is shown before the rest of the menu is added.
                if (IsNewManagerVersionAvailable())
                {
                    oDownloadNewManagerVersion.Image = Properties.Resources.stahnout_nejnovejsi_sestaveni2anime1;
                    // A declined question, or an error inside it, leaves the animated icon as the
                    // only sign that a newer build exists.
                    AskForDownload();
                }
                else
                {
                    oDownloadNewManagerVersion.Image = Properties.Resources.stahnout_nejnovejsi_sestaveni;
                }
                MenuItemInfo oDownloadNewManagerVersionInfo = new MenuItemInfo(ModuleUniqueID, 20003, 30000, 10000, oDownloadNewManagerVersion);
                oDownloadNewManagerVersionInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oDownloadNewManagerVersionInfo);

                //odkazy na internetu
                ToolStripMenuItem oInternetLinks = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2659));
                oInternetLinks.Image = Properties.Resources.odkazy_na_internetu;
                MenuItemInfo oInternetLinksInfo = new MenuItemInfo(ModuleUniqueID, 22000, 20000, 10000, oInternetLinks);
                oInternetLinksInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oInternetLinksInfo);

                //stránky produktu
                ToolStripMenuItem oProductsPage = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2660));
                oProductsPage.Image = Properties.Resources.stranky_produktu;
                MenuItemInfo oProductsPageInfo = new MenuItemInfo(ModuleUniqueID, 22001, 22000, 1, oProductsPage);
                oProductsPageInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oProductsPageInfo);

                ToolStripMenuItem oCinemaPage = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3587));
                oCinemaPage.Image = Properties.Resources.kino_16_01;
                MenuItemInfo oCinemaPageInfo = new MenuItemInfo(ModuleUniqueID, 22008, 22000, 5, oCinemaPage);
                oCinemaPageInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oCinemaPageInfo);

                //server valletra
                ToolStripMenuItem oServerValletra = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2661));
                oServerValletra.Image = Properties.Resources.zprovoznit_serverovou_cast;
                MenuItemInfo oServerValletraInfo = new MenuItemInfo(ModuleUniqueID, 22002, 22000, 10, oServerValletra);
                oServerValletraInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oServerValletraInfo);

                //FAQ
                ToolStripMenuItem oFAQ = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2662));
                oFAQ.Image = Properties.Resources.faq;
                MenuItemInfo oFAQInfo = new MenuItemInfo(ModuleUniqueID, 22003, 22000, 15, oFAQ);
                oFAQInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oFAQInfo);

                //forum
                ToolStripMenuItem oValletraForum = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2664));
                oValletraForum.Image = Properties.Resources.quaretix_valletra_forum;
                MenuItemInfo oForumInfo = new MenuItemInfo(ModuleUniqueID, 22005, 22000, 25, oValletraForum);
                oForumInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oForumInfo);

                //technická podpora
                ToolStripMenuItem oTechnicalSupport = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2666));
                oTechnicalSupport.Image = Properties.Resources.technicka_podpora;
                MenuItemInfo oTechnicalSupportInfo = new MenuItemInfo(ModuleUniqueID, 22006, 22000, 30, oTechnicalSupport);
                oTechnicalSupportInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oTechnicalSupportInfo);

                //knowledge base
                ToolStripMenuItem oKnowledgeBase = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2681));
                oKnowledgeBase.Image = Properties.Resources.faq;
                MenuItemInfo oKnowledgeBaseInfo = new MenuItemInfo(ModuleUniqueID, 22007, 22000, 35, oKnowledgeBase);
                oKnowledgeBaseInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oKnowledgeBaseInfo);

                // This call only makes sure MSRestrictions has the infrastructure and loads
                // nothing, so the licence items below do not wait for licence data.
                GetRestrictions();

                //Licence
                ToolStripMenuItem oLicence = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3787));
                // 30500 is the parent of the check and change key items below.
                MenuItemInfo oLicenceInfo = new MenuItemInfo(ModuleUniqueID, 30500, -1, 10400, oLicence);
                oLicenceInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oLicenceInfo);

               // Zkontrolovat informace o licenci
                ToolStripMenuItem oLicenceInfo1 = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3816));
                oLicenceInfo1.Image = Properties.Resources.licence_menu_check_16;
                MenuItemInfo oLicenceInfo1Info = new MenuItemInfo(ModuleUniqueID, 30501, 30500, 1, oLicenceInfo1);
                oLicenceInfo1Info.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oLicenceInfo1Info);

                // Změnit klíč
                ToolStripMenuItem oLicenceChangeKey = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3817));
                oLicenceChangeKey.Image = Properties.Resources.licence_menu_change_16;
                MenuItemInfo oLicenceChangeKeyInfo = new MenuItemInfo(ModuleUniqueID, 30502, 30500, 2, oLicenceChangeKey);
                oLicenceChangeKeyInfo.Visibility = MenuItemVisibility.Permanent;
                menuItems.Items.Add(oLicenceChangeKeyInfo);

                ToolStripMenuItem oReportLicence = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4502));
                oReportLicence.Image = Properties.Resources.zprovoznit_serverovou_cast;
                // This overload takes the visibility as a constructor argument instead of setting
                // it afterwards.
                MenuItemInfo oReportLicenceInfo = new MenuItemInfo(ModuleUniqueID, 30200, 30000, 40, oReportLicence, MenuItemVisibility.Permanent);
                menuItems.Items.Add(oReportLicenceInfo);

            }
            catch (Exception ex)
            {
                // A failure stops at the item that threw: the items added before it stay in the
                // list, and the later ones are not added.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }

		}

		public void CreateTreeItems(TreeItems treeItems)
		{
            // The tooltip and keywords of each node come from language keys built on this prefix,
            // for example "AboutBox.AgendTreeItem.Marketing.ToolTip" and
            // "AboutBox.AgendTreeItem.Marketing.Keywords".
            string key = "AboutBox.AgendTreeItem.Marketing";
            string tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            string[] keywords = getKeywords(key);
            // Takes the module ID from InstanceInfo.ModuleInstance rather than ModuleUniqueID;
            // with no try/catch here, an unset InstanceInfo throws to the caller.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 100001, -1, 600, InstanceInfo.Infrastructure.LanguageManager.GetString(932), tooltip, keywords, Properties.Resources.settings_blue));

            key = "AboutBox.AgendTreeItem.Statistics";
            tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            // Parent 100001 nests statistics under the marketing node just added.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 11006, 100001, 90, InstanceInfo.Infrastructure.LanguageManager.GetString(2460), tooltip, keywords, Properties.Resources.ico_stats_15));

            key = "AboutBox.AgendTreeItem.Settings";
            tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 2000, -1, 900, InstanceInfo.Infrastructure.LanguageManager.GetString(290), tooltip, keywords, Properties.Resources.nastaveni_strom));

            key = "AboutBox.AgendTreeItem.GlobalSettings";
            tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            keywords = getKeywords(key);
            // Parent 2000 nests global settings under the settings node.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 10002, 2000, 900, InstanceInfo.Infrastructure.LanguageManager.GetString(2230), tooltip, keywords, Properties.Resources.globalni_nastaveni_strom));

            // stránky produktu
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 10003, -1, 950, InstanceInfo.Infrastructure.LanguageManager.GetString(3580), string.Empty, Properties.Resources.stranky_produktu));

            key = "AboutBox.AgendTreeItem.ES";
            string tooltip_es = InstanceInfo.Infrastructure.LanguageManager.GetString(key + ".ToolTip");
            string[] keywords_es = getKeywords(key);
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 100501, -1, 960, InstanceInfo.Infrastructure.LanguageManager.GetString(3699), tooltip_es, keywords_es, Properties.Resources.erp_16));
        }

        /// <summary>
        /// Turns a key prefix into a keyword list. "AboutBox.AgendTreeItem.ES" becomes
        /// "AboutBox.AgendTreeItem.ES.Keywords", while a key that already contains "keywords" in
        /// any letter case is used as it is.
        /// </summary>
        private string[] getKeywords(string key)
        {
            if (!key.ToLower().Contains("keywords"))
            {
                if (!key.EndsWith(".")) key += ".";
                key += "Keywords";
            }
            String words = InstanceInfo.Infrastructure.LanguageManager.GetString(key);
            // A null or empty text yields null rather than an empty array, so the tree item
            // receives null keywords.
            if (!String.IsNullOrEmpty(words))
            {
                // Both ", " and bare commas become semicolons, so "shop, order,stock" splits into
                // "shop", "order" and "stock". Other spaces are kept, so "a ,b" gives "a " and
                // "b".
                words = words.Replace(", ", ";").Replace(',',';');
                return words.Split(';');
            }
            else
                return null;

        }

		public void CreateToolBars(ToolBars toolBars)
		{
			// about box modul netvori vlastni toolbery
		}

		public bool CreatingInstance()
		{
			// Creates the control only once; later calls keep the existing one until
			// DisposingInstance clears it.
			if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();

			return true;
		}

		public bool Show(ScrollableControl clientArea)
		{
			// Only sets docking and does not use clientArea here; InstanceInfo.Instance must
			// already exist from CreatingInstance.
			InstanceInfo.Instance.Dock = DockStyle.Fill;

			return true;
		}

		public bool DisposingInstance()
		{
			// Only drops the reference without disposing the control, so the next CreatingInstance
			// makes a fresh one.
			InstanceInfo.Instance = null;

			return true;
		}

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // A new MethodInvoker handles each call, and the name and parameters are passed on
            // unchanged.
            return new MethodInvoker().InvokeMethod(methodName, parameters);
        }

		#endregion

        private void GetRestrictions()
        {
            try
            {
                // Sets the infrastructure only if none is there yet, the same guard AboutBoxForm
                // uses.
                if (MSRestrictions.Instance.Infrastructure == null)
                    MSRestrictions.Instance.Infrastructure = InstanceInfo.Infrastructure;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void AskForDownload()
        {
            try
            {
                // Only OK starts the download; Cancel, or closing the dialog, ends here.
                if (new DownloadNewManagerVersionForm().ShowDialog() == DialogResult.OK)
                {
                    DownloadNewManagerVersion();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void DownloadNewManagerVersion()
        {
            // Declared outside the try so that the finally can dispose it on every exit path.
            WaitFormHelper oWaitForm = null;
            try
            {
                oWaitForm = new WaitFormHelper(InstanceInfo.Infrastructure, false);
                oWaitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(2453));
                oWaitForm.Show();
                // A maximum of 1 makes the lookup a single step: the bar stays at 0 while the
                // service is asked and moves to 1 once it answers.
                oWaitForm.SetProgressBarMaxValue(1);
                String strFinalFileName = String.Empty;

				ProductsUpdatingService oPUS = new ProductsUpdatingService();
				Version version = Assembly.GetEntryAssembly().GetName().Version;
                // Sends the running version as four dot-separated parts; a null result takes the
                // else branch, which shows its own message.
                FileObject fileObject = oPUS.GetBestUpdatingFile("Valletra45_Manager", String.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision), "public");
                oWaitForm.SetProgressBarValue(1);
                // The wait window is hidden and reset to 0 so it can be shown again for the
                // download itself.
                oWaitForm.Hide();
                oWaitForm.SetProgressBarValue(0);
                if (fileObject != null)
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    if (fileObject.URL.ToLower().StartsWith("www"))
                        fileObject.URL = "http://" + fileObject.URL;
                    Uri fileUri = new Uri(fileObject.URL);
                    // The suggested file name is the last segment of the URL path.
                    dlg.FileName = Path.GetFileName(fileUri.LocalPath);
                    dlg.DefaultExt = Path.GetExtension(fileUri.LocalPath);
                    dlg.Title = InstanceInfo.Infrastructure.LanguageManager.GetString(2456);
                    dlg.Filter = "*." + dlg.DefaultExt + "|*." + dlg.DefaultExt;

                    // Cancelling the save dialog ends the method with nothing downloaded.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        WebRequest WR = WebRequest.Create(fileObject.URL);
                        HttpWebResponse WRes = WR.GetResponse() as HttpWebResponse;
                        Stream M = WRes.GetResponseStream();
                        FileStream F = new FileStream(dlg.FileName, FileMode.Create);
                        // The bar maximum is the response length in bytes, cast to int.
                        oWaitForm.SetProgressBarMaxValue((int)WRes.ContentLength);
                        oWaitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(2455));
                        oWaitForm.Show();
                        byte[] bModulo = new byte[DEF_PACKET_LENGTH];
                        _ExitThread = false;

                        try
                        {
                            int iMove = 0;
                            // Reads 2048-byte blocks until the stream is exhausted or _ExitThread
                            // becomes true.
                            while ((iMove = M.Read(bModulo, 0, bModulo.Length)) > 0 && !_ExitThread)
                            {
                                // Progress is the file position before this block is written, that
                                // is, the bytes written so far; after three full blocks it shows
                                // 6144.
                                oWaitForm.SetProgressBarValue((int)F.Position);
                                if (_ExitThread)
                                {
                                    break;
                                }
                                F.Write(bModulo, 0, iMove);	// Write 
                            }
                            // Set only when the loop finishes without an exception.
                            strFinalFileName = dlg.FileName;
                        }
                        finally
                        {
                            // Closes the wait window and all streams even when reading or writing
                            // fails, so the saved file is not left open.
                            oWaitForm.Hide();
                            oWaitForm.Dispose();
                            M.Close();
                            WRes.Close();
                            F.Close();
                            F.Dispose();
                        }
                        // Only Yes starts the downloaded file, with its own folder as the working
                        // directory, and then exits this application.
                        if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(2457), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            Process prc = new Process();
                            prc.StartInfo.FileName = strFinalFileName;
                            prc.StartInfo.WorkingDirectory = Path.GetDirectoryName(strFinalFileName);
                            prc.Start();
                            Application.Exit();
                        }
                    }
                }
                else
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(2458), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any error in the lookup, the dialogs, the download or the start is logged rather
                // than shown to the user.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                // Disposes the wait window on every path, including errors thrown before the
                // download started.
                if (oWaitForm != null)
                    oWaitForm.Dispose();
            }
        }

        /// <summary>
        /// Returns true only when the service returns a file object for the running version. On any
        /// exception the user is asked to retry, and each Yes repeats the whole check, so retries
        /// go on for as long as the user agrees.
        /// </summary>
        private bool IsNewManagerVersionAvailable()
        {
            try
            {
                ProductsUpdatingService oPUS = new ProductsUpdatingService();
                Version version = Assembly.GetEntryAssembly().GetName().Version;
                FileObject fileObject = oPUS.GetBestUpdatingFile("Valletra45_Manager", String.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision), "public");
                return fileObject != null;
            }
            catch
            {
                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3848), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    return IsNewManagerVersionAvailable();
                else
                    return false;
            }
        }

        #region private fields
        /// <summary>
        /// The download loop checks this as its stop signal and resets it to false before it
        /// starts.
        /// </summary>
        private bool _ExitThread = false;
        /// <summary>
        /// Buffer size, in bytes, for each read in the download loop.
        /// </summary>
        private static readonly Int32 DEF_PACKET_LENGTH = 2048;
        #endregion
    }
}
