/*
 * Edits one gradient colour stop by joining the colour held in cbColors and the position in
 * numColorPosition into one colour-stop CSS value, which a parent window stores and previews.
 * Values set from code go through Value, ColorValue or Position under a nesting event lock, so the
 * combo and spinner events they trigger are not taken as user edits. User edits run through
 * colorValueChanged or numColorPosition_ValueChanged, which raise ValueChanged, save through
 * ParentWindow.SaveCssValue and refresh the preview, in that order. Focus and mouse events on
 * panelColor show or hide the colour-code row, the add button and the close button, and
 * PositionChanged waits until focus leaves. Infrastructure must be set before localized text is
 * read, and ParentWindow before any unlocked edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Properties;
using System.Globalization;
using System.Drawing;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Edits one colour stop of a gradient: a colour from cbColors plus a position in
    /// numColorPosition. It raises ValueChanged, AddColorStop, OnClose, PositionChanged and
    /// CustomColorsChanged, and saves through ParentWindow.
    /// </summary>
    public class ColorStopControl : UserControl, ICssColorSettingComponent, ICssSettingsClientComponent
    {
        public ColorStopControl()
        {
            // Must run first, because every child control used below is created here.
            InitializeComponent();

            // The position range defaults to 0..100, read as percent of the gradient length.
            // BeforeControlShow applies MinPosition and MaxPosition to the spinner again.
            MinPosition = 0;
            MaxPosition = 100;

            // cbColors drives these controls itself. This control only listens for its selection
            // and custom-colour events.
            cbColors.DeleteColorButton = this.btnRemoveCustom;
            cbColors.NewColorButton = btnSelectColor;
            cbColors.ColorCodeBox = tbColorCode;
            cbColors.numTransparency = numTransparency;
            // Both handlers lead into this control's own pipeline. A selection becomes the
            // ValueChanged, save and preview sequence, and a custom-colour change is raised again
            // as CustomColorsChanged.
            cbColors.OnColorSelected += new EventHandler(cbColors_OnColorSelected);
            cbColors.OnCustomColorsChanged += new EventHandler(cbColors_OnCustomColorsChanged);
        }

        /// <summary>
        /// The designer container passed to both spinners' constructors. Dispose disposes it when
        /// disposing is true.
        /// </summary>
        private IContainer components = null;

        void cbColors_OnColorSelected(object sender, EventArgs e)
        {
            // Selections that arrive while the lock is held stop inside colorValueChanged, so only
            // unlocked selections are saved.
            colorValueChanged();
        }

        void cbColors_OnCustomColorsChanged(object sender, EventArgs e)
        {
            // Forwarded whatever the lock state is, because RaiseCustomColorsChanged does not
            // check the event lock.
            RaiseCustomColorsChanged();
        }

        private bool _captionsVisible = true;
        public bool CaptionsVisible
        {
            get { return _captionsVisible; }
            // The setter always lays out the whole input row again, even when the value is
            // unchanged.
            set { setCaptionsVisible(value); }
        }

        private int _UnknownColorIndex = -1;


        private int transparency = 0;
        /// <summary>
        /// UpdateGUI replaces this with the localized name and copies it into
        /// cbColors.TransparentName.
        /// </summary>
        private string transparentName = "průhledná";

        private bool isTransparentInList = false;

        /// <summary>
        /// Only unlocked spinner edits set this, and RaisePositionChanged clears it, so
        /// PositionChanged reports user edits made since the last focus loss.
        /// </summary>
        private bool _positionChanged = false;

        /// <summary>
        /// This is a nesting counter, not a flag, so a locked setter can call another locked
        /// setter. Events stay off until every lockEvents has been matched by an unlockEvents.
        /// </summary>
        private int _eventsLock = 0;

        private int _DefaultPosition = 0;
        /// <summary>
        /// setValue uses this when the parsed value has no position of its own, and showPosition
        /// uses it for an empty position. It is assigned to the spinner unchecked, so it must lie
        /// within MinPosition..MaxPosition.
        /// </summary>
        public int DefaultPosition
        {
            get { return _DefaultPosition; }
            set { _DefaultPosition = value; }
        }

        public ColorCssValue ColorValue
        {
            // Nothing is cached here. Each read builds a new ColorCssValue from the combo's
            // current stored string.
            get { return getColorCssValue(false); }
            set
            {
                // The lock stops the combo's selection event from raising ValueChanged, saving and
                // refreshing the preview while the value is set from code.
                lockEvents();
                try
                {
                    cbColors.CssValue = value.RawValue;
                }
                finally
                {
                    unlockEvents();
                }
            }
        }

        public ColorCssValue ColorForPreview
        {
            // Built fresh on every read from cbColors.CssValueForPreview, which can differ from
            // the stored form that ColorValue returns.
            get { return getColorCssValue(true); }
        }

        public int Position
        {
            get { return getPosition(); }
            set
            {
                lockEvents();
                try
                {
                    // Setting the spinner Value fires numColorPosition_ValueChanged. With the lock
                    // held, that handler neither marks the position as changed nor saves.
                    showPosition(value);
                }
                finally
                {
                    unlockEvents();
                }
            }
        }

        public int MinPosition
        {
            // The range lives only in the spinner. Values go into its decimal Minimum and Maximum
            // and are read back cast to int.
            get { return (int)numColorPosition.Minimum; }
            set { numColorPosition.Minimum = value; }
        }

        public int MaxPosition
        {
            get { return (int)numColorPosition.Maximum; }
            set { numColorPosition.Maximum = value; }
        }

        /// <summary>
        /// Places every input row from the caption state and then sets this control's height from
        /// where the add button ends.
        /// </summary>
        private void setCaptionsVisible(bool value)
        {
            _captionsVisible = value;
            lblSelectColor1.Visible = value;
            lblStartinPointPosition.Visible = value;
            lblTransparency1.Visible = value;

            // Without captions the input row moves to the top edge. With captions it starts just
            // below the caption row. With the designer layout that is 7 + 13 = 20.
            int top = 1;
            if (value)
            {
                top = lblStartinPointPosition.Top + lblStartinPointPosition.Height;
            }

            numColorPosition.Top = top;
            numTransparency.Top = top;
            btnSelectColor.Top = top;
            btnRemoveCustom.Top = top;
            cbColors.Top = top;
            // The close button is lined up with the spinner only while it still sits in
            // panelColor.
            if (btnClose.Parent == panelColor)
                btnClose.Top = numColorPosition.Top;

            lblTransparencyPercent.Top = top + 2;
            lblPositionPercent.Top = top + 2;

            // The colour-code row overlaps the combo by 2 px. With top 20 and a combo height of 21
            // it lands at 39.
            top = top+cbColors.Height-2;
            tbColorCode.Top = top;
            lblColorCode1.Top = top + 2;

            // The bottom edge of this separator is the limit that panelColor_Click tests, so
            // moving it changes which clicks focus the combo.
            lblLine.Top = tbColorCode.Top + tbColorCode.Height;

            // The add button straddles the separator line, half above and half below. The control
            // height is then cut to end just below it.
            btnAddNewColorStop.Top = tbColorCode.Top + tbColorCode.Height - btnAddNewColorStop.Height / 2;

            // With captions and the designer sizes, the add button top is 39 + 20 - 29/2 = 45
            // (integer division), so the height is 45 + 29 + 1 = 75. Without captions it is 26 +
            // 29 + 1 = 56.
            this.Height = btnAddNewColorStop.Top + btnAddNewColorStop.Height +1;
        }

        private bool eventsLocked()
        {
            return _eventsLock > 0;
        }

        /// <summary>
        /// Each call must be matched by unlockEvents in a finally block, as every setter here does.
        /// Otherwise an exception would leave events off.
        /// </summary>
        private void lockEvents()
        {
            _eventsLock++;
        }
        private void unlockEvents()
        {
            // The counter never goes below zero, so an extra unlock cannot leave events locked.
            if (_eventsLock > 0)
                _eventsLock--;
        }

        #region ICssSettingsClientComponent Members

        public System.Windows.Forms.UserControl Control
        {
            get { return this; }
        }

        /// <summary>
        /// getText and UpdateGUI dereference this, so both need a non-null Infrastructure.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set 
            { 
                infrastructure = value;
                // UpdateGUI dereferences infrastructure, so it runs only when a non-null value is
                // assigned.
                if (infrastructure != null)
                    UpdateGUI();
            }
        }

        /// <summary>
        /// SaveData checks this for null, so a missing parent window makes saving silently do
        /// nothing.
        /// </summary>
        private ICssSettingsParentWindow parentWindow;
        public ICssSettingsParentWindow ParentWindow
        {
            get { return parentWindow; }
            set { parentWindow = value; }
        }

        private string styleName = null;
        public string StyleName
        {
            get { return styleName; }
            set { styleName = value; }
        }

        private string defaultValue;
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        private string elementName;
        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }


        private CssXmlElement cssXmlElement = null;
        /// <summary>
        /// Only stored here and passed to parentWindow.ShowPreview as the element to redraw.
        /// </summary>
        public CssXmlElement CssXmlElement
        {
            get { return cssXmlElement; }
            set { cssXmlElement = value;}
        }

        /// <summary>
        /// Both edit paths call this after RaiseValueChanged, so ValueChanged listeners run before
        /// the save.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        public string Value
        {
            get
            {
                int pos = getPosition();

                // Combines the current colour with the position rounded to a whole number into one
                // colour-stop CSS value.
                ColorStopCssValue color = new ColorStopCssValue(ColorValue, pos);
                
                return color.RawValue;
            }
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

                // The preview is requested after the lock is released. ShowPreview still does
                // nothing if an outer caller holds its own lock.
                ShowPreview();
            }
        }

        /// <summary>
        /// The caller holds the lock, so showing the colour and then the position raises no
        /// ValueChanged and saves nothing. A null value throws at Trim before anything is shown.
        /// </summary>
        private void setValue(string value)
        {
            string v = value.Trim();

            if (getCanEditColor())
            {
                // DefaultPosition is passed for a value that has no position of its own.
                ColorStopCssValue color = new ColorStopCssValue(value, DefaultPosition);

                showColorValue(color.Color);
                showPosition(color.Position);
            }
        }

        private void showPosition(NumericCssValue numericCssValue)
        {
            // An empty position falls back to DefaultPosition. A number is rounded with
            // Math.Round's default banker's rounding, so 42.5 becomes 42. The spinner throws
            // ArgumentOutOfRangeException for values outside MinPosition..MaxPosition.
            if (numericCssValue.IsEmpty)
                numColorPosition.Value = DefaultPosition;
            else
                showPosition((int)Math.Round(numericCssValue.NumValue));
        }

        /// <summary>
        /// Every caller holds the event lock. Without it this assignment would count as a user edit
        /// and be saved.
        /// </summary>
        private void showPosition(int value)
        {
            numColorPosition.Value = value;
        }

        private bool getCanEditColor()
        {
            return true;
        }

        private void showColorValue(ColorCssValue value)
        {
            // Unlike the ColorValue setter, this takes no lock of its own and relies on the one
            // held by setValue's caller.
            cbColors.CssValue = value.RawValue;
        }

        private string acceptColorValue(bool forPreview)
        {
            // Returns the same strings that getColorCssValue wraps, as plain text.
            if (!forPreview)
                return cbColors.CssValue;
            else
                return cbColors.CssValueForPreview;
        }

        /// <summary>
        /// With forPreview false this returns the CSS value that is stored. With true it returns
        /// the one cbColors prepares for rendering the preview.
        /// </summary>
        private ColorCssValue getColorCssValue(bool forPreview)
        {
            string s;
            if (!forPreview)
                s = cbColors.CssValue;
            else
                s = cbColors.CssValueForPreview;
            return new ColorCssValue(s);
        }

        private Color getColor()
        {
            // When nothing is selected, the first item is forced as the selection, which can raise
            // the combo's own selection event.
            if (cbColors.SelectedItem == null)
                cbColors.SelectedIndex = 0;

            Color color = (Color)cbColors.SelectedItem;

            if (TransparentEnabled)
            {
                if (color == Color.Transparent)
                    return color;
                // For example, a colour with transparency 25 gets alpha Math.Round(255 * 75 / 100)
                // = Math.Round(191.25) = 191, while Color.Transparent is returned unchanged.
                int alpha = getAlpha(transparency); 
                return Color.FromArgb(alpha, color);
            }
            else
                return color;        
        }

        /// <summary>
        /// Maps transparency in percent to an alpha byte: 0 gives 255, 100 gives 0, and 50 gives
        /// Math.Round(127.5) = 128.
        /// </summary>
        private static int getAlpha(int transparency)
        {
            // A transparency outside 0..100 gives an alpha outside 0..255, and Color.FromArgb
            // rejects that with ArgumentException.
            return (int)Math.Round((255.0F * ((double)(100 - transparency)) / 100.0F));
        }

        private int getPosition()
        {
            // Math.Round rounds halves to even, so a spinner value of 33.5 reads as 34 and 32.5
            // reads as 32.
            return (int)Math.Round((double)numColorPosition.Value);
        }

        private string numToString(double value)
        {
            // InvariantCulture keeps a dot as the decimal separator, so 12.5 becomes "12.5" even
            // under a culture that uses a comma.
            return String.Format(CultureInfo.InvariantCulture, "{0}", value);
        }

        private static int getIndexInArray(string value, string[] array)
        {
            // Returns -1 when the value is absent. Matching uses default string equality, which is
            // ordinal and case-sensitive.
            return Array.IndexOf<string>(array, value);
        }

        /// <summary>
        /// Digits, '-' and '.' go to the number and every other character goes to the unit, so
        /// "12.5px" gives 12.5 and "px". If the number part does not parse, the result is 0.
        /// </summary>
        private double GetValueWithUnit(string val, ref string unit)
        {
            string unitStr = string.Empty;
            string valStr = string.Empty;

            // Characters are sorted by kind, not by position, so "1px2" gives the number text "12"
            // and the unit "px". A null val throws here.
            for (int i = 0; i <= val.Length - 1; i++)
                if ("0123456789-.".IndexOf(val[i]) > -1)
                    valStr = valStr + val[i];
                else
                    unitStr = unitStr + val[i];

            unit = unitStr;

            double result;
            // With no numeric characters, as in "auto", the number text is empty, parsing fails
            // and 0 is returned with the unit "auto".
            if (double.TryParse(valStr, out result))
                return result;
            else
                return 0;
        }

        public void UpdateGUI()
        {
            // Localizing and changing the combo's item names can fire selection events. The lock
            // keeps those from being treated as user edits.
            lockEvents();
            try
            {
                infrastructure.LanguageManager.LocalizeControl(this);
                // cbColors receives the infrastructure before its localized names are assigned
                // below.
                cbColors.setInfrastructure(infrastructure);

                transparentName = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.TransparentColorName");
                cbColors.TransparentName = transparentName;
                cbColors.UnknownColorName = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.UnknownColorName");
            }
            finally
            {
                unlockEvents();
            }
        }

        private String getEmptyImagePath()
        {
            return String.Empty;
        }

        public void BeforeControlShow()
        {
            // MinPosition and MaxPosition are read from the spinner itself, so these lines write
            // its current limits back to it.
            numColorPosition.Minimum = MinPosition;
            numColorPosition.Maximum = MaxPosition;

            placeCloseButtonOnParent();
        }

        private void placeCloseButtonOnParent()
        {
        }

        void Parent_ControlRemoved(object sender, ControlEventArgs e)
        {
        }

        void ColorStopControl_ParentChanged(object sender, EventArgs e)
        {
            // When the close button has been moved onto another parent, it is taken off that
            // parent again whenever this control's parent changes.
            if (btnClose.Parent != panelColor)
            {
                btnClose.Parent.Controls.Remove(btnClose);
            }
        }

        void ColorStopControl_Move(object sender, EventArgs e)
        {
            // Keeps the close button over the top right corner of this control while it is hosted
            // on the same parent, so it follows the control when it moves.
            if (btnClose.Parent == this.Parent)
            {
                btnClose.Top = this.Top - 3;
                // For example, with this control at Left 10 and width 351 and the 20 px button,
                // the button Left becomes 351 - 20 - 1 + 10 = 340.
                btnClose.Left = this.Width - btnClose.Width - 1 + this.Left;
            }
        }

        #endregion

        #region ICssColorSettingComponent Members

        public void SetDefaultValue()
        {
        }

        public string[] OtherElements
        {
            // A new empty array is returned on each read, so this control exposes no extra element
            // names.
            get { return new string[0]; }
        }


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
        }

        public void SetElementDefaultValue(string element, string value)
        {
    
        }


        public string GetElementValue(string element)
        {
            // Every element name gives an empty string.
            return string.Empty;
        }

        private void ShowPreview()
        {
            // ShowPreview dereferences parentWindow when events are not locked, so ParentWindow
            // must be set before any unlocked change.
            if (eventsLocked())
                return;

            parentWindow.ShowPreview(CssXmlElement);
        }

        private bool _AutoEnabled = false;
        public bool AutoEnabled
        {
            get { return _AutoEnabled; }
            set { _AutoEnabled = value; }
        }

        #endregion

        private bool transparentEnabled = false;
        public bool TransparentEnabled
        {
            get { return transparentEnabled; }
            set 
            { 
                // The same flag decides in getColor whether the alpha step is applied, and
                // setTransparentEnabled passes it on to cbColors.
                transparentEnabled = value;
                setTransparentEnabled(value);
            }
        }

        public string FallBackValue
        {
            get
            {
                return getFallBackValue();
            }
        }

        public string[] FallBackValues
        {
            get
            {
                // The result is null, not an empty array, so callers must check for null before
                // they iterate.
                return getFallBackValues(false);
            }
        }

        private string[] getFallBackValues(bool forPreview)
        {
            return null;
        }

        private NamedColorList _customColors = null;
        public NamedColorList CustomColors
        {
            get
            {
                return _customColors;
            }
            set
            {
                _customColors = value;
                // The same list reference, null included, is handed on to cbColors.
                cbColors.CustomColors = value;
            }
        }

        private List<DerivedNamedColor> _predefinedColors = null;
        public List<DerivedNamedColor> PredefinedColors
        {
            get
            {
                return _predefinedColors;
            }
            set
            {
                _predefinedColors = value;
                cbColors.PredefinedColors = value;
            }
        }

        public event EventHandler CustomColorsChanged;

        private string getText(string key)
        {
            return getText(key, String.Empty);
        }

        /// <summary>
        /// Looks the key up in the Normal group with the ColorStopControl. prefix, so "Title" reads
        /// "ColorStopControl.Title". A null or empty result falls back to defValue.
        /// </summary>
        private string getText(string key, String defValue)
        {
            string s = infrastructure.LanguageManager.GetString("Normal", "ColorStopControl." + key);
            if (string.IsNullOrEmpty(s))
                return defValue;
            else
                return s;
        }

        private void RaiseCustomColorsChanged()
        {
            if (CustomColorsChanged != null)
                CustomColorsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Listeners are notified first, then the value is saved, then the preview is refreshed
        /// from the saved state.
        /// </summary>
        private void colorValueChanged()
        {
            if (eventsLocked())
                return;

            RaiseValueChanged();
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Colour edits and position edits both raise this, so a listener cannot tell from the
        /// event alone which one changed.
        /// </summary>
        void RaiseValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        private string getFallBackValue()
        {
            // A transparent colour has no solid fallback, so an empty string is returned.
            if (cbColors.CssValueSolid == "transparent")
                return String.Empty;
            else
                return cbColors.CssValueSolid;
        }

        private void setTransparentEnabled(bool value)
        {
            cbColors.TransparentEnabled = value;
        }

        public event EventHandler AddColorStop;

        public event EventHandler ValueChanged;

        public event EventHandler OnClose;

        private void numColorPosition_ValueChanged(object sender, EventArgs e)
        {
            // A position edit made from code is neither flagged nor saved. ShowPreview repeats the
            // lock check itself.
            if (!eventsLocked())
            {
                _positionChanged = true;
                RaiseValueChanged();
                SaveData();
            }
            ShowPreview();
            
        }

        public event EventHandler PositionChanged;

        private void btnAddNewColorStop_Click(object sender, EventArgs e)
        {
            // Only raises the event. Creating and inserting the new stop is left to the
            // subscriber.
            if (AddColorStop != null)
                AddColorStop(this, EventArgs.Empty);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Only raises the event. This control does not remove itself.
            if (OnClose != null)
                OnClose(this, EventArgs.Empty);
        }

        private void panelColor_Enter(object sender, EventArgs e)
        {
            // Enter fires when focus moves into any child of the panel, so tabbing into an input
            // shows the helpers just as hovering does.
            showAuxControls();
        }

        private void showAuxControls()
        {
            lblColorCode1.Visible = true;
            tbColorCode.Visible = true;
            btnAddNewColorStop.Visible = true;
            btnClose.Visible = true;
        }

        private void hideAuxControls()
        {
            lblColorCode1.Visible = false;
            tbColorCode.Visible = false;
            // The Tag controls whether the add button may hide. With a null Tag or an int other
            // than 1 it hides. Tag 1, set by ShowAddNewButton, keeps it visible.
            if (btnAddNewColorStop.Tag == null)
                btnAddNewColorStop.Visible = false;
            if (btnAddNewColorStop.Tag is int && (int)btnAddNewColorStop.Tag != 1)
                btnAddNewColorStop.Visible = false;
            btnClose.Visible = false;
        }

        private void panelColor_Leave(object sender, EventArgs e)
        {
            hideAuxControls();
            // PositionChanged is raised once, when focus leaves, instead of on every spinner step.
            RaisePositionChanged();

        }

        private void RaisePositionChanged()
        {
            // The flag is cleared after raising, so a later Leave without a new edit raises
            // nothing.
            if (_positionChanged)
            {
                if (PositionChanged != null)
                    PositionChanged(this, EventArgs.Empty);
                _positionChanged = false;
            }
        }

        public void Focus()
        {
            // Focus goes to the colour combo, not to this control, and only when the combo can
            // take it, for example while it is visible and enabled.
            if (cbColors.CanFocus)
                cbColors.Focus();
        }

        private void panelColor_MouseHover(object sender, EventArgs e)
        {
            // InitializeComponent also wires this to cbColors.MouseHover, so hovering the combo
            // shows the helpers too.
            showAuxControls();
        }

        private void panelColor_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the pointer moves onto a child control. So the helpers
            // hide only when no input has focus and the cursor is really outside the panel.
            if (!(Focused || cbColors.Focused || tbColorCode.Focused || numColorPosition.Focused || numTransparency.Focused))
            {
                Point p = panelColor.PointToClient(Cursor.Position);
                bool cont = panelColor.ClientRectangle.Contains(p);
                if (!cont)
                    hideAuxControls();
            }
        }

        private void panelColor_Click(object sender, EventArgs e)
        {
            // Only clicks above the separator line move focus to the colour combo.
            if (panelColor.PointToClient(Cursor.Position).Y < lblLine.Top + lblLine.Height)
                Focus();
        }

        private void numColorPosition_Leave(object sender, EventArgs e)
        {
            // Leaving the spinner for a control outside the panel also fires panelColor_Leave. The
            // flag cleared on the first call makes the second one do nothing.
            RaisePositionChanged();
        }


        internal void ShowAddNewButton()
        {
            // The button is shown at once here, while HideAddNewButton may leave it visible until
            // focus leaves.
            btnAddNewColorStop.Visible = true;
            btnAddNewColorStop.Tag = 1;
        }

        /// <summary>
        /// The Tag is updated at once, but the button stays visible while an input inside the
        /// control has focus. hideAuxControls hides it later.
        /// </summary>
        internal void HideAddNewButton()
        {
            btnAddNewColorStop.Tag = 0;
            if (!(Focused || cbColors.Focused || tbColorCode.Focused || numColorPosition.Focused || numTransparency.Focused))
                btnAddNewColorStop.Visible = false;
        }

        static Keys[] hexaKeys = new Keys[] { Keys.D0, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9, Keys.A, Keys.B, Keys.C, Keys.D, Keys.E, Keys.F };

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed first, then the base class disposes the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds every child inside panelColor, which fills the control. The 351 x 80 size and
        /// these positions are the starting layout, which setCaptionsVisible rewrites whenever
        /// CaptionsVisible is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelColor = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnAddNewColorStop = new System.Windows.Forms.Button();
            this.numColorPosition = new PKNumericUpDown(this.components);
            this.lblStartinPointPosition = new System.Windows.Forms.Label();
            this.btnRemoveCustom = new System.Windows.Forms.Button();
            this.lblTransparencyPercent = new System.Windows.Forms.Label();
            this.numTransparency = new PKNumericUpDown(this.components);
            this.lblTransparency1 = new System.Windows.Forms.Label();
            this.btnSelectColor = new System.Windows.Forms.Button();
            this.cbColors = new ColorCombo();
            this.lblSelectColor1 = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.lblColorCode1 = new System.Windows.Forms.Label();
            this.lblPositionPercent = new System.Windows.Forms.Label();
            this.tbColorCode = new System.Windows.Forms.MaskedTextBox();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.panelColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numColorPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency)).BeginInit();
            this.SuspendLayout();
            // 
            // panelColor
            // 
            this.panelColor.Controls.Add(this.btnClose);
            this.panelColor.Controls.Add(this.btnAddNewColorStop);
            this.panelColor.Controls.Add(this.numColorPosition);
            this.panelColor.Controls.Add(this.lblStartinPointPosition);
            this.panelColor.Controls.Add(this.btnRemoveCustom);
            this.panelColor.Controls.Add(this.lblTransparencyPercent);
            this.panelColor.Controls.Add(this.numTransparency);
            this.panelColor.Controls.Add(this.lblTransparency1);
            this.panelColor.Controls.Add(this.btnSelectColor);
            this.panelColor.Controls.Add(this.cbColors);
            this.panelColor.Controls.Add(this.lblSelectColor1);
            this.panelColor.Controls.Add(this.lblLine);
            this.panelColor.Controls.Add(this.lblColorCode1);
            this.panelColor.Controls.Add(this.lblPositionPercent);
            this.panelColor.Controls.Add(this.tbColorCode);
            this.panelColor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelColor.Location = new System.Drawing.Point(0, 0);
            this.panelColor.Name = "panelColor";
            this.panelColor.Size = new System.Drawing.Size(351, 80);
            this.panelColor.TabIndex = 17;
            this.panelColor.Click += new System.EventHandler(this.panelColor_Click);
            this.panelColor.Enter += new System.EventHandler(this.panelColor_Enter);
            this.panelColor.Leave += new System.EventHandler(this.panelColor_Leave);
            this.panelColor.MouseLeave += new System.EventHandler(this.panelColor_MouseLeave);
            this.panelColor.MouseHover += new System.EventHandler(this.panelColor_MouseHover);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackgroundImage = Resources.close_black_8x8;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(330, 23);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(20, 20);
            this.btnClose.TabIndex = 18;
            this.btnClose.TabStop = false;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnAddNewColorStop
            // 
            this.btnAddNewColorStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddNewColorStop.BackgroundImage = Resources.btn_add_color_20x20;
            this.btnAddNewColorStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddNewColorStop.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnAddNewColorStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnAddNewColorStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddNewColorStop.Location = new System.Drawing.Point(321, 47);
            this.btnAddNewColorStop.Name = "btnAddNewColorStop";
            this.btnAddNewColorStop.Size = new System.Drawing.Size(29, 29);
            this.btnAddNewColorStop.TabIndex = 6;
            this.btnAddNewColorStop.UseVisualStyleBackColor = true;
            this.btnAddNewColorStop.Click += new System.EventHandler(this.btnAddNewColorStop_Click);
            // 
            // numColorPosition
            // 
            this.numColorPosition.Location = new System.Drawing.Point(264, 23);
            this.numColorPosition.Name = "numColorPosition";
            this.numColorPosition.Size = new System.Drawing.Size(47, 20);
            this.numColorPosition.TabIndex = 4;
            this.numColorPosition.ValueChanged += new System.EventHandler(this.numColorPosition_ValueChanged);
            this.numColorPosition.Leave += new System.EventHandler(this.numColorPosition_Leave);
            // 
            // lblStartinPointPosition
            // 
            this.lblStartinPointPosition.AutoSize = true;
            this.lblStartinPointPosition.Location = new System.Drawing.Point(264, 7);
            this.lblStartinPointPosition.Name = "lblStartinPointPosition";
            this.lblStartinPointPosition.Size = new System.Drawing.Size(39, 13);
            this.lblStartinPointPosition.TabIndex = 14;
            this.lblStartinPointPosition.Text = "Pozice";
            // 
            // btnRemoveCustom
            // 
            this.btnRemoveCustom.Location = new System.Drawing.Point(165, 23);
            this.btnRemoveCustom.Name = "btnRemoveCustom";
            this.btnRemoveCustom.Size = new System.Drawing.Size(22, 21);
            this.btnRemoveCustom.TabIndex = 2;
            this.btnRemoveCustom.Text = "×";
            this.btnRemoveCustom.UseVisualStyleBackColor = true;
            // 
            // lblTransparencyPercent
            // 
            this.lblTransparencyPercent.AutoSize = true;
            this.lblTransparencyPercent.Location = new System.Drawing.Point(244, 24);
            this.lblTransparencyPercent.Name = "lblTransparencyPercent";
            this.lblTransparencyPercent.Size = new System.Drawing.Size(15, 13);
            this.lblTransparencyPercent.TabIndex = 11;
            this.lblTransparencyPercent.Text = "%";
            // 
            // numTransparency
            // 
            this.numTransparency.Location = new System.Drawing.Point(195, 24);
            this.numTransparency.Name = "numTransparency";
            this.numTransparency.Size = new System.Drawing.Size(47, 20);
            this.numTransparency.TabIndex = 3;
            // 
            // lblTransparency1
            // 
            this.lblTransparency1.AutoSize = true;
            this.lblTransparency1.Location = new System.Drawing.Point(192, 7);
            this.lblTransparency1.Name = "lblTransparency1";
            this.lblTransparency1.Size = new System.Drawing.Size(63, 13);
            this.lblTransparency1.TabIndex = 9;
            this.lblTransparency1.Text = "Průhlednost";
            // 
            // btnSelectColor
            // 
            this.btnSelectColor.Location = new System.Drawing.Point(144, 23);
            this.btnSelectColor.Name = "btnSelectColor";
            this.btnSelectColor.Size = new System.Drawing.Size(22, 21);
            this.btnSelectColor.TabIndex = 1;
            this.btnSelectColor.Text = "…";
            this.btnSelectColor.UseVisualStyleBackColor = true;
            // 
            // cbColors
            // 
            this.cbColors.ColorCodeBox = null;
            this.cbColors.CssValue = "#000";
            this.cbColors.CustomColors = null;
            this.cbColors.DeleteColorButton = null;
            this.cbColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColors.FormattingEnabled = true;
            this.cbColors.Items.AddRange(new object[] {
            System.Drawing.Color.Black,
            System.Drawing.Color.DimGray,
            System.Drawing.Color.Gray,
            System.Drawing.Color.DarkGray,
            System.Drawing.Color.Silver,
            System.Drawing.Color.LightGray,
            System.Drawing.Color.Gainsboro,
            System.Drawing.Color.WhiteSmoke,
            System.Drawing.Color.White,
            System.Drawing.Color.RosyBrown,
            System.Drawing.Color.IndianRed,
            System.Drawing.Color.Brown,
            System.Drawing.Color.Firebrick,
            System.Drawing.Color.LightCoral,
            System.Drawing.Color.Maroon,
            System.Drawing.Color.DarkRed,
            System.Drawing.Color.Red,
            System.Drawing.Color.Snow,
            System.Drawing.Color.MistyRose,
            System.Drawing.Color.Salmon,
            System.Drawing.Color.Tomato,
            System.Drawing.Color.DarkSalmon,
            System.Drawing.Color.Coral,
            System.Drawing.Color.OrangeRed,
            System.Drawing.Color.LightSalmon,
            System.Drawing.Color.Sienna,
            System.Drawing.Color.SeaShell,
            System.Drawing.Color.Chocolate,
            System.Drawing.Color.SaddleBrown,
            System.Drawing.Color.SandyBrown,
            System.Drawing.Color.PeachPuff,
            System.Drawing.Color.Peru,
            System.Drawing.Color.Linen,
            System.Drawing.Color.Bisque,
            System.Drawing.Color.DarkOrange,
            System.Drawing.Color.BurlyWood,
            System.Drawing.Color.Tan,
            System.Drawing.Color.AntiqueWhite,
            System.Drawing.Color.NavajoWhite,
            System.Drawing.Color.BlanchedAlmond,
            System.Drawing.Color.PapayaWhip,
            System.Drawing.Color.Moccasin,
            System.Drawing.Color.Orange,
            System.Drawing.Color.Wheat,
            System.Drawing.Color.OldLace,
            System.Drawing.Color.FloralWhite,
            System.Drawing.Color.DarkGoldenrod,
            System.Drawing.Color.Goldenrod,
            System.Drawing.Color.Cornsilk,
            System.Drawing.Color.Gold,
            System.Drawing.Color.Khaki,
            System.Drawing.Color.LemonChiffon,
            System.Drawing.Color.PaleGoldenrod,
            System.Drawing.Color.DarkKhaki,
            System.Drawing.Color.Beige,
            System.Drawing.Color.LightGoldenrodYellow,
            System.Drawing.Color.Olive,
            System.Drawing.Color.Yellow,
            System.Drawing.Color.LightYellow,
            System.Drawing.Color.Ivory,
            System.Drawing.Color.OliveDrab,
            System.Drawing.Color.YellowGreen,
            System.Drawing.Color.DarkOliveGreen,
            System.Drawing.Color.GreenYellow,
            System.Drawing.Color.Chartreuse,
            System.Drawing.Color.LawnGreen,
            System.Drawing.Color.DarkSeaGreen,
            System.Drawing.Color.ForestGreen,
            System.Drawing.Color.LimeGreen,
            System.Drawing.Color.LightGreen,
            System.Drawing.Color.PaleGreen,
            System.Drawing.Color.DarkGreen,
            System.Drawing.Color.Green,
            System.Drawing.Color.Lime,
            System.Drawing.Color.Honeydew,
            System.Drawing.Color.SeaGreen,
            System.Drawing.Color.MediumSeaGreen,
            System.Drawing.Color.SpringGreen,
            System.Drawing.Color.MintCream,
            System.Drawing.Color.MediumSpringGreen,
            System.Drawing.Color.MediumAquamarine,
            System.Drawing.Color.Aquamarine,
            System.Drawing.Color.Turquoise,
            System.Drawing.Color.LightSeaGreen,
            System.Drawing.Color.MediumTurquoise,
            System.Drawing.Color.DarkSlateGray,
            System.Drawing.Color.PaleTurquoise,
            System.Drawing.Color.Teal,
            System.Drawing.Color.DarkCyan,
            System.Drawing.Color.Aqua,
            System.Drawing.Color.Cyan,
            System.Drawing.Color.LightCyan,
            System.Drawing.Color.Azure,
            System.Drawing.Color.DarkTurquoise,
            System.Drawing.Color.CadetBlue,
            System.Drawing.Color.PowderBlue,
            System.Drawing.Color.LightBlue,
            System.Drawing.Color.DeepSkyBlue,
            System.Drawing.Color.SkyBlue,
            System.Drawing.Color.LightSkyBlue,
            System.Drawing.Color.SteelBlue,
            System.Drawing.Color.AliceBlue,
            System.Drawing.Color.SlateGray,
            System.Drawing.Color.LightSlateGray,
            System.Drawing.Color.DodgerBlue,
            System.Drawing.Color.LightSteelBlue,
            System.Drawing.Color.CornflowerBlue,
            System.Drawing.Color.RoyalBlue,
            System.Drawing.Color.MidnightBlue,
            System.Drawing.Color.Lavender,
            System.Drawing.Color.Navy,
            System.Drawing.Color.DarkBlue,
            System.Drawing.Color.MediumBlue,
            System.Drawing.Color.Blue,
            System.Drawing.Color.GhostWhite,
            System.Drawing.Color.DarkSlateBlue,
            System.Drawing.Color.SlateBlue,
            System.Drawing.Color.MediumSlateBlue,
            System.Drawing.Color.MediumPurple,
            System.Drawing.Color.BlueViolet,
            System.Drawing.Color.Indigo,
            System.Drawing.Color.DarkOrchid,
            System.Drawing.Color.DarkViolet,
            System.Drawing.Color.MediumOrchid,
            System.Drawing.Color.Thistle,
            System.Drawing.Color.Plum,
            System.Drawing.Color.Violet,
            System.Drawing.Color.Purple,
            System.Drawing.Color.DarkMagenta,
            System.Drawing.Color.Fuchsia,
            System.Drawing.Color.Magenta,
            System.Drawing.Color.Orchid,
            System.Drawing.Color.MediumVioletRed,
            System.Drawing.Color.DeepPink,
            System.Drawing.Color.HotPink,
            System.Drawing.Color.PaleVioletRed,
            System.Drawing.Color.LavenderBlush,
            System.Drawing.Color.Crimson,
            System.Drawing.Color.Pink,
            System.Drawing.Color.LightPink});
            this.cbColors.Location = new System.Drawing.Point(6, 23);
            this.cbColors.Name = "cbColors";
            this.cbColors.NewColorButton = null;
            this.cbColors.numTransparency = null;
            this.cbColors.PredefinedColors = null;
            this.cbColors.Size = new System.Drawing.Size(137, 21);
            this.cbColors.TabIndex = 0;
            this.cbColors.TransparentEnabled = false;
            this.cbColors.TransparentName = "(průhledná)";
            this.cbColors.UnknownColorName = "Vlastní";
            this.cbColors.MouseHover += new System.EventHandler(this.panelColor_MouseHover);
            // 
            // lblSelectColor1
            // 
            this.lblSelectColor1.AutoSize = true;
            this.lblSelectColor1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectColor1.Location = new System.Drawing.Point(3, 7);
            this.lblSelectColor1.Name = "lblSelectColor1";
            this.lblSelectColor1.Size = new System.Drawing.Size(65, 13);
            this.lblSelectColor1.TabIndex = 4;
            this.lblSelectColor1.Text = "Mezibarva";
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLine.Location = new System.Drawing.Point(0, 64);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(350, 2);
            this.lblLine.TabIndex = 19;
            this.lblLine.Text = " ";
            // 
            // lblColorCode1
            // 
            this.lblColorCode1.AutoSize = true;
            this.lblColorCode1.Location = new System.Drawing.Point(6, 48);
            this.lblColorCode1.Name = "lblColorCode1";
            this.lblColorCode1.Size = new System.Drawing.Size(55, 13);
            this.lblColorCode1.TabIndex = 8;
            this.lblColorCode1.Text = "Kód barvy";
            // 
            // lblPositionPercent
            // 
            this.lblPositionPercent.AutoSize = true;
            this.lblPositionPercent.Location = new System.Drawing.Point(312, 25);
            this.lblPositionPercent.Name = "lblPositionPercent";
            this.lblPositionPercent.Size = new System.Drawing.Size(15, 13);
            this.lblPositionPercent.TabIndex = 16;
            this.lblPositionPercent.Text = "%";
            // 
            // tbColorCode
            // 
            this.tbColorCode.AsciiOnly = true;
            this.tbColorCode.BackColor = System.Drawing.SystemColors.Info;
            this.tbColorCode.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.tbColorCode.Location = new System.Drawing.Point(84, 43);
            this.tbColorCode.Mask = "\\#AAAAAA";
            this.tbColorCode.Name = "tbColorCode";
            this.tbColorCode.Size = new System.Drawing.Size(82, 20);
            this.tbColorCode.TabIndex = 5;
            // 
            // ColorStopControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelColor);
            this.Name = "ColorStopControl";
            this.Size = new System.Drawing.Size(351, 80);
            this.panelColor.ResumeLayout(false);
            this.panelColor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numColorPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelColor;
        /// <summary>
        /// Its Value, Minimum and Maximum back Position, MinPosition and MaxPosition.
        /// </summary>
        private PKNumericUpDown numColorPosition;
        private System.Windows.Forms.Label lblStartinPointPosition;
        private System.Windows.Forms.Button btnRemoveCustom;
        private System.Windows.Forms.Label lblTransparencyPercent;
        private PKNumericUpDown numTransparency;
        private System.Windows.Forms.Label lblTransparency1;
        private System.Windows.Forms.MaskedTextBox tbColorCode;
        private System.Windows.Forms.Label lblColorCode1;
        private System.Windows.Forms.Button btnSelectColor;
        /// <summary>
        /// Holds the selected colour and gives the stored, preview and solid CSS strings that this
        /// control reads.
        /// </summary>
        private ColorCombo cbColors;
        private System.Windows.Forms.Label lblSelectColor1;
        private System.Windows.Forms.Label lblPositionPercent;
        private System.Windows.Forms.Button btnAddNewColorStop;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblLine;
    }
}
