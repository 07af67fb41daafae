/*
 * Edits one CSS background setting (image, repeat, position and attachment) through combo boxes,
 * two numeric editors and a clickable image preview. Incoming CSS arrives through the Value setter
 * or SetElementValue, is parsed with BackgroundElement and pushed into the controls while an event
 * lock is held, so those updates do not save themselves back. A user change fires a handler that
 * calls SaveData; the parent window then reads the current state back through Value,
 * GetElementValue or getAllCss. Images are resolved by name or identifier against a lazily built
 * list of the active skin's image identifiers and their stored files, and are picked through a
 * PictureList popup. Infrastructure and ParentWindow must be assigned before UpdateGUI, the Value
 * setter or any image lookup runs, because all of them dereference those fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.LayoutModule;
using Image = Quaretix.InShop.LayoutModule.Image;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.SQLFS;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public partial class BackgroundImage : UserControl, ICssBackgroundLayerControl, ICssGroupSettingsClientComponent, ICssSettingsClientComponent, ICssSchemaImageSettingComponent
    {
        /// <summary>
        /// Supplies the database objects, the language manager and the temp folder path; UpdateGUI,
        /// showImageUrl and the image lookups all read it without a null check.
        /// </summary>
        DesignerInfrastructure infrastructure = null;
        /// <summary>
        /// Receives SaveCssValue on every save, supplies SelectedSkin for image lookups and the
        /// picture list, and gets SelectParent when Escape is pressed.
        /// </summary>
        ICssSettingsParentWindow parentWindow = null;
        /// <summary>
        /// Both created on the first LoadImages call and then reused for the lifetime of the
        /// control.
        /// </summary>
        Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
        SQLFileSystem sqlFileSystem;
        /// <summary>
        /// Filled by SetElementDefaultValue and keyed by element name; SetDefaultValue reads it for
        /// the four companion elements and stores an empty string for any missing key.
        /// </summary>
        Dictionary<string, string> otherDefaultValues = null;

        /// <summary>
        /// Raised when the picture list reports an image change; the event args are forwarded with
        /// this control as the sender.
        /// </summary>
        public event EventHandler<SchemaImageEventArgs> OnSchemaImageChanged;

        string styleName = null;
        string defaultValue = null;
        string elementName = null;
        /// <summary>
        /// Holds the URL as shown to the user, with a leading "images/" removed; acceptImageUrl
        /// puts that prefix back for bare file names.
        /// </summary>
        string imageFileName = null;
        /// <summary>
        /// Temp-folder path where the preview of the current image is written, or the shared
        /// placeholder path when there is no image.
        /// </summary>
        string fullImageFileName = null;
        /// <summary>
        /// Set from an "imageid" comment, the background-image-ident element or the picture list;
        /// the parameterless showImage prefers it over the file name.
        /// </summary>
        string imageId = null;

        /// <summary>
        /// The popup is created on first use; allImages is the cache that LoadImages builds and
        /// SchemaImageUpdated discards by setting it to null.
        /// </summary>
        PictureList pictureList;
        List<ImageListBoxImageHolder> allImages;

        /// <summary>
        /// Nesting counter: each lockEvents must be paired with an unlockEvents, and while it is
        /// above zero the change handlers return before SaveData.
        /// </summary>
        int _eventsLock = 0;

        BackgroundElement backgroundElement = new BackgroundElement();

        public BackgroundImage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True while at least one lock is held; programmatic updates of the combo boxes check this
        /// so they do not save.
        /// </summary>
        private bool eventsLocked()
        {
            return _eventsLock > 0;
        }

        private void lockEvents()
        {
            _eventsLock++;
        }

        /// <summary>
        /// Does not go below zero, so an unmatched unlock leaves the counter at zero.
        /// </summary>
        private void unlockEvents()
        {
            if (_eventsLock > 0)
                _eventsLock--;
        }


        /// <summary>
        /// Same order as the cbRepeat items and the indices used by showRepeatValue and
        /// acceptRepeatValue.
        /// </summary>
        string[] repeatValues = new string[] { "repeat", "repeat-x", "repeat-y", "no-repeat", "inherit" };

        /// <summary>
        /// Guards LoadImagesFromDatabase; GetSqlFileByImageID clears it to force one reload when a
        /// lookup fails.
        /// </summary>
        bool imagesLoaded = false;

        /// <summary>
        /// Looks a file up by id and, on a miss, reloads the image level once and retries. Example:
        /// an image added since the first load returns null at first, the flag is cleared, files
        /// are reloaded and the second GetFileByID finds it. A null result after the retry is
        /// returned to the caller.
        /// </summary>
        SQLFile GetSqlFileByImageID(string imageID)
        {
            // zkusim nacist existujici obrazky
            LoadImagesFromDatabase();
            // pokud jsou nejake nahrane, zkusim najit obrazek podle ID
            SQLFile ret = sqlFileSystem.GetFileByID(imageID);
            if (ret == null)
            {
                // nebyl nalezen, preloadnu znovu obrazky a zkusim znovu
                imagesLoaded = false;
                LoadImagesFromDatabase();
                ret = sqlFileSystem.GetFileByID(imageID);
            }
            return ret;
        }

        /// <summary>
        /// Loads only once per flag reset; the flag is set after a successful load, so if the load
        /// throws, the next call tries again.
        /// </summary>
        void LoadImagesFromDatabase()
        {
            if (imagesLoaded)
                return;
            // The wait cursor is restored in the finally block even when the load throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.SkinImages, 0);
                imagesLoaded = true;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds allImages on every call from all image identifiers, after switching
        /// BusinessCore.ActiveSkin to the parent window's selected skin, so parentWindow must be
        /// set. An identifier gets a file only when it has a selected image with a non-empty Guid;
        /// the others stay in the list with a null SqlFile, and both lookup methods skip them.
        /// </summary>
        private void LoadImages()
        {
            if (layoutModule == null)
            {
                layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(Infrastructure.DbEngine, Infrastructure.LogObject,
                                                             Infrastructure.CacheManager, Infrastructure.BusinessCore);
            }
            if (sqlFileSystem == null)
                sqlFileSystem = new SQLFileSystem(Infrastructure);
            // pokud je nastaven jiny skin, tak k nemu nahodim selected skin
            infrastructure.BusinessCore.ActiveSkin = getSelectedSkin();
            ImageIdentifierCollection imageIdentifierCollection = layoutModule.GetAllImageIdentifiers();
            // Ordering options are set on the collection before the loop reads Count and indexes
            // into it.
            imageIdentifierCollection.OrderByPriority = true;
            imageIdentifierCollection.Priority = Int32.MinValue;
            allImages = new List<ImageListBoxImageHolder>();
            for (int i = 0; i <= imageIdentifierCollection.Count - 1; i++)
            {
                ImageListBoxImageHolder ih = new ImageListBoxImageHolder();
                ih.ImageIdentifier = (ImageIdentifier) imageIdentifierCollection[i];
                try
                {
                    // A lookup can trigger the database load and one retry through
                    // GetSqlFileByImageID.
                    if (ih.ImageIdentifier.SelectedImage != null && ih.ImageIdentifier.SelectedImage.Guid != string.Empty)
                        ih.SqlFile = GetSqlFileByImageID(ih.ImageIdentifier.SelectedImage.Guid);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                allImages.Add(ih);
            }
        }

        #region ICssXmlElementControl Members

        /// <summary>
        /// Lets the parent window host this control directly.
        /// </summary>
        public System.Windows.Forms.UserControl Control
        {
            get { return this; }
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        public ICssSettingsParentWindow ParentWindow
        {
            get { return parentWindow; }
            set { parentWindow = value; }
        }

        public string StyleName
        {
            get { return styleName; }
            set { styleName = value; }
        }

        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }

        private CssXmlElement cssXmlElement;
        public CssXmlElement CssXmlElement
        {
            get { return cssXmlElement; }
            set { cssXmlElement = value; }
        }

        /// <summary>
        /// Hands this control to the parent window, which reads the values back through the
        /// getters; with no parent window nothing is saved.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// The getter rebuilds the prefixed URL from imageFileName; the setter goes through
        /// showImageUrl, which also refreshes the preview and may clear imageId.
        /// </summary>
        public string ImageUrl
        {
            get { return acceptImageUrl(); }
            set { showImageUrl(value); }
        }

        private string image;

        /// <summary>
        /// Plain stored string; nothing else in this class reads or writes it.
        /// </summary>
        public string Image
        {
            get { return image; }
            set { image = value; }
        }
        /// <summary>
        /// Maps directly to the cbRepeat selection in both directions.
        /// </summary>
        public BackgroundElement.RepeatEnum BackgroundRepeat
        {
            get { return acceptRepeatValue(); }
            set { showRepeatValue(value); }
        }

        /// <summary>
        /// The getter builds "x y" from the position controls; the setter parses such a string back
        /// into them.
        /// </summary>
        public string BackgroundPosition
        {
            get { return acceptPosition(); }
            set { showPosition(value); }
        }

        /// <summary>
        /// Index 0 of cbAttachment is scroll; every other index is fixed.
        /// </summary>
        public BackgroundElement.AttachmentEnum BackgroundAttachment
        {
            get { return acceptAttachment(); }
            set { showAttachment(value); }
        }

        /// <summary>
        /// For "background-image" only the image URL is formatted into the result, and the other
        /// parts are reported separately through GetElementValue. For "background" the full
        /// shorthand is built from all four parts. Any other element name yields an empty string.
        /// </summary>
        public string Value
        {
            get 
            {
                if (ElementName == "background-image")
                {
                    BackgroundElement element = new BackgroundElement();

                    element.ImageUrl = acceptImageUrl(); 
                    element.Repeat = acceptRepeatValue();
                    element.Position = acceptPosition();
                    element.Attachment = acceptAttachment();
                    return BackgroundElement.urlToString(element.ImageUrl);
                }
                else if (ElementName == "background")
                {
                    BackgroundElement element = new BackgroundElement();

                    element.ImageUrl = acceptImageUrl();
                    element.Repeat = acceptRepeatValue();
                    element.Position = acceptPosition();
                    element.Attachment = acceptAttachment();
                    return element.RawValue;
                }
                else
                    return String.Empty;
            }
            
            // Parsing selects combo items, which would raise change events; the lock makes their
            // handlers skip SaveData, and the finally block releases it even if parsing throws.
            set 
            {
                lockEvents();
                try
                {
                    setValue(value);
                }
                finally
                {
                    unlockEvents();
                }
                ShowPreview();
            }
        }

        private void setValue(string value)
        {
            string val = value.Trim();
            if (val != null && val.EndsWith("*/"))
            {
                int idx = val.ToLower().IndexOf("/* imageid:");
                if (idx > 0)
                {
                    imageId = val.Substring(idx + 11);
                    imageId = imageId.Substring(0, imageId.Length - 2).Trim();
                }
            }

            BackgroundElement element = new BackgroundElement();
            element.RawValue = val;
            showImageUrl(element.ImageUrl);
            showRepeatValue(element.Repeat);
            showPosition(element.Position);
        }

        /// <summary>
        /// Example: "images/sub/a.png" becomes imageFileName "sub/a.png", and the preview path
        /// becomes the temp folder plus "a.png". An empty or null URL selects the placeholder path
        /// and clears imageId.
        /// </summary>
        void showImageUrl(string imageUrl)
        {
            imageFileName = imageUrl;
            if (imageFileName != null && imageFileName.StartsWith("images/"))
                imageFileName = imageFileName.Substring(7);
            if (!String.IsNullOrEmpty(imageFileName))
            {
                string fileName = imageFileName;
                if (fileName.Contains("/"))
                    fileName = Path.GetFileName(fileName.Replace('/', '\\'));
                fullImageFileName = Path.Combine(infrastructure.DesignerPaths.Temp , fileName);
            }
            else
            {
                fullImageFileName = getEmptyImagePath();
                imageId = string.Empty;
            }
            showImage(imageFileName);
        }

        /// <summary>
        /// Indices follow the cbRepeat item order, and an unknown value falls back to index 0.
        /// Setting SelectedIndex raises the change handler, so callers hold the event lock.
        /// </summary>
        void showRepeatValue(BackgroundElement.RepeatEnum repeat)
        {
            int idx;
            switch (repeat)
            {
                case BackgroundElement.RepeatEnum.repeat:
                    idx = 0;
                    break;
                case BackgroundElement.RepeatEnum.repeatX:
                    idx = 1;
                    break;
                case BackgroundElement.RepeatEnum.repeatY:
                    idx = 2;
                    break;
                case BackgroundElement.RepeatEnum.norepeat:
                    idx = 3;
                    break;
                case BackgroundElement.RepeatEnum.inherit:
                    idx = 4;
                    break;
                default:
                    idx = 0;
                    break;
            }
            cbRepeat.SelectedIndex = idx;
        }

        /// <summary>
        /// No selection (index -1) or any out-of-range index yields repeat.
        /// </summary>
        BackgroundElement.RepeatEnum acceptRepeatValue()
        {
            switch (cbRepeat.SelectedIndex)
            {
                case 0:
                    return BackgroundElement.RepeatEnum.repeat;
                case 1:
                    return BackgroundElement.RepeatEnum.repeatX;
                case 2:
                    return BackgroundElement.RepeatEnum.repeatY;
                case 3:
                    return BackgroundElement.RepeatEnum.norepeat;
                case 4:
                    return BackgroundElement.RepeatEnum.inherit;
                default:
                    return BackgroundElement.RepeatEnum.repeat;
            }
        }

        /// <summary>
        /// Indices 0 to 2 give keywords; index 3 ("custom") or no selection gives the numeric value
        /// plus its unit. Example: X on custom with 12.5 and "%", Y on top gives "12.5% top". With
        /// no unit chosen, 5 becomes "5px" but 0 stays "0".
        /// </summary>
        string acceptPosition()
        {
            string positionX, positionY;
            positionX = positionY = string.Empty;
            string[] positionsHorizontal, positionsVertical;
            if (cbPositionX.SelectedIndex >= 0 && cbPositionX.SelectedIndex < 3)
            {
                positionsHorizontal = "left;center;right".Split(new char[] { ';' });
                positionX = positionsHorizontal[cbPositionX.SelectedIndex];
            }
            else
            {
                positionX = numToString(ceHorizontal.Value);
                if (cbHorizontalUnits.SelectedItem != null)
                    positionX += cbHorizontalUnits.SelectedItem.ToString();
                else if (positionX != "0")
                    positionX += "px";
            }
            if (cbPositionY.SelectedIndex >= 0 && cbPositionY.SelectedIndex < 3)
            {
                // The vertical keywords here are top, center and bottom, and showPosition parses
                // the same three.
                positionsVertical = "top;center;bottom".Split(new char[] { ';' });
                positionY = positionsVertical [cbPositionY.SelectedIndex];
            }
            else
            {
                positionY = numToString(ceVertical.Value);
                if (cbVerticalUnits.SelectedItem != null)
                    positionY += cbVerticalUnits.SelectedItem.ToString();
                else if (positionY != "0")
                    positionY += "px";
            }
            return positionX + " " + positionY;
        }

        /// <summary>
        /// The invariant culture keeps the decimal point as "." whatever the UI culture, so 12.5
        /// becomes "12.5" and never "12,5".
        /// </summary>
        private string numToString(double value)
        {
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", value);
        }

        /// <summary>
        /// Returns -1 when the value is not in the array; showPosition treats -1 as a custom
        /// length.
        /// </summary>
        private static int getIndexInArray(string value, string[] array)
        {
            return Array.IndexOf(array, value);
        }

        /// <summary>
        /// Splits the text character by character: digits, '-' and '.' go to the number and
        /// everything else goes to the unit. Example: "-12.5px" gives -12.5 and unit "px".
        /// Interleaved text such as "1a2" gives 12 and unit "a". Text that does not parse, for
        /// example "" or "1.2.3", returns 0.
        /// </summary>
        private double GetValueWithUnit(string val, ref string unit)
        {
            string value = string.Empty;
            string number = string.Empty;
            int i = 0;
            while (i <= val.Length - 1)
            {
                if ("0123456789-.".IndexOf(val[i]) > -1)
                    number += val[i];
                else
                    value += val[i];
                i++;
            }
            unit = value;
            double ret;
            if (Double.TryParse(number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out ret))
                return ret;
            else
                return 0d;
        }

        /// <summary>
        /// Splits on single spaces, with "center" as the vertical default when there is only one
        /// token. Example: "right 20px" selects right, and Y is not a keyword, so the vertical
        /// panel is shown with 20 and "px" and cbPositionY moves to index 3. A double space
        /// produces an empty token, which is treated as a custom 0. An empty position resets to
        /// left top and hides both panels.
        /// </summary>
        void showPosition(string position)
        {
            if (!string.IsNullOrEmpty(position))
            {
                string[] tempArray = position.Split(' ');
                string x = tempArray[0];
                string y = "center";
                if (tempArray.Length > 1)
                    y = tempArray[1];
                string[] positionsHorizontal = "left;center;right".Split(new char[] { ';' });
                string[] positionsVertical = "top;center;bottom".Split(new char[] { ';' });
                // These assignments raise the change handlers, which toggle the custom panels even
                // while events are locked.
                cbPositionX.SelectedIndex = getIndexInArray(x, positionsHorizontal);
                cbPositionY.SelectedIndex = getIndexInArray(y, positionsVertical);

                if (cbPositionX.SelectedIndex == -1)
                {
                    pnlHorizontalValue.Visible = true;
                    string units = string.Empty;
                    ceHorizontal.Value = GetValueWithUnit(x, ref units);
                    // The unit is lowercased so that "PX" matches the "px" item.
                    cbHorizontalUnits.SelectedItem = units.Trim().ToLower();
                    cbPositionX.SelectedIndex = 3;
                }
                if (cbPositionY.SelectedIndex == -1)
                {
                    pnlVerticalValue.Visible = true;
                    string units = string.Empty;
                    ceVertical.Value = GetValueWithUnit(y, ref units);
                    cbVerticalUnits.SelectedItem = units.Trim().ToLower();
                    cbPositionY.SelectedIndex = 3;
                }
            }
            else
            {
                cbPositionX.SelectedIndex = 0;
                cbPositionY.SelectedIndex = 0;
                pnlHorizontalValue.Visible = false;
                pnlVerticalValue.Visible = false;
            }
        }

        /// <summary>
        /// Only index 0 means scroll; no selection counts as fixed.
        /// </summary>
        BackgroundElement.AttachmentEnum acceptAttachment()
        {
            if (cbAttachment.SelectedIndex == 0)
                return BackgroundElement.AttachmentEnum.scroll;
            else
                return BackgroundElement.AttachmentEnum.fixed_;
        }

        /// <summary>
        /// Case-insensitive; any text other than "scroll" selects fixed.
        /// </summary>
        void showAttachment(string value)
        {
            if (value.ToLower() == "scroll")
                cbAttachment.SelectedIndex = 0;
            else
                cbAttachment.SelectedIndex = 1;
        }

        void showAttachment(BackgroundElement.AttachmentEnum value)
        {
            if (value == BackgroundElement.AttachmentEnum.scroll)
                cbAttachment.SelectedIndex = 0;
            else
                cbAttachment.SelectedIndex = 1;
        }

        /// <summary>
        /// Bare names get "images/" back; paths that contain '/' (sub-folders or "../" paths to
        /// another skin) are returned unchanged. Example: "a.png" becomes "images/a.png".
        /// </summary>
        private string acceptImageUrl()
        {
            if (!string.IsNullOrEmpty(imageFileName))
            {
                if (!imageFileName.Contains("/"))
                    return "images/" + imageFileName;
                else
                    return imageFileName;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds the cache only when it is empty, then matches only the last path segment against
        /// OriginalFileName plus OriginalExtension with exact, case-sensitive equality; the first
        /// match wins. An empty name returns null, but only after the cache has been built.
        /// </summary>
        SQLFile getFileByName(string imageName)
        {
            if (allImages == null || allImages.Count == 0)
                LoadImages();
            if (string.IsNullOrEmpty(imageName))
                return null;
            else
            {
                string fileName = imageName;
                if (fileName.Contains("/"))
                {
                    fileName = Path.GetFileName(fileName.Replace('/', '\\'));
                }
                foreach (ImageListBoxImageHolder ih in allImages)
                {
                    if (ih.SqlFile != null)
                    {
                        if (ih.SqlFile.OriginalFileName + ih.SqlFile.OriginalExtension == fileName)
                        {
                            return ih.SqlFile;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Calls LoadImages on every call, so each lookup rebuilds the cache. It compares imageId
        /// with ImageIdentifier.Name, not with the file Guid, and only among entries that have a
        /// file.
        /// </summary>
        SQLFile getFileById(string imageId)
        {
            LoadImages();
            foreach (ImageListBoxImageHolder ih in allImages)
            {
                if (ih.SqlFile != null)
                {
                    if (ih.ImageIdentifier.Name == imageId)
                    {
                        return ih.SqlFile;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Discards the cache so that the refresh below reads the updated images.
        /// </summary>
        public void SchemaImageUpdated()
        {
            allImages = null;
            showImage();
        }

        /// <summary>
        /// Tries the identifier first and falls back to the file name.
        /// </summary>
        void showImage()
        {
            SQLFile SqlFile = null;
            if (!String.IsNullOrEmpty(imageId))
                SqlFile = getFileById(imageId);
            else
                SqlFile = getFileByName(imageFileName);
            showImage(imageFileName, SqlFile);
        }

        /// <summary>
        /// Tries the file name first and falls back to the identifier; the parameterless overload
        /// uses the reverse order.
        /// </summary>
        void showImage(string imageUrl)
        {
            SQLFile file = getFileByName(imageUrl);
            if (file == null && !String.IsNullOrEmpty(imageId))
                file = getFileById(imageId);
            showImage(imageUrl, file);
        }

        /// <summary>
        /// Uses the thumbnail when one is assigned, otherwise the full image, and rewrites the temp
        /// preview file by deleting any existing file first. With no file, the picture is cleared
        /// and the path returns to the placeholder. An empty URL brings the "select picture" panel
        /// to the front. The clear button is enabled only when a file was found, and its
        /// EnabledChanged handler swaps the icon to match.
        /// </summary>
        void showImage(string imageUrl, SQLFile file)
        {
            if (file != null)
            {
                System.Drawing.Image img = null;
                if (file.IsThumbnailAssigned())
                    img = file.GetThumbnailAsImage();
                else
                    img = file.GetImageAsImage();
                if (img != null)
                    pictureBox1.Image = img;
                else
                    pictureBox1.Image = null;
                if (File.Exists(fullImageFileName))
                    File.Delete(fullImageFileName);
                if (img != null)
                    img.Save(fullImageFileName);
            }
            else
            {
                pictureBox1.Image = null;
                fullImageFileName = getEmptyImagePath();
            }
            if (!string.IsNullOrEmpty(imageUrl))
            {
                lblImageName.Text = imageUrl;
                pnlEmptyPicture.Visible = false;
            }
            else
            {
                lblImageName.Text = "—";
                pnlEmptyPicture.Top = 0;
                pnlEmptyPicture.Visible = true;
                pnlEmptyPicture.BringToFront();
            }
            btnClearImage.Enabled = file != null;
        }

        /// <summary>
        /// Handlers are attached only when the popup is created, so repeated calls do not subscribe
        /// twice; the popup is hidden before every PopUp call.
        /// </summary>
        private void EnsurePictureList()
        {
            if (pictureList == null)
            {
                pictureList = new PictureList();
                pictureList.OnImageSelected += pictureList_OnImageSelected;
                pictureList.ChangeButtonEnabled = true;
                pictureList.OnImageChanged += pictureList_OnImageChanged;
            }
            pictureList.Visible = false;
        }

        private void pictureList_OnImageChanged(object sender, SchemaImageEventArgs e)
        {
            if (OnSchemaImageChanged!= null)
                OnSchemaImageChanged(this, e);
        }

        /// <summary>
        /// Example: "logo.png" picked from another skin whose schema directory is "blue" becomes
        /// "../blue/images/logo.png", and acceptImageUrl returns it unchanged because it contains
        /// '/'. The preview path is computed before the prefix is added, so it stays in the temp
        /// folder. No event lock is held, so this selection is saved immediately.
        /// </summary>
        private void pictureList_OnImageSelected(object sender, EventArgs e)
        {
            imageFileName = pictureList.SelectedName;
            fullImageFileName = Path.Combine(infrastructure.DesignerPaths.Temp, imageFileName);
            Image image = pictureList.SelectedImage;
            if (image != null && image.IDSchema != getSelectedSkin().IDSchema)
            // image je jinyho skinu nez pred tim, musim pridat "../" k directory
            {
                if (image.Schema != null)
                {
                    imageFileName = "../" + image.Schema.Directory + "/images/" + imageFileName;
                }
            }
            imageId = pictureList.SelectedImageId;
            showImage();
            SaveData();

            ShowPreview();
        }

        #endregion

        /// <summary>
        /// Localizes the labels and the fixed combo items, resets the image to none and writes the
        /// placeholder picture to the temp folder if it is not there yet. Items are replaced in
        /// place so the indices used by the accept and show methods keep their meaning. Index 3 of
        /// the position combos keeps its designer text. The work runs under the lock so any change
        /// events raised meanwhile do not save.
        /// </summary>
        public void UpdateGUI()
        {
            lockEvents();
            try
            {
                infrastructure.LanguageManager.LocalizeControl(this);
                lblRepeat.Text = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.lblRepeat");
                imageFileName = string.Empty;
                fullImageFileName = getEmptyImagePath();
                if (!File.Exists(fullImageFileName))
                    Resources.back_box50.Save(fullImageFileName);
                string tooltip = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.btnClearImage.ToolTip");
                this.toolTip1.SetToolTip(this.btnClearImage, tooltip);
                tooltip = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.pictureBox1.ToolTip");
                this.toolTip1.SetToolTip(this.pictureBox1, tooltip);
                lblPosition.Text = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.lblPosition");
                // texty v comboboxech
                cbRepeat.Items[0] =
                    infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbRepeat.Items:repeat");
                cbRepeat.Items[1] =
                    infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbRepeat.Items:repeat-x");
                cbRepeat.Items[2] =
                    infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbRepeat.Items:repeat-y");
                cbRepeat.Items[3] =
                    infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbRepeat.Items:no-repeat");
                cbRepeat.Items[4] =
                    infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbRepeat.Items:inherit");
                cbPositionX.Items[0] =
                    infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbPositionX.Items:left");
                cbPositionX.Items[1] =
                    infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbPositionX.Items:center");
                cbPositionX.Items[2] =
                    infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbPositionX.Items:right");
                cbPositionY.Items[0] =
                    infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbPositionY.Items:top");
                cbPositionY.Items[1] =
                    infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbPositionY.Items:center");
                cbPositionY.Items[2] =
                    infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbPositionY.Items:bottom");
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// A single fixed file in the temp folder serves as the preview placeholder for every empty
        /// state.
        /// </summary>
        string getEmptyImagePath()
        {
            return Path.Combine(infrastructure.DesignerPaths.Temp, "backpos_box.png");
        }

        #region ICssElementEditControl Members


        public void BeforeControlShow()
        {
        }

        #endregion

        #region ICssBackgroundLayerControl Members

        /// <summary>
        /// Applies defaultValue through setValue, so DefaultValue must be non-null. For
        /// "background-image" it also resets the controls to repeat, left top and scroll, then
        /// writes the stored defaults of the four companion elements back into the dictionary, with
        /// empty strings for missing keys; those defaults are not applied to the controls. The
        /// single SaveData runs after the lock is released.
        /// </summary>
        public void SetDefaultValue()
        {
            lockEvents();
            try
            {
                setValue(defaultValue);
                if (ElementName == "background-image")
                {
                    setElementValue("background-repeat", "repeat");
                    setElementValue("background-position", "left top");
                    setElementValue("background-attachment", "scroll");
                    if (otherDefaultValues != null)
                    {
                        string element;
                        string value;
                        foreach (string otherElements in "background-image-ident;background-repeat;background-position;background-attachment".Split(new char[] { ';' }))
                        {
                            element = otherElements;
                            value = String.Empty;
                            if (otherDefaultValues.ContainsKey(element))
                            {
                                value = otherDefaultValues[element];
                            }
                            SetElementDefaultValue(element, value);
                        }
                    }
                }
            }
            finally
            {
                unlockEvents();
            }
            SaveData();
            ShowPreview();
        }

        #endregion

        #region ICssMultiElementControl Members

        /// <summary>
        /// Element names the parent queries in addition to ElementName; "background-image" carries
        /// four, and every other element carries only the image identifier.
        /// </summary>
        public string[] OtherElements
        {
            get 
            {
                if (ElementName == "background-image")
                    return "background-image-ident;background-repeat;background-position;background-attachment".Split(new char[] { ';' });
                else
                    return "background-image-ident".Split(new char[] { ';' });
            }
        }

        /// <summary>
        /// Public entry point that holds the event lock, so applying a value does not save it back.
        /// </summary>
        public void SetElementValue(string element, string value)
        {
            lockEvents();
            try
            {
                setElementValue(element, value);
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Element names are compared in lower case; unknown names are ignored. Setting the
        /// identifier also refreshes the preview, with the identifier taking priority.
        /// </summary>
        private void setElementValue(string element, string value)
        {
            string el = element.ToLower();
            switch (el)
            {
                case "background-repeat":
                    showRepeatValue(BackgroundElement.repeatFromString(value));
                    break;
                case "background-position":
                    showPosition(value);
                    break;
                case "background-attachment":
                    showAttachment(value);
                    break;
                case "background-image-ident":
                    imageId = value;
                    showImage();
                    break;
            }
        }

        /// <summary>
        /// Inserts a new key or overwrites an existing one; the dictionary is created on first use.
        /// </summary>
        public void SetElementDefaultValue(string element, string value)
        {
            if (otherDefaultValues == null)
                otherDefaultValues = new Dictionary<string, string>();
            if (otherDefaultValues.ContainsKey(element))
                otherDefaultValues[element] = value;
            else
                otherDefaultValues.Add(element, value);
        }

        /// <summary>
        /// With no image chosen, every element returns empty, so getAllCss then emits only the main
        /// element, if it has a value. Unknown element names also return empty.
        /// </summary>
        public string GetElementValue(string element)
        {
            if (string.IsNullOrEmpty(imageFileName))
            {
                return string.Empty;
            }
            else
            {
                string el = element.ToLower();
                switch (el)
                {
                    case "background-repeat":
                        BackgroundElement.RepeatEnum repeat = acceptRepeatValue();
                        return BackgroundElement.repeatToString(repeat);
                    case "background-position":
                        return acceptPosition();
                    case "background-attachment":
                        BackgroundElement.AttachmentEnum attachment = acceptAttachment();
                        return BackgroundElement.attachmentToString(attachment);
                    case "background-image-ident":
                        return imageId;
                }
                return String.Empty;
            }
        }

        #endregion

        private void ShowPreview()
        {
            if (eventsLocked())
                return;
        }

        private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clicking the preview opens the picture list, just as both select buttons do.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            showPictureList();
        }

        /// <summary>
        /// parentWindow must be set; it is dereferenced without a check.
        /// </summary>
        private Quaretix.InShop.LayoutModule.Skin getSelectedSkin()
        {
            return parentWindow.SelectedSkin;
        }

        /// <summary>
        /// The popup is centred horizontally on the preview and vertically on its top edge.
        /// Example: a preview 147 wide at (0,0) with a list 200 high gives (73, -100). The current
        /// file name is preselected.
        /// </summary>
        void showPictureList()
        {
            EnsurePictureList();
            pictureList.SelectedSkin = getSelectedSkin();
            Point location = new Point(pictureBox1.Left + pictureBox1.Width / 2, pictureBox1.Top - pictureList.Height / 2);
            pictureList.SelectedName = imageFileName;
            pictureList.PopUp(location, this);
        }

        /// <summary>
        /// Changes made while events are locked are ignored; user changes save immediately.
        /// </summary>
        private void cbRepeat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Visibility is set before the lock check, so showPosition's programmatic selections also
        /// show or hide the custom panel; focus and saving happen only for user changes.
        /// </summary>
        private void cbPositionX_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlHorizontalValue.Visible = cbPositionX.SelectedIndex == 3;
            if (eventsLocked())
                return;
            if (pnlHorizontalValue.Visible)
                ceHorizontal.Focus();
            SaveData();
            ShowPreview();
        }

        private void cbPositionY_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlVerticalValue.Visible = cbPositionY.SelectedIndex == 3;
            if (eventsLocked())
                return;
            if (pnlVerticalValue.Visible)
                ceVertical.Focus();
            SaveData();
            ShowPreview();
        }

        private void cbAttachment_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// With both name and identifier cleared, showImage finds no file and shows the
        /// placeholder; the save then writes an empty image.
        /// </summary>
        private void btnClearImage_Click(object sender, EventArgs e)
        {
            imageFileName = string.Empty;
            imageId = string.Empty;
            fullImageFileName = getEmptyImagePath();
            showImage();
            SaveData();
            ShowPreview();
        }

        private string getText(string key)
        {
            return infrastructure.LanguageManager.GetString("Normal", "BackgroundImage." + key);
        }

        private string[] getFallBackValues()
        {
            return null;
        }

        /// <summary>
        /// Cancels a pending hide so the overlay buttons stay visible while the pointer is over the
        /// preview.
        /// </summary>
        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            if (timerPicture != null)
                timerPicture.Stop();
            btnSmallSelectPicture.Visible = true;
            btnClearImage.Visible = true;
        }

        /// <summary>
        /// Created on the first hide request and reused afterwards.
        /// </summary>
        System.Windows.Forms.Timer timerPicture;

        /// <summary>
        /// The overlay buttons sit on top of the preview, so moving onto them raises MouseLeave;
        /// the pointer is tested against their screen rectangles so the buttons are not hidden
        /// under it.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            Rectangle rcPictureButton = btnClearImage.Parent.RectangleToScreen(btnClearImage.Bounds);
            Rectangle rcButton = btnSmallSelectPicture.Parent.RectangleToScreen(btnSmallSelectPicture.Bounds);
            Point mousePosition = Cursor.Position;
            if (!rcPictureButton.Contains(mousePosition) && !rcButton.Contains(mousePosition))
                hidePictureButtons();
        }

        /// <summary>
        /// Restarting the timer delays hiding until 600 ms after the last leave, and an enter or
        /// hover in the meantime stops it.
        /// </summary>
        private void hidePictureButtons()
        {
            if (timerPicture == null)
            {
                timerPicture = new Timer();
                timerPicture.Interval = 600;
                timerPicture.Tick += timerPicture_Tick;
            }
            timerPicture.Stop();
            timerPicture.Start();
        }

        /// <summary>
        /// One-shot: the timer stops itself before hiding both buttons.
        /// </summary>
        private void timerPicture_Tick(object sender, EventArgs args)
        {
            timerPicture.Stop();
            btnSmallSelectPicture.Visible = false;
            btnClearImage.Visible = false;
        }

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            if (timerPicture != null)
                timerPicture.Stop();
            btnSmallSelectPicture.Visible = true;
            btnClearImage.Visible = true;
        }

        private void btnSelectPicture_Click(object sender, EventArgs e)
        {
            showPictureList();
        }

        private void btnSmallSelectPicture_Click(object sender, EventArgs e)
        {
            showPictureList();
        }

        /// <summary>
        /// Copies the edited CurrentValue into Value unless they are already equal or CurrentValue
        /// equals Int32.MinValue; the inner lock keeps that assignment from re-entering this
        /// handler, and exceptions from it are swallowed. A non-zero value with no unit then gets
        /// "px", so typing 15 yields "15px".
        /// </summary>
        private void ceHorizontal_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            CurrencyEdit edit = sender as CurrencyEdit;
            lockEvents();
            try
            {
                try
                {
                    if (edit.Value != edit.CurrentValue && edit.CurrentValue != Int32.MinValue)
                        edit.Value = edit.CurrentValue;
                }
                catch {}
            }
            finally
            {
                unlockEvents();
            }
            if (ceHorizontal.Value != 0 && ceHorizontal.Value != Int32.MinValue && cbHorizontalUnits.SelectedItem == null)
                cbHorizontalUnits.SelectedItem = "px";
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Same flow as ceHorizontal_TextChanged, applied to the vertical editor and its unit
        /// combo.
        /// </summary>
        private void ceVertical_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            CurrencyEdit edit = sender as CurrencyEdit;
            lockEvents();
            try
            {
                try
                {
                    if (edit.Value != edit.CurrentValue && edit.CurrentValue != Int32.MinValue)
                        edit.Value = edit.CurrentValue;
                }
                catch {}
            }
            finally
            {
                unlockEvents();
            }
            if (ceVertical.Value != 0 && ceVertical.Value != Int32.MinValue && cbVerticalUnits.SelectedItem == null)
                cbVerticalUnits.SelectedItem = "px";
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// A unit change saves the position immediately unless it comes from showPosition under the
        /// lock.
        /// </summary>
        private void cbHorizontalUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            SaveData();
            ShowPreview();
        }

        private void cbVerticalUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Enabled and disabled states use the black and gray close icons.
        /// </summary>
        private void btnClearImage_EnabledChanged(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                if (btn.Enabled)
                    btn.Image = Resources.close_black_8x8;
                else
                    btn.Image = Resources.close_gray_8x8;
            }
        }

        /// <summary>
        /// Skips empty values without adding a separator. Example: appending background-repeat
        /// "repeat" to "background: url(x)" gives "background: url(x); background-repeat: repeat".
        /// </summary>
        private static string appendValue(string originalValue, string elementName, string value)
        {
            string ret = originalValue;
            if (!string.IsNullOrEmpty(ret) && !string.IsNullOrEmpty(value))
                ret += "; ";
            if (!string.IsNullOrEmpty(value))
                ret += elementName + ": " + value;
            return ret;
        }

        /// <summary>
        /// Emits ElementName with Value first, then each element from OtherElements, in that order.
        /// </summary>
        public string getAllCss(bool forPreview)
        {
            string ret = string.Empty;

            ret = appendValue(ret, ElementName, Value);
            string elementVal;
            foreach (string element in OtherElements)
            {
                elementVal = GetElementValue(element);
                ret = appendValue(ret, element, elementVal);
            }
            return ret;
        }

        /// <summary>
        /// Escape moves the selection to the parent window unless another handler has already
        /// handled the key.
        /// </summary>
        private void BackgroundImage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                parentWindow.SelectParent(); 
                e.Handled = true;
            }
        }

        /// <summary>
        /// Intercepts Escape key-down from child controls. An open combo drop-down is left alone so
        /// Escape can close it. Otherwise pending character messages are removed so no stray
        /// character or beep follows, the parent window is selected, and true is returned to stop
        /// further processing. Every other key goes to the base class.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Combines the virtual key in WParam with the current modifier keys.
            KeyEventArgs e = new KeyEventArgs((Keys)(int)m.WParam | System.Windows.Forms.Control.ModifierKeys);

            if (e.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                if (this.ActiveControl != null)
                {
                    bool selectParent = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox combo = this.ActiveControl as ComboBox;
                        if (combo.DroppedDown)
                            selectParent = false;
                    }
                    if (selectParent)
                    {
                        // Eat the character event, don't let any control process it.
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        // Need to explicitly prevent WM_CHAR or the parent form will beep.
                        if (e.SuppressKeyPress)
                        {
                            // Remove any pending keypress messages so they are not processed later.
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            // Prevent ALT+CHAR beeping
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            // Process composite char key
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }

                        if (e.Handled)
                        {
                            this.parentWindow.SelectParent();
                            return e.Handled;
                        }
                    }
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Calls PeekMessage with remove flag 1 (PM_REMOVE) repeatedly, discarding every queued
        /// message in the range for this window until none remain. Returns early once the control
        /// is disposed, before Handle is read.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (this.IsDisposed)
                return;

            MSG msg = new MSG();
            IntPtr hwnd = this.Handle;
            while (PeekMessage(ref msg, new HandleRef(this, hwnd), msgMin, msgMax, 1))
            {
            }
        }

        /// <summary>
        /// Field order and sequential layout follow the Win32 MSG structure that PeekMessage fills.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool PeekMessage([In, Out] ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

        /// <summary>
        /// The Escape branch does nothing, so every key message goes to the base class.
        /// </summary>
        protected override bool ProcessKeyMessage(ref Message m)
        {
            if (m.WParam.Equals(new IntPtr(VK_ESCAPE)))
            {
            }
            return base.ProcessKeyMessage(ref m);
        }

        /// <summary>
        /// Win32 message identifiers and the Escape virtual-key code; ProcessKeyPreview compares
        /// against WM_KEYDOWN, and the character messages are the ones removed from the queue.
        /// </summary>
        private const int WM_KEYDOWN = 0x100; // Key down
        private const int VK_ESCAPE = 27; // ESC key
        private const int WM_KEYUP = 0x101; // Key up

        private const int WM_CHAR = 0x0102;
        private const int WM_SYSCHAR = 0x0106;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;

        const int WM_IME_CHAR = 0x0286;

        #region ICssElementEditControl Members

        public event EventHandler<WarningEventArgs> OnWarning;

        #endregion
    }
}
