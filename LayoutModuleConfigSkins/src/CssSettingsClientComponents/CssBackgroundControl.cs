/*
 * Edits a CSS background or background-image declaration through a user control with colour,
 * gradient and image tabs, plus extra tabs for further layers. A value comes in through the Value
 * setter or SetDefaultValue. setValue parses it with BackgroundElement and spreads it over the
 * combos, the picture box, the colour combo and the gradient control, all under the shared
 * _eventsLock counter so change handlers stay quiet. After that, user edits run the handlers,
 * which call SaveData to hand this control to the parent window and ShowPreview to build preview
 * HTML. The Value getter and getAllCss read the widgets back into CSS text: fallback declarations
 * first, then the main value, then companion properties such as position or filter. Infrastructure
 * must be set before UpdateGUI and before any value is loaded, because temp paths and localised
 * texts come from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// The code branches on ElementName being exactly "background" or "background-image". For any
    /// other name the Value getter returns an empty string.
    /// </summary>
    [CssElementIdentifier(@"background, background-image")]
    public class CssBackgroundControl : UserControl, ICssGroupSettingsClientComponent, ICssSettingsClientComponent, ICssColorSettingComponent, ICssSchemaImageSettingComponent, ICssSettingsParentWindow
    {
        #region Constants and Fields

        /// <summary>
        /// Every lockEvents below is paired with an unlockEvents in a finally block, so an
        /// exception during a load does not leave the handlers switched off.
        /// </summary>
        private int _eventsLock = 0;
        /// <summary>
        /// This is the source of the temp folder path and the localised texts. Most methods
        /// dereference it without a check.
        /// </summary>
        DesignerInfrastructure infrastructure;
        /// <summary>
        /// SaveData, Parser and the pass-through properties tolerate null here. ShowPreview,
        /// getSelectedSkin and showPictureList need it set.
        /// </summary>
        private ICssSettingsParentWindow parentWindow;
        /// <summary>
        /// The layout module and the file system are created on the first LoadImages and reused
        /// after that.
        /// </summary>
        Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
        Quaretix.InShop.Designer.SQLFS.SQLFileSystem sqlFileSystem;
        /// <summary>
        /// This stays null until the first SetElementDefaultValue call. SetDefaultValue reads it
        /// only when it is not null.
        /// </summary>
        Dictionary<string, string> otherDefaultValues;

        string styleName;
        string defaultValue;
        string elementName;

        /// <summary>
        /// The array index matches the cbRepeat item order and the index mapping in showRepeatValue
        /// and acceptRepeatValue: 0 repeat, 1 repeat-x, 2 repeat-y, 3 no-repeat, 4 inherit.
        /// </summary>
        string[] repeatValues = { "repeat", "repeat-x", "repeat-y", "no-repeat", "inherit" };

        /// <summary>
        /// This is the image name as shown and stored, without a leading "images/" prefix. An empty
        /// name means no image, and GetElementValue then returns empty companions.
        /// </summary>
        string imageFileName;
        /// <summary>
        /// This is the temp folder path of the current image copy, or the placeholder path from
        /// getEmptyImagePath when there is no image. The non-gradient preview loads it by file URL.
        /// </summary>
        string fullImageFileName;
        /// <summary>
        /// This is an identifier name, matched against ImageIdentifier.Name by getFileById. It is
        /// set from the trailing comment in setValue, from background-image-ident, or from the
        /// picture list.
        /// </summary>
        string imageId;
        /// <summary>
        /// GetSqlFileByImageID resets this flag to force exactly one reload when an id is not
        /// found.
        /// </summary>
        bool imagesLoaded = false;
        string transparentName;
        PictureList pictureList;
        /// <summary>
        /// A null or empty list means not built. getFileByName and getFileById rebuild it through
        /// LoadImages on their next call.
        /// </summary>
        List<ImageListBoxImageHolder> allImages;
        bool isTransparentInList = false;
        int transparency = 0;
        /// <summary>
        /// This flag says whether the auto checkbox is offered. When it is set and the box is
        /// checked, the colour is written as an empty string.
        /// </summary>
        bool autoEnabled = false;
        private int _UnknownColorIndex = -1;
        /// <summary>
        /// When this is set, acceptColorValue writes no selection or Color.Transparent as the
        /// keyword "transparent".
        /// </summary>
        private bool transparentEnabled = false;

        /// <summary>
        /// This list holds the controls for layers that get their own tabs in setValue. It is
        /// cleared at the start of every setValue.
        /// </summary>
        List<ICssBackgroundLayerControl> backgroundLayers;
        /// <summary>
        /// The event is re-raised from the picture list with this control as the sender.
        /// </summary>
        public event EventHandler<SchemaImageEventArgs> OnSchemaImageChanged;
        /// <summary>
        /// These are Win32 message and virtual-key codes. The key preview reacts to the Escape
        /// key-down.
        /// </summary>
        const int WM_KEYDOWN = 0x100;
        const int VK_ESCAPE = 0x1B;
        /// <summary>
        /// The colour lists are stored here and handed on through the CustomColors and
        /// PredefinedColors setters.
        /// </summary>
        private NamedColorList _customColors;
        private List<DerivedNamedColor> _predefinedColors;
        /// <summary>
        /// This event is raised when the colour combo reports a change to its custom colour list.
        /// </summary>
        public event EventHandler CustomColorsChanged;
        /// <summary>
        /// Of these message codes, RemovePendingMessages is called only with WM_CHAR, WM_SYSCHAR
        /// and WM_IME_CHAR.
        /// </summary>
        private const int WM_KEYUP = 0x101;
        private const int WM_CHAR = 0x102;
        private const int WM_SYSCHAR = 0x106;
        private const int WM_SYSKEYDOWN = 0x104;
        private const int WM_SYSKEYUP = 0x105;
        private const int WM_IME_CHAR = 0x286;

        private static Keys[] hexaKeys = new Keys[] { Keys.D0, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9, Keys.A, Keys.B, Keys.C, Keys.D, Keys.E, Keys.F };

        /// <summary>
        /// The timer is created on the first hidePictureButtons call. It delays hiding the overlay
        /// buttons over the picture.
        /// </summary>
        private System.Windows.Forms.Timer timerPicture;
        /// <summary>
        /// This container holds designer-created components such as the tooltip, and Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cbRepeat;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ComboBox cbPositionX;
        private System.Windows.Forms.ComboBox cbPositionY;
        private System.Windows.Forms.ComboBox cbAttachment;
        private System.Windows.Forms.Button btnClearImage;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlHorizontalValue;
        private System.Windows.Forms.ComboBox cbHorizontalUnits;
        private CurrencyEdit ceHorizontal;
        private System.Windows.Forms.Label lblHorizontal;
        private System.Windows.Forms.Panel pnlPosition;
        private System.Windows.Forms.Label lblVertical;
        private System.Windows.Forms.Panel pnlVerticalValue;
        private System.Windows.Forms.ComboBox cbVerticalUnits;
        private CurrencyEdit ceVertical;
        private System.Windows.Forms.Panel panelColor;
        private System.Windows.Forms.Label label2;
        private PKNumericUpDown numTransparency;
        private System.Windows.Forms.Label lblTransparency;
        private System.Windows.Forms.MaskedTextBox tbColorCode;
        private System.Windows.Forms.Label lblColorCode;
        private System.Windows.Forms.Button btnSelectColor;
        /// <summary>
        /// The colour combo drives the buttons, code box and transparency box that the constructor
        /// hands to it.
        /// </summary>
        private ColorCombo cbColors;
        private System.Windows.Forms.Label lblSelectColor;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpImage;
        private System.Windows.Forms.TabPage tpColor;
        private System.Windows.Forms.CheckBox chbAuto;
        private System.Windows.Forms.Panel pnlColorBase;
        private System.Windows.Forms.Panel pnlImageBase;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.Label lblImageName;
        private System.Windows.Forms.Panel pnlEmptyPicture;
        private System.Windows.Forms.Button btnSelectPicture;
        private UnderlineLabel underlineLabel2;
        private UnderlineLabel lblPosition;
        private UnderlineLabel lblRepeat;
        private UnderlineLabel lblAttachment;
        private System.Windows.Forms.Button btnSmallSelectPicture;
        private System.Windows.Forms.Button btnRemoveCustom;
        private System.Windows.Forms.Label lblInheritFrom;
        private System.Windows.Forms.TabPage tpGradient;
        /// <summary>
        /// This control edits the gradient of the lowest layer. Its value and base colour are kept
        /// in step with this control's colour and repeat.
        /// </summary>
        private BackgroundGradientControl backgroundGradientControl1;
        private System.Windows.Forms.Panel pnlGradientEnabled;
        /// <summary>
        /// This checkbox decides whether the Value getter, the fallbacks and the preview use the
        /// gradient form or the plain form.
        /// </summary>
        private System.Windows.Forms.CheckBox chkGradientEnabled;
        private WarningPanel warningPanel1;

        #endregion

        /// <summary>
        /// PeekMessage with the remove flag takes matching messages for this window off the
        /// thread's message queue.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool PeekMessage([In, Out] ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

        /// <summary>
        /// The colour combo gets the controls it drives and has its events forwarded before any
        /// other property is set. The layer list starts empty, because setValue clears it without a
        /// null check.
        /// </summary>
        public CssBackgroundControl()
        {
            InitializeComponent();

            cbColors.DeleteColorButton = btnRemoveCustom;
            cbColors.NewColorButton = btnSelectColor;
            cbColors.ColorCodeBox = tbColorCode;
            cbColors.numTransparency = numTransparency;
            // A colour selection goes through colorValueChanged, which updates the gradient's base
            // colour and then saves and previews unless events are locked.
            cbColors.OnColorSelected += new EventHandler(cbColors_OnColorSelected);
            cbColors.OnCustomColorsChanged += new EventHandler(cbColors_OnCustomColorsChanged);
            backgroundLayers = new List<ICssBackgroundLayerControl>();
        }

        /// <summary>
        /// This forwards the combo's custom-colour change to this control's own CustomColorsChanged
        /// subscribers.
        /// </summary>
        void cbColors_OnCustomColorsChanged(object sender, EventArgs e)
        {
            RaiseCustomColorsChanged();
        }

        void cbColors_OnColorSelected(object sender, EventArgs e)
        {
            colorValueChanged();
        }

        /// <summary>
        /// This is a counter rather than a flag, so nested lock/unlock pairs keep handlers
        /// suppressed until the outermost unlock.
        /// </summary>
        bool eventsLocked() { return _eventsLock > 0; }

        /// <summary>
        /// Each call must be matched by one unlockEvents, or handlers stay suppressed.
        /// </summary>
        void lockEvents() { _eventsLock++; }

        void unlockEvents()
        {
            // The counter never drops below zero, so an extra unlock has no effect.
            if (_eventsLock > 0) _eventsLock--;
        }

        /// <summary>
        /// Setting the property also repositions and enables the colour panel through
        /// setAutoEnabled. It does not change the checkbox state.
        /// </summary>
        public bool AutoEnabled
        {
            get { return autoEnabled; }
            set
            {
                autoEnabled = value;
                setAutoEnabled(value);
            }
        }

        /// <summary>
        /// With auto shown, the colour panel moves below the checkbox and is disabled while auto is
        /// checked.
        /// </summary>
        private void setAutoEnabled(bool value)
        {
            // The lock keeps any handler fired by these layout changes from saving or previewing.
            lockEvents();
            try
            {
                chbAuto.Visible = value;
                if (!value)
                {
                    // Without the checkbox, the colour panel takes its place at the top and is
                    // always editable.
                    panelColor.Top = chbAuto.Top;
                    panelColor.Enabled = true;
                }
                else
                {
                    panelColor.Top = chbAuto.Top + chbAuto.Height;
                    panelColor.Enabled = !chbAuto.Checked;
                }
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// The file data is loaded once. If the id is not found, the cache flag is reset and the
        /// data reloaded a single time before null is returned.
        /// </summary>
        private SQLFile GetSqlFileByImageID(String imageID)
        {
            LoadImagesFromDatabase();
            SQLFile item = sqlFileSystem.GetFileByID(imageID);
            if (item == null)
            {
                imagesLoaded = false;
                LoadImagesFromDatabase();
                item = sqlFileSystem.GetFileByID(imageID);
            }

            return item;
        }

        /// <summary>
        /// This loads the skin image files into sqlFileSystem once. Later calls return at once
        /// until imagesLoaded is reset.
        /// </summary>
        private void LoadImagesFromDatabase()
        {
            if (imagesLoaded)
                return;
            // The wait cursor is restored in the finally block even when loading throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Only the FileData level is loaded (per the comment "pouze FileData").
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.SkinImages, 0);//pouze FileData
                // The flag is set only after a successful load, so a failed load is tried again on
                // the next call.
                imagesLoaded = true;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// This rebuilds allImages from every image identifier of the selected skin and attaches
        /// the stored file when one can be found.
        /// </summary>
        private void LoadImages()
        {
            // The layout module and file system are built from the global infrastructure on first
            // use, not from this control's Infrastructure property.
            if (layoutModule == null)
            {
                layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,
                    InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
            }
            if (sqlFileSystem == null) sqlFileSystem = new SQLFileSystem(InstanceInfo.Infrastructure);
            // The active skin is set before reading the image identifiers, because those are
            // listed for the currently selected skin.
            InstanceInfo.Infrastructure.BusinessCore.ActiveSkin = getSelectedSkin();
            ImageIdentifierCollection images = layoutModule.GetAllImageIdentifiers();
            images.OrderByPriority = true;
            // Priority int.MinValue together with OrderByPriority sets the order in which the
            // collection returns the identifiers.
            images.Priority = int.MinValue;
            allImages = new List<ImageListBoxImageHolder>();
            // Each identifier gets one holder even without a file, so getFileById can still match
            // its name and return a null file.
            for (Int32 i = 0; i <= images.Count - 1; i++)
            {
                ImageListBoxImageHolder item = new ImageListBoxImageHolder();
                item.ImageIdentifier = (ImageIdentifier)images[i];
                try
                {
                    // Identifiers with no selected image, or an empty Guid, keep SqlFile null and
                    // are skipped by getFileByName.
                    if ((item.ImageIdentifier.SelectedImage != null) && (item.ImageIdentifier.SelectedImage.Guid != String.Empty))
                        item.SqlFile = GetSqlFileByImageID(item.ImageIdentifier.SelectedImage.Guid);

                }
                catch (Exception Exc)
                {
                    throw Exc;
                }
                allImages.Add(item);
            }
        }

        #region ICssGroupSettingsClientComponent Members

        /// <summary>
        /// The host receives the control itself to place in its layout.
        /// </summary>
        public new UserControl Control
        {
            get { return this; }
        }

        /// <summary>
        /// The colour combo receives the infrastructure at once. The gradient control receives it
        /// only in UpdateGUI.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set {
                infrastructure = value;
                cbColors.setInfrastructure(value);
            }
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

        public String DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        public String ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }

        private CssXmlElement cssXmlElement;

        public CssXmlElement CssXmlElement
        {
            get => cssXmlElement;
            set => cssXmlElement = value;
        }

        /// <summary>
        /// This passes the control itself to the parent, which reads the values back from it. With
        /// no parent nothing is saved.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null) parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// The getter rebuilds CSS text from the current widget state on every read. The setter
        /// loads a value and then refreshes the preview.
        /// </summary>
        public string Value
        {
            get
            {
                // The element gathers image, repeat, position and attachment so that its RawValue
                // can render them as one shorthand.
                BackgroundElement e = new BackgroundElement();
                e.ImageUrl = acceptImageUrl();
                e.Repeat = acceptRepeatValue();
                e.Position = acceptPosition();
                e.Attachment = acceptAttachment();

                // background-image holds only the url, or the url followed by the gradient as a
                // second image.
                if (ElementName == "background-image")
                {
                    if (!chkGradientEnabled.Checked)
                    {
                        return BackgroundElement.urlToString(e.ImageUrl);
                    }
                    else
                    {
                        // With both an image and a gradient, the result is the image url text,
                        // then ", ", then the gradient value. With no image it is the gradient
                        // alone.
                        if (!string.IsNullOrEmpty(e.ImageUrl))
                            return appendValue(BackgroundElement.urlToString(e.ImageUrl), backgroundGradientControl1.Value, ", ");
                        else
                            return backgroundGradientControl1.Value;
                    }
                }
                else if (ElementName == "background")
                {
                    if (chkGradientEnabled.Checked)
                    {
                        // With a gradient, the lowest layer carries only the gradient. Any image
                        // is added as a further layer with its own position and repeat settings.
                        e.LowestLayer.ImageUrl = String.Empty;
                        e.LowestLayer.RawValue = String.Empty;

                        e.LowestLayer.OtherValue = backgroundGradientControl1.Value;
                        // acceptColorValue(false) gives the saved form of the colour, not the
                        // preview form.
                        e.ColorValue = acceptColorValue(false);

                        string imageUrlt = acceptImageUrl();
                        if (!string.IsNullOrEmpty(imageUrlt))
                        {
                            BackgroundCssLayerValue newValue = new BackgroundCssLayerValue();
                            newValue.Attachment = acceptAttachment();
                            newValue.ImageUrl = imageUrlt;
                            newValue.Position = acceptPosition();
                            newValue.Repeat = acceptRepeatValue();

                            // The image layer is added after the lowest layer, which makes it
                            // layer 1. setValue reads that layer back onto the image tab.
                            e.LayerValues.Add(newValue);
                        }
                    }
                    else
                    {
                        // Without a gradient, the shorthand holds the colour together with the
                        // image, repeat, position and attachment set above.
                        e.ColorValue = acceptColorValue(false);
                    }
                    return e.RawValue;
                }
                else return string.Empty;
            }
            set
            {
                lockEvents();
                try
                {
                    setValue(value);
                }
                finally { unlockEvents(); }

                // The preview runs after the unlock. Called inside the lock it would return at
                // once.
                ShowPreview();
            }
        }

        /// <summary>
        /// Nastavi celou rovnou hodnotu CSS noveho synacku (tj. u pozadi: url('obrazek.jgp') center repeat; color: red;)
        /// </summary>
        /// <param name="value">CSS hodnota</param>
        private void setValue(string value)
        {
            // The input must not be null, because it is trimmed before anything else. The layer
            // list is cleared on every call, so each load rebuilds the extra layers from scratch.
            string nv = value.Trim();

            backgroundLayers.Clear();
            if (nv != null && nv.EndsWith("*/"))
            {
                int ix = nv.ToLower().IndexOf("/* imageid:");
                if (ix > 0)
                {
                    imageId = nv.Substring(ix + 11);
                    imageId = imageId.Substring(0, imageId.Length - 2).Trim();
                }
            }

            // Reading ImageUrl, Repeat, Position, Attachment, ColorValue and LayerValues below
            // relies on BackgroundElement parsing the text when RawValue is assigned.
            BackgroundElement be = new BackgroundElement();
            be.RawValue = nv;

            // The image name is resolved before showImage so that fullImageFileName points into
            // the temp folder, or at the empty placeholder.
            setImageFileName(be.ImageUrl);
            bool isGradient = false;

            // Colour is the default tab. An image and then a gradient override it, so a gradient
            // tab wins when both are present.
            TabPage tabToDisplay = tpColor;

            // This overload tries the name first and falls back to imageId, which may have just
            // been parsed from the comment.
            showImage(imageFileName);
            // Without colour editing (background-image), the colour tab is never the one opened
            // first.
            if (!String.IsNullOrEmpty(imageFileName) || !getCanEditColor()) tabToDisplay = tpImage;
            showRepeatValue(be.Repeat);
            showPosition(be.Position);
            showAttachment(be.Attachment);
            // The gradient control needs the element and style names before its value is assigned.
            backgroundGradientControl1.ElementName = ElementName;
            backgroundGradientControl1.StyleName = StyleName;
            string actualGradientValue = be.LowestLayer.OtherValue;
            // The gradient control receives the gradient with the repeat keyword appended, so the
            // repeat setting read from the value reaches it too.
            if (!string.IsNullOrEmpty(actualGradientValue))
                actualGradientValue = actualGradientValue + " " + BackgroundElement.repeatToString(be.Repeat);

            backgroundGradientControl1.Value = actualGradientValue;
            // This snapshot is compared again after the colour and tab changes below. If those
            // changed the gradient control's value, the parsed gradient is written back.
            string controlNewValue = backgroundGradientControl1.Value;

            // A non-empty value read back after the gradient control has parsed its input means a
            // gradient is present.
            if (!string.IsNullOrEmpty(backgroundGradientControl1.Value))
            {
                chkGradientEnabled.Checked = true;
                tabToDisplay = tpGradient;
                isGradient = true;
            }
            else
            {
                chkGradientEnabled.Checked = false;
                // Setting Checked to false fires no event when it was already false, so the
                // gradient control is disabled directly here.
                backgroundGradientControl1.Enabled = false;
            }

            if (getCanEditColor())
            {
                showColorValue(be.ColorValue);

                // The plain colour becomes the gradient's base colour only when no gradient was
                // parsed, so an existing gradient keeps its own base.
                if (string.IsNullOrEmpty(be.LowestLayer.OtherValue))
                {
                    backgroundGradientControl1.BaseColorValue = be.ColorValue;
                }
            }
            // This counts how many layers after layer 0 have already been shown on the fixed tabs.
            int firstRepeatLayer = 0;
            // With a gradient, layer 0 holds the gradient and layer 1 may hold the image. That
            // image is shown on the image tab rather than as an extra layer tab.
            if (isGradient && be.LayerValues != null && be.LayerValues.Count > 1)
            {
                string otherImageUrl = be.LayerValues[1].ImageUrl;
                if (!string.IsNullOrEmpty(otherImageUrl))
                {
                    // setImageFileName recomputes the temp path before showImage looks the file
                    // up, by imageId first when one is known.
                    setImageFileName(otherImageUrl);
                    showImage();
                    showRepeatValue(be.LayerValues[1].Repeat);
                    showPosition(be.LayerValues[1].Position);
                    showAttachment(be.LayerValues[1].Attachment);
                    // Skipping layer 1 here stops the same image from appearing again as a
                    // separate layer tab below.
                    firstRepeatLayer++;
                }
            }

            tabControl1.SelectedTab = tabToDisplay;
            if (backgroundGradientControl1.Value != controlNewValue) backgroundGradientControl1.Value = actualGradientValue;

            //zruseni tabu pro moznost opetovneho nacitani, nestaci vypnout/zapnout jen chkenabled
            for (int i = tabControl1.TabPages.Count - 1; i >= 0; i--)
            {
                // The loop counts down so that indexes stay valid while pages are removed.
                // Disposing a page also disposes the layer control docked in it.
                TabPage tab = tabControl1.TabPages[i];
                if ((tab != tpColor) && (tab != tpImage) && (tab != tpGradient))
                {
                    tabControl1.TabPages.RemoveAt(i);
                    tab.Dispose();
                }
            }

            // This starts past the lowest layer, and also past layer 1 when layer 1 was already
            // shown on the image tab.
            for (int i = firstRepeatLayer + 1; i < be.LayerValues.Count; i++)
            {
                // Each further layer gets a control by its type. An image url gives a
                // BackgroundImage editor, and text containing "gradient" gives a
                // BackgroundGradientControl. Any other layer gets no tab and is not added to
                // backgroundLayers.
                BackgroundCssLayerValue layerValue = be.LayerValues[i];
                ICssBackgroundLayerControl newLayerControl = null;
                string tabName = getText("LayerTab");
                if (!string.IsNullOrEmpty(layerValue.ImageUrl))
                {
                    BackgroundImage bi = new BackgroundImage();
                    // As with this control, the layer editors get infrastructure and UpdateGUI
                    // before their value. This control is their parent window, so their saves
                    // arrive in SaveCssValue.
                    bi.Infrastructure = Infrastructure;
                    bi.ParentWindow = this;
                    bi.UpdateGUI();
                    bi.Value = layerValue.RawValue;
                    newLayerControl = bi;
                    tabName = getText("ImageLayerTab");
                }
                else if (layerValue.OtherValue.Contains("gradient"))
                {
                    BackgroundGradientControl bgc = new BackgroundGradientControl();
                    bgc.Infrastructure = Infrastructure;
                    bgc.UpdateGUI();
                    bgc.ParentWindow = this;
                    bgc.Value = layerValue.RawValue;
                    newLayerControl = bgc;
                    tabName = getText("GradientLayerTab");
                }

                if (newLayerControl != null)
                {
                    backgroundLayers.Add(newLayerControl);
                    // getText returns an empty string when the localised caption is missing, so
                    // the built-in caption is used instead.
                    if (string.IsNullOrEmpty(tabName)) tabName = "Vrstva {0}";
                    // Tab captions use a 1-based layer number. Layer index 2 becomes "Vrstva 3"
                    // with the fallback text.
                    tabName = String.Format(tabName, i + 1);
                    TabPage newTabPage = new TabPage(tabName);
                    Control ctl = newLayerControl as Control;

                    // The control is placed on the page first and then docked to fill it.
                    newTabPage.Controls.Add(ctl);

                    tabControl1.TabPages.Add(newTabPage);
                    ctl.Dock = DockStyle.Fill;
                }
            }
        }

        /// <summary>
        /// This sets imageFileName and fullImageFileName from a CSS url. An empty or null url
        /// selects the placeholder and clears imageId.
        /// </summary>
        private void setImageFileName(string imageUrl)
        {
            imageFileName = imageUrl;
            if (!string.IsNullOrEmpty(imageFileName))
            {
                // The 7-character "images/" prefix is stripped for display. acceptImageUrl adds it
                // back for names that contain no slash.
                if (imageFileName.StartsWith("images/")) imageFileName = imageFileName.Substring(7);
            }
            if (!String.IsNullOrEmpty(imageFileName))
            {
                string imgName = imageFileName;
                // Only the bare file name is used for the temp copy. "../x/images/a.png" becomes
                // Temp\a.png.
                if (imgName.Contains("/")) imgName = Path.GetFileName(imgName.Replace('/', '\\'));
                fullImageFileName = Path.Combine(infrastructure.DesignerPaths.Temp, imgName);
            }
            else
            {
                fullImageFileName = getEmptyImagePath();
                // Clearing the name also drops the identifier, so showImage will not look the old
                // image up by id.
                imageId = string.Empty;
            }
        }

        /// <summary>
        /// Only the background shorthand carries a colour. For background-image, BeforeControlShow
        /// hides the colour and gradient tabs.
        /// </summary>
        private bool getCanEditColor()
        {
            return (ElementName == "background");
        }

        /// <summary>
        /// With auto offered, an empty colour is shown as auto checked rather than as an empty
        /// combo. The combo then keeps its previous value.
        /// </summary>
        private void showColorValue(String value)
        {
            if (autoEnabled && String.IsNullOrEmpty(value))
            {
                chbAuto.Checked = true;
            }
            else
            {
                cbColors.CssValue = value;
            }
            // The handler is called directly so the panel state and the inherit label refresh even
            // when Checked did not change.
            chbAuto_CheckedChanged(chbAuto, EventArgs.Empty);
        }

        /// <summary>
        /// forPreview picks the combo's preview form of the colour over its saved form. Auto
        /// checked always gives an empty string, even in the preview.
        /// </summary>
        private string acceptColorValue(bool forPreview)
        {
            if (autoEnabled && chbAuto.Checked)
            {
                return string.Empty;
            }
            else
            {
                // With transparency allowed, no selection or Color.Transparent is written as the
                // keyword "transparent".
                if (transparentEnabled && (cbColors.SelectedItem == null || cbColors.SelectedItem is Color && ((Color)cbColors.SelectedItem) == Color.Transparent))
                    return "transparent";
                else
                {
                    if (!forPreview) return cbColors.CssValue;
                    else return cbColors.CssValueForPreview;
                }
            }
        }

        /// <summary>
        /// This maps the enum to the combo index in repeatValues order. An unmatched value selects
        /// repeat.
        /// </summary>
        private void showRepeatValue(BackgroundElement.RepeatEnum repeat)
        {
            int newIndex;

            switch (repeat)
            {
                case BackgroundElement.RepeatEnum.repeat:
                    newIndex = 0;
                    break;
                case BackgroundElement.RepeatEnum.repeatX:
                    newIndex = 1;
                    break;
                case BackgroundElement.RepeatEnum.repeatY:
                    newIndex = 2;
                    break;
                case BackgroundElement.RepeatEnum.norepeat:
                    newIndex = 3;
                    break;
                case BackgroundElement.RepeatEnum.inherit:
                    newIndex = 4;
                    break;
                default:
                    newIndex = 0;
                    break;
            }

            // Setting SelectedIndex fires cbRepeat_SelectedIndexChanged, which saves unless events
            // are locked.
            cbRepeat.SelectedIndex = newIndex;
        }

        /// <summary>
        /// This is the inverse of showRepeatValue. No selection (-1) reads as repeat.
        /// </summary>
        private BackgroundElement.RepeatEnum acceptRepeatValue()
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
                    return BackgroundElement.RepeatEnum.repeat; ;
            }
        }

        /// <summary>
        /// This builds the two-part CSS position from the combos. Any index outside 0–2, including
        /// -1, takes the custom branch and reads the number box.
        /// </summary>
        private string acceptPosition()
        {
            String retHorizontal, retVertical;
            retHorizontal = retVertical = String.Empty;
            string[] splitHorizontal, splitVertical;

            // Indexes 0–2 are the keywords. Index 3 means a custom value built from the number and
            // the unit box.
            if (cbPositionX.SelectedIndex >= 0 && cbPositionX.SelectedIndex < 3)
            {
                // The keyword list follows the first three combo items in order. Index 2 writes
                // "right" or "bottom" whatever text the combo item shows.
                splitHorizontal = "left;center;right".Split(';');
                retHorizontal = splitHorizontal[cbPositionX.SelectedIndex];
            }
            else
            {
                //zvoleno vlastní 
                retHorizontal = numToString(ceHorizontal.Value);
                // With no unit chosen, a nonzero number gets "px" and zero stays unitless. So 12.5
                // with no unit gives "12.5px", and 0 gives "0".
                if (cbHorizontalUnits.SelectedItem != null)
                    retHorizontal = retHorizontal + cbHorizontalUnits.SelectedItem.ToString();
                else if (retHorizontal != "0") retHorizontal = retHorizontal + "px";
            }

            if (cbPositionY.SelectedIndex >= 0 && cbPositionY.SelectedIndex < 3)
            {
                splitVertical = "top;center;bottom".Split(';');
                retVertical = splitVertical[cbPositionY.SelectedIndex];
            }
            else
            {
                //zvoleno vlastní
                retVertical = numToString(ceVertical.Value);
                if (cbVerticalUnits.SelectedItem != null)
                    retVertical = retVertical + cbVerticalUnits.SelectedItem.ToString();
                else if (retVertical != "0") retVertical = retVertical + "px";
            }

            // Horizontal always comes first, for example "left top" or "10px 50%".
            return retHorizontal + " " + retVertical;
        }

        /// <summary>
        /// With the invariant culture, 12.5 formats as "12.5" and zero as "0". acceptPosition
        /// compares the result with "0".
        /// </summary>
        private string numToString(double value)
        {
            // The invariant culture makes sure the decimal separator is always a dot in the CSS,
            // whatever the UI culture.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;

            return String.Format(culture, "{0}", value);
        }

        /// <summary>
        /// The result is -1 when the value is absent. showPosition uses that to switch to a custom
        /// value.
        /// </summary>
        private static int getIndexInArray(String value, String[] array)
        {
            return Array.IndexOf(array, value);
        }

        /// <summary>
        /// Digits, minus signs and dots form the number, and every other character goes to the
        /// unit. "-12.5px" gives -12.5 and "px". Text that does not parse yields 0.
        /// </summary>
        private double GetValueWithUnit(String val, ref string unit)
        {

            string unitstr = string.Empty;
            string valstr = string.Empty;
            // Characters are sorted one by one rather than split at a boundary, so "1e2px" yields
            // the number 12 and the unit "epx". An empty string yields 0 and an empty unit.
            for (int i = 0; i <= val.Length - 1; i++)
                if ("0123456789-.".IndexOf(val[i]) > -1) valstr = valstr + val[i]; else unitstr = unitstr + val[i];

            unit = unitstr;
            double result;
            if (double.TryParse(valstr, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
                return result;
            else
                return 0;
        }

        /// <summary>
        /// Keywords select their combo index. Anything else is split into a number and a unit and
        /// shown as a custom value at index 3.
        /// </summary>
        private void showPosition(String position)
        {
            if (!string.IsNullOrEmpty(position))
            {
                // The text is split on single spaces and only the first two tokens are used. "top
                // left" puts "top" in the horizontal slot, where it is not a keyword, so both
                // sides become custom values of 0.
                string[] positionarray = position.Split(' ');
                String horizontal, vertical;

                horizontal = positionarray[0];
                // A single-token position such as "right" implies a vertical of "center".
                vertical = "center";
                if (positionarray.Length > 1)
                    vertical = positionarray[1];

                string[] fromarrayhorizontal, fromarrayvertical;
                fromarrayhorizontal = "left;center;right".Split(';');
                fromarrayvertical = "top;center;bottom".Split(';');

                // An index of -1 fires the change handler, which hides the custom panel. The code
                // below shows it again for custom values.
                cbPositionX.SelectedIndex = getIndexInArray(horizontal, fromarrayhorizontal);
                cbPositionY.SelectedIndex = getIndexInArray(vertical, fromarrayvertical);

                string unit;
                //zvolena vlastni hodnota
                if (cbPositionX.SelectedIndex == -1)
                {
                    pnlHorizontalValue.Visible = true;
                    unit = string.Empty;
                    ceHorizontal.Value = GetValueWithUnit(horizontal, ref unit);
                    // The unit is matched in lower case against the unit list. A unit that is not
                    // in the list leaves the selection null.
                    cbHorizontalUnits.SelectedItem = unit.Trim().ToLower();
                    // Index 3 is set last, so the handler sees the custom entry and leaves the
                    // panel visible.
                    cbPositionX.SelectedIndex = 3;
                }
                if (cbPositionY.SelectedIndex == -1)
                {
                    pnlVerticalValue.Visible = true;
                    unit = string.Empty;
                    ceVertical.Value = GetValueWithUnit(vertical, ref unit);
                    cbVerticalUnits.SelectedItem = unit.Trim().ToLower();
                    cbPositionY.SelectedIndex = 3;
                }
            }
            else
            {
                // An empty position resets to left/top and hides both custom panels.
                cbPositionX.SelectedIndex = 0;
                cbPositionY.SelectedIndex = 0;
                pnlHorizontalValue.Visible = false;
                pnlVerticalValue.Visible = false;
            }
        }

        private BackgroundElement.AttachmentEnum acceptAttachment()
        {
            // Every index other than 0, including -1, maps to fixed.
            if (cbAttachment.SelectedIndex == 0)
                return BackgroundElement.AttachmentEnum.scroll;
            else return BackgroundElement.AttachmentEnum.fixed_;
        }

        /// <summary>
        /// Any enum value other than scroll selects index 1, fixed.
        /// </summary>
        private void showAttachment(BackgroundElement.AttachmentEnum value)
        {

            switch (value)
            {
                case BackgroundElement.AttachmentEnum.scroll:
                    cbAttachment.SelectedIndex = 0;
                    break;
                default:
                    cbAttachment.SelectedIndex = 1;
                    break;
            }
        }

        /// <summary>
        /// The value must not be null, because ToLower is called on it directly.
        /// </summary>
        private void showAttachment(string value)
        {
            // The string comparison ignores case. Any value other than "scroll" selects fixed.
            if (value.ToLower() == "scroll")
                cbAttachment.SelectedIndex = 0;
            else
                cbAttachment.SelectedIndex = 1;
        }

        /// <summary>
        /// This is the inverse of the prefix stripping in setImageFileName, so "a.png" becomes
        /// "images/a.png". An empty result means no image in the output.
        /// </summary>
        private string acceptImageUrl()
        {
            if (!String.IsNullOrEmpty(imageFileName))
            {
                // Names without a slash are stored relative to "images/". Paths with a slash, such
                // as those from another schema, are kept as they are.
                if (!imageFileName.Contains("/")) return "images/" + imageFileName;
                else return imageFileName;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// This returns the stored file whose original name plus extension equals the url's file
        /// name. The comparison is case-sensitive, so "A.PNG" does not match "a.png". The first
        /// match in list order wins.
        /// </summary>
        private SQLFile getFileByName(string imageName)
        {
            // The image list is built lazily on first lookup, and rebuilt after SchemaImageUpdated
            // has cleared it.
            if (allImages == null || allImages.Count == 0) LoadImages();

            if (string.IsNullOrEmpty(imageName))
                return null;
            else
            {
                string imgName = imageName;
                // Matching is on the bare file name plus extension, so any directory part of the
                // url is ignored.
                if (imgName.Contains("/"))
                {
                    imgName = Path.GetFileName(imgName.Replace('/', '\\'));
                }
                foreach (ImageListBoxImageHolder item in allImages)
                {

                    if (item.SqlFile != null)
                    {
                        if (item.SqlFile.OriginalFileName + item.SqlFile.OriginalExtension == imgName)
                        {
                            return item.SqlFile;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// This searches the same cached list by identifier name and returns the first matching
        /// entry's file.
        /// </summary>
        private SQLFile getFileById(string imageId)
        {
            if (allImages == null || allImages.Count == 0) LoadImages();

            foreach (ImageListBoxImageHolder item in allImages)
            {
                // An entry matches only when its identifier name equals imageId. The returned file
                // may be null when no SQL file is attached.
                if ((item.SqlFile != null) || (item.ImageIdentifier != null && item.ImageIdentifier.Name == imageId))
                {
                    if (item.ImageIdentifier.Name == imageId)
                    {
                        return item.SqlFile;
                    }
                }
            }
            return null;
        }
        #endregion


        /// <summary>
        /// The cache is dropped and the current image redrawn, and the lookup in showImage rebuilds
        /// the list from storage.
        /// </summary>
        public void SchemaImageUpdated()
        {
            // Dropping the cache forces the next lookup to reload the identifiers and files.
            allImages = null;
            showImage();
        }

        /// <summary>
        /// This overload is used after a pick, a clear, a schema image update or an identifier
        /// change.
        /// </summary>
        private void showImage()
        {
            SQLFile file = null;
            // A known image id takes precedence over the file name for this overload.
            if (!String.IsNullOrEmpty(imageId))
                file = getFileById(imageId);
            else
                if (!String.IsNullOrEmpty(imageFileName)) file = getFileByName(imageFileName);

            showImage(imageFileName, file);
        }
        private void showImage(String imageUrl)
        {
            SQLFile file = null;
            if (!String.IsNullOrEmpty(imageUrl)) file = getFileByName(imageUrl);
            // This overload tries the name first and falls back to the id.
            if ((file == null) && (!String.IsNullOrEmpty(imageId))) file = getFileById(imageId);
            showImage(imageUrl, file);
        }

        /// <summary>
        /// With a file, this shows its image and writes a copy to fullImageFileName. Without one,
        /// the picture is cleared and fullImageFileName points at the placeholder.
        /// </summary>
        private void showImage(String imageUrl, SQLFile file)
        {

            if (file != null)
            {
                System.Drawing.Image img = null;
                // The thumbnail is preferred over the full image for the preview box.
                if (file.IsThumbnailAssigned())
                    img = file.GetThumbnailAsImage();
                else
                    img = file.GetImageAsImage();

                if (img != null) pictureBox1.Image = img;
                else pictureBox1.Image = null;

                if (!DesignMode && img != null)
                {
                    // The temp copy is overwritten so the HTML preview, which loads it through a
                    // file URL, shows the current image. This is skipped in design mode.
                    if (File.Exists(fullImageFileName)) File.Delete(fullImageFileName);
                    img.Save(fullImageFileName);
                }
            }
            else
            {
                pictureBox1.Image = null;
                // Without a stored file the preview falls back to the placeholder image, even when
                // a name is set.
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
            // Clearing is enabled only when a stored file was actually found, not merely when a
            // name is set.
            btnClearImage.Enabled = (file != null);
        }

        /// <summary>
        /// The picture list and its event subscriptions are created only once, so the handlers are
        /// never attached twice.
        /// </summary>
        private void EnsurePictureList()
        {
            if (pictureList == null)
            {
                pictureList = new PictureList();
                pictureList.OnImageSelected += new EventHandler(pictureList_OnImageSelected);
                pictureList.ChangeButtonEnabled = true;
                pictureList.OnImageChanged += pictureList_OnImageChanged;
            }
            // The list stays hidden until PopUp shows it.
            pictureList.Visible = false;
        }

        void pictureList_OnImageChanged(object sender, SchemaImageEventArgs e)
        {
            if (OnSchemaImageChanged != null) OnSchemaImageChanged(this, e);
        }

        /// <summary>
        /// This takes the picked name, adds a cross-schema prefix when needed and stores the id. It
        /// then redraws, saves and previews outside any lock.
        /// </summary>
        void pictureList_OnImageSelected(object sender, EventArgs e)
        {
            imageFileName = pictureList.SelectedName;
            // The temp path uses the bare picked name, computed before any cross-schema prefix is
            // added.
            fullImageFileName = Path.Combine(infrastructure.DesignerPaths.Temp, imageFileName);

            Quaretix.InShop.LayoutModule.Image imageXml = pictureList.SelectedImage;
            // An image picked from a different schema is referenced by a relative path into that
            // schema's folder, for example "../dir/images/a.png".
            if (imageXml != null && imageXml.IDSchema != getSelectedSkin().IDSchema)
            {
                //vybrali jsme minipreview z jineho layoutu
                if (imageXml.Schema != null)
                {
                    imageFileName = "../" + imageXml.Schema.Directory + "/images/" + imageFileName;
                }
            }
            // The id is stored after the name, so showImage resolves the image by id.
            imageId = pictureList.SelectedImageId;
            showImage();
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// This is the string form of showRepeatValue, so "Repeat-X" matches nothing and selects
        /// repeat.
        /// </summary>
        private void setRepeatValue(string dummy)
        {
            bool found = false;
            // The comparison is case-sensitive because ignoreCase is false. An unknown value falls
            // back to index 0, "repeat".
            for (int i = 0; i <= repeatValues.Length - 1; i++)
                if (string.Compare(repeatValues[i], dummy, false) == 0)
                {
                    found = true;
                    cbRepeat.SelectedIndex = i;
                    break;

                }
            if (!found) cbRepeat.SelectedIndex = 0;
        }

        private string getRepeatValue()
        {
            // This requires a selection in 0–4. Index -1 would throw.
            return repeatValues[cbRepeat.SelectedIndex];
        }

        /// <summary>
        /// This localises the control and its gradient control, resets the image to the placeholder
        /// and rewrites the combo item texts, all under the lock.
        /// </summary>
        public void UpdateGUI()
        {
            lockEvents();
            try
            {
                // The gradient control gets the infrastructure before its own UpdateGUI, and this
                // control as its parent after that.
                backgroundGradientControl1.Infrastructure = infrastructure;
                backgroundGradientControl1.UpdateGUI();
                backgroundGradientControl1.ParentWindow = this;
                infrastructure.LanguageManager.LocalizeControl("Normal", this, @"BackgroundImage");
                cbColors.setInfrastructure(infrastructure);
                transparentName = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.TransparentColorName");

                lblRepeat.Text = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.lblRepeat");
                cbColors.TransparentName = transparentName;

                // The image name is cleared here, so a value loaded before UpdateGUI loses its
                // image. UpdateGUI has to run before the first value is loaded.
                imageFileName = string.Empty;
                fullImageFileName = getEmptyImagePath();

                // The placeholder image is written once into the temp folder. A failure to create
                // the folder is swallowed here, and only a failure to save is rethrown with the
                // path.
                if (!File.Exists(fullImageFileName) && !DesignMode)
                {
                    try
                    {
                        string folder = System.IO.Path.GetDirectoryName(fullImageFileName);
                        if (!System.IO.Directory.Exists(folder))
                        {
                            try { System.IO.Directory.CreateDirectory(folder); }
                            catch { }
                        }
                        if (System.IO.Directory.Exists(folder)) Resources.back_box50.Save(fullImageFileName);
                    }
                    catch (Exception Exc)
                    {
                        string ExceptionMessage = String.Format(@"Chyba při ukládání obrázku pozadí do souboru '{0}'", this.fullImageFileName);
                        throw new Exception(ExceptionMessage, Exc);
                    }

                }
                string btnClearImageToolTip = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.btnClearImage.ToolTip");
                toolTip1.SetToolTip(btnClearImage, btnClearImageToolTip);
                string btnPictureToolTip = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.pictureBox1.ToolTip");
                toolTip1.SetToolTip(pictureBox1, btnPictureToolTip);

                lblPosition.Text = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.lblPosition");

                // Item indexes 0–4 must stay in the same order as repeatValues and the RepeatEnum
                // mapping.
                cbRepeat.Items[0] = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.cbRepeat.Items:repeat");
                cbRepeat.Items[1] = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.cbRepeat.Items:repeat-x");
                cbRepeat.Items[2] = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.cbRepeat.Items:repeat-y");
                cbRepeat.Items[3] = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.cbRepeat.Items:no-repeat");
                cbRepeat.Items[4] = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.cbRepeat.Items:inherit");

                // Position items 0–2 follow the keyword order in acceptPosition and showPosition.
                // Item 3, the custom entry, keeps its designer text.
                cbPositionX.Items[0] = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.cbPositionX.Items:left");
                cbPositionX.Items[1] = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.cbPositionX.Items:center");
                cbPositionX.Items[2] = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.cbPositionX.Items:right");

                cbPositionY.Items[0] = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.cbPositionY.Items:top");
                cbPositionY.Items[1] = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.cbPositionY.Items:center");
                cbPositionY.Items[2] = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage.cbPositionY.Items:bottom");
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// The placeholder path is a fixed file name in the temp folder, and UpdateGUI writes the
        /// placeholder image there.
        /// </summary>
        private string getEmptyImagePath()
        {
            return System.IO.Path.Combine(infrastructure.DesignerPaths.Temp, @"backpos_box.png");
        }

        /// <summary>
        /// The image panel is re-parented on every call, so the same controls serve both the tabbed
        /// layout and the image-only layout.
        /// </summary>
        public void BeforeControlShow()
        {
            if (!getCanEditColor())
            {
                // For background-image the image panel is moved out of the tab control and the
                // tabs are hidden, leaving only image settings.
                pnlImageBase.Parent = this;
                tabControl1.Visible = false;
            }
            else
            {
                // The inherit hint is shown only when auto is both offered and checked.
                lblInheritFrom.Visible = chbAuto.Checked && autoEnabled;
                // The inherit hint needs CssXmlElement, which is dereferenced only when auto is
                // enabled and an inherit name is set.
                if (autoEnabled && !String.IsNullOrEmpty(CssXmlElement.Inherit))
                {
                    CssXmlElement inheritedElement = CssXmlElement.GetRoot().FindElement(CssXmlElement.Inherit, CssXmlElement.ElementName);
                    if (inheritedElement != null)
                    {
                        string msg = getText(@"lblInheritFrom");
                        lblInheritFrom.Text = String.Format(msg, inheritedElement.Name);
                    }
                    else
                        lblInheritFrom.Text = String.Empty;
                }
                else lblInheritFrom.Visible = false;

                pnlImageBase.Parent = tpImage;
                tabControl1.Visible = true;
            }
            backgroundGradientControl1.BeforeControlShow();
        }

        /// <summary>
        /// defaultValue must not be null, because setValue trims it first.
        /// </summary>
        public void SetDefaultValue()
        {
            lockEvents();
            try
            {
                // This runs under the lock so that per-control change handlers do not save or
                // preview halfway. A single save and preview follow once it is done.
                setValue(defaultValue);
                if (ElementName == "background-image")
                {
                    // background-image resets its companion properties to the CSS initial values.
                    setElementValue("background-repeat", "repeat");
                    setElementValue("background-position", "left top");
                    setElementValue("background-attachment", "scroll");

                    if (otherDefaultValues != null)
                    {
                        string name, value;
                        // Companions with no stored default are reset to an empty string.
                        foreach (string otherElement in OtherElements)
                        {
                            name = otherElement; value = string.Empty;
                            if (otherDefaultValues.ContainsKey(name))
                            {
                                value = otherDefaultValues[name];
                            }
                            SetElementDefaultValue(name, value);
                        }
                    }
                }
            }
            finally
            {
                unlockEvents();
            }
            // One save and one preview after the unlock cover every change made above.
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// A new array is built on every read.
        /// </summary>
        public string[] OtherElements
        {
            get
            {
                // Companion properties are written after the main value by getAllCss, in this
                // order.
                if (ElementName == "background-image")
                    return @"background-image-ident;background-repeat;background-position;background-attachment;filter".Split(';');
                else
                    return @"background-image-ident;filter".Split(';');
            }
        }

        /// <summary>
        /// Nastaveni jednotlivych CSS elementu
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

        private void setElementValue(string element, string value)
        {
            // Element names are matched case-insensitively. Unknown names are ignored.
            switch (element.ToLower())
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
                // A new identifier replaces imageId, and the image is redrawn by id first.
                case "background-image-ident":
                    imageId = value;
                    showImage();
                    break;
            }
        }

        public void SetElementDefaultValue(string element, string value)
        {
            // The dictionary is created on first use.
            if (otherDefaultValues == null) otherDefaultValues = new Dictionary<string, string>();

            // A repeated key overwrites the earlier default.
            if (otherDefaultValues.ContainsKey(element)) otherDefaultValues[element] = value;
            else otherDefaultValues.Add(element, value);
        }

        /// <summary>
        /// This returns the current text of one companion property for getAllCss.
        /// </summary>
        public string GetElementValue(string element)
        {
            // Without an image, every companion except filter is emitted empty, and
            // appendElementValue then omits it.
            if (string.IsNullOrEmpty(imageFileName) && element != @"filter")
            {
                return string.Empty;
            }
            else
            {
                // Unlike the filter check above, this switch ignores case, so "FILTER" with no
                // image still returns empty.
                switch (element.ToLower())
                {
                    case "background-repeat":
                        BackgroundElement.RepeatEnum repeat = acceptRepeatValue();
                        return BackgroundElement.repeatToString(repeat);
                    case "background-position":
                        return acceptPosition();
                    case "background-attachment":
                        BackgroundElement.AttachmentEnum att = acceptAttachment();
                        return BackgroundElement.attachmentToString(att);
                    case "background-image-ident":
                        return imageId;
                    case "filter":
                        // The filter is taken from the gradient only when a gradient value exists.
                        if (chkGradientEnabled.Checked && !string.IsNullOrEmpty(backgroundGradientControl1.Value))
                        {
                            return backgroundGradientControl1.GetElementValue(@"filter");
                        }
                        return String.Empty;
                    default: return string.Empty;
                }
            }
        }

        #region Priprava preview

        void ShowPreview()
        {
            // Nothing is rendered while values are being loaded. If the parent renders the preview
            // for this element itself, the local HTML is skipped.
            if (eventsLocked()) return;
            if (parentWindow.ShowPreview(CssXmlElement)) return;

            string pseudoHTML = string.Empty;

            string repeat, attachment, position, imageUrl, imageCode, colorValue, fallBackValue;
            // Without a gradient, the preview is a single element built from the image copy,
            // position, repeat, attachment and colour. With a gradient, it is built from the full
            // CSS text.
            if (!chkGradientEnabled.Checked)
            {
                position = acceptPosition();
                repeat = BackgroundElement.repeatToString(acceptRepeatValue());

                attachment = BackgroundElement.attachmentToString(acceptAttachment());
                // The preview loads the temp copy through a file URL, which needs forward slashes.
                imageUrl = "file:///" + fullImageFileName.Replace("\\", "/");
                colorValue = string.Empty;

                if (getCanEditColor())
                {
                    colorValue = acceptColorValue(true);
                    // A colour with no image drops the placeholder image from the preview, so only
                    // the colour shows.
                    if (string.IsNullOrEmpty(imageFileName) && !string.IsNullOrEmpty(colorValue)) imageUrl = string.Empty;
                }

                fallBackValue = FallBackValue;
                pseudoHTML = HTMLPreviewCodeGenerator.GenerateCodeForBackgroundImage(imageUrl, position, repeat, attachment, colorValue, fallBackValue);
            }
            else
            {
                // getAllCss(true) strips "images/" so that urls resolve next to the copies in the
                // temp folder.
                string css = getAllCss(true);
                pseudoHTML = HTMLPreviewCodeGenerator.GenerateCodeForBackgroundGradient(css, getText(@"PreviewGradientCaption", @"Barevný přechod"));
            }

            string previewFileName = getPreviewFileName("preview.htm");
            // The HTML is also written to the temp folder, outside design mode.
            if (!DesignMode) SaveTextFile(previewFileName, pseudoHTML);

            // The parent receives the HTML text itself. The file written above is not passed on.
            parentWindow.ShowPreview(pseudoHTML);
        }

        /// <summary>
        /// Only the file name is kept and placed in the temp folder, so "a/b.htm" becomes
        /// Temp\b.htm.
        /// </summary>
        private string getPreviewFileName(string fileName)
        {
            if (fileName.Contains(@"/")) fileName = Path.GetFileName(fileName.Replace('/', '\\'));

            return Path.Combine(Infrastructure.DesignerPaths.Temp, fileName);
        }

        /// <summary>
        /// The file is overwritten, not appended, using StreamWriter's default UTF-8 encoding.
        /// </summary>
        static void SaveTextFile(string fileName, string text)
        {

            using (StreamWriter writer = new StreamWriter(fileName, false))
            {
                writer.Write(text);
            }
        }

        #endregion

        #region ControlEvents

        private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            showPictureList();
        }

        private Skin getSelectedSkin()
        {
            return parentWindow.SelectedSkin;
        }

        /// <summary>
        /// The current skin and image name are passed to the list before it pops up.
        /// </summary>
        private void showPictureList()
        {
            EnsurePictureList();
            pictureList.SelectedSkin = getSelectedSkin();
            // The list pops up centred horizontally on the picture and shifted up by half its own
            // height.
            Point pt = new Point(pictureBox1.Left + pictureBox1.Width / 2, pictureBox1.Top - pictureList.Height / 2);
            pictureList.SelectedName = imageFileName;
            pictureList.PopUp(pt, this);
        }

        private void cbRepeat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads run under the lock, so these handlers save and preview only for user edits.
            if (eventsLocked()) return;
            SaveData();
            ShowPreview();
        }

        private void cbPositionX_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Panel visibility follows the combo even while locked, so values loaded by setValue
            // still show the custom panel.
            pnlHorizontalValue.Visible = cbPositionX.SelectedIndex == 3;
            if (eventsLocked()) return;
            // Focus moves to the number box only on a user change, not during a load.
            if (pnlHorizontalValue.Visible) ceHorizontal.Focus();
            SaveData();
            ShowPreview();
        }

        private void cbPositionY_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlVerticalValue.Visible = cbPositionY.SelectedIndex == 3;
            if (eventsLocked()) return;
            if (pnlVerticalValue.Visible) ceVertical.Focus();

            SaveData();
            ShowPreview();
        }

        private void cbAttachment_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Name, id and temp path are cleared together, so showImage finds no file and shows the
        /// empty panel. The cleared value is saved at once.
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

        /// <summary>
        /// The lookup key is "BackgroundImage." plus the key in the Normal section. An empty result
        /// gives defValue.
        /// </summary>
        private string getText(string key)
        {
            return getText(key, string.Empty);
        }

        private string getText(string key, string defValue)
        {
            string ret = infrastructure.LanguageManager.GetString("Normal", @"BackgroundImage." + key);
            if (string.IsNullOrEmpty(ret)) return defValue;
            else return ret;
        }

        private void RaiseCustomColorsChanged()
        {
            if (CustomColorsChanged != null) CustomColorsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The dialog stores colours as 0x00BBGGRR. R=1, G=2, B=3 gives 3·65536 + 2·256 + 1 =
        /// 197121. A colour not in the dialog list is never new.
        /// </summary>
        private bool isNewCustomColor(Color value, int[] dialogColors)
        {
            int argb = value.ToArgb();
            argb = value.B * 256 * 256 + value.G * 256 + value.R;
            int index = Array.IndexOf<int>(dialogColors, argb);
            if (index == -1) return false;
            else if (CustomColors == null) return true;
            else
            {
                int cindex = CustomColors.FindIndex(nc => nc.Value.ToArgb() == value.ToArgb());
                if (cindex == -1)
                {
                    return true;
                }
                else return false;
            }
        }

        private void colorValueChanged()
        {
            // The gradient's base colour is kept in sync before the lock check, so it follows
            // colour changes even while loading.
            backgroundGradientControl1.BaseColorValue = acceptColorValue(false);
            if (eventsLocked()) return;
            SaveData();
            ShowPreview();
        }

        string getFallBackValue()
        {
            // Auto and transparent produce no solid fallback colour.
            if (autoEnabled && chbAuto.Checked) return string.Empty;
            else if (cbColors.CssValueSolid == @"transparent") return string.Empty;
            else return cbColors.CssValueSolid;
        }
        #endregion
        #region ITransparent Members

        /// <summary>
        /// The flag is passed to the colour combo and the gradient control so that both treat
        /// transparency alike.
        /// </summary>
        public bool TransparentEnabled
        {
            get { return transparentEnabled; }
            set
            {
                transparentEnabled = value;
                setTransparentEnabled(value);
            }
        }

        private void setTransparentEnabled(bool value)
        {
            cbColors.TransparentEnabled = value;
            backgroundGradientControl1.TransparentEnabled = value;
        }

        /// <summary>
        /// This is the single solid colour written before the main value, or empty when auto or
        /// transparent is chosen.
        /// </summary>
        public string FallBackValue
        {
            get
            {
                return getFallBackValue();
            }
        }

        /// <summary>
        /// This is the non-preview form. getAllCss checks it for null before asking for the form it
        /// needs.
        /// </summary>
        public string[] FallBackValues
        {
            get
            {
                return getFallBackValues(false);
            }
        }

        private string[] getFallBackValues(bool forPreview)
        {
            // With a gradient and an image, each gradient fallback is emitted twice: once on its
            // own and once combined with the image.
            if (chkGradientEnabled.Checked && !string.IsNullOrEmpty(backgroundGradientControl1.Value))
            {
                string imageUrl = acceptImageUrl();
                // With a gradient but no image, the gradient control's own fallbacks are returned
                // unchanged.
                if (string.IsNullOrEmpty(imageUrl)) return backgroundGradientControl1.getFallBackValues(forPreview);

                // Preview files live in the temp folder next to the copied image, so the "images/"
                // prefix is dropped.
                if (forPreview) imageUrl = imageUrl.Replace(@"images/", "");

                string colorValue = acceptColorValue(forPreview);

                string urlValue = BackgroundElement.urlToString(imageUrl);

                // For the shorthand, the image is rendered with its repeat, position and
                // attachment instead of the bare url text.
                if (ElementName == "background")
                {
                    var backgroundValue = new BackgroundElement();
                    backgroundValue.ImageUrl = imageUrl;
                    backgroundValue.Repeat = acceptRepeatValue();
                    backgroundValue.Position = acceptPosition();
                    backgroundValue.Attachment = acceptAttachment();
                    urlValue = backgroundValue.RawValue;
                }
                string[] backFallBack = backgroundGradientControl1.getFallBackValues(forPreview);
                List<string> retval = new List<string>();
                foreach (string fbv in backFallBack)
                {
                    retval.Add(fbv);
                    // A plain colour fallback is followed by the image. Any other fallback goes
                    // after the colour and image as a second layer, for example "red url(a.png),
                    // fb".
                    if (!ColorCssValue.isColor(fbv))
                    {
                        retval.Add(colorValue + " " + urlValue + ", " + fbv);
                    }
                    else
                        retval.Add(fbv + " " + urlValue);
                }
                return retval.ToArray();
            }
            else
            {
                // Without a gradient there is at most the single solid colour, and null when there
                // is none.
                if (!string.IsNullOrEmpty(FallBackValue)) return new string[] { FallBackValue };
                else return null;
            }
        }

        #endregion

        #region ICssColorSettingComponent Members

        /// <summary>
        /// The same list object is handed to both child controls.
        /// </summary>
        public NamedColorList CustomColors
        {
            get { return _customColors; }
            set
            {
                _customColors = value;
                cbColors.CustomColors = value;
                backgroundGradientControl1.CustomColors = value;
            }
        }

        public List<DerivedNamedColor> PredefinedColors
        {
            get { return _predefinedColors; }
            set
            {
                _predefinedColors = value;
                cbColors.PredefinedColors = value;
                backgroundGradientControl1.PredefinedColors = value;
            }
        }

        #endregion

        private void numTransparency_ValueChanged(object sender, EventArgs e)
        {
        }

        private void tbColorCode_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {
        }

        /// <summary>
        /// This is also called directly by showColorValue. CssXmlElement must be set whenever the
        /// box is checked, because its Inherit is read.
        /// </summary>
        private void chbAuto_CheckedChanged(object sender, EventArgs e)
        {
            panelColor.Enabled = !chbAuto.Checked;
            if (chbAuto.Checked && !String.IsNullOrEmpty(CssXmlElement.Inherit))
            {
                lblInheritFrom.Visible = true;
                // The inherited element is looked up from the root by the Inherit name together
                // with this element's name.
                CssXmlElement inheritedElement = CssXmlElement.GetRoot().FindElement(CssXmlElement.Inherit, CssXmlElement.ElementName);
                if (inheritedElement != null)
                {
                    lblInheritFrom.Text = String.Format(getText(@"lblInheritFrom"), inheritedElement.Name);
                }
                else
                    lblInheritFrom.Text = String.Empty;
            }
            else lblInheritFrom.Visible = false;
            if (eventsLocked()) return;
            SaveData();
            ShowPreview();

        }

        /// <summary>
        /// Showing the overlay buttons cancels any pending delayed hide.
        /// </summary>
        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            if (timerPicture != null) timerPicture.Stop();
            btnSmallSelectPicture.Visible = true;
            btnClearImage.Visible = true;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            // The mouse can leave the picture onto the overlay buttons. In that case they stay
            // visible.
            Rectangle area = btnClearImage.Parent.RectangleToScreen(btnClearImage.Bounds);
            Rectangle area2 = btnSmallSelectPicture.Parent.RectangleToScreen(btnSmallSelectPicture.Bounds);
            Point curpos = Cursor.Position;

            if (!area.Contains(curpos) && !area2.Contains(curpos))
                hidePictureButtons();
        }

        private void hidePictureButtons()
        {
            if (timerPicture == null)
            {
                timerPicture = new Timer();
                // Hiding is delayed by 600 ms, and re-entering the picture stops the timer, so the
                // buttons do not flicker.
                timerPicture.Interval = 600;
                timerPicture.Tick += new EventHandler(timerPicture_Tick);
            }
            timerPicture.Stop();
            timerPicture.Start();
        }

        void timerPicture_Tick(object sender, EventArgs args)
        {
            timerPicture.Stop();
            btnSmallSelectPicture.Visible = false;
            btnClearImage.Visible = false;
        }

        /// <summary>
        /// This does the same as the hover handler, so the buttons appear as soon as the mouse
        /// enters.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            if (timerPicture != null) timerPicture.Stop();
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
        /// During loads this returns at once. Otherwise it normalises the typed number, picks a
        /// default unit, then saves and previews.
        /// </summary>
        private void ceHorizontal_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            CurrencyEdit ce = sender as CurrencyEdit;
            lockEvents();
            try
            {
                try
                {
                    // The typed text is normalised back into Value under the lock, so the
                    // resulting TextChanged does not recurse. Int32.MinValue means no usable
                    // number.
                    if ((ce.Value != ce.CurrentValue) && (ce.CurrentValue != Int32.MinValue))
                        ce.Value = ce.CurrentValue; //doupraveni na pouzitelne cislo
                }
                catch
                {
                }
            }
            finally
            {
                unlockEvents();
            }

            // The first nonzero custom number picks "px" if no unit is chosen yet.
            if ((ceHorizontal.Value != 0) && (ceHorizontal.Value != Int32.MinValue) && (cbHorizontalUnits.SelectedItem == null))
                cbHorizontalUnits.SelectedItem = "px";

            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// The steps are the same as in ceHorizontal_TextChanged, applied to the vertical box and
        /// unit.
        /// </summary>
        private void ceVertical_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            CurrencyEdit ce = sender as CurrencyEdit;
            lockEvents();
            try
            {
                try
                {
                    if ((ce.Value != ce.CurrentValue) && (ce.CurrentValue != Int32.MinValue))
                        ce.Value = ce.CurrentValue; //doupraveni na pouzitelne cislo
                }
                catch
                {
                }
            }
            finally
            {
                unlockEvents();
            }

            if ((ceVertical.Value != 0) && (ceVertical.Value != Int32.MinValue) && (cbVerticalUnits.SelectedItem == null))
                cbVerticalUnits.SelectedItem = "px";

            SaveData();
            ShowPreview();
        }

        private void cbHorizontalUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            SaveData();
            ShowPreview();
        }

        private void cbVerticalUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// The clear button's icon switches between black and grey with its Enabled state, which
        /// showImage sets.
        /// </summary>
        private void btnClearImage_EnabledChanged(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                if (btn.Enabled) btn.Image = Resources.close_black_8x8;
                else btn.Image = Resources.close_gray_8x8;
            }
        }

        private string appendElementValue(string originalValue, string elementName, string value)
        {
            string ret = originalValue;

            // "" + ("color", "red") gives "color: red". A second call adds "; background: x".
            // Empty values are skipped entirely.
            if (!string.IsNullOrEmpty(ret) && !string.IsNullOrEmpty(value)) ret += @"; ";
            if (!string.IsNullOrEmpty(value))
                ret = ret + elementName + ": " + value;

            return ret;
        }

        private string appendValue(string originalValue, string value, string separator)
        {
            string ret = originalValue;

            // The separator is added only between two non-empty parts, so "a" + "" stays "a".
            if (!string.IsNullOrEmpty(ret) && !string.IsNullOrEmpty(value)) ret += separator;
            if (!string.IsNullOrEmpty(value))
                ret = ret + value;

            return ret;
        }

        public string getAllCss()
        {
            return getAllCss(false);
        }

        /// <summary>
        /// This builds the full declaration text, with fallbacks, then the main value, then the
        /// companions, each joined by "; ".
        /// </summary>
        public string getAllCss(bool forPreview)
        {
            string ret = string.Empty;
            // Fallbacks are written before the main value, so the later and more capable
            // declaration wins where it is supported.
            if (FallBackValues != null)
            {
                // Each fallback becomes its own declaration of ElementName. With fallbacks "red"
                // and "x", the text starts "background: red; background: x".
                string[] fbvs = getFallBackValues(forPreview);
                for (int i = 0; i < fbvs.Length; i++)
                {
                    string fallBackValue = fbvs[i];
                    ret = appendElementValue(ret, ElementName, fallBackValue);
                }
            }

            string mainValue = Value;
            if (forPreview)
                mainValue = Value.Replace(@"images/", "");
            ret = appendElementValue(ret, ElementName, mainValue);

            // appendElementValue leaves out companions with empty values, so without an image only
            // filter can appear.
            foreach (string element in OtherElements)
            {
                ret = appendElementValue(ret, element, GetElementValue(element));
            }

            return ret;
        }

        private void btnRemoveCustom_Click(object sender, EventArgs e)
        {
        }

        #region [klavesove zkratky]

        /// <summary>
        /// Escape asks the parent window to select its parent and marks the key as handled.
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
        /// Escape returns to the parent panel unless the colour button is active or a combo list is
        /// open, where Escape closes the list instead.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // WParam holds the virtual-key code, and the current modifier keys are combined into
            // it.
            KeyEventArgs args = new KeyEventArgs(((Keys)(int)m.WParam) | ModifierKeys);

            // Only the key-down message acts. Other messages for Escape go on to the base
            // handling.
            if (args.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                // With focus on the colour button or on nothing, Escape is left to the base
                // handling.
                if ((ActiveControl != null) && (ActiveControl != btnSelectColor))
                {
                    bool canBack = true;

                    if (ActiveControl is ComboBox)
                    {
                        ComboBox cb = ActiveControl as ComboBox;
                        if (cb.DroppedDown) canBack = false;
                    }

                    if (canBack)
                    {
                        args.SuppressKeyPress = true;
                        args.Handled = true;

                        if (args.SuppressKeyPress)
                        {
                            // The queued character messages for the Escape key are removed so they
                            // are not delivered after the key was handled.
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }

                        if (args.Handled)
                        {
                            parentWindow.SelectParent();
                            return args.Handled;
                        }
                    }
                }
            }


            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// This discards queued messages in the given range for this window, unless the control is
        /// disposed.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (!this.IsDisposed)
            {
                MSG msg = new MSG();
                // Reading Handle creates the window handle if it does not exist yet.
                IntPtr wnd = this.Handle;
                // The final argument 1 removes each matched message. The loop runs until none of
                // that type remain.
                while (PeekMessage(ref msg, new HandleRef(this, wnd), msgMin, msgMax, 1))
                {
                }
            }
        }

        protected override bool ProcessKeyMessage(ref Message m)
        {
            if (m.WParam.Equals(new IntPtr(VK_ESCAPE)))
            {
            }

            return base.ProcessKeyMessage(ref m);
        }

        /// <summary>
        /// The field order follows the Win32 MSG layout that PeekMessage fills in.
        /// </summary>
        struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        } 
        #endregion

        /// <summary>
        /// A click on empty panel space moves focus into the page only when nothing inside has
        /// focus.
        /// </summary>
        private void pnlColorBase_Click(object sender, EventArgs e)
        {
            if (this.ActiveControl == null)
            {
                activate();
            }
        }

        /// <summary>
        /// On the colour tab, focus goes to the combo, or to the auto checkbox when auto is
        /// checked. On any other tab it goes to the select-picture button.
        /// </summary>
        private void activate()
        {
            if (tabControl1.SelectedTab == tpColor)
            {
                if (!chbAuto.Checked)
                {
                    if (cbColors.CanFocus) cbColors.Focus();
                }
                else
                {
                    if (chbAuto.CanFocus) chbAuto.Focus();
                }
            }
            else
            {
                if (btnSelectPicture.CanFocus) btnSelectPicture.Focus();
            }
        }

        private void panelColor_Click(object sender, EventArgs e)
        {
            activate();
        }

        /// <summary>
        /// Changing tabs moves focus into the new page only when nothing has focus.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ActiveControl == null) activate();
        }

        private void btnAddImage_Click(object sender, EventArgs e)
        {
            int newIndex = backgroundLayers.Count;

            // The caption counts from 0 using the current layer count.
            string tab = getText(@"ImageLayerTab", @"{0}. Obrázek");
            tab = string.Format(tab, newIndex);

            TabPage tp = new TabPage(tab);

            BackgroundImage bi = new BackgroundImage();

            backgroundLayers.Add(bi);

            tabControl1.TabPages.Add(tp);
        }

        private void btnAddGradient_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This passes through to the parent window, and gives null without one.
        /// </summary>
        public EnhCSSParser Parser
        {
            get
            {
                if (parentWindow != null) return parentWindow.Parser;
                else return null;
            }
        }

        /// <summary>
        /// Saves from child layer controls are reported as saves of this control, because the
        /// sender is replaced by this.
        /// </summary>
        public void SaveCssValue(ICssSettingsClientComponent sender)
        {
            if (ParentWindow != null) ParentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// A child's HTML is ignored, and this control rebuilds the preview from its own state.
        /// </summary>
        public void ShowPreview(string htmlCode)
        {
            ShowPreview();
        }

        /// <summary>
        /// This control never takes over the preview of a child's element, so it always returns
        /// false.
        /// </summary>
        public bool ShowPreview(CssXmlElement cssXmlElement)
        {
            return false;
        }

        /// <summary>
        /// This and the properties below pass through to the parent window and give null without
        /// one.
        /// </summary>
        public Skin SelectedSkin
        {
            get
            {
                if (ParentWindow != null) return ParentWindow.SelectedSkin;
                else return null;
            }
        }

        public Schema ActualSchema
        {
            get
            {
                if (ParentWindow != null) return ParentWindow.ActualSchema;
                else return null;
            }
        }

        public void SelectParent()
        {
            if (ParentWindow != null) ParentWindow.SelectParent();
        }

        /// <summary>
        /// This runs even during loads, since setValue toggles Checked under the lock. The warnings
        /// update either way, while colorValueChanged saves only when unlocked.
        /// </summary>
        private void chkGradientEnabled_CheckedChanged(object sender, EventArgs e)
        {
            backgroundGradientControl1.Enabled = chkGradientEnabled.Checked;
            if (chkGradientEnabled.Checked)
            {
                // CheckFallBackColor may raise OnWarning, and its items join the list because the
                // box is already checked.
                warningPanel1.AddInfo(getText(@"GradientCompatibilityWarning"));
                backgroundGradientControl1.CheckFallBackColor();
                warningPanel1.ShowFirst();
            }
            else
                warningPanel1.ClearAll();

            // Toggling the gradient re-sends the base colour and saves, so the output switches
            // between plain and gradient form.
            colorValueChanged();
        }

        private void backgroundGradientControl1_OnWarning(object sender, WarningEventArgs e)
        {
            // Warnings from the gradient control are shown only while the gradient is in use.
            if (chkGradientEnabled.Checked)
            {
                WarningItem wi = new WarningItem(e.Style, e.Message);
                warningPanel1.Items.Add(wi);
            }
        }

        /// <summary>
        /// This disposes the designer components. The base class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: it builds every child control, fills the combo items whose indexes the
        /// code relies on, and wires the change handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbRepeat = new System.Windows.Forms.ComboBox();
            this.cbPositionX = new System.Windows.Forms.ComboBox();
            this.cbPositionY = new System.Windows.Forms.ComboBox();
            this.cbAttachment = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlHorizontalValue = new System.Windows.Forms.Panel();
            this.cbHorizontalUnits = new System.Windows.Forms.ComboBox();
            this.ceHorizontal = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblHorizontal = new System.Windows.Forms.Label();
            this.pnlPosition = new System.Windows.Forms.Panel();
            this.pnlVerticalValue = new System.Windows.Forms.Panel();
            this.cbVerticalUnits = new System.Windows.Forms.ComboBox();
            this.ceVertical = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblVertical = new System.Windows.Forms.Label();
            this.panelColor = new System.Windows.Forms.Panel();
            this.btnRemoveCustom = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.numTransparency = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.lblTransparency = new System.Windows.Forms.Label();
            this.tbColorCode = new System.Windows.Forms.MaskedTextBox();
            this.lblColorCode = new System.Windows.Forms.Label();
            this.btnSelectColor = new System.Windows.Forms.Button();
            this.cbColors = new ColorCombo();
            this.lblSelectColor = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpColor = new System.Windows.Forms.TabPage();
            this.pnlColorBase = new System.Windows.Forms.Panel();
            this.lblInheritFrom = new System.Windows.Forms.Label();
            this.chbAuto = new System.Windows.Forms.CheckBox();
            this.tpImage = new System.Windows.Forms.TabPage();
            this.pnlImageBase = new System.Windows.Forms.Panel();
            this.underlineLabel2 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblPosition = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.btnSmallSelectPicture = new System.Windows.Forms.Button();
            this.lblImageName = new System.Windows.Forms.Label();
            this.btnClearImage = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblRepeat = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblAttachment = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.pnlEmptyPicture = new System.Windows.Forms.Panel();
            this.btnSelectPicture = new System.Windows.Forms.Button();
            this.tpGradient = new System.Windows.Forms.TabPage();
            this.backgroundGradientControl1 = new BackgroundGradientControl();
            this.pnlGradientEnabled = new System.Windows.Forms.Panel();
            this.chkGradientEnabled = new System.Windows.Forms.CheckBox();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.pnlHorizontalValue.SuspendLayout();
            this.pnlPosition.SuspendLayout();
            this.pnlVerticalValue.SuspendLayout();
            this.panelColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tpColor.SuspendLayout();
            this.pnlColorBase.SuspendLayout();
            this.tpImage.SuspendLayout();
            this.pnlImageBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlEmptyPicture.SuspendLayout();
            this.tpGradient.SuspendLayout();
            this.pnlGradientEnabled.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbRepeat
            // 
            this.cbRepeat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRepeat.FormattingEnabled = true;
            this.cbRepeat.Items.AddRange(new object[] {
            "repeat\t- opakovat\r v obou směrech",
            "repeat-x\t- opakovat v ose X",
            "repeat-y\t- opakovat v ose Y",
            "no-repeat\t- neopakovat",
            "inherit\t- dědit"});
            this.cbRepeat.Location = new System.Drawing.Point(293, 68);
            this.cbRepeat.Name = "cbRepeat";
            this.cbRepeat.Size = new System.Drawing.Size(188, 21);
            this.cbRepeat.TabIndex = 6;
            this.cbRepeat.SelectedIndexChanged += new System.EventHandler(this.cbRepeat_SelectedIndexChanged);
            // 
            // cbPositionX
            // 
            this.cbPositionX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPositionX.FormattingEnabled = true;
            this.cbPositionX.Items.AddRange(new object[] {
            "left",
            "center",
            "right",
            "custom"});
            this.cbPositionX.Location = new System.Drawing.Point(74, 6);
            this.cbPositionX.Name = "cbPositionX";
            this.cbPositionX.Size = new System.Drawing.Size(88, 21);
            this.cbPositionX.TabIndex = 9;
            this.cbPositionX.SelectedIndexChanged += new System.EventHandler(this.cbPositionX_SelectedIndexChanged);
            // 
            // cbPositionY
            // 
            this.cbPositionY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPositionY.FormattingEnabled = true;
            this.cbPositionY.Items.AddRange(new object[] {
            "top",
            "center",
            "down",
            "custom"});
            this.cbPositionY.Location = new System.Drawing.Point(74, 30);
            this.cbPositionY.Name = "cbPositionY";
            this.cbPositionY.Size = new System.Drawing.Size(88, 21);
            this.cbPositionY.TabIndex = 11;
            this.cbPositionY.SelectedIndexChanged += new System.EventHandler(this.cbPositionY_SelectedIndexChanged);
            // 
            // cbAttachment
            // 
            this.cbAttachment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAttachment.FormattingEnabled = true;
            this.cbAttachment.Items.AddRange(new object[] {
            "scroll\t- posouvat se stránkou",
            "fixed\t- neposouvat"});
            this.cbAttachment.Location = new System.Drawing.Point(293, 94);
            this.cbAttachment.Name = "cbAttachment";
            this.cbAttachment.Size = new System.Drawing.Size(188, 21);
            this.cbAttachment.TabIndex = 6;
            this.cbAttachment.SelectedIndexChanged += new System.EventHandler(this.cbAttachment_SelectedIndexChanged);
            // 
            // pnlHorizontalValue
            // 
            this.pnlHorizontalValue.Controls.Add(this.cbHorizontalUnits);
            this.pnlHorizontalValue.Controls.Add(this.ceHorizontal);
            this.pnlHorizontalValue.Location = new System.Drawing.Point(168, 6);
            this.pnlHorizontalValue.Name = "pnlHorizontalValue";
            this.pnlHorizontalValue.Size = new System.Drawing.Size(98, 25);
            this.pnlHorizontalValue.TabIndex = 13;
            // 
            // cbHorizontalUnits
            // 
            this.cbHorizontalUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHorizontalUnits.FormattingEnabled = true;
            this.cbHorizontalUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbHorizontalUnits.Location = new System.Drawing.Point(48, 1);
            this.cbHorizontalUnits.Name = "cbHorizontalUnits";
            this.cbHorizontalUnits.Size = new System.Drawing.Size(46, 21);
            this.cbHorizontalUnits.TabIndex = 5;
            this.cbHorizontalUnits.SelectedIndexChanged += new System.EventHandler(this.cbHorizontalUnits_SelectedIndexChanged);
            // 
            // ceHorizontal
            // 
            this.ceHorizontal.AutoUpdateInterval = 1500;
            this.ceHorizontal.AutoUpdateValue = false;
            this.ceHorizontal.CurrencyFormat = "{0}";
            this.ceHorizontal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceHorizontal.IgnoreDecimalSeparator = false;
            this.ceHorizontal.Location = new System.Drawing.Point(3, 1);
            this.ceHorizontal.MaxLength = 20;
            this.ceHorizontal.MinusValueEnabled = true;
            this.ceHorizontal.Name = "ceHorizontal";
            this.ceHorizontal.NullString = "(nezadáno)";
            this.ceHorizontal.NumberFormat = "#,##0.00";
            this.ceHorizontal.Size = new System.Drawing.Size(43, 20);
            this.ceHorizontal.TabIndex = 4;
            this.ceHorizontal.Text = "0";
            this.ceHorizontal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceHorizontal.TruncateNumberFormat = "#,##0.";
            this.ceHorizontal.Value = 0D;
            this.ceHorizontal.TextChanged += new System.EventHandler(this.ceHorizontal_TextChanged);
            // 
            // lblHorizontal
            // 
            this.lblHorizontal.AutoSize = true;
            this.lblHorizontal.Location = new System.Drawing.Point(2, 12);
            this.lblHorizontal.Name = "lblHorizontal";
            this.lblHorizontal.Size = new System.Drawing.Size(66, 13);
            this.lblHorizontal.TabIndex = 6;
            this.lblHorizontal.Text = "Horizontalne";
            // 
            // pnlPosition
            // 
            this.pnlPosition.Controls.Add(this.cbPositionX);
            this.pnlPosition.Controls.Add(this.cbPositionY);
            this.pnlPosition.Controls.Add(this.pnlVerticalValue);
            this.pnlPosition.Controls.Add(this.pnlHorizontalValue);
            this.pnlPosition.Controls.Add(this.lblVertical);
            this.pnlPosition.Controls.Add(this.lblHorizontal);
            this.pnlPosition.Location = new System.Drawing.Point(219, 5);
            this.pnlPosition.Name = "pnlPosition";
            this.pnlPosition.Size = new System.Drawing.Size(266, 58);
            this.pnlPosition.TabIndex = 14;
            // 
            // pnlVerticalValue
            // 
            this.pnlVerticalValue.Controls.Add(this.cbVerticalUnits);
            this.pnlVerticalValue.Controls.Add(this.ceVertical);
            this.pnlVerticalValue.Location = new System.Drawing.Point(168, 31);
            this.pnlVerticalValue.Name = "pnlVerticalValue";
            this.pnlVerticalValue.Size = new System.Drawing.Size(98, 26);
            this.pnlVerticalValue.TabIndex = 13;
            // 
            // cbVerticalUnits
            // 
            this.cbVerticalUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVerticalUnits.FormattingEnabled = true;
            this.cbVerticalUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbVerticalUnits.Location = new System.Drawing.Point(48, 1);
            this.cbVerticalUnits.Name = "cbVerticalUnits";
            this.cbVerticalUnits.Size = new System.Drawing.Size(46, 21);
            this.cbVerticalUnits.TabIndex = 8;
            this.cbVerticalUnits.SelectedIndexChanged += new System.EventHandler(this.cbVerticalUnits_SelectedIndexChanged);
            // 
            // ceVertical
            // 
            this.ceVertical.AutoUpdateInterval = 1500;
            this.ceVertical.AutoUpdateValue = false;
            this.ceVertical.CurrencyFormat = "{0}";
            this.ceVertical.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceVertical.IgnoreDecimalSeparator = false;
            this.ceVertical.Location = new System.Drawing.Point(3, 1);
            this.ceVertical.MaxLength = 20;
            this.ceVertical.MinusValueEnabled = true;
            this.ceVertical.Name = "ceVertical";
            this.ceVertical.NullString = "(nezadáno)";
            this.ceVertical.NumberFormat = "#,##0.00";
            this.ceVertical.Size = new System.Drawing.Size(43, 20);
            this.ceVertical.TabIndex = 7;
            this.ceVertical.Text = "0";
            this.ceVertical.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceVertical.TruncateNumberFormat = "#,##0.";
            this.ceVertical.Value = 0D;
            this.ceVertical.TextChanged += new System.EventHandler(this.ceVertical_TextChanged);
            // 
            // lblVertical
            // 
            this.lblVertical.AutoSize = true;
            this.lblVertical.Location = new System.Drawing.Point(3, 35);
            this.lblVertical.Name = "lblVertical";
            this.lblVertical.Size = new System.Drawing.Size(54, 13);
            this.lblVertical.TabIndex = 9;
            this.lblVertical.Text = "Vertikalne";
            // 
            // panelColor
            // 
            this.panelColor.Controls.Add(this.btnRemoveCustom);
            this.panelColor.Controls.Add(this.label2);
            this.panelColor.Controls.Add(this.numTransparency);
            this.panelColor.Controls.Add(this.lblTransparency);
            this.panelColor.Controls.Add(this.tbColorCode);
            this.panelColor.Controls.Add(this.lblColorCode);
            this.panelColor.Controls.Add(this.btnSelectColor);
            this.panelColor.Controls.Add(this.cbColors);
            this.panelColor.Controls.Add(this.lblSelectColor);
            this.panelColor.Location = new System.Drawing.Point(34, 34);
            this.panelColor.Name = "panelColor";
            this.panelColor.Size = new System.Drawing.Size(403, 70);
            this.panelColor.TabIndex = 15;
            this.panelColor.Click += new System.EventHandler(this.panelColor_Click);
            // 
            // btnRemoveCustom
            // 
            this.btnRemoveCustom.Location = new System.Drawing.Point(230, 4);
            this.btnRemoveCustom.Name = "btnRemoveCustom";
            this.btnRemoveCustom.Size = new System.Drawing.Size(22, 21);
            this.btnRemoveCustom.TabIndex = 13;
            this.btnRemoveCustom.Text = "×";
            this.btnRemoveCustom.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(382, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "%";
            // 
            // numTransparency
            // 
            this.numTransparency.Location = new System.Drawing.Point(333, 5);
            this.numTransparency.Name = "numTransparency";
            this.numTransparency.Size = new System.Drawing.Size(47, 20);
            this.numTransparency.TabIndex = 10;
            // 
            // lblTransparency
            // 
            this.lblTransparency.AutoSize = true;
            this.lblTransparency.Location = new System.Drawing.Point(263, 7);
            this.lblTransparency.Name = "lblTransparency";
            this.lblTransparency.Size = new System.Drawing.Size(63, 13);
            this.lblTransparency.TabIndex = 9;
            this.lblTransparency.Text = "Průhlednost";
            // 
            // tbColorCode
            // 
            this.tbColorCode.AsciiOnly = true;
            this.tbColorCode.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.tbColorCode.Location = new System.Drawing.Point(131, 34);
            this.tbColorCode.Mask = "\\#AAAAAA";
            this.tbColorCode.Name = "tbColorCode";
            this.tbColorCode.Size = new System.Drawing.Size(72, 20);
            this.tbColorCode.TabIndex = 7;
            this.tbColorCode.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.tbColorCode_MaskInputRejected);
            // 
            // lblColorCode
            // 
            this.lblColorCode.AutoSize = true;
            this.lblColorCode.Location = new System.Drawing.Point(2, 38);
            this.lblColorCode.Name = "lblColorCode";
            this.lblColorCode.Size = new System.Drawing.Size(55, 13);
            this.lblColorCode.TabIndex = 8;
            this.lblColorCode.Text = "Kód barvy";
            // 
            // btnSelectColor
            // 
            this.btnSelectColor.Location = new System.Drawing.Point(207, 4);
            this.btnSelectColor.Name = "btnSelectColor";
            this.btnSelectColor.Size = new System.Drawing.Size(22, 21);
            this.btnSelectColor.TabIndex = 6;
            this.btnSelectColor.Text = "…";
            this.btnSelectColor.UseVisualStyleBackColor = true;
            // 
            // cbColors
            // 
            this.cbColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColors.FormattingEnabled = true;
            this.cbColors.Location = new System.Drawing.Point(46, 4);
            this.cbColors.Name = "cbColors";
            this.cbColors.Size = new System.Drawing.Size(160, 21);
            this.cbColors.TabIndex = 5;
            // 
            // lblSelectColor
            // 
            this.lblSelectColor.AutoSize = true;
            this.lblSelectColor.Location = new System.Drawing.Point(3, 7);
            this.lblSelectColor.Name = "lblSelectColor";
            this.lblSelectColor.Size = new System.Drawing.Size(35, 13);
            this.lblSelectColor.TabIndex = 4;
            this.lblSelectColor.Text = "Barva";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpColor);
            this.tabControl1.Controls.Add(this.tpGradient);
            this.tabControl1.Controls.Add(this.tpImage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(42, 15);
            this.tabControl1.Location = new System.Drawing.Point(0, 34);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(582, 225);
            this.tabControl1.TabIndex = 16;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpColor
            // 
            this.tpColor.Controls.Add(this.pnlColorBase);
            this.tpColor.Location = new System.Drawing.Point(4, 19);
            this.tpColor.Name = "tpColor";
            this.tpColor.Padding = new System.Windows.Forms.Padding(3);
            this.tpColor.Size = new System.Drawing.Size(574, 202);
            this.tpColor.TabIndex = 1;
            this.tpColor.Text = "Color";
            this.tpColor.UseVisualStyleBackColor = true;
            // 
            // pnlColorBase
            // 
            this.pnlColorBase.Controls.Add(this.lblInheritFrom);
            this.pnlColorBase.Controls.Add(this.chbAuto);
            this.pnlColorBase.Controls.Add(this.panelColor);
            this.pnlColorBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlColorBase.Location = new System.Drawing.Point(3, 3);
            this.pnlColorBase.Name = "pnlColorBase";
            this.pnlColorBase.Size = new System.Drawing.Size(568, 196);
            this.pnlColorBase.TabIndex = 17;
            this.pnlColorBase.Click += new System.EventHandler(this.pnlColorBase_Click);
            // 
            // lblInheritFrom
            // 
            this.lblInheritFrom.AutoSize = true;
            this.lblInheritFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInheritFrom.Location = new System.Drawing.Point(239, 16);
            this.lblInheritFrom.Name = "lblInheritFrom";
            this.lblInheritFrom.Size = new System.Drawing.Size(0, 13);
            this.lblInheritFrom.TabIndex = 17;
            // 
            // chbAuto
            // 
            this.chbAuto.AutoSize = true;
            this.chbAuto.Location = new System.Drawing.Point(14, 16);
            this.chbAuto.Name = "chbAuto";
            this.chbAuto.Size = new System.Drawing.Size(214, 17);
            this.chbAuto.TabIndex = 16;
            this.chbAuto.Text = "Nenastavovat - ponechat automatickou";
            this.chbAuto.UseVisualStyleBackColor = true;
            this.chbAuto.CheckedChanged += new System.EventHandler(this.chbAuto_CheckedChanged);
            // 
            // tpImage
            // 
            this.tpImage.Controls.Add(this.pnlImageBase);
            this.tpImage.Location = new System.Drawing.Point(4, 19);
            this.tpImage.Name = "tpImage";
            this.tpImage.Padding = new System.Windows.Forms.Padding(3);
            this.tpImage.Size = new System.Drawing.Size(574, 202);
            this.tpImage.TabIndex = 0;
            this.tpImage.Text = "Image";
            this.tpImage.UseVisualStyleBackColor = true;
            // 
            // pnlImageBase
            // 
            this.pnlImageBase.AutoScroll = true;
            this.pnlImageBase.Controls.Add(this.cbRepeat);
            this.pnlImageBase.Controls.Add(this.underlineLabel2);
            this.pnlImageBase.Controls.Add(this.pnlPosition);
            this.pnlImageBase.Controls.Add(this.lblPosition);
            this.pnlImageBase.Controls.Add(this.btnSmallSelectPicture);
            this.pnlImageBase.Controls.Add(this.lblImageName);
            this.pnlImageBase.Controls.Add(this.btnClearImage);
            this.pnlImageBase.Controls.Add(this.cbAttachment);
            this.pnlImageBase.Controls.Add(this.pictureBox1);
            this.pnlImageBase.Controls.Add(this.lblRepeat);
            this.pnlImageBase.Controls.Add(this.lblAttachment);
            this.pnlImageBase.Controls.Add(this.pnlEmptyPicture);
            this.pnlImageBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImageBase.Location = new System.Drawing.Point(3, 3);
            this.pnlImageBase.Name = "pnlImageBase";
            this.pnlImageBase.Size = new System.Drawing.Size(568, 196);
            this.pnlImageBase.TabIndex = 15;
            // 
            // underlineLabel2
            // 
            this.underlineLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.underlineLabel2.GradientEndColor = System.Drawing.Color.Transparent;
            this.underlineLabel2.GradientHeight = 1;
            this.underlineLabel2.GradientLength = 80;
            this.underlineLabel2.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.underlineLabel2.LineStartLeft = 0;
            this.underlineLabel2.LineStartTop = 1;
            this.underlineLabel2.Location = new System.Drawing.Point(165, 61);
            this.underlineLabel2.Name = "underlineLabel2";
            this.underlineLabel2.Size = new System.Drawing.Size(135, 10);
            this.underlineLabel2.TabIndex = 115;
            // 
            // lblPosition
            // 
            this.lblPosition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblPosition.GradientEndColor = System.Drawing.Color.Transparent;
            this.lblPosition.GradientHeight = 0;
            this.lblPosition.GradientLength = 80;
            this.lblPosition.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblPosition.LineStartLeft = 0;
            this.lblPosition.LineStartTop = 16;
            this.lblPosition.Location = new System.Drawing.Point(165, 14);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(126, 18);
            this.lblPosition.TabIndex = 115;
            this.lblPosition.Text = "Pozice:";
            // 
            // btnSmallSelectPicture
            // 
            this.btnSmallSelectPicture.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnSmallSelectPicture.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSmallSelectPicture.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSmallSelectPicture.Image = Resources._3dots;
            this.btnSmallSelectPicture.Location = new System.Drawing.Point(128, 1);
            this.btnSmallSelectPicture.Margin = new System.Windows.Forms.Padding(0);
            this.btnSmallSelectPicture.Name = "btnSmallSelectPicture";
            this.btnSmallSelectPicture.Size = new System.Drawing.Size(18, 18);
            this.btnSmallSelectPicture.TabIndex = 116;
            this.btnSmallSelectPicture.UseVisualStyleBackColor = true;
            this.btnSmallSelectPicture.Visible = false;
            this.btnSmallSelectPicture.Click += new System.EventHandler(this.btnSmallSelectPicture_Click);
            // 
            // lblImageName
            // 
            this.lblImageName.Location = new System.Drawing.Point(3, 116);
            this.lblImageName.Name = "lblImageName";
            this.lblImageName.Size = new System.Drawing.Size(144, 23);
            this.lblImageName.TabIndex = 17;
            this.lblImageName.Text = "-";
            this.lblImageName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClearImage
            // 
            this.btnClearImage.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnClearImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearImage.Image = Resources.close_black_8x8;
            this.btnClearImage.Location = new System.Drawing.Point(111, 1);
            this.btnClearImage.Name = "btnClearImage";
            this.btnClearImage.Size = new System.Drawing.Size(18, 18);
            this.btnClearImage.TabIndex = 12;
            this.btnClearImage.UseVisualStyleBackColor = true;
            this.btnClearImage.Visible = false;
            this.btnClearImage.EnabledChanged += new System.EventHandler(this.btnClearImage_EnabledChanged);
            this.btnClearImage.Click += new System.EventHandler(this.btnClearImage_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(147, 116);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseHover += new System.EventHandler(this.pictureBox1_MouseHover);
            // 
            // lblRepeat
            // 
            this.lblRepeat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRepeat.GradientEndColor = System.Drawing.Color.Transparent;
            this.lblRepeat.GradientHeight = 1;
            this.lblRepeat.GradientLength = 80;
            this.lblRepeat.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblRepeat.LineStartLeft = 0;
            this.lblRepeat.LineStartTop = 18;
            this.lblRepeat.Location = new System.Drawing.Point(165, 70);
            this.lblRepeat.Name = "lblRepeat";
            this.lblRepeat.Size = new System.Drawing.Size(126, 19);
            this.lblRepeat.TabIndex = 115;
            this.lblRepeat.Text = "Opakovani:";
            // 
            // lblAttachment
            // 
            this.lblAttachment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblAttachment.GradientEndColor = System.Drawing.Color.Transparent;
            this.lblAttachment.GradientHeight = 1;
            this.lblAttachment.GradientLength = 80;
            this.lblAttachment.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblAttachment.LineStartLeft = 0;
            this.lblAttachment.LineStartTop = 18;
            this.lblAttachment.Location = new System.Drawing.Point(165, 96);
            this.lblAttachment.Name = "lblAttachment";
            this.lblAttachment.Size = new System.Drawing.Size(126, 20);
            this.lblAttachment.TabIndex = 115;
            this.lblAttachment.Text = "Skrolování:";
            // 
            // pnlEmptyPicture
            // 
            this.pnlEmptyPicture.Controls.Add(this.btnSelectPicture);
            this.pnlEmptyPicture.Location = new System.Drawing.Point(163, 1);
            this.pnlEmptyPicture.Name = "pnlEmptyPicture";
            this.pnlEmptyPicture.Size = new System.Drawing.Size(335, 127);
            this.pnlEmptyPicture.TabIndex = 18;
            this.pnlEmptyPicture.Visible = false;
            // 
            // btnSelectPicture
            // 
            this.btnSelectPicture.Location = new System.Drawing.Point(18, 15);
            this.btnSelectPicture.Name = "btnSelectPicture";
            this.btnSelectPicture.Size = new System.Drawing.Size(98, 23);
            this.btnSelectPicture.TabIndex = 0;
            this.btnSelectPicture.Text = "Vybrat obrázek...";
            this.btnSelectPicture.UseVisualStyleBackColor = true;
            this.btnSelectPicture.Click += new System.EventHandler(this.btnSelectPicture_Click);
            // 
            // tpGradient
            // 
            this.tpGradient.Controls.Add(this.backgroundGradientControl1);
            this.tpGradient.Controls.Add(this.pnlGradientEnabled);
            this.tpGradient.Location = new System.Drawing.Point(4, 19);
            this.tpGradient.Name = "tpGradient";
            this.tpGradient.Padding = new System.Windows.Forms.Padding(3);
            this.tpGradient.Size = new System.Drawing.Size(574, 202);
            this.tpGradient.TabIndex = 2;
            this.tpGradient.Text = "Gradient";
            this.tpGradient.UseVisualStyleBackColor = true;
            // 
            // backgroundGradientControl1
            // 
            this.backgroundGradientControl1.BackgroundAttachment = BackgroundElement.AttachmentEnum.scroll;
            this.backgroundGradientControl1.BackgroundPosition = "";
            this.backgroundGradientControl1.BackgroundRepeat = BackgroundElement.RepeatEnum.norepeat;
            this.backgroundGradientControl1.BaseColorValue = "rgba(255,255,255,0.00)";
            this.backgroundGradientControl1.CssXmlElement = null;
            this.backgroundGradientControl1.CustomColors = null;
            this.backgroundGradientControl1.DefaultValue = null;
            this.backgroundGradientControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundGradientControl1.ElementName = null;
            this.backgroundGradientControl1.Image = null;
            this.backgroundGradientControl1.ImageUrl = "";
            this.backgroundGradientControl1.Infrastructure = null;
            this.backgroundGradientControl1.Location = new System.Drawing.Point(3, 32);
            this.backgroundGradientControl1.Name = "backgroundGradientControl1";
            this.backgroundGradientControl1.ParentWindow = null;
            this.backgroundGradientControl1.Size = new System.Drawing.Size(568, 167);
            this.backgroundGradientControl1.StyleName = null;
            this.backgroundGradientControl1.TabIndex = 0;
            this.backgroundGradientControl1.TransparentEnabled = false;
            this.backgroundGradientControl1.Value = "";
            this.backgroundGradientControl1.OnWarning += new System.EventHandler<WarningEventArgs>(this.backgroundGradientControl1_OnWarning);
            // 
            // pnlGradientEnabled
            // 
            this.pnlGradientEnabled.Controls.Add(this.chkGradientEnabled);
            this.pnlGradientEnabled.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlGradientEnabled.Location = new System.Drawing.Point(3, 3);
            this.pnlGradientEnabled.Name = "pnlGradientEnabled";
            this.pnlGradientEnabled.Size = new System.Drawing.Size(568, 29);
            this.pnlGradientEnabled.TabIndex = 1;
            // 
            // chkGradientEnabled
            // 
            this.chkGradientEnabled.AutoSize = true;
            this.chkGradientEnabled.Location = new System.Drawing.Point(11, 11);
            this.chkGradientEnabled.Name = "chkGradientEnabled";
            this.chkGradientEnabled.Size = new System.Drawing.Size(86, 17);
            this.chkGradientEnabled.TabIndex = 0;
            this.chkGradientEnabled.Text = "Use gradient";
            this.chkGradientEnabled.UseVisualStyleBackColor = true;
            this.chkGradientEnabled.CheckedChanged += new System.EventHandler(this.chkGradientEnabled_CheckedChanged);
            // 
            // colorDialog
            // 
            this.colorDialog.FullOpen = true;
            // 
            // warningPanel1
            // 
            this.warningPanel1.AutoHide = true;
            this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
            this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel1.Location = new System.Drawing.Point(0, 0);
            this.warningPanel1.Name = "warningPanel1";
            this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel1.SelectedIndex = -1;
            this.warningPanel1.Size = new System.Drawing.Size(582, 34);
            this.warningPanel1.SoundForInfoEnabled = false;
            this.warningPanel1.SoundForLightWarningEnabled = false;
            this.warningPanel1.SoundsEnabled = false;
            this.warningPanel1.Style = default(WarningPanelStyle);
            this.warningPanel1.TabIndex = 2;
            this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            // 
            // CssBackgroundControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.warningPanel1);
            this.Name = "CssBackgroundControl";
            this.Size = new System.Drawing.Size(582, 259);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BackgroundImage_KeyDown);
            this.pnlHorizontalValue.ResumeLayout(false);
            this.pnlHorizontalValue.PerformLayout();
            this.pnlPosition.ResumeLayout(false);
            this.pnlPosition.PerformLayout();
            this.pnlVerticalValue.ResumeLayout(false);
            this.pnlVerticalValue.PerformLayout();
            this.panelColor.ResumeLayout(false);
            this.panelColor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tpColor.ResumeLayout(false);
            this.pnlColorBase.ResumeLayout(false);
            this.pnlColorBase.PerformLayout();
            this.tpImage.ResumeLayout(false);
            this.pnlImageBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlEmptyPicture.ResumeLayout(false);
            this.tpGradient.ResumeLayout(false);
            this.pnlGradientEnabled.ResumeLayout(false);
            this.pnlGradientEnabled.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
