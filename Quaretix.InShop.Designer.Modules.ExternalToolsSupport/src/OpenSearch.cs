/*
 * A settings page that edits OpenSearch options held as values on the "OpenSearch" tag of the
 * layout module's "EXTERNALTOOLS" tag group, plus two user texts and a shop icon stored in the SQL
 * file system. LoadSettings fills the controls from those objects while EventsDisabled mutes the
 * change handlers. After that, every handler writes its control's value straight into the tag or
 * text object and calls ChangeData to raise both the local and the global change flag.
 * SaveSettings runs the licence check when enabled, then persists the tag group, texts, icon and
 * file-system changes, and clears both flags. LayoutModule must be assigned before LoadSettings
 * runs.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    /// <summary>
    /// Settings page control; the host reads Description, Image and DataChanged and calls
    /// LoadSettings and SaveSettings.
    /// </summary>
    public class OpenSearch : UserControl, ISettingsInterface
    {
        /// <summary>
        /// Designer container that owns components such as toolTip1; Dispose releases it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Source of the tag group, user texts and image; LoadSettings dereferences it without a
        /// null check, so it must be set first through the LayoutModule property.
        /// </summary>
        private LayoutModule.LayoutModule layModule = null;

        /// <summary>
        /// Layout image record "OPENSEARCHIMAGE" whose Guid holds the ID of the SQL file with the
        /// icon data; it stays null until it is loaded or an icon file is picked.
        /// </summary>
        private LayoutModule.Image icon = null;
        /// <summary>
        /// Created lazily, either in LoadSettings when an icon record exists or when the first icon
        /// is picked; SaveSettings applies its pending changes.
        /// </summary>
        private SQLFileSystem sqlSystem = null;
        /// <summary>
        /// SQL file holding the current icon; btnDelete_Click sets it to null, so the next picked
        /// icon creates a new file.
        /// </summary>
        private SQLFile sqlFile;

        /// <summary>
        /// The "OpenSearch" tag that all per-setting handlers write into; it is null if
        /// LoadSettings found no tag group or tag.
        /// </summary>
        private Quaretix.InShop.LayoutModule.Tag tag = null;
        private UserText textName = null;
        private UserText textDescription = null;
        private TagGroups tagGroups = null;

        /// <summary>
        /// Local dirty flag exposed by DataChanged; ChangeData sets it and a successful
        /// SaveSettings clears it.
        /// </summary>
        private bool _dataChanged = false;

        /// <summary>
        /// True while LoadSettings fills controls, so the change handlers skip writing back and do
        /// not mark the page as changed.
        /// </summary>
        private bool EventsDisabled = false;
       

        /// <summary>
        /// Must be assigned before LoadSettings, which reads all data through it.
        /// </summary>
        public LayoutModule.LayoutModule LayoutModule
        {
            get
            {
                return this.layModule;
            }
            set
            {
                this.layModule = value;
            }
        }

        /// <summary>
        /// UpdateGui must follow InitializeComponent because it sets texts on the controls created
        /// there.
        /// </summary>
        public OpenSearch()
        {
            InitializeComponent();
            UpdateGui();
        }

        /// <summary>
        /// Returns false and saves nothing when the feature is checked but the licence check fails;
        /// the dirty flags then stay set.
        /// </summary>
        public bool SaveSettings()
        {
           
           

            if (this.chbOpenSearchEnabled.Checked){
                //Overit zda muze byt v dane edici aktivni klouzavy heslar
                if (!CheckRestrictions())
                    return false;

            }


            // Moving focus to the checkbox makes any focused edit box lose focus, and the three
            // numeric edits run their change handlers on Leave, so a value still being typed is
            // written into the tag before saving.
            this.chbOpenSearchEnabled.Focus();

            // Without a loaded tag nothing is persisted, yet the flags below are still cleared.
            if (tag != null)
            {
                // Saved in this order: tag group, name text, description text, icon record, then
                // the SQL file changes that hold the icon data.
                tagGroups.Save(true);
                if (textName != null)
                    textName.Save();
                if (textDescription != null)
                    textDescription.Save();
                if (icon != null)
                    icon.Save();

                if (sqlSystem != null)
                    sqlSystem.ApplyChanges();
            }

            // Clears the local flag and the shared InstanceInfo flag together, mirroring
            // ChangeData.
            _dataChanged = false;
            InstanceInfo.Instance.ChangeData = false;
            return true;
        }


    
        /// <summary>
        /// Vytvoří obrázek s potřebnou velikostí 32x32, pokud není obrázek takové velikosti, tak dojde ke změně proporcí
        /// </summary>
        System.Drawing.Icon MakeIcon(System.Drawing.Image img, int size,bool keepAspectRatio)
        {
            // Draws into a square bitmap of side size, centring the image when aspect ratio is
            // kept and stretching it otherwise; the Graphics object is not disposed here.
            System.Drawing.Bitmap newimage = new System.Drawing.Bitmap(size, size);
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(newimage);

            int imageX;
            int imageY;
            int imageWidth;
            int imageHeight;

            // A square source, or keepAspectRatio false, falls through to filling the whole
            // square.
            if (keepAspectRatio && img.Height != img.Width)
            {
                // Obrázek má jinou velikost než je požadovaná
                // Změnil se nám ratio o kolik?

                float ratio = (float)img.Width / (float)img.Height;
                // Landscape: for a 200x100 image and size 32 the ratio is 2, giving width 32,
                // height 16, x 0 and y (32-16)/2 = 8.
                if (ratio > 1)
                {
                    imageWidth = size;
                    imageHeight = (int)(size / ratio);
                    imageX = 0;
                    imageY = (size - imageHeight) /2;
                }
                else
                {
                    // Portrait: for a 100x200 image and size 32 the ratio is 0.5, giving width 16,
                    // height 32, x 8 and y 0.
                    imageWidth = (int)(size * ratio);
                    imageHeight = size;
                    imageY = 0;
                    imageX = (size - imageWidth) /2;
                }
            }
            else
            {
                // Square or stretched case: the image fills the whole size x size bitmap from the
                // origin.
                imageX = imageY = 0;
                imageWidth = imageHeight = size;
            }

            // Bicubic interpolation is set before DrawImage so the scaled image is smoothed.
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            graphics.DrawImage(img, imageX, imageY, imageWidth, imageHeight);

            
            graphics.Flush();

            // Converts the bitmap to an icon through a GDI icon handle from GetHicon.
            return System.Drawing.Icon.FromHandle(newimage.GetHicon());
        }

        /// <summary>
        /// Always returns true; a missing tag group or tag leaves the controls at their designer
        /// defaults and tag null.
        /// </summary>
        public bool LoadSettings()
        {
            try
            {
                // Reset in the finally block, so an exception while loading cannot leave the
                // handlers muted.
                this.EventsDisabled = true;
                // Get the properties

                tagGroups = layModule.GetTagGroups("EXTERNALTOOLS");

                if (tagGroups != null)
                    tag = tagGroups.Tags.FindTag("OpenSearch");

                if (tag != null)
                {
                    //Visual search
                    object value = tag.GetTagValue("OpenSearch_Enabled");
                    // Each setting is applied only when the stored value has the expected type
                    // (bool, string or int); a missing or differently typed value leaves the
                    // control unchanged.
                    if (value is bool)
                        chbOpenSearchEnabled.Checked = (bool)value;

                    // The result is ignored here, so the checkbox stays as loaded even when the
                    // licence disallows it; the check may only show its dialog. Setting Checked
                    // above has already enabled pOpenSearch through its handler, which runs its
                    // enable line even while events are muted.
                    if (chbOpenSearchEnabled.Checked){
                        //Overit zda ma uzivatel pravo pouzivat visualsearch    
                        CheckRestrictions();
                    }
                   

                    value = tag.GetTagValue("OpenSearch_Domain");
                    if (value is string)
                        lDomainOpenSearch.Text = (string)value;

                    // An empty domain defaults to the WWWAddress value from the config section
                    // "Shop.Connection." plus the warehouse index, and is written into the tag;
                    // with events muted, this does not set the change flags.
                    if (string.IsNullOrEmpty(lDomainOpenSearch.Text))
                    {
                        // Default hodnota na neco smysluplneho
                        string sectName = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
                        lDomainOpenSearch.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(sectName, "WWWAddress");
                        tag.SetTagValue("OpenSearch_Domain",lDomainOpenSearch.Text);
                    }

                    value = tag.GetTagValue("OpenSearch_ProductCount");
                    if (value is int)
                        ceOpenSearchCount.Value = (int)value;

                    value = tag.GetTagValue("OpenSearch_ShortDescription");
                    if (value is bool)
                        chbOpenSearchDescrEnabled.Checked = (bool)value;

                    value = tag.GetTagValue("OpenSearch_Thumbnail");
                    if (value is bool)
                        chbOpenSearchThumbEnabled.Checked = (bool)value;

                    value = tag.GetTagValue("OpenSearch_ThumbWidth");
                    if (value is int)
                        chbOpenSearchThumbWidth.Value = (int)value;

                    value = tag.GetTagValue("OpenSearch_ThumbHeight");
                    if (value is int)
                        chbOpenSearchThumbHeight.Value = (int)value;

                    // The name text object is kept so later edits and SaveSettings work on the
                    // same object.
                    textName = layModule.GetUserText("OpenSearch_ShopName");
                    if (textName != null)
                        lShopNameOpenSearch.Text = textName.TextValue;

                    // The fallback shop name is shown only; it is not written into textName while
                    // events are muted.
                    if (String.IsNullOrEmpty(lShopNameOpenSearch.Text))
                    {
                        // Default
                        lShopNameOpenSearch.Text = layModule.GetTextValue("ShopName");
                    }

                    textDescription = layModule.GetUserText("OpenSearch_Description");
                    if (textDescription != null)
                        lOpenSearchDescr.Text = textDescription.TextValue;

                    // Get the icon
                    try
                    {
                        // Any exception from GetImage is swallowed and leaves icon null, so the
                        // preview stays empty.
                        icon = layModule.GetImage("OPENSEARCHIMAGE");
                    }
                    catch
                    {
                    }

                    if (icon != null)
                    {
                        // Loads the files at GlobalSettSection level 100 and looks up the icon's
                        // file by the Guid stored in the image record; button1_Click creates new
                        // icon files at the same level.
                        sqlSystem = new SQLFileSystem(InstanceInfo.Infrastructure);
                        sqlSystem.LoadFilesFromLevel(SQLLevels.GlobalSettSection, 100);

                        this.sqlFile = sqlSystem.GetFileByID(icon.Guid);
                        if (sqlFile != null)
                            this.pbOpenSearchIcon.BackgroundImage = sqlFile.GetThumbnailAsImage();
                    }

                }
            }
            finally
            {
                this.EventsDisabled = false;
            }
            return true;
        }

        /// <summary>
        /// Indicate data change
        /// </summary>
        public void ChangeData()
        {
            // Sets both the page's flag and the shared InstanceInfo flag; SaveSettings clears
            // both.
            _dataChanged = true;
            InstanceInfo.Instance.ChangeData = true;
        }

        #region UpdateGui
        /// <summary>
        /// Update GUI texts
        /// </summary>
        private void UpdateGui()
        {
            // Takes every label, caption and tooltip from LanguageManager, replacing the designer
            // texts.
            this.txDescription.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_Description);
            this.chbOpenSearchEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_OpenSearchEnabled);
            this.lShopNameOpenSearch.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_OpenSearchShopName);
            this.lOpenSearchDescr.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_OpenSearchDescriptionText);
            this.lDomainOpenSearch.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_Domain);
            lProductCount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_ProductCount);
            this.lShopImage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_OpenSearchShopIcon);
            lProductImageHeight.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_ProductImageHeight);
            lProductImageWidth.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_ProductImageWidth);
            this.toolTip1.SetToolTip(this.btnDelete, InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_OpenSearchShopIconDelete));
            this.btnOpen.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_OpenSearchShopIconLoad);
            chbOpenSearchDescrEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_DescrEnabled);
            chbOpenSearchThumbEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_ThumbEnabled);
            gbSuggestions.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_SearchSettings);
        }
        #endregion

        //Overi zda je povolen vyhledavac
        private bool CheckRestrictions()
        {
            // Starts as true, so the check passes in demo mode, when no restriction data is
            // loaded, when the list is null, and when no "visualsearch_enabled" entry exists.
            bool result = true;
            try
            {
                //Kontroluju jen v restriktivni verzi
                MSRestrictions.Instance.TryLoadData();

                // TryLoadData runs first so that IsDemo and Loaded reflect current data.
                if (MSRestrictions.Instance.IsDemo)
                    return true;

                if (MSRestrictions.Instance.Loaded && MSRestrictions.Instance.RestrictionProxyList != null)
                {
                    foreach (var restr in MSRestrictions.Instance.RestrictionProxyList)
                    {
                        //Hledani KH
                        if (restr.Key == "visualsearch_enabled")
                        {
                            // Only the first matching entry is used because of the break; a value
                            // that is not a bool throws and is logged, and the result is left at
                            // true.
                            var enbSearch = (bool)restr.Value;
                            if (this.chbOpenSearchEnabled.Checked && !enbSearch)
                            {                               
                                result = false;
                                // Shows the information dialog with the entry's licence inserted
                                // into the localized message before false is returned.
                                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgInformation_Exclamation), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgNeedFullVersion),restr.Licence),
                                  MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                                result = true;

                            break;
                        }
                    }                   
                }
            }
            catch(Exception e)
            {
                // Any exception is logged and the result as it stood at that moment is returned.
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }

            return result;
        }
       

        /// <summary>
        /// Localized module name shown by the settings host.
        /// </summary>
        public string Description
        {
            get
            {
                return InstanceInfo.Infrastructure.LanguageManager.GetString(MultiLanguageStringID.mlsgAddOn_OpenSearch_ModuleName);
            }
        }

        /// <summary>
        /// Read by the host to decide whether SaveSettings is needed.
        /// </summary>
        public bool DataChanged
        {
            get
            {
                return _dataChanged;
            }
        }

        /// <summary>
        /// Icon for this page in the settings host, taken from the module resources.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                return Properties.Resources.search;
            }
        }

        #region Change event handlers

        /// <summary>
        /// Wired to both TextChanged and Leave of ceOpenSearchCount, so the count is stored while
        /// typing and again when focus leaves; SaveSettings relies on the Leave call.
        /// </summary>
        private void currencyEdit3_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.EventsDisabled)
                {
                    tag.SetTagValue("OpenSearch_ProductCount", ceOpenSearchCount.Value);
                    ChangeData();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Stores the short-description checkbox state in the tag.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.EventsDisabled)
                {
                    tag.SetTagValue("OpenSearch_ShortDescription", chbOpenSearchDescrEnabled.Checked);
                    ChangeData();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Stores the thumbnail checkbox state in the tag.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.EventsDisabled)
                {
                    tag.SetTagValue("OpenSearch_Thumbnail", chbOpenSearchThumbEnabled.Checked);
                    ChangeData();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// The panel's enabled state follows the checkbox even while events are muted, so loading a
        /// checked value enables the panel.
        /// </summary>
        private void chbOpenSearchEnabled_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.pOpenSearch.Enabled = chbOpenSearchEnabled.Checked;

                if (!EventsDisabled)
                {
                    // Turning the feature on must pass the licence check; turning it off is always
                    // stored.
                    if (chbOpenSearchEnabled.Checked){
                        //Overit zda muze byt v dane edici aktivni klouzavy heslar
                        if (CheckRestrictions()){
                            tag.SetTagValue("OpenSearch_Enabled", chbOpenSearchEnabled.Checked);
                            ChangeData();
                        }
                        else
                        {                            
                            // Unchecking here raises this handler again, and that nested call
                            // takes the unchecked branch and stores false; the outer call then
                            // stores false a second time.
                            chbOpenSearchEnabled.Checked = false;
                            tag.SetTagValue("OpenSearch_Enabled", chbOpenSearchEnabled.Checked);
                            ChangeData();
                        }
                    }
                    else
                    {
                        tag.SetTagValue("OpenSearch_Enabled", chbOpenSearchEnabled.Checked);
                        ChangeData();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Stores the domain text in the tag on each change.
        /// </summary>
        private void lDomainOpenSearch_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.EventsDisabled)
                {
                    tag.SetTagValue("OpenSearch_Domain", lDomainOpenSearch.Text);
                    ChangeData();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Also wired to Leave, like the product count handler.
        /// </summary>
        private void chbOpenSearchThumbWidth_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.EventsDisabled)
                {
                    tag.SetTagValue("OpenSearch_ThumbWidth", chbOpenSearchThumbWidth.Value);
                    ChangeData();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Also wired to Leave, like the product count handler.
        /// </summary>
        private void chbOpenSearchThumbHeight_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.EventsDisabled)
                {
                    tag.SetTagValue("OpenSearch_ThumbHeight", chbOpenSearchThumbHeight.Value);
                    ChangeData();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Writes into the user text object that LoadSettings obtained; it is saved with
        /// SaveSettings.
        /// </summary>
        private void lShopNameOpenSearch_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.EventsDisabled)
                {
                    textName.TextValue = lShopNameOpenSearch.Text;
                    ChangeData();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Writes into the description user text object that LoadSettings obtained.
        /// </summary>
        private void lOpenSearchDescr_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.EventsDisabled)
                {
                    textDescription.TextValue = lOpenSearchDescr.Text;
                    ChangeData();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        #endregion


      



        /// <summary>
        /// Handles btnOpen: picks a file through ImageSelector and stores it as the shop icon; only
        /// a FileName result is handled.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName;
                bool imgDirNotSet;
                ImageSelectorReturnType returnType;
                if (ImageSelector.ImageSelector.SelectImage(InstanceInfo.Infrastructure, out fileName, out imgDirNotSet,
                    out returnType, false, false, MultiLanguageStringID.mlsgAddOn_OpenSearch_ShopIcon))
                {
                    if (returnType == ImageSelectorReturnType.FileName)
                    {
                        // The file system and file are created on first use, at the same
                        // GlobalSettSection level 100 that LoadSettings reads.
                        if (sqlSystem == null)
                            sqlSystem = new SQLFileSystem(InstanceInfo.Infrastructure);

                        if (sqlFile == null)
                            sqlFile = sqlSystem.CreateFile(SQLLevels.GlobalSettSection, 100);

                        MemoryStream memStream = new MemoryStream();

                        try
                        {
                         
                            // The file is opened as an icon, so a file that is not an icon throws;
                            // the outer catch logs it and ChangeData is not called.
                            System.Drawing.Icon img = new System.Drawing.Icon(fileName);

                            int imgH = img.Height;
                            int imgW = img.Width;

                            System.Drawing.Image bmp = img.ToBitmap();

                            // The icon's bitmap, saved as BMP into memStream, is the source for
                            // the file's thumbnail.
                            bmp.Save(memStream,ImageFormat.Bmp);

                            sqlFile.AssignThumbnailFromStream(memStream);

                            // The name, extension and directory are stored separately; icon.Path
                            // below joins the name and extension back together.
                            sqlFile.OriginalFileName = Path.GetFileNameWithoutExtension(fileName);
                            sqlFile.OriginalExtension = Path.GetExtension(fileName);
                            sqlFile.OriginalPath = Path.GetDirectoryName(fileName);
                            sqlSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);

                            sqlFile.DataAssigned = true;
                            // The full file content is stored, and the icon's own width and height
                            // are recorded as the data size.
                            sqlFile.AssignDataFromFile(fileName);
                            sqlFile.DataWidth = imgW;
                            sqlFile.DataHeight = imgH;
                            sqlFile.ImageType = 0;

                            // Creates the record under the same "OPENSEARCHIMAGE" key that
                            // LoadSettings reads when none was loaded.
                            if (icon == null)
                            {
                                icon = new LayoutModule.Image(InstanceInfo.Infrastructure.BusinessCore,"OPENSEARCHIMAGE",1,false );
                            }
                            
                            // ResetDeleted undoes an earlier btnDelete_Click mark; setting Guid to
                            // the file ID links the record to the file for the next LoadSettings.
                            icon.ResetDeleted();
                            icon.Guid = sqlFile.ID.ToString();
                            icon.Path = sqlFile.OriginalFileName + sqlFile.OriginalExtension;

                            pbOpenSearchIcon.BackgroundImage = sqlFile.GetThumbnailAsImage();
                        }
                        finally
                        {
                            // The stream is disposed whether or not the icon load succeeded.
                            if (memStream != null)
                                memStream.Dispose();
                        }

                        // Reached only when the icon was stored without an exception.
                        ChangeData();
                    }
                }

            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// The icon record is only marked deleted, so a later pick can reuse it through
        /// ResetDeleted.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                
                if (icon != null){
                    icon.SignedAsDeleted(false);
                    
                }

                if (this.sqlSystem != null && this.sqlFile != null){
                   // sqlFile is released after deletion, so a following load creates a new file
                   // with a new ID.
                   sqlSystem.DeleteFile(sqlFile.ID.ToString());
                   sqlFile = null;
                    
                }
                

                // Clears the preview and marks the page changed even when there was no icon.
                pbOpenSearchIcon.BackgroundImage = null;

                ChangeData();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }






        #region Component Designer generated code
        /// <summary> 
        /// Clean any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components such as the tooltip only on an explicit Dispose, then
            // the base control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbOpenSearchEnabled = new System.Windows.Forms.CheckBox();
            this.pOpenSearch = new System.Windows.Forms.Panel();
            this.gbSuggestions = new System.Windows.Forms.GroupBox();
            this.lProductCount = new System.Windows.Forms.Label();
            this.chbOpenSearchThumbHeight = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.ceOpenSearchCount = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.chbOpenSearchThumbWidth = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lProductImageHeight = new System.Windows.Forms.Label();
            this.chbOpenSearchDescrEnabled = new System.Windows.Forms.CheckBox();
            this.lProductImageWidth = new System.Windows.Forms.Label();
            this.chbOpenSearchThumbEnabled = new System.Windows.Forms.CheckBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.pbOpenSearchIcon = new System.Windows.Forms.PictureBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.lShopNameOpenSearch = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lDomainOpenSearch = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lOpenSearchDescr = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lShopImage = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txDescription = new System.Windows.Forms.RichTextBox();
            this.panel1.SuspendLayout();
            this.pOpenSearch.SuspendLayout();
            this.gbSuggestions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbOpenSearchIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.chbOpenSearchEnabled);
            this.panel1.Controls.Add(this.pOpenSearch);
            this.panel1.Location = new System.Drawing.Point(3, 51);
            this.panel1.MinimumSize = new System.Drawing.Size(400, 375);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(734, 375);
            this.panel1.TabIndex = 27;
            // 
            // chbOpenSearchEnabled
            // 
            this.chbOpenSearchEnabled.AutoSize = true;
            this.chbOpenSearchEnabled.Location = new System.Drawing.Point(7, 3);
            this.chbOpenSearchEnabled.Name = "chbOpenSearchEnabled";
            this.chbOpenSearchEnabled.Size = new System.Drawing.Size(349, 17);
            this.chbOpenSearchEnabled.TabIndex = 0;
            this.chbOpenSearchEnabled.Text = "Umožnit zákazníkovi přidat prodejnu do vyhledávací lišty prohlížeče";
            this.chbOpenSearchEnabled.UseVisualStyleBackColor = true;
            this.chbOpenSearchEnabled.CheckedChanged += new System.EventHandler(this.chbOpenSearchEnabled_CheckedChanged);
            // 
            // pOpenSearch
            // 
            this.pOpenSearch.Controls.Add(this.gbSuggestions);
            this.pOpenSearch.Controls.Add(this.btnDelete);
            this.pOpenSearch.Controls.Add(this.pbOpenSearchIcon);
            this.pOpenSearch.Controls.Add(this.btnOpen);
            this.pOpenSearch.Controls.Add(this.lShopNameOpenSearch);
            this.pOpenSearch.Controls.Add(this.lDomainOpenSearch);
            this.pOpenSearch.Controls.Add(this.lOpenSearchDescr);
            this.pOpenSearch.Controls.Add(this.lShopImage);
            this.pOpenSearch.Enabled = false;
            this.pOpenSearch.Location = new System.Drawing.Point(18, 26);
            this.pOpenSearch.Name = "pOpenSearch";
            this.pOpenSearch.Size = new System.Drawing.Size(704, 339);
            this.pOpenSearch.TabIndex = 1;
            // 
            // gbSuggestions
            // 
            this.gbSuggestions.Controls.Add(this.lProductCount);
            this.gbSuggestions.Controls.Add(this.chbOpenSearchThumbHeight);
            this.gbSuggestions.Controls.Add(this.ceOpenSearchCount);
            this.gbSuggestions.Controls.Add(this.chbOpenSearchThumbWidth);
            this.gbSuggestions.Controls.Add(this.lProductImageHeight);
            this.gbSuggestions.Controls.Add(this.chbOpenSearchDescrEnabled);
            this.gbSuggestions.Controls.Add(this.lProductImageWidth);
            this.gbSuggestions.Controls.Add(this.chbOpenSearchThumbEnabled);
            this.gbSuggestions.Location = new System.Drawing.Point(350, 10);
            this.gbSuggestions.Name = "gbSuggestions";
            this.gbSuggestions.Size = new System.Drawing.Size(338, 158);
            this.gbSuggestions.TabIndex = 27;
            this.gbSuggestions.TabStop = false;
            this.gbSuggestions.Text = "Našeptávač";
            // 
            // lProductCount
            // 
            this.lProductCount.AutoSize = true;
            this.lProductCount.Location = new System.Drawing.Point(18, 29);
            this.lProductCount.Name = "lProductCount";
            this.lProductCount.Size = new System.Drawing.Size(221, 13);
            this.lProductCount.TabIndex = 6;
            this.lProductCount.Text = "Počet zobrazovaných výrobků v našeptávači";
            // 
            // chbOpenSearchThumbHeight
            // 
            this.chbOpenSearchThumbHeight.AcceptsReturn = true;
            this.chbOpenSearchThumbHeight.CurrencyFormat = "{0} px";
            this.chbOpenSearchThumbHeight.ForeColor = System.Drawing.SystemColors.GrayText;
            this.chbOpenSearchThumbHeight.IgnoreDecimalSeparator = false;
            this.chbOpenSearchThumbHeight.Location = new System.Drawing.Point(168, 131);
            this.chbOpenSearchThumbHeight.MaxLength = 20;
            this.chbOpenSearchThumbHeight.MinusValueEnabled = false;
            this.chbOpenSearchThumbHeight.Name = "chbOpenSearchThumbHeight";
            this.chbOpenSearchThumbHeight.NullString = "(nezadáno)";
            this.chbOpenSearchThumbHeight.NumberFormat = "#,##0";
            this.chbOpenSearchThumbHeight.Size = new System.Drawing.Size(100, 20);
            this.chbOpenSearchThumbHeight.TabIndex = 10;
            this.chbOpenSearchThumbHeight.Text = "(nezadáno)       ";
            this.chbOpenSearchThumbHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chbOpenSearchThumbHeight.TruncateNumberFormat = "#,##0.";
            this.chbOpenSearchThumbHeight.Value = -2147483648;
            this.chbOpenSearchThumbHeight.Leave += new System.EventHandler(this.chbOpenSearchThumbHeight_TextChanged);
            this.chbOpenSearchThumbHeight.TextChanged += new System.EventHandler(this.chbOpenSearchThumbHeight_TextChanged);
            // 
            // ceOpenSearchCount
            // 
            this.ceOpenSearchCount.CurrencyFormat = "{0}";
            this.ceOpenSearchCount.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceOpenSearchCount.IgnoreDecimalSeparator = false;
            this.ceOpenSearchCount.Location = new System.Drawing.Point(245, 26);
            this.ceOpenSearchCount.MaxLength = 20;
            this.ceOpenSearchCount.MinusValueEnabled = false;
            this.ceOpenSearchCount.Name = "ceOpenSearchCount";
            this.ceOpenSearchCount.NullString = "(nezadáno)";
            this.ceOpenSearchCount.NumberFormat = "#,##0";
            this.ceOpenSearchCount.Size = new System.Drawing.Size(76, 20);
            this.ceOpenSearchCount.TabIndex = 7;
            this.ceOpenSearchCount.Text = "(nezadáno)   ";
            this.ceOpenSearchCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceOpenSearchCount.TruncateNumberFormat = "#,##0.";
            this.ceOpenSearchCount.Value = -2147483648;
            this.ceOpenSearchCount.Leave += new System.EventHandler(this.currencyEdit3_TextChanged);
            this.ceOpenSearchCount.TextChanged += new System.EventHandler(this.currencyEdit3_TextChanged);
            // 
            // chbOpenSearchThumbWidth
            // 
            this.chbOpenSearchThumbWidth.CurrencyFormat = "{0} px";
            this.chbOpenSearchThumbWidth.ForeColor = System.Drawing.SystemColors.GrayText;
            this.chbOpenSearchThumbWidth.IgnoreDecimalSeparator = false;
            this.chbOpenSearchThumbWidth.Location = new System.Drawing.Point(168, 105);
            this.chbOpenSearchThumbWidth.MaxLength = 20;
            this.chbOpenSearchThumbWidth.MinusValueEnabled = false;
            this.chbOpenSearchThumbWidth.Name = "chbOpenSearchThumbWidth";
            this.chbOpenSearchThumbWidth.NullString = "(nezadáno)";
            this.chbOpenSearchThumbWidth.NumberFormat = "#,##0";
            this.chbOpenSearchThumbWidth.Size = new System.Drawing.Size(100, 20);
            this.chbOpenSearchThumbWidth.TabIndex = 9;
            this.chbOpenSearchThumbWidth.Text = "(nezadáno)       ";
            this.chbOpenSearchThumbWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chbOpenSearchThumbWidth.TruncateNumberFormat = "#,##0.";
            this.chbOpenSearchThumbWidth.Value = -2147483648;
            this.chbOpenSearchThumbWidth.Leave += new System.EventHandler(this.chbOpenSearchThumbWidth_TextChanged);
            this.chbOpenSearchThumbWidth.TextChanged += new System.EventHandler(this.chbOpenSearchThumbWidth_TextChanged);
            // 
            // lProductImageHeight
            // 
            this.lProductImageHeight.AutoSize = true;
            this.lProductImageHeight.Location = new System.Drawing.Point(36, 134);
            this.lProductImageHeight.Name = "lProductImageHeight";
            this.lProductImageHeight.Size = new System.Drawing.Size(118, 13);
            this.lProductImageHeight.TabIndex = 20;
            this.lProductImageHeight.Text = "Výška náhledu výrobku";
            // 
            // chbOpenSearchDescrEnabled
            // 
            this.chbOpenSearchDescrEnabled.AutoSize = true;
            this.chbOpenSearchDescrEnabled.Location = new System.Drawing.Point(21, 51);
            this.chbOpenSearchDescrEnabled.Name = "chbOpenSearchDescrEnabled";
            this.chbOpenSearchDescrEnabled.Size = new System.Drawing.Size(159, 17);
            this.chbOpenSearchDescrEnabled.TabIndex = 7;
            this.chbOpenSearchDescrEnabled.Text = "Zobrazovat i zkrácený popis";
            this.chbOpenSearchDescrEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chbOpenSearchDescrEnabled.UseVisualStyleBackColor = true;
            this.chbOpenSearchDescrEnabled.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // lProductImageWidth
            // 
            this.lProductImageWidth.AutoSize = true;
            this.lProductImageWidth.Location = new System.Drawing.Point(36, 109);
            this.lProductImageWidth.Name = "lProductImageWidth";
            this.lProductImageWidth.Size = new System.Drawing.Size(116, 13);
            this.lProductImageWidth.TabIndex = 21;
            this.lProductImageWidth.Text = "Šířka náhledu výrobku";
            // 
            // chbOpenSearchThumbEnabled
            // 
            this.chbOpenSearchThumbEnabled.AutoSize = true;
            this.chbOpenSearchThumbEnabled.Location = new System.Drawing.Point(21, 85);
            this.chbOpenSearchThumbEnabled.Name = "chbOpenSearchThumbEnabled";
            this.chbOpenSearchThumbEnabled.Size = new System.Drawing.Size(161, 17);
            this.chbOpenSearchThumbEnabled.TabIndex = 8;
            this.chbOpenSearchThumbEnabled.TabStop = false;
            this.chbOpenSearchThumbEnabled.Text = "Zobrazovat i náhled výrobku";
            this.chbOpenSearchThumbEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chbOpenSearchThumbEnabled.UseVisualStyleBackColor = true;
            this.chbOpenSearchThumbEnabled.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::Quaretix.InShop.Designer.Modules.ExternalToolsSupport.Properties.Resources.delete;
            this.btnDelete.Location = new System.Drawing.Point(94, 313);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(25, 23);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // pbOpenSearchIcon
            // 
            this.pbOpenSearchIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbOpenSearchIcon.BackColor = System.Drawing.SystemColors.Window;
            this.pbOpenSearchIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbOpenSearchIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbOpenSearchIcon.Location = new System.Drawing.Point(5, 222);
            this.pbOpenSearchIcon.Name = "pbOpenSearchIcon";
            this.pbOpenSearchIcon.Size = new System.Drawing.Size(114, 84);
            this.pbOpenSearchIcon.TabIndex = 6;
            this.pbOpenSearchIcon.TabStop = false;
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(5, 312);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(87, 24);
            this.btnOpen.TabIndex = 4;
            this.btnOpen.Text = "Načíst ikonu...";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.button1_Click);
            // 
            // lShopNameOpenSearch
            // 
            this.lShopNameOpenSearch.AcceptsReturn = true;
            this.lShopNameOpenSearch.AcceptsTab = true;
            this.lShopNameOpenSearch.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lShopNameOpenSearch.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.lShopNameOpenSearch.LabelSpacing = 8;
            this.lShopNameOpenSearch.LabelText = "Název prodejny v liště";
            this.lShopNameOpenSearch.Location = new System.Drawing.Point(3, 36);
            this.lShopNameOpenSearch.Name = "lShopNameOpenSearch";
            this.lShopNameOpenSearch.Size = new System.Drawing.Size(217, 20);
            this.lShopNameOpenSearch.TabIndex = 1;
            this.lShopNameOpenSearch.TextChanged += new System.EventHandler(this.lShopNameOpenSearch_TextChanged);
            // 
            // lDomainOpenSearch
            // 
            this.lDomainOpenSearch.AcceptsReturn = true;
            this.lDomainOpenSearch.AcceptsTab = true;
            this.lDomainOpenSearch.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lDomainOpenSearch.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.lDomainOpenSearch.LabelSpacing = 8;
            this.lDomainOpenSearch.LabelText = "Doména";
            this.lDomainOpenSearch.Location = new System.Drawing.Point(3, 90);
            this.lDomainOpenSearch.Name = "lDomainOpenSearch";
            this.lDomainOpenSearch.Size = new System.Drawing.Size(335, 20);
            this.lDomainOpenSearch.TabIndex = 2;
            this.lDomainOpenSearch.TextChanged += new System.EventHandler(this.lDomainOpenSearch_TextChanged);
            // 
            // lOpenSearchDescr
            // 
            this.lOpenSearchDescr.AcceptsReturn = true;
            this.lOpenSearchDescr.AcceptsTab = true;
            this.lOpenSearchDescr.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lOpenSearchDescr.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.lOpenSearchDescr.LabelSpacing = 8;
            this.lOpenSearchDescr.LabelText = "Popis prodejny v liště";
            this.lOpenSearchDescr.Location = new System.Drawing.Point(3, 136);
            this.lOpenSearchDescr.Multiline = true;
            this.lOpenSearchDescr.Name = "lOpenSearchDescr";
            this.lOpenSearchDescr.Size = new System.Drawing.Size(335, 52);
            this.lOpenSearchDescr.TabIndex = 3;
            this.lOpenSearchDescr.TextChanged += new System.EventHandler(this.lOpenSearchDescr_TextChanged);
            // 
            // lShopImage
            // 
            this.lShopImage.AutoSize = true;
            this.lShopImage.Location = new System.Drawing.Point(2, 206);
            this.lShopImage.Name = "lShopImage";
            this.lShopImage.Size = new System.Drawing.Size(144, 13);
            this.lShopImage.TabIndex = 5;
            this.lShopImage.Text = "Zobrazi v liště ikonu prodejny";
            // 
            // txDescription
            // 
            this.txDescription.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txDescription.Location = new System.Drawing.Point(3, 0);
            this.txDescription.Name = "txDescription";
            this.txDescription.ReadOnly = true;
            this.txDescription.Size = new System.Drawing.Size(734, 42);
            this.txDescription.TabIndex = 28;
            this.txDescription.TabStop = false;
            this.txDescription.Text = "";
            // 
            // OpenSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.txDescription);
            this.Controls.Add(this.panel1);
            this.Name = "OpenSearch";
            this.Size = new System.Drawing.Size(754, 438);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pOpenSearch.ResumeLayout(false);
            this.pOpenSearch.PerformLayout();
            this.gbSuggestions.ResumeLayout(false);
            this.gbSuggestions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbOpenSearchIcon)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Controls created in InitializeComponent; the handlers, LoadSettings and SaveSettings
        /// read and set their values directly.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chbOpenSearchEnabled;
        private System.Windows.Forms.Panel pOpenSearch;
        private System.Windows.Forms.Button btnOpen;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lShopNameOpenSearch;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lDomainOpenSearch;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lOpenSearchDescr;
        private System.Windows.Forms.Label lShopImage;
        private System.Windows.Forms.CheckBox chbOpenSearchThumbEnabled;
        private System.Windows.Forms.Label lProductImageWidth;
        private System.Windows.Forms.CheckBox chbOpenSearchDescrEnabled;
        private System.Windows.Forms.Label lProductImageHeight;
        private System.Windows.Forms.Label lProductCount;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit chbOpenSearchThumbWidth;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceOpenSearchCount;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit chbOpenSearchThumbHeight;
        private System.Windows.Forms.PictureBox pbOpenSearchIcon;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.RichTextBox txDescription;
        private System.Windows.Forms.GroupBox gbSuggestions;
        #endregion

       
    }
}
