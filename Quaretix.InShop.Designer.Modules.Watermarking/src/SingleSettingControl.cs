/*
 * Edits one WatermarkSetting through a WinForms panel with a text section, a logo section and a
 * live preview picture. Assigning WatermarkSetting copies the value into the private _setting,
 * rebuilds the list of changed field names from OriginalChangedFields and ParentSetting, and
 * pushes every field into the controls inside an event lock. User edits flow back through the
 * Changed handlers, which write into _setting and call valueChanged to record the name, redraw the
 * preview and raise OnValueChange, then bold the matching label. The lock counter and _initialized
 * keep programmatic updates from being reported as edits. Focusing a section gives it full height
 * and hides what no longer fits in the other.
 */
namespace Quaretix.InShop.Designer.Modules.Watermarking
{
    using Modules.Watermarking.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Quaretix.InShop.Designer;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.Languages;
    using Quaretix.InShop.Modules.Watermarking;

    [Quaretix.InShop.Designer.Languages.Localisation(ControlName = "SingleWatermarkSettingControl")]
    public partial class SingleSettingControl : UserControl
    {
        /// <summary>
        /// Carries one property change to OnValueChange listeners. property holds the setting name
        /// as a plain string such as "TextPosition", and oldValue and newValue are the boxed values
        /// before and after the edit, so a listener has to cast them to the setting's own type.
        /// </summary>
        public class ValueChangeEventArgs : EventArgs
        {
            public string property;
            public object oldValue;
            public object newValue;
            /// <summary>
            /// Defaults to true, and within this control only the LogoFileName report in
            /// imgLogoSelector_DataChanged passes false.
            /// </summary>
            public bool isFinal = true;
        }

        /// <summary>
        /// Raised from valueChanged after _setting already holds the new value and the preview has
        /// been redrawn, so a handler can read WatermarkSetting and get the edited state.
        /// </summary>
        public event EventHandler<ValueChangeEventArgs> OnValueChange;
        /// <summary>
        /// Raised only by setPreviewVisible, and only when the stored flag actually flips.
        /// </summary>
        public event EventHandler OnPreviewVisibleChanged;
        /// <summary>
        /// Raised only after the user picks a picture in the double-click dialog. Assigning
        /// PreviewFile from code does not raise it.
        /// </summary>
        public event EventHandler PreviewFileChanged;

        #region vars
        /// <summary>
        /// The PKNumericUpDown boxes are created with this container, and Dispose releases it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The working copy that every handler writes into. The WatermarkSetting getter returns
        /// this same instance, so a caller holding it sees later edits without reading the property
        /// again.
        /// </summary>
        private WatermarkSetting _setting = new WatermarkSetting();
        /// <summary>
        /// Names of the properties shown as changed (bold). setupChangedFields refills it and
        /// valueChanged adds to it, and it may hold the same name more than once.
        /// </summary>
        List<string> _changedFields = new List<string>();
        /// <summary>
        /// Stays false until the end of the constructor's locked block, which makes eventsLocked
        /// true during construction even without the counter.
        /// </summary>
        private bool _initialized = false;
        /// <summary>
        /// Starts true, so assigning a setting draws the preview until PreviewVisible is set to
        /// false.
        /// </summary>
        private bool _previewVisible = true;
        /// <summary>
        /// Starts true, so the first time the control becomes visible a preview is drawn even if
        /// none was requested before.
        /// </summary>
        private bool _previewNeeded = true;

        private DesignerInfrastructure _infrastructure;

        /// <summary>
        /// Read only by setupChangedFields, so it must be assigned before WatermarkSetting for its
        /// changed attributes to affect the bold labels.
        /// </summary>
        private WatermarkSetting _parentSetting =null;
        /// <summary>
        /// Path of the sample picture behind the preview. Null or empty selects the built-in
        /// resource image instead.
        /// </summary>
        private string _previewPictureFile;
        #endregion


        /// <summary>
        /// gbText and gbLogo are the two resizable sections inside panel1. The pnl panels inside
        /// them are shown or hidden both by combo choices and by the section's current height.
        /// </summary>
        private AVGradientPanel gbText;
        private AVGradientPanel pnlTextTitle;
        private System.Windows.Forms.PictureBox hlpTextMain;
        private System.Windows.Forms.TextBox tbText;
        private System.Windows.Forms.ComboBox cbTextType;
        private System.Windows.Forms.Label lblTextType;
        private System.Windows.Forms.CheckBox chkUseText;
        private System.Windows.Forms.ComboBox cbTextSizeType;
        private System.Windows.Forms.ComboBox cbTextPosition;
        private System.Windows.Forms.Label lblTextSizeType;
        private System.Windows.Forms.Label lblTextPosition;
        private System.Windows.Forms.ComboBox cbFontFamily;
        private System.Windows.Forms.Label lblFontFamily;
        private System.Windows.Forms.CheckBox chkItalic;
        private System.Windows.Forms.CheckBox chkBold;
        private System.Windows.Forms.Panel pnlTextTransparency;
        private System.Windows.Forms.CheckBox chkDropShadow;
        private System.Windows.Forms.Label lblTextEffect;
        private System.Windows.Forms.ComboBox cbTextEffect;
        private SelectColor selectColor1;
        private System.Windows.Forms.Label lblTextRotationSuffix;
        private System.Windows.Forms.Label lblTextRotation;
        private PKNumericUpDown numTextRotation;
        private System.Windows.Forms.Panel pnlTextRelSize;
        private System.Windows.Forms.Label lblTextRelSizeSuffix;
        private PKNumericUpDown numTextRelSize;
        private System.Windows.Forms.CheckBox chkAdjustColor;
        private System.Windows.Forms.Panel pnlTextAbsSize;
        private System.Windows.Forms.Label lblTextSize;
        private PKNumericUpDown numTextAbsSize;
        private System.Windows.Forms.Label lblTextSizeSuffix;
        private System.Windows.Forms.Panel pnlTextRotation;
        private System.Windows.Forms.Panel pnlEnabled;
        private System.Windows.Forms.CheckBox chkEnabled;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlPreview;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.CheckBox chkOutline;
        private System.Windows.Forms.Button btnShowOutline;
        private System.Windows.Forms.Button btnShowShadow;
        private System.Windows.Forms.Panel panelOutline;
        private System.Windows.Forms.ComboBox cbTextOutlineTransparency;
        private System.Windows.Forms.ComboBox cbTextOutlineStrength;
        private SelectColor selectOutlineColor;
        private System.Windows.Forms.Panel panelShadow;
        private SelectColor selectShadowColor;
        private System.Windows.Forms.ComboBox cbShadowStrength;
        private System.Windows.Forms.Panel pnlTextEmboss;
        private System.Windows.Forms.ComboBox cbTextEmbossStrength;
        private AVGradientPanel gbLogo;
        private System.Windows.Forms.CheckBox chkAdjustLogo;
        private System.Windows.Forms.Label lblLogoEffect;
        private System.Windows.Forms.ComboBox cbLogoEffect;
        private System.Windows.Forms.ComboBox cbLogoSizeType;
        private System.Windows.Forms.ComboBox cbLogoPosition;
        private System.Windows.Forms.Label lblLogoSizeType;
        private System.Windows.Forms.Label lblLogoPosition;
        private System.Windows.Forms.Label lblLogoFile;
        private AVGradientPanel avGradientPanel2;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.CheckBox chkUseLogo;
        private System.Windows.Forms.Panel pnlLogoRotation;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblLogoRotation;
        private PKNumericUpDown numLogoRotation;
        private System.Windows.Forms.Panel pnlLogoRelSize;
        private System.Windows.Forms.Label lblLogoRelSizeSuffix;
        private PKNumericUpDown numLogoRelSize;
        private System.Windows.Forms.Panel pnlLogoAbsSize;
        private System.Windows.Forms.Label lblLogoAbsSize;
        private PKNumericUpDown numLogoAbsSize;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel pnlLogoEmboss;
        private System.Windows.Forms.ComboBox cbLogoEmbossStrength;
        private Designer.ImageSelector.ImageFileControl imgLogoSelector;
        private System.Windows.Forms.Panel pnlLogoTransparency;
        private System.Windows.Forms.Label lblLogoTransparencyProc;
        private System.Windows.Forms.Label lblLogoTransparency;
        private PKNumericUpDown numLogoTransparency;

        /// <summary>
        /// When this stays null, logo files are not uploaded and the preview renders without a
        /// logo, but LogoFileName is still stored.
        /// </summary>
        Designer.SQLFS.SQLFileSystem sqlFileSystem;
        #region new code
        

        /// <summary>
        /// Plain accessor. Setting it does not redraw the preview, so a logo becomes visible only
        /// on the next preview refresh.
        /// </summary>
        public Designer.SQLFS.SQLFileSystem SqlFileSystem
        {
            get => sqlFileSystem; set => sqlFileSystem = value;
        }
        /// <summary>
        /// Stores the chosen logo. If the file exists on disk and a SQL file system is attached,
        /// the previous stored logo (LogoID) is deleted first and the new file is uploaded under a
        /// fresh ID. Only the bare file name is kept in LogoFileName.
        /// </summary>
        private void imgLogoSelector_DataChanged(object sender, EventArgs e)
        {
            // showSetting assigns imgLogoSelector.FileName while locked, so this early return
            // keeps that assignment from uploading the file again.
            if (eventsLocked) return;
            // Both previous values are captured before any change. The ID is needed to delete the
            // old stored file, and both go into the change reports.
            string preFileName = _setting.LogoFileName;
            string preLogoID = _setting.LogoID;


            // The selector's full path is stored first. It is cut down to the bare name after the
            // upload block.
            _setting.LogoFileName = imgLogoSelector.FileName;
            // When the name does not point to an existing file, nothing is uploaded and LogoID
            // keeps its old value.
            if (System.IO.File.Exists(imgLogoSelector.FileName))
            {//nahrát do sqlfile

                // For C:\img\logo.png this gives logo.png as the name and .png as the extension,
                // including the leading dot.
                string filename = System.IO.Path.GetFileName(imgLogoSelector.FileName);
                string extension = System.IO.Path.GetExtension(imgLogoSelector.FileName);
                if (sqlFileSystem != null)
                {
                    // The old file is deleted before the new one is created, so at most one stored
                    // logo per setting is left behind.
                    if (!string.IsNullOrEmpty(preLogoID))
                        sqlFileSystem.DeleteFile(preLogoID);
                    // The new entry is created with the bare name, the extension and the source
                    // path at the global-settings level, under a section key taken from the hash
                    // code of the fixed string.
                    Designer.SQLFS.SQLFile file = sqlFileSystem.CreateFile(filename, extension, imgLogoSelector.FileName, SQLFS.SQLLevels.GlobalSettSection, "WATERMARKING".GetHashCode());
                    file.AssignDataFromFile(imgLogoSelector.FileName);
                    // The ID is kept as a string, and showPreview passes it to GetFileByID to load
                    // the logo image.
                    _setting.LogoID = file.ID.ToString();
                }
            }
            // This strips the directory in every case, including when no upload happened. For
            // example, C:\img\logo.png becomes logo.png.
            _setting.LogoFileName = System.IO.Path.GetFileName(_setting.LogoFileName);

            // The file-name change is reported as not final. The LogoID report right after it is
            // the one listeners treat as final.
            valueChanged("LogoFileName", preFileName, _setting.LogoFileName, false);
            // LogoID is reported even when no upload happened, in which case the old and new
            // values are the same ID.
            valueChanged("LogoID", preLogoID, _setting.LogoID);
            // The label is restyled after both reports, because valueChanged has already added
            // LogoFileName to the changed list by then.
            showChanged(lblLogoFile, "LogoFileName");
        }

        /// <summary>
        /// A preview requested while the control was hidden is only flagged in _previewNeeded, so
        /// it is drawn here once the control becomes visible.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // The base call runs first so VisibleChanged subscribers are notified before the
            // possibly slow preview rendering.
            base.OnVisibleChanged(e);

            // All three must hold. For example, a control shown while PreviewVisible is false
            // leaves _previewNeeded set for a later draw.
            if (this.Visible && _previewVisible && _previewNeeded)
                showPreview();

        }
        #region PauseControls
        //pokud => 0 => odblokovane eventy
        Int32 eventsLock = 0;

        /// <summary>
        /// Handlers check this before touching _setting. It is true while any lockEvents call is
        /// still open, and also before the constructor has finished, so designer defaults and combo
        /// presets never get reported as user edits.
        /// </summary>
        private bool eventsLocked
        {
            get
            {
                return(eventsLock>0 || !_initialized);
            }
        }

        /// <summary>
        /// Calls nest. Each lockEvents must be paired with an unlockEvents in a finally block, or
        /// every handler stays silent for good.
        /// </summary>
        private void lockEvents()
        {
            eventsLock++;
        }

        /// <summary>
        /// The counter stops at zero, so an extra unlock cannot turn into a negative count that a
        /// later lock would fail to balance.
        /// </summary>
        private void unlockEvents()
        {
            if (eventsLock > 0) eventsLock--;
        }
        #endregion
        #endregion

        /// <summary>
        /// Only the IsShowing property reads or writes this. showPreview tests Visible, not this
        /// flag.
        /// </summary>
        bool _isShowing = true;

        public SingleSettingControl()
        {
            // The presets below fire SelectedIndexChanged. The lock and the still-false
            // _initialized keep those events from writing into _setting or raising OnValueChange.
            lockEvents();
            try
            {
                // InitializeComponent attaches the designer handlers and sets starting values such
                // as numTextAbsSize 24 and numLogoRelSize 40. Those raise ValueChanged while the
                // lock is held, so they are ignored.
                InitializeComponent();
                // These indexes only set the starting view. showSetting overwrites them as soon as
                // a WatermarkSetting is assigned.
                cbTextType.SelectedIndex = 0;
                // Index 0 is automatic size, which shows pnlTextRelSize and hides pnlTextAbsSize
                // through the handler's visibility lines.
                cbTextSizeType.SelectedIndex = 0;
                // Index 5 maps to PositionBottomTop, the position that hides the rotation panel.
                cbTextPosition.SelectedIndex = 5;
                // Index 0 is the transparency effect, which shows pnlTextTransparency and hides
                // pnlTextEmboss.
                cbTextEffect.SelectedIndex = 0;

                // Index 0 selects the first family in the designer list. showSetting replaces it
                // with the stored family.
                cbFontFamily.SelectedIndex = 0;

                // The colour pickers are wired here rather than in InitializeComponent, and they
                // still hit the lock during construction.
                selectColor1.OnDataChanged += new EventHandler(selectColor1_OnDataChanged);
                selectShadowColor.OnDataChanged += new EventHandler(selectShadowColor_OnDataChanged);
                selectOutlineColor.OnDataChanged += new EventHandler(selectOutlineColor_OnDataChanged);
                selectColor1.OnCodeVisibleChanged += new EventHandler(selectColor1_OnCodeVisibleChanged);


                // Both events go to the same handler, so a single user action may report the logo
                // change twice.
                imgLogoSelector.DataChanged += new EventHandler(imgLogoSelector_DataChanged);
                imgLogoSelector.FileSelected += new EventHandler(imgLogoSelector_DataChanged);
                // The logo selector takes its infrastructure from InstanceInfo at construction.
                // The Infrastructure property of this control later reaches only selectColor1.
                imgLogoSelector.Infrastructure = InstanceInfo.Infrastructure;
                // This is set inside the locked block. Handlers start working only after the lock
                // below is released.
                _initialized = true;
            }
            finally
            {
                unlockEvents();
            }

        }

        public DesignerInfrastructure Infrastructure
        {
            get { return _infrastructure; }
            // Assigning the infrastructure also localizes the whole control and hands the
            // infrastructure to the text colour picker.
            set
            {
                _infrastructure = value;
                // UpdateGUI does nothing when the value is null, so clearing the infrastructure
                // leaves the current captions in place.
                UpdateGUI();
            }
        }
        /// <summary>
        /// Reads and writes chkEnabled's caption directly, with no state of its own.
        /// </summary>
        public string CheckEnabledText
        {
            get
            {
                return chkEnabled.Text;
            }
            set
            {
                chkEnabled.Text = value;
            }
        }
        public WatermarkSetting WatermarkSetting
        {
            get { return _setting; }
            // A non-null value is copied into the existing _setting instance, so the caller's
            // object is never held or modified later. Null replaces the setting with a fresh
            // default instance.
            set
            {
                if (value != null) value.CopyTo(_setting); else _setting = new WatermarkSetting();
                // The changed-field list must be rebuilt before showSetting, because showSetting
                // bolds labels according to it.
                setupChangedFields();

                // showSetting runs under the event lock, so filling the controls does not report
                // changes back.
                showSetting();
                if (_previewVisible)
                    showPreview();
            }
        }

        /// <summary>
        /// Setting this does not refresh the view. The new parent takes effect on the next
        /// WatermarkSetting assignment.
        /// </summary>
        public WatermarkSetting ParentSetting
        {
            get { return _parentSetting; }
            set { _parentSetting = value; }
        }
        /// <summary>
        /// Extra field names to start as changed. It is read only by setupChangedFields.
        /// </summary>
        string[] fieldsChanged;

        public string[] OriginalChangedFields
        {
            get => fieldsChanged; set => fieldsChanged = value;
        }
        public bool TextCheckVisible
        {
            get { return chkUseText.Visible; }
            // When the checkbox is hidden, its caption moves into the title panel so the section
            // still has a heading.
            set
            {
                chkUseText.Visible = value;
                if (value == false)
                    pnlTextTitle.Text = chkUseText.Text;
                else
                    pnlTextTitle.Text = " ";

            }
        }

        /// <summary>
        /// The setter goes through setPreviewVisible, which also shows or hides pnlPreview.
        /// </summary>
        public bool PreviewVisible
        {
            get => _previewVisible;
            set => setPreviewVisible(value);
        }

        /// <summary>
        /// The setter stores the path without checking it. getPreviewImage opens the file on the
        /// next draw, and PreviewFileChanged is not raised.
        /// </summary>
        public string PreviewFile
        {
            get
            {
                return _previewPictureFile;
            }
            set
            {
                _previewPictureFile = value;
                if (_previewVisible)
                    showPreview();
            }
        }

        /// <summary>
        /// Setting this to true draws a preview that was postponed while the control was hidden.
        /// </summary>
        public bool IsShowing { get => _isShowing;
            set
            {
                _isShowing = value;
                if (_isShowing && _previewVisible && _previewNeeded)
                    showPreview();
            }
        }

        /// <summary>
        /// Only selectColor1 gets the infrastructure. selectOutlineColor and selectShadowColor keep
        /// the null set in InitializeComponent.
        /// </summary>
        private void UpdateGUI()
        {
            if (_infrastructure != null)
            {
                selectColor1.Infrastructure = _infrastructure;
                _infrastructure.LanguageManager.LocalizeControl(this);
            }
        }

        /// <summary>
        /// Every caller except the logo file-name step goes through this overload, so their reports
        /// are final.
        /// </summary>
        private void valueChanged(string property, object oldValue, object newValue)
        {
            valueChanged(property, oldValue, newValue, true);
        }
        /// <summary>
        /// Records the property as changed, only once per name, redraws the preview and notifies
        /// listeners. The final flag lets a listener tell an intermediate step from the last step
        /// of one user action.
        /// </summary>
        private void valueChanged(string property, object oldValue, object newValue, bool final)
        {
            //protoze pokud vracim zpet ze checkbox na null jako ze jsem to nemenil (i kdyz tam byl jiny), tak to nechci v tom priste vyhodnocovat jako zmena
            if (oldValue != newValue && _changedFields.IndexOf(property) == -1)
            {
                // The name is added only once, so the list does not grow with repeated edits of
                // the same field.
                _changedFields.Add(property);
            }
            // The preview is redrawn before listeners are told, so a listener that reads the
            // preview sees the new state.
            if (_previewVisible)
                showPreview();
            // Without a subscriber, the change is still recorded and previewed.
            if (OnValueChange != null)
            {
                ValueChangeEventArgs e = new ValueChangeEventArgs();
                e.property = property;
                e.oldValue = oldValue;
                e.newValue = newValue;
                e.isFinal = final;

                OnValueChange(this, e);
            }
        }

        /// <summary>
        /// The changed set is the union of the explicitly supplied fields and those the parent
        /// setting reports as changed. Duplicates can occur, which is harmless because lookups only
        /// test for presence.
        /// </summary>
        private void setupChangedFields()
        {
            // Clearing drops the names that user edits added earlier, so each assigned setting
            // starts with only the supplied and inherited names.
            if (_changedFields == null) _changedFields = new List<string>();
            _changedFields.Clear();
            if (OriginalChangedFields != null)
                _changedFields.AddRange(OriginalChangedFields);
            if (_parentSetting != null)
            {
                // The inherited names come from the static getChangedAttributes applied to the
                // parent, not from this control's own _setting.
                _changedFields.AddRange(Quaretix.InShop.Modules.Watermarking.WatermarkSetting.getChangedAttributes(_parentSetting));
            }

        }

        /// <summary>
        /// The property may be a comma-separated list that shares one label, such as
        /// "UseDomainNameAsText,Text". The label is bold if any listed name is changed, and the
        /// first changed name is passed on.
        /// </summary>
        private void showChanged(Control control, string property)
        {
            // A null or empty name leaves the control's font untouched.
            if (string.IsNullOrEmpty(property)) return;
            bool isChanged = false;
            string actualChangedProperty = property;
            //co kdyz property obsahuje carku?
            if (property.Contains(','))
            {
                // The items are not trimmed, so names must be joined without spaces. For example,
                // "UseDomainNameAsText, Text" would look up " Text".
                string[] properties = property.Split(new char[] { ',' });
                foreach (string property_item in properties)
                {
                    // isChanged is overwritten on each pass, so after the loop it is true only
                    // when the break was reached.
                    isChanged = _changedFields != null && _changedFields.IndexOf(property_item) != -1;
                    if (isChanged)
                    {
                        // When no listed name is changed, actualChangedProperty keeps the whole
                        // comma-separated string, which matters only for the SelectColor caption
                        // choice.
                        actualChangedProperty = property_item;
                        break; //foreach
                    }

                }
            }
            else
            {

                isChanged = _changedFields != null && _changedFields.IndexOf(property) != -1;
            }
            // The name passed on chooses which SelectColor caption is restyled. For other
            // controls, only the flag counts.
            showChanged(control, isChanged, actualChangedProperty);
        }

        /// <summary>
        /// Bold marks a changed value and regular marks an inherited one. The font is replaced only
        /// when the style actually differs, so unchanged controls keep their font object.
        /// </summary>
        private void showChanged(Control control, bool isChanged, string property)
        {
            // The comparison is on the whole style, so a control whose font is Bold and Italic
            // counts as differing from both Regular and Bold.
            FontStyle newStyle = FontStyle.Regular;
            if (isChanged) newStyle = FontStyle.Bold;
            if (newStyle != control.Font.Style)
            {

                // A SelectColor has separate captions, so its own Font is never touched. Only the
                // caption that matches the property is restyled.
                if (!(control is SelectColor))
                {
                    // Building from the current font keeps its family and size and changes only
                    // the style.
                    control.Font = new Font(control.Font, newStyle);
                }
                else
                {//(control is SelectColor)
                    SelectColor color = control as SelectColor;
                    // The caption is chosen by name. Any property whose name contains
                    // "transparency" styles the transparency label, and every other property
                    // styles the colour label.
                    if (property != null && property.ToLower().Contains("transparency"))
                    {
                        // The caption font is built from the picker's own Font, so the caption
                        // takes the picker's family and size with the new style.
                        color.TransparencyLabelFont = new Font(control.Font, newStyle);
                    }
                    else
                    {
                        color.ColorLabelFont = new Font(control.Font, newStyle);
                    }
                }
            }
        }

        /// <summary>
        /// Pushes every field of _setting into the controls. It runs under the event lock, so the
        /// resulting Changed events do not echo back as edits. It ends by redrawing the preview and
        /// colouring the text box if the text is invalid.
        /// </summary>
        private void showSetting()
        {
            lockEvents();
            try
            {
                // Each value is followed by showChanged on its label, so bolding matches the list
                // rebuilt just before showSetting runs.
                chkEnabled.Checked = _setting.Enabled;
                showChanged(chkEnabled, "Enabled");
                chkUseText.Checked = _setting.UseText;


                // Index 0 is the domain name and index 1 is own text, the same mapping
                // acceptUseDomainNameAsText reads back.
                if (_setting.UseDomainNameAsText)
                    cbTextType.SelectedIndex = 0;
                else
                    cbTextType.SelectedIndex = 1;
                // The stored text is shown even when the domain name is used, so switching to own
                // text brings back the stored value.
                tbText.Text = _setting.Text;
                showChanged(lblTextType, "UseDomainNameAsText,Text");



                // An unknown position maps to index 0, so it is displayed as top-left.
                cbTextPosition.SelectedIndex = getPositionAsComboIndex(_setting.TextPosition);
                showChanged(lblTextPosition, "TextPosition");
                // The designer sets this box's range to -90 to 90 in steps of 5, and the stored
                // rotation has to fall in that range.
                numTextRotation.Value = _setting.TextRotation;
                showChanged(lblTextRotation, "TextRotation");



                if (_setting.TextAutoSize)
                    cbTextSizeType.SelectedIndex = 0;
                else
                    cbTextSizeType.SelectedIndex = 1;

                showChanged(lblTextSizeType, "TextAutoSize");
                // The relative width is shown as a whole-number percentage of the image width.
                numTextRelSize.Value = _setting.TextWidthRel;
                showChanged(numTextRelSize, "TextWidthRel");
                // TextSize is a float, and it is converted to decimal for the box, whose designer
                // maximum is 2000.
                numTextAbsSize.Value = (decimal)_setting.TextSize;
                showChanged(lblTextSize, "TextSize");

                // An unknown family is appended to the list before it is selected, so it still
                // shows.
                showFontFamily(_setting.FontFamily);
                showChanged(lblFontFamily, "FontFamily");
                chkBold.Checked = _setting.Bold;
                showChanged(chkBold, "Bold");
                chkItalic.Checked = _setting.Italic;
                showChanged(chkItalic, "Italic");

                // Any effect other than emboss maps to index 0, so cbTextEffect's handler shows
                // the transparency panel for it.
                cbTextEffect.SelectedIndex = getEffectAsComboIndex(_setting.TextEffect);
                showChanged(lblTextEffect, "TextEffect");
                // The text colour is set as a solid colour and its transparency separately,
                // matching how selectColor1_OnDataChanged reads them back as two properties.
                selectColor1.SolidColorValue = _setting.TextColor;
                showChanged(selectColor1, "TextColor");
                selectColor1.Transparency = _setting.TextTransparency;
                showChanged(selectColor1, "TextTransparency");

                chkAdjustColor.Checked = _setting.AdjustColorToBackground;
                showChanged(chkAdjustColor, "AdjustColorToBackground");


                chkDropShadow.Checked = _setting.DropShadow;
                showChanged(chkDropShadow, "DropShadow");

                // Checking this also shows btnShowOutline, because the checkbox handler updates
                // its visibility before testing the lock.
                chkOutline.Checked = _setting.TextOutlineEnabled;
                showChanged(chkOutline, "TextOutlineEnabled");

                // These combos are filled by casting the enum straight to an index. Item order in
                // each combo must match the enum's numeric order, for example OutlineStrength 0 to
                // 4 against the five items.
                cbTextOutlineTransparency.SelectedIndex = (int)_setting.TextOutlineTransparency;
                // If an enum value is beyond the combo's item count, ComboBox.SelectedIndex throws
                // ArgumentOutOfRangeException. The outline strength combo has five items.
                cbTextOutlineStrength.SelectedIndex = (int)_setting.TextOutlineStrength;
                // The outline and shadow colours are set through ColorValue as one value, unlike
                // the text colour, which is split into colour and transparency.
                selectOutlineColor.ColorValue = _setting.TextOutlineColor;
                // The shadow strength combo has three items, matching the three emboss-strength
                // items that also use ShadowStrength.
                cbShadowStrength.SelectedIndex = (int)_setting.DropShadowStrength;
                selectShadowColor.ColorValue = _setting.ShadowColor;
                cbTextEmbossStrength.SelectedIndex = (int)_setting.TextEmbossStrength;

                chkUseLogo.Checked = _setting.UseLogo;
                // The assignment may raise DataChanged, but the lock makes
                // imgLogoSelector_DataChanged return at once.
                imgLogoSelector.FileName = _setting.LogoFileName;
                showChanged(lblLogoFile, "LogoFileName");
                int posIndex = getPositionAsComboIndex(_setting.LogoPosition);
                cbLogoPosition.SelectedIndex = posIndex;
                showChanged(lblLogoPosition, "LogoPosition");

                numLogoRotation.Value = _setting.LogoRotation;
                showChanged(lblLogoRotation, "LogoRotation");


                //LogoWidth -1 ... LOGO_ORIGINAL
                cbLogoSizeType.SelectedIndex = getLogoSizeTypeAsComboIndex(_setting);
                showChanged(lblLogoSizeType, "LogoWidth");
                // -1 is not a size the box can show, so it is skipped and the box keeps its
                // previous number.
                if (_setting.LogoWidth != -1)
                    numLogoAbsSize.Value = _setting.LogoWidth;
                // The relative width is filled in whatever the size type is, so the value is ready
                // if the user switches to automatic size.
                numLogoRelSize.Value = _setting.LogoWidthRel;




                cbLogoEffect.SelectedIndex = getEffectAsComboIndex(_setting.LogoEffect);
                showChanged(lblLogoEffect, "LogoEffect");



                cbLogoEmbossStrength.SelectedIndex = (int)_setting.LogoEmbossStrength;
                // Here the combo itself is bolded instead of a label.
                showChanged(cbLogoEmbossStrength, "LogoEmbossStrength");
                numLogoTransparency.Value = _setting.LogoTransparency;
                showChanged(lblLogoTransparency, "LogoTransparency");
                chkAdjustLogo.Checked = _setting.AdjustLogoColorToBackground;
                showChanged(chkAdjustLogo, "AdjustLogoColorToBackground");


                // This call sits inside the lock, so nothing it triggers is reported as an edit.
                if (PreviewVisible)
                    showPreview();
                // Only the text box colour matters here, and the returned flag is ignored.
                validateText();
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Auto size takes priority over the -1 sentinel. For example, LogoAutoSize true gives 0
        /// whatever LogoWidth holds, and false with -1 gives 2.
        /// </summary>
        private int getLogoSizeTypeAsComboIndex(WatermarkSetting setting)
        {
            // LogoAutoSize is tested first. For example, LogoAutoSize false with LogoWidth 120
            // gives 1, the fixed-size item.
            if (setting.LogoAutoSize) return 0;
            else
                if (setting.LogoWidth == -1) return 2;
                else return 1;
        }

        private void setPreviewVisible(bool value)
        {
            // The panel visibility is applied on every call. The preview redraw and the event
            // happen only when the flag really changes.
            pnlPreview.Visible = value;

            // Comparing against the stored flag keeps repeated assignments of the same value from
            // redrawing or raising the event.
            if (_previewVisible != value)
            {
                _previewVisible = value;
                if (_previewVisible)
                    showPreview();

                if (OnPreviewVisibleChanged != null)
                {
                    // The event fires after the flag is updated and any redraw is done, so
                    // handlers read the new PreviewVisible.
                    OnPreviewVisibleChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The combo indexes follow this mapping, and comboToPosition must stay its exact inverse.
        /// An unknown value shows as index 0.
        /// </summary>
        private int getPositionAsComboIndex(PositionEnum value)
        {
            switch (value)
            {
                case PositionEnum.PositionTopLeft:
                    return 0;
                case PositionEnum.PositionTopRight:
                    return 1;
                case PositionEnum.PositionMiddle:
                    return 2;
                case PositionEnum.PositionBottomLeft:
                    return 3;
                case PositionEnum.PositionBottomRight:
                    return 4;
                case PositionEnum.PositionBottomTop:
                    // Index 5 is the last item in both position combos, and the rotation-panel
                    // checks throughout this control test for it.
                    return 5;
            }
            return 0;
        }

        /// <summary>
        /// This is the inverse of getPositionAsComboIndex for indexes 0 to 5.
        /// </summary>
        private PositionEnum comboToPosition(int index)
        {
            switch (index)
            {
                case 0: return PositionEnum.PositionTopLeft;
                case 1: return PositionEnum.PositionTopRight;
                case 2: return PositionEnum.PositionMiddle;
                case 3: return PositionEnum.PositionBottomLeft;
                case 4: return PositionEnum.PositionBottomRight;
                case 5: return PositionEnum.PositionBottomTop;
            }
            // An out-of-range index, including -1 for no selection, falls back to
            // PositionBottomTop.
            return PositionEnum.PositionBottomTop;
        }

        /// <summary>
        /// Any effect other than emboss is shown as the transparency item at index 0.
        /// </summary>
        private int getEffectAsComboIndex(Effect value)
        {
            switch (value)
            {
                case Effect.EffectTransparency:
                    return 0;
                case Effect.EffectEmboss:
                    return 1;

            }
            return 0;
        }

        /// <summary>
        /// Index -1, meaning no selection, falls back to the transparency effect, as does any index
        /// other than 1.
        /// </summary>
        private Effect comboToEffect(int index)
        {
            switch (index)
            {
                case 0: return Effect.EffectTransparency;
                case 1: return Effect.EffectEmboss;
            }
            return Effect.EffectTransparency;
        }

        /// <summary>
        /// A family that is not in the list is appended first, so a stored font is always
        /// selectable and shown instead of leaving the combo empty.
        /// </summary>
        private void showFontFamily(string family)
        {
            // The match is an exact, case-sensitive string comparison, so "arial" would be added
            // beside "Arial".
            if (cbFontFamily.Items.IndexOf(family) == -1)
                cbFontFamily.Items.Add(family);
            // Selecting raises SelectedIndexChanged, which the lock keeps from writing the family
            // back.
            cbFontFamily.SelectedItem = family;
        }

        private void cbTextSizeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The panel visibility is updated before the lock check, so it also follows values
            // that showSetting writes while locked.
            pnlTextAbsSize.Visible = (cbTextSizeType.SelectedIndex == 1);
            pnlTextRelSize.Visible = (cbTextSizeType.SelectedIndex == 0);

            if (eventsLocked) return;
            // The old value is read before the new one is stored, so listeners get both for the
            // same edit.
            bool oldValue = _setting.TextAutoSize;
            _setting.TextAutoSize = acceptTextAutoSize();
            valueChanged("TextAutoSize", oldValue, _setting.TextAutoSize);
            showChanged(lblTextSizeType, "TextAutoSize");
        }

        /// <summary>
        /// Holds the same visibility rules as the SelectedIndexChanged handlers.
        /// updateControlsVisibilityByHeight uses it so that a panel revealed by resizing respects
        /// the current choices. Controls not listed here are always shown.
        /// </summary>
        private bool getControlVisibleBySetting(Control ctrl)
        {
            // The switch matches the controls' Name strings from InitializeComponent. A renamed
            // control falls to the default and is treated as always visible.
            switch (ctrl.Name)
            {
                //Text
                case "pnlTextAbsSize":
                    return cbTextSizeType.SelectedIndex == 1;
                case "pnlTextRelSize":
                    return cbTextSizeType.SelectedIndex == 0;
                case "pnlTextRotation":
                    // Index 5 is PositionBottomTop, the same test
                    // cbTextPosition_SelectedIndexChanged uses.
                    return (cbTextPosition.SelectedIndex != 5);
                case "tbText":
                    return cbTextType.SelectedIndex == 1;
                case "pnlTextTransparency":
                    return cbTextEffect.SelectedIndex == 0;
                case "pnlTextEmboss":
                    return cbTextEffect.SelectedIndex == 1;
                //Logo
                case "pnlLogoAbsSize":
                    return cbLogoSizeType.SelectedIndex == 1;
                case "pnlLogoRelSize":
                    return cbLogoSizeType.SelectedIndex == 0;
                case "pnlLogoRotation":
                    return (cbLogoPosition.SelectedIndex != 5);
                case "pnlLogoTransparency":
                    return cbLogoEffect.SelectedIndex == 0;
                case "pnlLogoEmboss":
                    return cbLogoEffect.SelectedIndex == 1;
                default: return true;
            }

        }

        /// <summary>
        /// Any index other than 0, including -1 for no selection, gives false, meaning fixed size.
        /// </summary>
        private bool acceptTextAutoSize()
        {
            if (cbTextSizeType.SelectedIndex == 0) return true;
            else return false;
        }
        /// <summary>
        /// Index 2, the original size, also gives false. cbLogoSizeType_SelectedIndexChanged
        /// handles that case by writing the -1 width.
        /// </summary>
        private bool acceptLogoAutoSize()
        {
            if (cbLogoSizeType.SelectedIndex == 0) return true;
            else return false;
        }

        private void cbTextPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 5 (PositionBottomTop) has no tilt, so the rotation panel is hidden.
            pnlTextRotation.Visible = (cbTextPosition.SelectedIndex != 5);
            if (eventsLocked) return;
            var preSetting = _setting.TextPosition;
            // comboToPosition turns an out-of-range index into PositionBottomTop, which also
            // clears the rotation below.
            _setting.TextPosition = comboToPosition(cbTextPosition.SelectedIndex);
            // Rotation is forced to 0 for this position but not reported separately.
            // numTextRotation keeps its old value until showSetting runs again.
            if (_setting.TextPosition == PositionEnum.PositionBottomTop)
                _setting.TextRotation = 0;
            valueChanged("TextPosition", preSetting, _setting.TextPosition);
            showChanged(lblTextPosition, "TextPosition");
        }

        private void cbTextType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The custom text box is shown only for index 1, the own-text choice. Index 0 uses the
            // domain name.
            tbText.Visible = (cbTextType.SelectedIndex == 1);

            if (eventsLocked) return;
            bool oldValue = _setting.UseDomainNameAsText;
            // Index 1 (own text) stores false, so validateText then requires a non-empty Text.
            _setting.UseDomainNameAsText = acceptUseDomainNameAsText();
            valueChanged("UseDomainNameAsText", oldValue, _setting.UseDomainNameAsText);
            // The shared label is checked for both names, so it is bolded if either the text type
            // or the text itself is changed.
            showChanged(lblTextType, "UseDomainNameAsText,Text");
            // This re-checks text validity, because switching to the own-text choice with an empty
            // text has to turn the box red.
            validateText();
        }

        private bool acceptUseDomainNameAsText()
        {
            if (cbTextType.SelectedIndex == 0) return true;
            else return false;
        }

        private void cbTextEffect_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlTextTransparency.Visible = (cbTextEffect.SelectedIndex == 0);
            pnlTextEmboss.Visible = (cbTextEffect.SelectedIndex == 1);

            if (eventsLocked) return;
            var preSetting = _setting.TextEffect;
            // The effect change is stored, but the old effect's settings are kept.
            _setting.TextEffect = comboToEffect(cbTextEffect.SelectedIndex);
            valueChanged("TextEffect", preSetting, _setting.TextEffect);
            showChanged(lblTextEffect, "TextEffect");
        }

        /// <summary>
        /// The enabled state of gbText is set before the lock check, so showSetting's assignment
        /// also updates it. gbLogo is not touched here.
        /// </summary>
        private void chkEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Turning the whole watermark on or off enables or disables the text section.
            gbText.Enabled = chkEnabled.Checked;
            if (eventsLocked) return;
            bool oldValue = _setting.Enabled;
            _setting.Enabled = chkEnabled.Checked;
            valueChanged("Enabled", oldValue, _setting.Enabled);
            showChanged(chkEnabled, "Enabled");
        }

        private void chkUseText_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            bool oldValue = _setting.UseText;
            // UseText is stored as a plain flag, and showPreview hands it to the watermark through
            // SetOptions like every other field.
            _setting.UseText = chkUseText.Checked;
            valueChanged("UseText", oldValue, _setting.UseText);
            showChanged(chkUseText, "UseText");
        }

        /// <summary>
        /// Every keystroke is one change, and each one redraws the preview and raises
        /// OnValueChange.
        /// </summary>
        private void tbText_TextChanged(object sender, System.EventArgs e)
        {
            if (eventsLocked) return;
            string oldValue = _setting.Text;
            _setting.Text = tbText.Text;
            valueChanged("Text", oldValue, _setting.Text);
            // Only the Text name is looked up here, so the shared label shows bold as soon as Text
            // is in the changed list.
            showChanged(lblTextType, "Text");
            // validateText runs after the text is stored, because it reads _setting rather than
            // the box.
            validateText();
        }

        private void numTextRotation_ValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            var oldValue = _setting.TextRotation;
            // The cast to int drops any fraction, and with a step of 5 the box normally holds
            // whole degrees.
            _setting.TextRotation = (int)numTextRotation.Value;
            valueChanged("TextRotation", oldValue, _setting.TextRotation);
            showChanged(lblTextRotation, "TextRotation");
        }

        private void numTextRelSize_ValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            var oldValue = _setting.TextWidthRel;
            // The percentage is stored as a whole number in TextWidthRel, separate from the
            // absolute TextSize.
            _setting.TextWidthRel = (int)numTextRelSize.Value;
            valueChanged("TextWidthRel", oldValue, _setting.TextWidthRel);
            showChanged(numTextRelSize, "TextWidthRel");
        }

        private void numTextAbsSize_ValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            var oldValue = _setting.TextSize;
            // The absolute size is stored as a float, the type TextSize keeps.
            _setting.TextSize = (float)numTextAbsSize.Value;
            valueChanged("TextSize", oldValue, _setting.TextSize);
            showChanged(lblTextSize, "TextSize");
        }

        private void cbFontFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            string oldValue = _setting.FontFamily;
            // With no selection, the family falls back to "Arial".
            if (cbFontFamily.SelectedItem != null)
                _setting.FontFamily = cbFontFamily.SelectedItem.ToString();
            else
                _setting.FontFamily = "Arial";
            valueChanged("FontFamily", oldValue, _setting.FontFamily);
            showChanged(lblFontFamily, "FontFamily");
        }

        private void chkBold_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            bool oldValue = _setting.Bold;
            _setting.Bold = chkBold.Checked;
            valueChanged("Bold", oldValue, _setting.Bold);
            showChanged(chkBold, "Bold");
        }

        private void chkItalic_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            bool oldValue = _setting.Italic;
            _setting.Italic = chkItalic.Checked;
            valueChanged("Italic", oldValue, _setting.Italic);
            showChanged(chkItalic, "Italic");
        }

        /// <summary>
        /// The picker raises one event for both colour and transparency. Each part is compared
        /// separately, so only the part that actually differs is stored and reported.
        /// </summary>
        void selectColor1_OnDataChanged(object sender, EventArgs e)
        {
            // Both parts are read before either is written, so each comparison is against the
            // stored value.
            if (eventsLocked) return;
            int preTrans = _setting.TextTransparency;
            Color preColor = _setting.TextColor;

            // Transparency is checked first, so when both parts change, TextTransparency is
            // reported before TextColor, and both reports are final.
            if (selectColor1.Transparency != preTrans)
            {
                _setting.TextTransparency = selectColor1.Transparency;
                valueChanged("TextTransparency", preTrans, _setting.TextTransparency);
                showChanged(selectColor1, "TextTransparency");
            }
            // The comparison uses Color equality, so the same colour given by a different kind of
            // value, such as a named colour against equal ARGB values, still counts as a change.
            if (selectColor1.SolidColorValue != preColor)
            {
                _setting.TextColor = selectColor1.SolidColorValue;
                valueChanged("TextColor", preColor, _setting.TextColor);
                showChanged(selectColor1, "TextColor");
            }
        }


        private void selectColor1_OnCodeVisibleChanged(object sender, EventArgs e)
        {
            // This also returns while locked, so a code-visibility change during showSetting
            // leaves the height as it was.
            if (eventsLocked) return;
            // The picker is made taller (50 rather than 28) while its colour code field is shown,
            // so the field is not clipped.
            if (selectColor1.CodeVisible)
            {
                selectColor1.Height = 50;
            }
            else selectColor1.Height = 28;

        }

        private void chkDropShadow_CheckedChanged(object sender, EventArgs e)
        {

            // The popup button is shown only while the shadow option is on, and it is updated even
            // while locked.
            btnShowShadow.Visible = chkDropShadow.Checked;
            if (eventsLocked) return;
            var oldValue = _setting.DropShadow;
            _setting.DropShadow = chkDropShadow.Checked;
            valueChanged("DropShadow", oldValue, _setting.DropShadow);
            showChanged(chkDropShadow, "DropShadow");
        }

        private void chkAdjustColor_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            bool oldValue = _setting.AdjustColorToBackground;
            _setting.AdjustColorToBackground = chkAdjustColor.Checked;
            valueChanged("AdjustColorToBackground", oldValue, _setting.AdjustColorToBackground);
            showChanged(chkAdjustColor, "AdjustColorToBackground");
        }



        /// <summary>
        /// Uses the same presence lookup as showChanged, so duplicates in the list do not matter.
        /// </summary>
        internal bool IsPropertyChanged(string property)
        {

            if (_changedFields != null)
                return _changedFields.IndexOf(property) != -1;
            else return false;
        }

        /// <summary>
        /// Builds a new Watermark from the current setting and applies it to the preview picture.
        /// When the control is hidden, it only sets _previewNeeded and returns, so no rendering is
        /// wasted on an invisible panel.
        /// </summary>
        private void showPreview()
        {
            // Control.Visible is false while any parent is hidden, so a control on an inactive tab
            // postpones its preview too.
            if (!this.Visible)
            {
                _previewNeeded = true;
                return;
            }

            // A new Watermark is built on each call, so no state from an earlier draw is carried
            // over.
            Quaretix.InShop.Modules.Watermarking.Watermark watermark = new Quaretix.InShop.Modules.Watermarking.Watermark();
            // The preview always uses this fixed sample domain as the text when the domain-name
            // option is chosen.
            watermark.SetOptions(this.WatermarkSetting, "www.sample-domain.example");
            // A logo is loaded only when logos are on, a SQL file system is attached and an ID
            // exists. Otherwise the watermark renders without a logo.
            if (_setting.UseLogo && sqlFileSystem != null && !string.IsNullOrEmpty(_setting.LogoID))
            {
                // A missing file entry returns null and the watermark renders without a logo.
                var fileLogo = sqlFileSystem.GetFileByID(_setting.LogoID);
                if (fileLogo != null)
                    watermark.Logo = fileLogo.GetImageAsImage();
            }
            // The preview picture is loaded again on every draw, so a changed file on disk shows
            // up on the next refresh.
            Bitmap image = getPreviewImage();
            // When watermarking is disabled, the plain picture is shown so the preview matches the
            // output.
            if (_setting.Enabled)
                pictureBox1.Image = watermark.GetImage(image);
            else
                pictureBox1.Image = image;
            // The flag is cleared only after the image is assigned.
            _previewNeeded = false;
        }

        /// <summary>
        /// Returns the built-in sample picture when no file is chosen. Otherwise it loads the file
        /// and scales it down to fit pictureBox1, never up.
        /// </summary>
        private Bitmap getPreviewImage()
        {
            if (string.IsNullOrEmpty(_previewPictureFile))
            {
                return Quaretix.InShop.Designer.Modules.Watermarking.Properties.Resources.tablet_thumb;
            }
            else
            {

                // The file is opened again on each call. A path that is not a readable image makes
                // the Bitmap constructor throw.
                Bitmap image = new Bitmap(_previewPictureFile);
                Size previewSize = getPreviewSize(image);
                if (previewSize != image.Size)
                {
                    // The Bitmap(Image, Size) constructor produces a resampled copy at the fitted
                    // size, replacing the loaded one.
                    image = new Bitmap(image, previewSize);
                }
                return image;
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Double-clicking the preview lets the user choose another sample picture. The dialog
        /// starts in the current picture's folder, or in My Pictures if none is set.
        /// </summary>
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            // The dialog offers the current picture's folder, or My Pictures when no picture is
            // set.
            OpenFileDialog selectPicture = new OpenFileDialog();
            if (!string.IsNullOrEmpty(_previewPictureFile))
                selectPicture.InitialDirectory = System.IO.Path.GetDirectoryName(_previewPictureFile);
            else
                selectPicture.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            if (selectPicture.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The path is written to the field directly rather than through PreviewFile, so
                // the redraw here runs even when _previewVisible is false.
                _previewPictureFile = selectPicture.FileName;
                showPreview();
                // The event is raised only after a confirmed selection, so cancelling the dialog
                // changes nothing.
                if (PreviewFileChanged != null)
                    PreviewFileChanged(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Own text must not be empty when the domain name is not used. The box turns light salmon
        /// in that case, and the value is still stored.
        /// </summary>
        private bool validateText()
        {
            // For example, UseDomainNameAsText false with Text "" gives false, while
            // UseDomainNameAsText true accepts an empty text.
            bool result = _setting.UseDomainNameAsText || !string.IsNullOrEmpty(_setting.Text);
            if (!result)
                tbText.BackColor = Color.LightSalmon;
            else
                tbText.BackColor = SystemColors.Window;
            return result;
        }
        /// <summary>
        /// Fits the image inside the preview box, keeping the aspect ratio. For example, 800x600 in
        /// 228x460 gives a ratio of 1.333, width 228 and height 171. For 300x1200, width 228 would
        /// need height 912, so the height is capped at 460 and the width becomes 115.
        /// </summary>
        private Size getPreviewSize(Bitmap img)
        {
            // At the designer size, the client rectangle is 228 by 460 pixels.
            Rectangle rect = pictureBox1.ClientRectangle;
            // An image that already fits is returned at its own size, so small pictures are never
            // enlarged.
            if (img.Width <= rect.Width && img.Height <= rect.Height)
            {
                return img.Size;
            }
            else
            {
                int newHeight, newWidth;
                // The ratio is width over height, so 800x600 gives 1.333.
                float ratio = (float)img.Width / (float)img.Height;
                newWidth = rect.Width;
                newHeight = (int)Math.Round(newWidth / ratio);
                if (newHeight > rect.Height)
                {
                    newHeight = rect.Height;
                    newWidth = (int)Math.Round(ratio * newHeight);
                }
                return new Size(newWidth, newHeight);
            }
        }

        /// <summary>
        /// The picture box is drawn by hand: a frame, a background fill and then the image centred
        /// in the clip area.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(SystemPens.ButtonShadow, pictureBox1.ClientRectangle);
            Color backColor = SystemColors.ButtonFace;

            using (Brush backBrush = new SolidBrush(backColor))
            {
                // The whole clip area is filled first, so no part of an earlier, larger image
                // stays visible around a smaller one.
                e.Graphics.FillRectangle(backBrush, e.ClipRectangle);
            }

            // The rectangle is taken from the sender, which is pictureBox1, the only control wired
            // to this handler.
            Rectangle rect = (sender as PictureBox).ClientRectangle;

            if (pictureBox1.Image != null)
            {
                Image img = pictureBox1.Image;
                Rectangle rectPic;
                int newHeight, newWidth;
                float ratio;

                // Images that already fit are drawn unscaled and centred. Larger ones are scaled
                // down with the same fit rule as getPreviewSize.
                if (img.Width <= rect.Width && img.Height <= rect.Height)
                {
                    rectPic = new Rectangle();
                    // For a full repaint of a 228x460 box and a 200x100 image, X is 0 + 114 - 100
                    // = 14 and Y is 0 + 230 - 50 = 180.
                    rectPic.X = e.ClipRectangle.X + e.ClipRectangle.Width / 2 - img.Width / 2;
                    rectPic.Width = img.Width;
                    rectPic.Y = e.ClipRectangle.Y + e.ClipRectangle.Height / 2 - img.Height / 2;
                    rectPic.Height = img.Height;
                    e.Graphics.DrawImageUnscaled(img, rectPic);
                }
                else
                {
                    // This is the same fit rule as getPreviewSize. For example, 800x600 becomes
                    // 228x171 centred in the box.
                    ratio = (float)img.Width / (float)img.Height;
                    newWidth = rect.Width;
                    newHeight = (int)Math.Round(newWidth / ratio);
                    if (newHeight > rect.Height)
                    {
                        newHeight = rect.Height;
                        newWidth = (int)Math.Round(ratio * newHeight);
                    }
                    rectPic = new Rectangle();
                    // For the 228x171 example in a 228x460 box, X is 0 and Y is 230 - 85 = 145.
                    rectPic.X = e.ClipRectangle.X + e.ClipRectangle.Width / 2 - newWidth / 2;
                    rectPic.Width = newWidth;
                    rectPic.Y = e.ClipRectangle.Y + e.ClipRectangle.Height / 2 - newHeight / 2;
                    rectPic.Height = newHeight;
                    e.Graphics.DrawImage(pictureBox1.Image, rectPic);
                }
            }
        }

        private void btnShowOutline_Click(object sender, EventArgs e)
        {
            // The popup opens only while the option is on, so the Down key on an unchecked box
            // does nothing.
            if (btnShowOutline.Visible)
                popup(panelOutline, chkOutline);
        }

        /// <summary>
        /// The given panel is shown in a popup placed under bellowControl. The panel belongs to the
        /// control itself and stays hidden there.
        /// </summary>
        private void popup(Control control, Control bellowControl)
        {
            // The panel is a hidden child of this control, and the popup is placed under
            // bellowControl.
            PKPopup popup = new PKPopup(control);
            popup.Show(bellowControl);
        }

        private void chkOutline_CheckedChanged(object sender, EventArgs e)
        {
            // The arrow button follows the checkbox even while locked, so showSetting's assignment
            // also shows or hides it.
            btnShowOutline.Visible = chkOutline.Checked;
            if (eventsLocked) return;
            var oldValue = _setting.TextOutlineEnabled;
            _setting.TextOutlineEnabled = chkOutline.Checked;
            valueChanged("TextOutlineEnabled", oldValue, _setting.TextOutlineEnabled);
            showChanged(chkOutline, "TextOutlineEnabled");
        }

        /// <summary>
        /// The shadow popup opens only while its arrow button is visible, that is, while the shadow
        /// option is checked.
        /// </summary>
        private void btnShowShadow_Click(object sender, EventArgs e)
        {
            if (btnShowShadow.Visible)
                popup(panelShadow, chkDropShadow);
        }

        private void cbTextOutlineStrength_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            var oldValue = _setting.TextOutlineStrength;
            // The combo index is cast straight to the enum, so item order must match the enum
            // values.
            _setting.TextOutlineStrength = (OutlineStrength)cbTextOutlineStrength.SelectedIndex;
            valueChanged("TextOutlineStrength", oldValue, _setting.TextOutlineStrength);
            showChanged(cbTextOutlineStrength, "TextOutlineStrength");
        }

        /// <summary>
        /// The transparency combo has four items, so enum values 0 to 3 are the ones it can show.
        /// </summary>
        private void cbTextOutlineTransparency_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            var oldValue = _setting.TextOutlineTransparency;
            _setting.TextOutlineTransparency = (OutlineTransparency)cbTextOutlineTransparency.SelectedIndex;
            valueChanged("TextOutlineTransparency", oldValue, _setting.TextOutlineTransparency);
            showChanged(cbTextOutlineTransparency, "TextOutlineTransparency");
        }

        private void selectShadowColor_OnDataChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            Color oldValue = _setting.ShadowColor;
            // The shadow colour is taken as one ColorValue, so its alpha is stored together with
            // the colour.
            _setting.ShadowColor = selectShadowColor.ColorValue;
            valueChanged("ShadowColor", oldValue, _setting.ShadowColor);
            showChanged(selectShadowColor, "ShadowColor");
        }

        private void selectOutlineColor_OnDataChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            Color oldValue = _setting.TextOutlineColor;
            // The outline colour is likewise stored whole through ColorValue.
            _setting.TextOutlineColor = selectOutlineColor.ColorValue;
            valueChanged("TextOutlineColor", oldValue, _setting.TextOutlineColor);
            showChanged(selectOutlineColor, "TextOutlineColor");
        }

        private void cbShadowStrength_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            var oldValue = _setting.DropShadowStrength;
            // The index is cast to ShadowStrength, so the combo's item order must follow the
            // enum's numeric order.
            _setting.DropShadowStrength = (ShadowStrength)cbShadowStrength.SelectedIndex;
            valueChanged("DropShadowStrength", oldValue, _setting.DropShadowStrength);
            showChanged(cbShadowStrength, "DropShadowStrength");
        }

        /// <summary>
        /// Pressing Down on the checkbox opens the same popup as the arrow button.
        /// </summary>
        private void chkDropShadow_KeyDown(object sender, KeyEventArgs e)
        {
            // Down is the only key handled. Other keys keep their normal checkbox behaviour.
            if (e.KeyCode == Keys.Down)
            {
                btnShowShadow_Click(btnShowShadow, EventArgs.Empty);
            }
        }

        private void chkOutline_KeyDown(object sender, KeyEventArgs e)
        {
            // As with the shadow box, Down opens the outline popup only while its button is
            // visible.
            if (e.KeyCode == Keys.Down)
                btnShowOutline_Click(btnShowOutline, EventArgs.Empty);
        }

        /// <summary>
        /// A resize redraws the preview so that a file-based picture is fitted again to the new box
        /// size through getPreviewSize.
        /// </summary>
        private void pictureBox1_SizeChanged(object sender, EventArgs e)
        {
            if (_previewVisible)
                showPreview();
        }

        private void cbTextEmbossStrength_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            var oldValue = _setting.TextEmbossStrength;
            // The emboss strength uses the ShadowStrength enum, with three items to match its
            // three values.
            _setting.TextEmbossStrength = (ShadowStrength)cbTextEmbossStrength.SelectedIndex;
            valueChanged("TextEmbossStrength", oldValue, _setting.TextEmbossStrength);
            showChanged(cbTextEmbossStrength, "TextEmbossStrength");
        }

        /// <summary>
        /// Gives the focused section its full height, and the other section gets whatever remains
        /// below, up to its own full height. Thirty pixels are kept for margins. For example, with
        /// panel1 at 470 and the text section focused, the logo section gets 470 - 235 - 30 = 205,
        /// which is under its 214 cap.
        /// </summary>
        private void SetFullSizeFrame(Panel panel)
        {
            int panelFullSize = 0;
            int otherPanelSize = 0;
            Panel otherPanel = null;
            // Both sections are unanchored before resizing, so anchors from the previous focus do
            // not stretch them while heights change.
            gbText.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            // The anchors are reset first, so the later height changes do not move the sections
            // with panel1.
            gbLogo.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            if (panel == gbText)
            {
                panelFullSize = getFullSizeTextFrame();
                otherPanel = gbLogo;
                otherPanelSize = getFullSizeLogoFrame();
            }
            else //gbLogo
            {
                panelFullSize = getFullSizeLogoFrame();
                otherPanel = gbText;
                otherPanelSize = getFullSizeTextFrame();
            }

            // The focused section is sized first, because the other section's height is computed
            // from what is left.
            panel.Height = panelFullSize;
            // When panel1 is short, the result can be negative. For example, 250 - 235 - 30 = -15,
            // and the section's MinimumSize keeps it at 64 pixels.
            int otherPanelHeight = this.panel1.Height - panelFullSize - 10 - 10 -10;
            if (otherPanelHeight > otherPanelSize)
                otherPanelHeight = otherPanelSize;
            otherPanel.Height = otherPanelHeight;

            // updatePanelsSizes moves the logo section under the text section and hides controls
            // that no longer fit.
            updatePanelsSizes();


            // The shrunken section stretches with panel1. A focused logo section sticks to the
            // bottom so it stays fully visible.
            otherPanel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
            if (panel == gbLogo)
            {
                panel.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            }
        }

        private void updatePanelsSizes()
        {
            // The logo section always sits 10 pixels below the text section, so it must be
            // repositioned after any height change.
            gbLogo.Top = gbText.Bottom + 10;
            // Both sections are checked, because the focused one may show controls the other
            // hides.
            updateControlsVisibilityByHeight(gbText);
            updateControlsVisibilityByHeight(gbLogo);
        }

        /// <summary>
        /// The full heights match the designer sizes of gbText (235) and of the logo section's
        /// content.
        /// </summary>
        private int getFullSizeTextFrame()
        {
            return 235;
        }

        private int getFullSizeLogoFrame()
        {
            return 214;
        }
        /// <summary>
        /// Enter fires when focus moves onto any control inside gbText, for example by tabbing into
        /// cbTextType.
        /// </summary>
        private void gbText_Enter(object sender, EventArgs e)
        {
            SetFullSizeFrame(gbText);
        }

        private void gbLogo_Enter(object sender, EventArgs e)
        {
            SetFullSizeFrame(gbLogo);
        }

        /// <summary>
        /// Controls that would be cut off by the section's current height are hidden. Labels count
        /// 5 extra pixels, so a partly clipped caption disappears too. Controls that fit follow the
        /// setting-based rules.
        /// </summary>
        private void updateControlsVisibilityByHeight(Panel panel)
        {
            // Only direct children are checked. Sub-panels such as pnlTextRotation are shown or
            // hidden as a whole.
            foreach (Control ctrl in panel.Controls)
            {
                int controlBottom = ctrl.Bottom;
                if(ctrl is Label )controlBottom +=5;
                // The test is strict. With gbLogo at 205, chkAdjustLogo (bottom 196) stays
                // visible, and at 190 it is hidden.
                if (controlBottom < panel.Height)
                    ctrl.Visible = getControlVisibleBySetting(ctrl);
                else
                    ctrl.Visible = false;
            }
        }

        /// <summary>
        /// A mouse click on the section's background expands it, just as focusing one of its
        /// controls does.
        /// </summary>
        private void gbText_MouseClick(object sender, MouseEventArgs e)
        {
            SetFullSizeFrame(gbText);
        }

        private void gbLogo_MouseClick(object sender, MouseEventArgs e)
        {
            SetFullSizeFrame(gbLogo);
        }

        /// <summary>
        /// Resizing panel1 only repositions and re-hides. The section heights stay until a section
        /// is focused again.
        /// </summary>
        private void panel1_Resize(object sender, EventArgs e)
        {
            updatePanelsSizes();
        }

        #region Logo funcions

        private void cbLogoPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The rotation panel follows the same index-5 rule as the text position combo, even
            // while locked.
            pnlLogoRotation.Visible = (cbLogoPosition.SelectedIndex != 5);
            if (eventsLocked) return;
            var preSetting = _setting.LogoPosition;
            _setting.LogoPosition = comboToPosition(cbLogoPosition.SelectedIndex);
            // As with text, the bottom-top position clears the logo rotation without reporting it.
            if (_setting.LogoPosition == PositionEnum.PositionBottomTop)
                _setting.LogoRotation = 0;
            valueChanged("LogoPosition", preSetting, _setting.LogoPosition);
            showChanged(lblLogoPosition, "LogoPosition");
        }

        private void cbLogoSizeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlLogoAbsSize.Visible = (cbLogoSizeType.SelectedIndex == 1);
            pnlLogoRelSize.Visible = (cbLogoSizeType.SelectedIndex == 0);

            if (eventsLocked) return;
            bool oldValue = _setting.LogoAutoSize;
            // Index 0 stores auto size as true. Indexes 1 and 2 store false, and index 2 is marked
            // by the width below.
            _setting.LogoAutoSize = acceptLogoAutoSize();
            // Index 2 stores the -1 width sentinel. The fixed choice copies the numeric value in,
            // and auto size leaves LogoWidth unchanged.
            if (cbLogoSizeType.SelectedIndex == 2)
                _setting.LogoWidth = -1;
            else
                if (!_setting.LogoAutoSize)
                    _setting.LogoWidth = (int)numLogoAbsSize.Value;

            // Only LogoAutoSize is reported, even when LogoWidth was changed along with it.
            valueChanged("LogoAutoSize", oldValue, _setting.LogoAutoSize);
            showChanged(lblLogoSizeType, "LogoAutoSize");
        }



        /// <summary>
        /// This handler belongs to numLogoRotation.
        /// </summary>
        private void pkNumericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            var oldValue = _setting.LogoRotation;
            // The rotation is stored as a whole number of degrees, the same as the text rotation.
            _setting.LogoRotation = (int)numLogoRotation.Value;
            valueChanged("LogoRotation", oldValue, _setting.LogoRotation);
            showChanged(lblLogoRotation, "LogoRotation");
        }

        private void numLogoAbsSize_ValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            // The old value is held in a float, so listeners get the old width boxed as a float
            // and the new one as an int.
            float oldValue = _setting.LogoWidth;
            // Only LogoWidth is written. LogoAutoSize is left as the size-type combo set it.
            _setting.LogoWidth = (int)numLogoAbsSize.Value;
            valueChanged("LogoWidth", oldValue, _setting.LogoWidth);
            showChanged(lblLogoAbsSize, "LogoWidth");
        }

        private void numLogoRelSize_ValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            var oldValue = _setting.LogoWidthRel;
            // The relative width is a whole-number percentage, stored separately from the absolute
            // LogoWidth.
            _setting.LogoWidthRel = (int)numLogoRelSize.Value;
            valueChanged("LogoWidthRel", oldValue, _setting.LogoWidthRel);
            showChanged(numLogoRelSize, "LogoWidthRel");
        }

        private void cbLogoEffect_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlLogoTransparency.Visible = (cbLogoEffect.SelectedIndex == 0);
            pnlLogoEmboss.Visible = (cbLogoEffect.SelectedIndex == 1);

            if (eventsLocked) return;
            var preSetting = _setting.LogoEffect;
            // The effect change is stored and the old effect's settings are kept, as on the text
            // side.
            _setting.LogoEffect = comboToEffect(cbLogoEffect.SelectedIndex);
            valueChanged("LogoEffect", preSetting, _setting.LogoEffect);
            showChanged(lblLogoEffect, "LogoEffect");
        }

        private void cbLogoEmbossStrength_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            var oldValue = _setting.LogoEmbossStrength;
            // The three emboss items map to ShadowStrength values 0 to 2.
            _setting.LogoEmbossStrength = (ShadowStrength)cbLogoEmbossStrength.SelectedIndex;
            valueChanged("LogoEmbossStrength", oldValue, _setting.LogoEmbossStrength);
            showChanged(cbLogoEmbossStrength, "LogoEmbossStrength");
        }

        private void chkAdjustLogo_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            bool oldValue = _setting.AdjustLogoColorToBackground;
            _setting.AdjustLogoColorToBackground = chkAdjustLogo.Checked;
            valueChanged("AdjustLogoColorToBackground", oldValue, _setting.AdjustLogoColorToBackground);
            showChanged(chkAdjustLogo, "AdjustLogoColorToBackground");
        }

        private void chkUseLogo_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            bool oldValue = _setting.UseLogo;
            // UseLogo is one of the three conditions showPreview needs before it loads a logo.
            _setting.UseLogo = chkUseLogo.Checked;
            valueChanged("UseLogo", oldValue, _setting.UseLogo);
            showChanged(chkUseLogo, "UseLogo");
        }

        private void numLogoTransparency_ValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            var oldValue = _setting.LogoTransparency;
            // The transparency is stored as a whole-number percentage, which the label beside the
            // box shows.
            _setting.LogoTransparency = (int)numLogoTransparency.Value;
            valueChanged("LogoTransparency", oldValue, _setting.LogoTransparency);
            showChanged(lblLogoTransparency, "LogoTransparency");
        }
        #endregion
    }

    #region Designer
    partial class SingleSettingControl
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container holds the PKNumericUpDown boxes created with it. Child controls are
            // released through the Controls collection by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree: pnlEnabled docked at the top, panel1 docked left holding gbText
        /// and gbLogo, and pnlPreview filling the rest. panelOutline and panelShadow are added
        /// hidden and appear only through PKPopup. Both rotation boxes range from -90 to 90,
        /// because the fourth int of the decimal minimum carries the sign bit. The combo item lists
        /// fix the index mappings that the handlers cast to enums. All designer event handlers are
        /// attached here, so the constructor calls this method under the event lock.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleSettingControl));
            pnlEnabled = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            chkEnabled = new System.Windows.Forms.CheckBox();
            pnlPreview = new System.Windows.Forms.Panel();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            panelShadow = new System.Windows.Forms.Panel();
            cbShadowStrength = new System.Windows.Forms.ComboBox();
            panelOutline = new System.Windows.Forms.Panel();
            cbTextOutlineTransparency = new System.Windows.Forms.ComboBox();
            cbTextOutlineStrength = new System.Windows.Forms.ComboBox();
            panel1 = new System.Windows.Forms.Panel();
            splitter1 = new System.Windows.Forms.Splitter();
            selectOutlineColor = new SelectColor();
            selectShadowColor = new SelectColor();
            gbLogo = new AVGradientPanel();
            chkAdjustLogo = new System.Windows.Forms.CheckBox();
            lblLogoEffect = new System.Windows.Forms.Label();
            cbLogoEffect = new System.Windows.Forms.ComboBox();
            cbLogoSizeType = new System.Windows.Forms.ComboBox();
            cbLogoPosition = new System.Windows.Forms.ComboBox();
            lblLogoSizeType = new System.Windows.Forms.Label();
            lblLogoPosition = new System.Windows.Forms.Label();
            lblLogoFile = new System.Windows.Forms.Label();
            avGradientPanel2 = new AVGradientPanel();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            chkUseLogo = new System.Windows.Forms.CheckBox();
            imgLogoSelector = new Designer.ImageSelector.ImageFileControl();
            pnlLogoRotation = new System.Windows.Forms.Panel();
            label7 = new System.Windows.Forms.Label();
            lblLogoRotation = new System.Windows.Forms.Label();
            numLogoRotation = new PKNumericUpDown(this.components);
            pnlLogoAbsSize = new System.Windows.Forms.Panel();
            lblLogoAbsSize = new System.Windows.Forms.Label();
            numLogoAbsSize = new PKNumericUpDown(this.components);
            label11 = new System.Windows.Forms.Label();
            pnlLogoEmboss = new System.Windows.Forms.Panel();
            cbLogoEmbossStrength = new System.Windows.Forms.ComboBox();
            pnlLogoRelSize = new System.Windows.Forms.Panel();
            lblLogoRelSizeSuffix = new System.Windows.Forms.Label();
            numLogoRelSize = new PKNumericUpDown(this.components);
            pnlLogoTransparency = new System.Windows.Forms.Panel();
            lblLogoTransparencyProc = new System.Windows.Forms.Label();
            lblLogoTransparency = new System.Windows.Forms.Label();
            numLogoTransparency = new PKNumericUpDown(this.components);
            gbText = new AVGradientPanel();
            chkAdjustColor = new System.Windows.Forms.CheckBox();
            lblTextEffect = new System.Windows.Forms.Label();
            cbTextEffect = new System.Windows.Forms.ComboBox();
            cbFontFamily = new System.Windows.Forms.ComboBox();
            cbTextSizeType = new System.Windows.Forms.ComboBox();
            cbTextPosition = new System.Windows.Forms.ComboBox();
            lblFontFamily = new System.Windows.Forms.Label();
            tbText = new System.Windows.Forms.TextBox();
            lblTextSizeType = new System.Windows.Forms.Label();
            cbTextType = new System.Windows.Forms.ComboBox();
            lblTextPosition = new System.Windows.Forms.Label();
            lblTextType = new System.Windows.Forms.Label();
            chkItalic = new System.Windows.Forms.CheckBox();
            chkBold = new System.Windows.Forms.CheckBox();
            pnlTextTitle = new AVGradientPanel();
            hlpTextMain = new System.Windows.Forms.PictureBox();
            chkUseText = new System.Windows.Forms.CheckBox();
            pnlTextRotation = new System.Windows.Forms.Panel();
            lblTextRotationSuffix = new System.Windows.Forms.Label();
            lblTextRotation = new System.Windows.Forms.Label();
            numTextRotation = new PKNumericUpDown(this.components);
            pnlTextTransparency = new System.Windows.Forms.Panel();
            selectColor1 = new SelectColor();
            btnShowOutline = new System.Windows.Forms.Button();
            btnShowShadow = new System.Windows.Forms.Button();
            chkOutline = new System.Windows.Forms.CheckBox();
            chkDropShadow = new System.Windows.Forms.CheckBox();
            pnlTextRelSize = new System.Windows.Forms.Panel();
            lblTextRelSizeSuffix = new System.Windows.Forms.Label();
            numTextRelSize = new PKNumericUpDown(this.components);
            pnlTextAbsSize = new System.Windows.Forms.Panel();
            lblTextSize = new System.Windows.Forms.Label();
            numTextAbsSize = new PKNumericUpDown(this.components);
            lblTextSizeSuffix = new System.Windows.Forms.Label();
            pnlTextEmboss = new System.Windows.Forms.Panel();
            cbTextEmbossStrength = new System.Windows.Forms.ComboBox();
            pnlEnabled.SuspendLayout();
            pnlPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            panelShadow.SuspendLayout();
            panelOutline.SuspendLayout();
            panel1.SuspendLayout();
            this.gbLogo.SuspendLayout();
            this.avGradientPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            pnlLogoRotation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLogoRotation)).BeginInit();
            pnlLogoAbsSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLogoAbsSize)).BeginInit();
            pnlLogoEmboss.SuspendLayout();
            pnlLogoRelSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLogoRelSize)).BeginInit();
            pnlLogoTransparency.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLogoTransparency)).BeginInit();
            this.gbText.SuspendLayout();
            this.pnlTextTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpTextMain)).BeginInit();
            pnlTextRotation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTextRotation)).BeginInit();
            pnlTextTransparency.SuspendLayout();
            pnlTextRelSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTextRelSize)).BeginInit();
            pnlTextAbsSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTextAbsSize)).BeginInit();
            pnlTextEmboss.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlEnabled
            // 
            pnlEnabled.Controls.Add(label1);
            pnlEnabled.Controls.Add(chkEnabled);
            pnlEnabled.Dock = System.Windows.Forms.DockStyle.Top;
            pnlEnabled.Location = new System.Drawing.Point(0, 0);
            pnlEnabled.Name = "pnlEnabled";
            pnlEnabled.Size = new System.Drawing.Size(740, 42);
            pnlEnabled.TabIndex = 7;
            // 
            // label1
            // 
            label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            label1.BackColor = System.Drawing.SystemColors.ControlDark;
            label1.Location = new System.Drawing.Point(14, 37);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(719, 1);
            label1.TabIndex = 1;
            label1.Text = "label1";
            // 
            // chkEnabled
            // 
            chkEnabled.AutoSize = true;
            chkEnabled.Location = new System.Drawing.Point(16, 19);
            chkEnabled.Name = "chkEnabled";
            chkEnabled.Size = new System.Drawing.Size(132, 17);
            chkEnabled.TabIndex = 0;
            chkEnabled.Text = "Označování povoleno";
            chkEnabled.UseVisualStyleBackColor = true;
            chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
            // 
            // pnlPreview
            // 
            pnlPreview.Controls.Add(pictureBox1);
            pnlPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlPreview.Location = new System.Drawing.Point(502, 42);
            pnlPreview.Name = "pnlPreview";
            pnlPreview.Padding = new System.Windows.Forms.Padding(5);
            pnlPreview.Size = new System.Drawing.Size(238, 470);
            pnlPreview.TabIndex = 8;
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = System.Drawing.SystemColors.ButtonFace;
            pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            pictureBox1.Location = new System.Drawing.Point(5, 5);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(228, 460);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            pictureBox1.SizeChanged += new System.EventHandler(this.pictureBox1_SizeChanged);
            pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            // 
            // panelShadow
            // 
            panelShadow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelShadow.Controls.Add(selectShadowColor);
            panelShadow.Controls.Add(cbShadowStrength);
            panelShadow.Location = new System.Drawing.Point(700, 129);
            panelShadow.Name = "panelShadow";
            panelShadow.Size = new System.Drawing.Size(219, 82);
            panelShadow.TabIndex = 2;
            panelShadow.Visible = false;
            // 
            // cbShadowStrength
            // 
            cbShadowStrength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbShadowStrength.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            cbShadowStrength.FormattingEnabled = true;
            cbShadowStrength.Items.AddRange(new object[] {
            "slabý",
            "střední",
            "výrazný"});
            cbShadowStrength.Location = new System.Drawing.Point(3, 6);
            cbShadowStrength.Name = "cbShadowStrength";
            cbShadowStrength.Size = new System.Drawing.Size(179, 20);
            cbShadowStrength.TabIndex = 19;
            cbShadowStrength.SelectedIndexChanged += new System.EventHandler(this.cbShadowStrength_SelectedIndexChanged);
            // 
            // panelOutline
            // 
            panelOutline.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelOutline.Controls.Add(selectOutlineColor);
            panelOutline.Controls.Add(cbTextOutlineTransparency);
            panelOutline.Controls.Add(cbTextOutlineStrength);
            panelOutline.Location = new System.Drawing.Point(700, 0);
            panelOutline.Name = "panelOutline";
            panelOutline.Size = new System.Drawing.Size(219, 110);
            panelOutline.TabIndex = 1;
            panelOutline.Visible = false;
            // 
            // cbTextOutlineTransparency
            // 
            cbTextOutlineTransparency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbTextOutlineTransparency.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            cbTextOutlineTransparency.FormattingEnabled = true;
            cbTextOutlineTransparency.IntegralHeight = false;
            cbTextOutlineTransparency.ItemHeight = 12;
            cbTextOutlineTransparency.Items.AddRange(new object[] {
            "průhledný jako text",
            "velmi průhledný",
            "slabě průhledný",
            "neprůhledný"});
            cbTextOutlineTransparency.Location = new System.Drawing.Point(3, 30);
            cbTextOutlineTransparency.Name = "cbTextOutlineTransparency";
            cbTextOutlineTransparency.Size = new System.Drawing.Size(179, 20);
            cbTextOutlineTransparency.TabIndex = 19;
            cbTextOutlineTransparency.SelectedIndexChanged += new System.EventHandler(this.cbTextOutlineTransparency_SelectedIndexChanged);
            // 
            // cbTextOutlineStrength
            // 
            cbTextOutlineStrength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbTextOutlineStrength.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            cbTextOutlineStrength.FormattingEnabled = true;
            cbTextOutlineStrength.Items.AddRange(new object[] {
            "velmi tenký",
            "tenký",
            "střední",
            "silný",
            "velmi silný"});
            cbTextOutlineStrength.Location = new System.Drawing.Point(3, 6);
            cbTextOutlineStrength.Name = "cbTextOutlineStrength";
            cbTextOutlineStrength.Size = new System.Drawing.Size(179, 20);
            cbTextOutlineStrength.TabIndex = 19;
            cbTextOutlineStrength.SelectedIndexChanged += new System.EventHandler(this.cbTextOutlineStrength_SelectedIndexChanged);
            // 
            // panel1
            // 
            panel1.Controls.Add(gbLogo);
            panel1.Controls.Add(gbText);
            panel1.Dock = System.Windows.Forms.DockStyle.Left;
            panel1.Location = new System.Drawing.Point(0, 42);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(502, 470);
            panel1.TabIndex = 9;
            panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // splitter1
            // 
            splitter1.Location = new System.Drawing.Point(502, 42);
            splitter1.MinSize = 500;
            splitter1.Name = "splitter1";
            splitter1.Size = new System.Drawing.Size(3, 470);
            splitter1.TabIndex = 1;
            splitter1.TabStop = false;
            // 
            // selectOutlineColor
            // 
            selectOutlineColor.AutoEnabled = false;
            selectOutlineColor.AutoHideCode = true;
            selectOutlineColor.AutoHideCodeTimeout = 1500;
            selectOutlineColor.ColorLabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            selectOutlineColor.ColorValue = System.Drawing.Color.White;
            selectOutlineColor.CssValue = "#fff";
            selectOutlineColor.CustomColors = null;
            selectOutlineColor.DefaultValue = null;
            selectOutlineColor.ElementName = null;
            selectOutlineColor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            selectOutlineColor.Infrastructure = null;
            selectOutlineColor.LabelVisible = false;
            selectOutlineColor.Location = new System.Drawing.Point(3, 56);
            selectOutlineColor.Name = "selectOutlineColor";
            selectOutlineColor.ParentWindow = null;
            selectOutlineColor.Size = new System.Drawing.Size(209, 50);
            selectOutlineColor.SolidColorValue = System.Drawing.Color.White;
            selectOutlineColor.StyleName = null;
            selectOutlineColor.TabIndex = 20;
            selectOutlineColor.Transparency = 0;
            selectOutlineColor.TransparencyLabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            selectOutlineColor.TransparencyVisible = false;
            selectOutlineColor.TransparentEnabled = false;
            // 
            // selectShadowColor
            // 
            selectShadowColor.AutoEnabled = false;
            selectShadowColor.AutoHideCode = true;
            selectShadowColor.AutoHideCodeTimeout = 1500;
            selectShadowColor.ColorLabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            selectShadowColor.ColorValue = System.Drawing.Color.Black;
            selectShadowColor.CssValue = "#000";
            selectShadowColor.CustomColors = null;
            selectShadowColor.DefaultValue = null;
            selectShadowColor.ElementName = null;
            selectShadowColor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            selectShadowColor.Infrastructure = null;
            selectShadowColor.LabelVisible = false;
            selectShadowColor.Location = new System.Drawing.Point(3, 27);
            selectShadowColor.Name = "selectShadowColor";
            selectShadowColor.ParentWindow = null;
            selectShadowColor.Size = new System.Drawing.Size(209, 50);
            selectShadowColor.SolidColorValue = System.Drawing.Color.Black;
            selectShadowColor.StyleName = null;
            selectShadowColor.TabIndex = 20;
            selectShadowColor.Transparency = 0;
            selectShadowColor.TransparencyLabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            selectShadowColor.TransparencyVisible = false;
            selectShadowColor.TransparentEnabled = false;
            // 
            // gbLogo
            // 
            this.gbLogo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.gbLogo.BackgroundImageEnabled = false;
            this.gbLogo.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbLogo.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbLogo.Controls.Add(this.chkAdjustLogo);
            this.gbLogo.Controls.Add(this.lblLogoEffect);
            this.gbLogo.Controls.Add(this.cbLogoEffect);
            this.gbLogo.Controls.Add(this.cbLogoSizeType);
            this.gbLogo.Controls.Add(this.cbLogoPosition);
            this.gbLogo.Controls.Add(this.lblLogoSizeType);
            this.gbLogo.Controls.Add(this.lblLogoPosition);
            this.gbLogo.Controls.Add(this.lblLogoFile);
            this.gbLogo.Controls.Add(this.avGradientPanel2);
            this.gbLogo.Controls.Add(this.imgLogoSelector);
            this.gbLogo.Controls.Add(pnlLogoRotation);
            this.gbLogo.Controls.Add(pnlLogoAbsSize);
            this.gbLogo.Controls.Add(pnlLogoRelSize);
            this.gbLogo.Controls.Add(pnlLogoTransparency);
            this.gbLogo.Controls.Add(pnlLogoEmboss);
            this.gbLogo.DoubleBufferedEnabled = true;
            this.gbLogo.DrawBottomLine = true;
            this.gbLogo.DrawGradient = false;
            this.gbLogo.DrawLeftLine = true;
            this.gbLogo.DrawRightLine = true;
            this.gbLogo.DrawTopLine = false;
            this.gbLogo.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbLogo.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbLogo.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbLogo.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbLogo.GradientAngle = 90F;
            this.gbLogo.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbLogo.Image = null;
            this.gbLogo.ImageXPos = 4;
            this.gbLogo.ImageYPos = 3;
            this.gbLogo.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbLogo.Location = new System.Drawing.Point(8, 256);
            this.gbLogo.Margin = new System.Windows.Forms.Padding(0);
            this.gbLogo.MinimumSize = new System.Drawing.Size(489, 64);
            this.gbLogo.Name = "gbLogo";
            this.gbLogo.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbLogo.Size = new System.Drawing.Size(489, 201);
            this.gbLogo.TabIndex = 7;
            this.gbLogo.Text = " ";
            this.gbLogo.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbLogo.ThemesEnabled = false;
            this.gbLogo.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbLogo.Enter += new System.EventHandler(this.gbLogo_Enter);
            this.gbLogo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gbLogo_MouseClick);
            // 
            // chkAdjustLogo
            // 
            this.chkAdjustLogo.AutoSize = true;
            this.chkAdjustLogo.Location = new System.Drawing.Point(18, 179);
            this.chkAdjustLogo.Name = "chkAdjustLogo";
            this.chkAdjustLogo.Size = new System.Drawing.Size(141, 17);
            this.chkAdjustLogo.TabIndex = 8;
            this.chkAdjustLogo.Text = "Přizpůsobit jasu obrázku";
            this.chkAdjustLogo.UseVisualStyleBackColor = true;
            this.chkAdjustLogo.CheckedChanged += new System.EventHandler(this.chkAdjustLogo_CheckedChanged);
            // 
            // lblLogoEffect
            // 
            this.lblLogoEffect.AutoSize = true;
            this.lblLogoEffect.Location = new System.Drawing.Point(18, 123);
            this.lblLogoEffect.Name = "lblLogoEffect";
            this.lblLogoEffect.Size = new System.Drawing.Size(35, 13);
            this.lblLogoEffect.TabIndex = 20;
            this.lblLogoEffect.Text = "Efekt:";
            // 
            // cbLogoEffect
            // 
            this.cbLogoEffect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogoEffect.FormattingEnabled = true;
            this.cbLogoEffect.Items.AddRange(new object[] {
            "Poloprůhlednost",
            "Reliéf"});
            this.cbLogoEffect.Location = new System.Drawing.Point(99, 120);
            this.cbLogoEffect.Name = "cbLogoEffect";
            this.cbLogoEffect.Size = new System.Drawing.Size(201, 21);
            this.cbLogoEffect.TabIndex = 21;
            this.cbLogoEffect.SelectedIndexChanged += new System.EventHandler(this.cbLogoEffect_SelectedIndexChanged);
            // 
            // cbLogoSizeType
            // 
            this.cbLogoSizeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogoSizeType.FormattingEnabled = true;
            this.cbLogoSizeType.Items.AddRange(new object[] {
            "automatická podle obrázku",
            "pevná",
            "původní"});
            this.cbLogoSizeType.Location = new System.Drawing.Point(99, 92);
            this.cbLogoSizeType.Name = "cbLogoSizeType";
            this.cbLogoSizeType.Size = new System.Drawing.Size(201, 21);
            this.cbLogoSizeType.TabIndex = 19;
            this.cbLogoSizeType.SelectedIndexChanged += new System.EventHandler(this.cbLogoSizeType_SelectedIndexChanged);
            // 
            // cbLogoPosition
            // 
            this.cbLogoPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogoPosition.FormattingEnabled = true;
            this.cbLogoPosition.Items.AddRange(new object[] {
            "Vlevo nahoře",
            "Vpravo nahoře",
            "Uprostřed",
            "Vlevo dole",
            "Vpravo dole",
            "Od spodu nahoru"});
            this.cbLogoPosition.Location = new System.Drawing.Point(99, 65);
            this.cbLogoPosition.Name = "cbLogoPosition";
            this.cbLogoPosition.Size = new System.Drawing.Size(201, 21);
            this.cbLogoPosition.TabIndex = 19;
            this.cbLogoPosition.SelectedIndexChanged += new System.EventHandler(this.cbLogoPosition_SelectedIndexChanged);
            // 
            // lblLogoSizeType
            // 
            this.lblLogoSizeType.AutoSize = true;
            this.lblLogoSizeType.Location = new System.Drawing.Point(18, 95);
            this.lblLogoSizeType.Name = "lblLogoSizeType";
            this.lblLogoSizeType.Size = new System.Drawing.Size(47, 13);
            this.lblLogoSizeType.TabIndex = 16;
            this.lblLogoSizeType.Text = "Velikost:";
            // 
            // lblLogoPosition
            // 
            this.lblLogoPosition.AutoSize = true;
            this.lblLogoPosition.Location = new System.Drawing.Point(18, 68);
            this.lblLogoPosition.Name = "lblLogoPosition";
            this.lblLogoPosition.Size = new System.Drawing.Size(54, 13);
            this.lblLogoPosition.TabIndex = 16;
            this.lblLogoPosition.Text = "Umístění:";
            // 
            // lblLogoFile
            // 
            this.lblLogoFile.AutoSize = true;
            this.lblLogoFile.Location = new System.Drawing.Point(18, 40);
            this.lblLogoFile.Name = "lblLogoFile";
            this.lblLogoFile.Size = new System.Drawing.Size(34, 13);
            this.lblLogoFile.TabIndex = 16;
            this.lblLogoFile.Text = "Logo:";
            // 
            // avGradientPanel2
            // 
            this.avGradientPanel2.BackgroundImageEnabled = false;
            this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel2.Controls.Add(this.pictureBox2);
            this.avGradientPanel2.Controls.Add(this.chkUseLogo);
            this.avGradientPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.avGradientPanel2.DoubleBufferedEnabled = true;
            this.avGradientPanel2.DrawBottomLine = true;
            this.avGradientPanel2.DrawGradient = true;
            this.avGradientPanel2.DrawLeftLine = true;
            this.avGradientPanel2.DrawRightLine = false;
            this.avGradientPanel2.DrawTopLine = false;
            this.avGradientPanel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avGradientPanel2.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel2.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.GradientAngle = 0F;
            this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avGradientPanel2.Image = null;
            this.avGradientPanel2.ImageXPos = 1;
            this.avGradientPanel2.ImageYPos = 0;
            this.avGradientPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel2.Location = new System.Drawing.Point(0, 1);
            this.avGradientPanel2.Margin = new System.Windows.Forms.Padding(1);
            this.avGradientPanel2.Name = "avGradientPanel2";
            this.avGradientPanel2.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.avGradientPanel2.Size = new System.Drawing.Size(489, 16);
            this.avGradientPanel2.TabIndex = 15;
            this.avGradientPanel2.Text = " ";
            this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel2.ThemesEnabled = false;
            this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(474, 1);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(14, 14);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 13;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            // 
            // chkUseLogo
            // 
            this.chkUseLogo.AutoSize = true;
            this.chkUseLogo.BackColor = System.Drawing.Color.Transparent;
            this.chkUseLogo.Location = new System.Drawing.Point(9, 1);
            this.chkUseLogo.Name = "chkUseLogo";
            this.chkUseLogo.Size = new System.Drawing.Size(156, 17);
            this.chkUseLogo.TabIndex = 1;
            this.chkUseLogo.Text = "Překrýt obrázek logem";
            this.chkUseLogo.UseVisualStyleBackColor = false;
            this.chkUseLogo.CheckedChanged += new System.EventHandler(this.chkUseLogo_CheckedChanged);
            // 
            // imgLogoSelector
            // 
            this.imgLogoSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.imgLogoSelector.BackColor = System.Drawing.Color.Transparent;
            this.imgLogoSelector.FileName = "";
            this.imgLogoSelector.FilterTextID = 546;
            this.imgLogoSelector.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.imgLogoSelector.Infrastructure = null;
            this.imgLogoSelector.Location = new System.Drawing.Point(98, 23);
            this.imgLogoSelector.Name = "imgLogoSelector";
            this.imgLogoSelector.Size = new System.Drawing.Size(381, 42);
            this.imgLogoSelector.TabIndex = 27;
            // 
            // pnlLogoRotation
            // 
            pnlLogoRotation.Controls.Add(label7);
            pnlLogoRotation.Controls.Add(lblLogoRotation);
            pnlLogoRotation.Controls.Add(numLogoRotation);
            pnlLogoRotation.Location = new System.Drawing.Point(324, 66);
            pnlLogoRotation.Name = "pnlLogoRotation";
            pnlLogoRotation.Size = new System.Drawing.Size(155, 22);
            pnlLogoRotation.TabIndex = 25;
            pnlLogoRotation.Visible = false;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(111, 2);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(39, 13);
            label7.TabIndex = 24;
            label7.Text = "stupňů";
            // 
            // lblLogoRotation
            // 
            lblLogoRotation.AutoSize = true;
            lblLogoRotation.Location = new System.Drawing.Point(3, 2);
            lblLogoRotation.Name = "lblLogoRotation";
            lblLogoRotation.Size = new System.Drawing.Size(44, 13);
            lblLogoRotation.TabIndex = 24;
            lblLogoRotation.Text = "Náklon:";
            // 
            // numLogoRotation
            // 
            numLogoRotation.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            numLogoRotation.Location = new System.Drawing.Point(56, 0);
            numLogoRotation.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            numLogoRotation.Minimum = new decimal(new int[] {
            90,
            0,
            0,
            -2147483648});
            numLogoRotation.Name = "numLogoRotation";
            numLogoRotation.Size = new System.Drawing.Size(50, 20);
            numLogoRotation.TabIndex = 23;
            numLogoRotation.ValueChanged += new System.EventHandler(this.pkNumericUpDown1_ValueChanged);
            // 
            // pnlLogoAbsSize
            // 
            pnlLogoAbsSize.Controls.Add(lblLogoAbsSize);
            pnlLogoAbsSize.Controls.Add(numLogoAbsSize);
            pnlLogoAbsSize.Controls.Add(label11);
            pnlLogoAbsSize.Location = new System.Drawing.Point(324, 92);
            pnlLogoAbsSize.Name = "pnlLogoAbsSize";
            pnlLogoAbsSize.Size = new System.Drawing.Size(155, 22);
            pnlLogoAbsSize.TabIndex = 25;
            pnlLogoAbsSize.Visible = false;
            // 
            // lblLogoAbsSize
            // 
            lblLogoAbsSize.AutoSize = true;
            lblLogoAbsSize.Location = new System.Drawing.Point(3, 2);
            lblLogoAbsSize.Name = "lblLogoAbsSize";
            lblLogoAbsSize.Size = new System.Drawing.Size(47, 13);
            lblLogoAbsSize.TabIndex = 8;
            lblLogoAbsSize.Text = "Velikost:";
            // 
            // numLogoAbsSize
            // 
            numLogoAbsSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            numLogoAbsSize.Location = new System.Drawing.Point(56, 0);
            numLogoAbsSize.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            numLogoAbsSize.Name = "numLogoAbsSize";
            numLogoAbsSize.Size = new System.Drawing.Size(50, 20);
            numLogoAbsSize.TabIndex = 7;
            numLogoAbsSize.ValueChanged += new System.EventHandler(this.numLogoAbsSize_ValueChanged);
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(116, 2);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(31, 13);
            label11.TabIndex = 24;
            label11.Text = "bodů";
            // 
            // pnlLogoEmboss
            // 
            pnlLogoEmboss.Controls.Add(cbLogoEmbossStrength);
            pnlLogoEmboss.Location = new System.Drawing.Point(3, 143);
            pnlLogoEmboss.Name = "pnlLogoEmboss";
            pnlLogoEmboss.Size = new System.Drawing.Size(464, 34);
            pnlLogoEmboss.TabIndex = 26;
            // 
            // cbLogoEmbossStrength
            // 
            cbLogoEmbossStrength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbLogoEmbossStrength.FormattingEnabled = true;
            cbLogoEmbossStrength.Items.AddRange(new object[] {
            "slabý",
            "střední",
            "výrazný"});
            cbLogoEmbossStrength.Location = new System.Drawing.Point(96, 6);
            cbLogoEmbossStrength.Name = "cbLogoEmbossStrength";
            cbLogoEmbossStrength.Size = new System.Drawing.Size(124, 21);
            cbLogoEmbossStrength.TabIndex = 19;
            cbLogoEmbossStrength.SelectedIndexChanged += new System.EventHandler(this.cbLogoEmbossStrength_SelectedIndexChanged);
            // 
            // pnlLogoRelSize
            // 
            pnlLogoRelSize.Controls.Add(lblLogoRelSizeSuffix);
            pnlLogoRelSize.Controls.Add(numLogoRelSize);
            pnlLogoRelSize.Location = new System.Drawing.Point(324, 92);
            pnlLogoRelSize.Name = "pnlLogoRelSize";
            pnlLogoRelSize.Size = new System.Drawing.Size(155, 22);
            pnlLogoRelSize.TabIndex = 25;
            pnlLogoRelSize.Visible = false;
            // 
            // lblLogoRelSizeSuffix
            // 
            lblLogoRelSizeSuffix.AutoSize = true;
            lblLogoRelSizeSuffix.Location = new System.Drawing.Point(57, 4);
            lblLogoRelSizeSuffix.Name = "lblLogoRelSizeSuffix";
            lblLogoRelSizeSuffix.Size = new System.Drawing.Size(86, 13);
            lblLogoRelSizeSuffix.TabIndex = 8;
            lblLogoRelSizeSuffix.Text = "%  šířky obrázku";
            // 
            // numLogoRelSize
            // 
            numLogoRelSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            numLogoRelSize.Location = new System.Drawing.Point(1, 1);
            numLogoRelSize.Name = "numLogoRelSize";
            numLogoRelSize.Size = new System.Drawing.Size(50, 20);
            numLogoRelSize.TabIndex = 7;
            numLogoRelSize.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            numLogoRelSize.ValueChanged += new System.EventHandler(this.numLogoRelSize_ValueChanged);
            // 
            // pnlLogoTransparency
            // 
            pnlLogoTransparency.Controls.Add(lblLogoTransparencyProc);
            pnlLogoTransparency.Controls.Add(lblLogoTransparency);
            pnlLogoTransparency.Controls.Add(numLogoTransparency);
            pnlLogoTransparency.Location = new System.Drawing.Point(3, 145);
            pnlLogoTransparency.Name = "pnlLogoTransparency";
            pnlLogoTransparency.Size = new System.Drawing.Size(468, 32);
            pnlLogoTransparency.TabIndex = 22;
            // 
            // lblLogoTransparencyProc
            // 
            lblLogoTransparencyProc.AutoSize = true;
            lblLogoTransparencyProc.Location = new System.Drawing.Point(221, 9);
            lblLogoTransparencyProc.Name = "lblLogoTransparencyProc";
            lblLogoTransparencyProc.Size = new System.Drawing.Size(15, 13);
            lblLogoTransparencyProc.TabIndex = 27;
            lblLogoTransparencyProc.Text = "%";
            // 
            // lblLogoTransparency
            // 
            lblLogoTransparency.AutoSize = true;
            lblLogoTransparency.Location = new System.Drawing.Point(93, 9);
            lblLogoTransparency.Name = "lblLogoTransparency";
            lblLogoTransparency.Size = new System.Drawing.Size(66, 13);
            lblLogoTransparency.TabIndex = 26;
            lblLogoTransparency.Text = "Průhlednost:";
            // 
            // numLogoTransparency
            // 
            numLogoTransparency.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            numLogoTransparency.Location = new System.Drawing.Point(165, 7);
            numLogoTransparency.Name = "numLogoTransparency";
            numLogoTransparency.Size = new System.Drawing.Size(50, 20);
            numLogoTransparency.TabIndex = 25;
            numLogoTransparency.ValueChanged += new System.EventHandler(this.numLogoTransparency_ValueChanged);
            // 
            // gbText
            // 
            this.gbText.BackgroundImageEnabled = false;
            this.gbText.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbText.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbText.Controls.Add(this.chkAdjustColor);
            this.gbText.Controls.Add(this.lblTextEffect);
            this.gbText.Controls.Add(this.cbTextEffect);
            this.gbText.Controls.Add(this.cbFontFamily);
            this.gbText.Controls.Add(this.cbTextSizeType);
            this.gbText.Controls.Add(this.cbTextPosition);
            this.gbText.Controls.Add(this.lblFontFamily);
            this.gbText.Controls.Add(this.tbText);
            this.gbText.Controls.Add(this.lblTextSizeType);
            this.gbText.Controls.Add(this.cbTextType);
            this.gbText.Controls.Add(this.lblTextPosition);
            this.gbText.Controls.Add(this.lblTextType);
            this.gbText.Controls.Add(this.chkItalic);
            this.gbText.Controls.Add(this.chkBold);
            this.gbText.Controls.Add(this.pnlTextTitle);
            this.gbText.Controls.Add(pnlTextRotation);
            this.gbText.Controls.Add(pnlTextTransparency);
            this.gbText.Controls.Add(pnlTextAbsSize);
            this.gbText.Controls.Add(pnlTextEmboss);
            this.gbText.Controls.Add(pnlTextRelSize);
            this.gbText.DoubleBufferedEnabled = true;
            this.gbText.DrawBottomLine = true;
            this.gbText.DrawGradient = false;
            this.gbText.DrawLeftLine = true;
            this.gbText.DrawRightLine = true;
            this.gbText.DrawTopLine = false;
            this.gbText.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbText.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbText.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbText.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbText.GradientAngle = 90F;
            this.gbText.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbText.Image = null;
            this.gbText.ImageXPos = 4;
            this.gbText.ImageYPos = 3;
            this.gbText.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbText.Location = new System.Drawing.Point(8, 9);
            this.gbText.Margin = new System.Windows.Forms.Padding(0);
            this.gbText.MinimumSize = new System.Drawing.Size(489, 64);
            this.gbText.Name = "gbText";
            this.gbText.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbText.Size = new System.Drawing.Size(489, 235);
            this.gbText.TabIndex = 6;
            this.gbText.Text = " ";
            this.gbText.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbText.ThemesEnabled = false;
            this.gbText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbText.Enter += new System.EventHandler(this.gbText_Enter);
            this.gbText.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gbText_MouseClick);
            // 
            // chkAdjustColor
            // 
            this.chkAdjustColor.AutoSize = true;
            this.chkAdjustColor.Location = new System.Drawing.Point(18, 213);
            this.chkAdjustColor.Name = "chkAdjustColor";
            this.chkAdjustColor.Size = new System.Drawing.Size(141, 17);
            this.chkAdjustColor.TabIndex = 8;
            this.chkAdjustColor.Text = "Přizpůsobit jasu obrázku";
            this.chkAdjustColor.UseVisualStyleBackColor = true;
            this.chkAdjustColor.CheckedChanged += new System.EventHandler(this.chkAdjustColor_CheckedChanged);
            // 
            // lblTextEffect
            // 
            this.lblTextEffect.AutoSize = true;
            this.lblTextEffect.Location = new System.Drawing.Point(18, 140);
            this.lblTextEffect.Name = "lblTextEffect";
            this.lblTextEffect.Size = new System.Drawing.Size(35, 13);
            this.lblTextEffect.TabIndex = 20;
            this.lblTextEffect.Text = "Efekt:";
            // 
            // cbTextEffect
            // 
            this.cbTextEffect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTextEffect.FormattingEnabled = true;
            this.cbTextEffect.Items.AddRange(new object[] {
            "Poloprůhlednost",
            "Reliéf"});
            this.cbTextEffect.Location = new System.Drawing.Point(99, 137);
            this.cbTextEffect.Name = "cbTextEffect";
            this.cbTextEffect.Size = new System.Drawing.Size(201, 21);
            this.cbTextEffect.TabIndex = 21;
            this.cbTextEffect.SelectedIndexChanged += new System.EventHandler(this.cbTextEffect_SelectedIndexChanged);
            // 
            // cbFontFamily
            // 
            this.cbFontFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFontFamily.FormattingEnabled = true;
            this.cbFontFamily.Items.AddRange(new object[] {
            "Arial",
            "Times New Roman",
            "Courier",
            "Script MT Bold",
            "Verdana"});
            this.cbFontFamily.Location = new System.Drawing.Point(99, 110);
            this.cbFontFamily.Name = "cbFontFamily";
            this.cbFontFamily.Size = new System.Drawing.Size(201, 21);
            this.cbFontFamily.TabIndex = 19;
            this.cbFontFamily.SelectedIndexChanged += new System.EventHandler(this.cbFontFamily_SelectedIndexChanged);
            // 
            // cbTextSizeType
            // 
            this.cbTextSizeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTextSizeType.FormattingEnabled = true;
            this.cbTextSizeType.Items.AddRange(new object[] {
            "automatická podle obrázku",
            "pevná"});
            this.cbTextSizeType.Location = new System.Drawing.Point(99, 83);
            this.cbTextSizeType.Name = "cbTextSizeType";
            this.cbTextSizeType.Size = new System.Drawing.Size(201, 21);
            this.cbTextSizeType.TabIndex = 19;
            this.cbTextSizeType.SelectedIndexChanged += new System.EventHandler(this.cbTextSizeType_SelectedIndexChanged);
            // 
            // cbTextPosition
            // 
            this.cbTextPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTextPosition.FormattingEnabled = true;
            this.cbTextPosition.Items.AddRange(new object[] {
            "Vlevo nahoře",
            "Vpravo nahoře",
            "Uprostřed",
            "Vlevo dole",
            "Vpravo dole",
            "Od spodu nahoru"});
            this.cbTextPosition.Location = new System.Drawing.Point(99, 56);
            this.cbTextPosition.Name = "cbTextPosition";
            this.cbTextPosition.Size = new System.Drawing.Size(201, 21);
            this.cbTextPosition.TabIndex = 19;
            this.cbTextPosition.SelectedIndexChanged += new System.EventHandler(this.cbTextPosition_SelectedIndexChanged);
            // 
            // lblFontFamily
            // 
            this.lblFontFamily.AutoSize = true;
            this.lblFontFamily.Location = new System.Drawing.Point(18, 113);
            this.lblFontFamily.Name = "lblFontFamily";
            this.lblFontFamily.Size = new System.Drawing.Size(40, 13);
            this.lblFontFamily.TabIndex = 16;
            this.lblFontFamily.Text = "Písmo:";
            // 
            // tbText
            // 
            this.tbText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbText.Location = new System.Drawing.Point(324, 28);
            this.tbText.Name = "tbText";
            this.tbText.Size = new System.Drawing.Size(155, 20);
            this.tbText.TabIndex = 18;
            this.tbText.TextChanged += new System.EventHandler(this.tbText_TextChanged);
            // 
            // lblTextSizeType
            // 
            this.lblTextSizeType.AutoSize = true;
            this.lblTextSizeType.Location = new System.Drawing.Point(18, 86);
            this.lblTextSizeType.Name = "lblTextSizeType";
            this.lblTextSizeType.Size = new System.Drawing.Size(47, 13);
            this.lblTextSizeType.TabIndex = 16;
            this.lblTextSizeType.Text = "Velikost:";
            // 
            // cbTextType
            // 
            this.cbTextType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTextType.FormattingEnabled = true;
            this.cbTextType.Items.AddRange(new object[] {
            "název domény",
            "vlastní text"});
            this.cbTextType.Location = new System.Drawing.Point(99, 28);
            this.cbTextType.Name = "cbTextType";
            this.cbTextType.Size = new System.Drawing.Size(201, 21);
            this.cbTextType.TabIndex = 17;
            this.cbTextType.SelectedIndexChanged += new System.EventHandler(this.cbTextType_SelectedIndexChanged);
            // 
            // lblTextPosition
            // 
            this.lblTextPosition.AutoSize = true;
            this.lblTextPosition.Location = new System.Drawing.Point(18, 59);
            this.lblTextPosition.Name = "lblTextPosition";
            this.lblTextPosition.Size = new System.Drawing.Size(54, 13);
            this.lblTextPosition.TabIndex = 16;
            this.lblTextPosition.Text = "Umístění:";
            // 
            // lblTextType
            // 
            this.lblTextType.AutoSize = true;
            this.lblTextType.Location = new System.Drawing.Point(18, 31);
            this.lblTextType.Name = "lblTextType";
            this.lblTextType.Size = new System.Drawing.Size(31, 13);
            this.lblTextType.TabIndex = 16;
            this.lblTextType.Text = "Text:";
            // 
            // chkItalic
            // 
            this.chkItalic.AutoSize = true;
            this.chkItalic.Location = new System.Drawing.Point(387, 114);
            this.chkItalic.Name = "chkItalic";
            this.chkItalic.Size = new System.Drawing.Size(63, 17);
            this.chkItalic.TabIndex = 1;
            this.chkItalic.Text = "Kurzíva";
            this.chkItalic.UseVisualStyleBackColor = true;
            this.chkItalic.CheckedChanged += new System.EventHandler(this.chkItalic_CheckedChanged);
            // 
            // chkBold
            // 
            this.chkBold.AutoSize = true;
            this.chkBold.Location = new System.Drawing.Point(324, 114);
            this.chkBold.Name = "chkBold";
            this.chkBold.Size = new System.Drawing.Size(57, 17);
            this.chkBold.TabIndex = 1;
            this.chkBold.Text = "Tučné";
            this.chkBold.UseVisualStyleBackColor = true;
            this.chkBold.CheckedChanged += new System.EventHandler(this.chkBold_CheckedChanged);
            // 
            // pnlTextTitle
            // 
            this.pnlTextTitle.BackgroundImageEnabled = false;
            this.pnlTextTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.pnlTextTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.pnlTextTitle.Controls.Add(this.hlpTextMain);
            this.pnlTextTitle.Controls.Add(this.chkUseText);
            this.pnlTextTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTextTitle.DoubleBufferedEnabled = true;
            this.pnlTextTitle.DrawBottomLine = true;
            this.pnlTextTitle.DrawGradient = true;
            this.pnlTextTitle.DrawLeftLine = true;
            this.pnlTextTitle.DrawRightLine = false;
            this.pnlTextTitle.DrawTopLine = false;
            this.pnlTextTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pnlTextTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.pnlTextTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.pnlTextTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.pnlTextTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.pnlTextTitle.GradientAngle = 0F;
            this.pnlTextTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pnlTextTitle.Image = null;
            this.pnlTextTitle.ImageXPos = 1;
            this.pnlTextTitle.ImageYPos = 0;
            this.pnlTextTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pnlTextTitle.Location = new System.Drawing.Point(0, 1);
            this.pnlTextTitle.Margin = new System.Windows.Forms.Padding(1);
            this.pnlTextTitle.Name = "pnlTextTitle";
            this.pnlTextTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.pnlTextTitle.Size = new System.Drawing.Size(489, 16);
            this.pnlTextTitle.TabIndex = 15;
            this.pnlTextTitle.Text = " ";
            this.pnlTextTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.pnlTextTitle.ThemesEnabled = false;
            this.pnlTextTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpTextMain
            // 
            this.hlpTextMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpTextMain.Image = ((System.Drawing.Image)(resources.GetObject("hlpTextMain.Image")));
            this.hlpTextMain.Location = new System.Drawing.Point(474, 1);
            this.hlpTextMain.Margin = new System.Windows.Forms.Padding(0);
            this.hlpTextMain.Name = "hlpTextMain";
            this.hlpTextMain.Size = new System.Drawing.Size(14, 14);
            this.hlpTextMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpTextMain.TabIndex = 13;
            this.hlpTextMain.TabStop = false;
            this.hlpTextMain.Visible = false;
            // 
            // chkUseText
            // 
            this.chkUseText.AutoSize = true;
            this.chkUseText.BackColor = System.Drawing.Color.Transparent;
            this.chkUseText.Location = new System.Drawing.Point(9, 1);
            this.chkUseText.Name = "chkUseText";
            this.chkUseText.Size = new System.Drawing.Size(163, 17);
            this.chkUseText.TabIndex = 1;
            this.chkUseText.Text = "Překrýt obrázek textem";
            this.chkUseText.UseVisualStyleBackColor = false;
            this.chkUseText.CheckedChanged += new System.EventHandler(this.chkUseText_CheckedChanged);
            // 
            // pnlTextRotation
            // 
            pnlTextRotation.Controls.Add(lblTextRotationSuffix);
            pnlTextRotation.Controls.Add(lblTextRotation);
            pnlTextRotation.Controls.Add(numTextRotation);
            pnlTextRotation.Location = new System.Drawing.Point(324, 57);
            pnlTextRotation.Name = "pnlTextRotation";
            pnlTextRotation.Size = new System.Drawing.Size(155, 22);
            pnlTextRotation.TabIndex = 25;
            pnlTextRotation.Visible = false;
            // 
            // lblTextRotationSuffix
            // 
            lblTextRotationSuffix.AutoSize = true;
            lblTextRotationSuffix.Location = new System.Drawing.Point(111, 2);
            lblTextRotationSuffix.Name = "lblTextRotationSuffix";
            lblTextRotationSuffix.Size = new System.Drawing.Size(39, 13);
            lblTextRotationSuffix.TabIndex = 24;
            lblTextRotationSuffix.Text = "stupňů";
            // 
            // lblTextRotation
            // 
            lblTextRotation.AutoSize = true;
            lblTextRotation.Location = new System.Drawing.Point(3, 2);
            lblTextRotation.Name = "lblTextRotation";
            lblTextRotation.Size = new System.Drawing.Size(44, 13);
            lblTextRotation.TabIndex = 24;
            lblTextRotation.Text = "Náklon:";
            // 
            // numTextRotation
            // 
            numTextRotation.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            numTextRotation.Location = new System.Drawing.Point(56, 0);
            numTextRotation.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            numTextRotation.Minimum = new decimal(new int[] {
            90,
            0,
            0,
            -2147483648});
            numTextRotation.Name = "numTextRotation";
            numTextRotation.Size = new System.Drawing.Size(50, 20);
            numTextRotation.TabIndex = 23;
            numTextRotation.ValueChanged += new System.EventHandler(this.numTextRotation_ValueChanged);
            // 
            // pnlTextTransparency
            // 
            pnlTextTransparency.Controls.Add(selectColor1);
            pnlTextTransparency.Controls.Add(btnShowOutline);
            pnlTextTransparency.Controls.Add(btnShowShadow);
            pnlTextTransparency.Controls.Add(chkOutline);
            pnlTextTransparency.Controls.Add(chkDropShadow);
            pnlTextTransparency.Location = new System.Drawing.Point(3, 160);
            pnlTextTransparency.Name = "pnlTextTransparency";
            pnlTextTransparency.Size = new System.Drawing.Size(468, 54);
            pnlTextTransparency.TabIndex = 22;
            // 
            // selectColor1
            // 
            selectColor1.AutoEnabled = false;
            selectColor1.AutoHideCode = true;
            selectColor1.AutoHideCodeTimeout = 750;
            selectColor1.ColorLabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            selectColor1.ColorValue = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            selectColor1.CssValue = "rgba(255,0,0,0.50)";
            selectColor1.CustomColors = null;
            selectColor1.DefaultValue = null;
            selectColor1.ElementName = null;
            selectColor1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            selectColor1.Infrastructure = null;
            selectColor1.LabelVisible = true;
            selectColor1.Location = new System.Drawing.Point(51, 2);
            selectColor1.Name = "selectColor1";
            selectColor1.ParentWindow = null;
            selectColor1.Size = new System.Drawing.Size(417, 28);
            selectColor1.SolidColorValue = System.Drawing.Color.Red;
            selectColor1.StyleName = null;
            selectColor1.TabIndex = 7;
            selectColor1.Transparency = 50;
            selectColor1.TransparencyLabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            selectColor1.TransparencyVisible = true;
            selectColor1.TransparentEnabled = false;
            // 
            // btnShowOutline
            // 
            btnShowOutline.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            btnShowOutline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnShowOutline.Image = global::Quaretix.InShop.Designer.Modules.Watermarking.Properties.Resources.arrow_down_8x8;
            btnShowOutline.Location = new System.Drawing.Point(224, 35);
            btnShowOutline.Margin = new System.Windows.Forms.Padding(0);
            btnShowOutline.Name = "btnShowOutline";
            btnShowOutline.Padding = new System.Windows.Forms.Padding(1);
            btnShowOutline.Size = new System.Drawing.Size(17, 17);
            btnShowOutline.TabIndex = 8;
            btnShowOutline.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnShowOutline.UseVisualStyleBackColor = true;
            btnShowOutline.Visible = false;
            btnShowOutline.Click += new System.EventHandler(this.btnShowOutline_Click);
            // 
            // btnShowShadow
            // 
            btnShowShadow.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            btnShowShadow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnShowShadow.Image = global::Quaretix.InShop.Designer.Modules.Watermarking.Properties.Resources.arrow_down_8x8;
            btnShowShadow.Location = new System.Drawing.Point(107, 35);
            btnShowShadow.Margin = new System.Windows.Forms.Padding(0);
            btnShowShadow.Name = "btnShowShadow";
            btnShowShadow.Padding = new System.Windows.Forms.Padding(1);
            btnShowShadow.Size = new System.Drawing.Size(17, 17);
            btnShowShadow.TabIndex = 9;
            btnShowShadow.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnShowShadow.UseVisualStyleBackColor = true;
            btnShowShadow.Visible = false;
            btnShowShadow.Click += new System.EventHandler(this.btnShowShadow_Click);
            // 
            // chkOutline
            // 
            chkOutline.AutoSize = true;
            chkOutline.Location = new System.Drawing.Point(169, 35);
            chkOutline.Name = "chkOutline";
            chkOutline.Size = new System.Drawing.Size(51, 17);
            chkOutline.TabIndex = 6;
            chkOutline.Text = "Okraj";
            chkOutline.UseVisualStyleBackColor = true;
            chkOutline.CheckedChanged += new System.EventHandler(this.chkOutline_CheckedChanged);
            chkOutline.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkOutline_KeyDown);
            // 
            // chkDropShadow
            // 
            chkDropShadow.AutoSize = true;
            chkDropShadow.Location = new System.Drawing.Point(55, 35);
            chkDropShadow.Name = "chkDropShadow";
            chkDropShadow.Size = new System.Drawing.Size(46, 17);
            chkDropShadow.TabIndex = 6;
            chkDropShadow.Text = "Stín";
            chkDropShadow.UseVisualStyleBackColor = true;
            chkDropShadow.CheckedChanged += new System.EventHandler(this.chkDropShadow_CheckedChanged);
            chkDropShadow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkDropShadow_KeyDown);
            // 
            // pnlTextRelSize
            // 
            pnlTextRelSize.Controls.Add(lblTextRelSizeSuffix);
            pnlTextRelSize.Controls.Add(numTextRelSize);
            pnlTextRelSize.Location = new System.Drawing.Point(324, 83);
            pnlTextRelSize.Name = "pnlTextRelSize";
            pnlTextRelSize.Size = new System.Drawing.Size(155, 22);
            pnlTextRelSize.TabIndex = 25;
            pnlTextRelSize.Visible = false;
            // 
            // lblTextRelSizeSuffix
            // 
            lblTextRelSizeSuffix.AutoSize = true;
            lblTextRelSizeSuffix.Location = new System.Drawing.Point(57, 4);
            lblTextRelSizeSuffix.Name = "lblTextRelSizeSuffix";
            lblTextRelSizeSuffix.Size = new System.Drawing.Size(86, 13);
            lblTextRelSizeSuffix.TabIndex = 8;
            lblTextRelSizeSuffix.Text = "%  šířky obrázku";
            // 
            // numTextRelSize
            // 
            numTextRelSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            numTextRelSize.Location = new System.Drawing.Point(1, 1);
            numTextRelSize.Name = "numTextRelSize";
            numTextRelSize.Size = new System.Drawing.Size(50, 20);
            numTextRelSize.TabIndex = 7;
            numTextRelSize.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            numTextRelSize.ValueChanged += new System.EventHandler(this.numTextRelSize_ValueChanged);
            // 
            // pnlTextAbsSize
            // 
            pnlTextAbsSize.Controls.Add(lblTextSize);
            pnlTextAbsSize.Controls.Add(numTextAbsSize);
            pnlTextAbsSize.Controls.Add(lblTextSizeSuffix);
            pnlTextAbsSize.Location = new System.Drawing.Point(324, 83);
            pnlTextAbsSize.Name = "pnlTextAbsSize";
            pnlTextAbsSize.Size = new System.Drawing.Size(155, 22);
            pnlTextAbsSize.TabIndex = 25;
            pnlTextAbsSize.Visible = false;
            // 
            // lblTextSize
            // 
            lblTextSize.AutoSize = true;
            lblTextSize.Location = new System.Drawing.Point(3, 2);
            lblTextSize.Name = "lblTextSize";
            lblTextSize.Size = new System.Drawing.Size(47, 13);
            lblTextSize.TabIndex = 8;
            lblTextSize.Text = "Velikost:";
            // 
            // numTextAbsSize
            // 
            numTextAbsSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            numTextAbsSize.Location = new System.Drawing.Point(56, 0);
            numTextAbsSize.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            numTextAbsSize.Name = "numTextAbsSize";
            numTextAbsSize.Size = new System.Drawing.Size(50, 20);
            numTextAbsSize.TabIndex = 7;
            numTextAbsSize.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            numTextAbsSize.ValueChanged += new System.EventHandler(this.numTextAbsSize_ValueChanged);
            // 
            // lblTextSizeSuffix
            // 
            lblTextSizeSuffix.AutoSize = true;
            lblTextSizeSuffix.Location = new System.Drawing.Point(116, 2);
            lblTextSizeSuffix.Name = "lblTextSizeSuffix";
            lblTextSizeSuffix.Size = new System.Drawing.Size(31, 13);
            lblTextSizeSuffix.TabIndex = 24;
            lblTextSizeSuffix.Text = "bodů";
            // 
            // pnlTextEmboss
            // 
            pnlTextEmboss.Controls.Add(cbTextEmbossStrength);
            pnlTextEmboss.Location = new System.Drawing.Point(3, 160);
            pnlTextEmboss.Name = "pnlTextEmboss";
            pnlTextEmboss.Size = new System.Drawing.Size(464, 47);
            pnlTextEmboss.TabIndex = 26;
            // 
            // cbTextEmbossStrength
            // 
            cbTextEmbossStrength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbTextEmbossStrength.FormattingEnabled = true;
            cbTextEmbossStrength.Items.AddRange(new object[] {
            "slabý",
            "střední",
            "výrazný"});
            cbTextEmbossStrength.Location = new System.Drawing.Point(96, 7);
            cbTextEmbossStrength.Name = "cbTextEmbossStrength";
            cbTextEmbossStrength.Size = new System.Drawing.Size(124, 21);
            cbTextEmbossStrength.TabIndex = 19;
            cbTextEmbossStrength.SelectedIndexChanged += new System.EventHandler(this.cbTextEmbossStrength_SelectedIndexChanged);
            // 
            // SingleSettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(splitter1);
            this.Controls.Add(pnlPreview);
            this.Controls.Add(panel1);
            this.Controls.Add(pnlEnabled);
            this.Controls.Add(panelOutline);
            this.Controls.Add(panelShadow);
            this.Name = "SingleSettingControl";
            this.Size = new System.Drawing.Size(740, 512);
            pnlEnabled.ResumeLayout(false);
            pnlEnabled.PerformLayout();
            pnlPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            panelShadow.ResumeLayout(false);
            panelOutline.ResumeLayout(false);
            panel1.ResumeLayout(false);
            this.gbLogo.ResumeLayout(false);
            this.gbLogo.PerformLayout();
            this.avGradientPanel2.ResumeLayout(false);
            this.avGradientPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            pnlLogoRotation.ResumeLayout(false);
            pnlLogoRotation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLogoRotation)).EndInit();
            pnlLogoAbsSize.ResumeLayout(false);
            pnlLogoAbsSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLogoAbsSize)).EndInit();
            pnlLogoEmboss.ResumeLayout(false);
            pnlLogoRelSize.ResumeLayout(false);
            pnlLogoRelSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLogoRelSize)).EndInit();
            pnlLogoTransparency.ResumeLayout(false);
            pnlLogoTransparency.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLogoTransparency)).EndInit();
            this.gbText.ResumeLayout(false);
            this.gbText.PerformLayout();
            this.pnlTextTitle.ResumeLayout(false);
            this.pnlTextTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpTextMain)).EndInit();
            pnlTextRotation.ResumeLayout(false);
            pnlTextRotation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTextRotation)).EndInit();
            pnlTextTransparency.ResumeLayout(false);
            pnlTextTransparency.PerformLayout();
            pnlTextRelSize.ResumeLayout(false);
            pnlTextRelSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTextRelSize)).EndInit();
            pnlTextAbsSize.ResumeLayout(false);
            pnlTextAbsSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTextAbsSize)).EndInit();
            pnlTextEmboss.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
    #endregion
}
