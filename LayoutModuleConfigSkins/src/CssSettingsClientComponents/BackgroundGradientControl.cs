/*
 * Edits one linear-gradient background layer and turns what the editor shows back into CSS.
 * Loading runs through the Value setter, setValue and showGradient. These fill the start and end
 * colour combos, their position boxes, the orientation combo and a list of ColorStopControl rows.
 * Saving reads those same controls through acceptGradient, acceptColorStops and getFallBackValues,
 * which write standard, vendor-prefixed, IE8 filter and SVG-image forms. Every edit goes through
 * colorValueChanged, which repaints the GDI+ preview and, unless the shared _eventsLock counter is
 * raised, checks the fallback colour, saves through the parent window and refreshes the parent's
 * preview. The nested Line and AngleSetting classes supply the plane geometry that places the
 * preview arrow and the solid areas beyond the gradient ends.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Modules.LayoutModule;

#endregion

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Settings panel for a linear gradient background layer. It turns the start and end colours,
    /// the extra colour stops, the orientation, the repeat mode and the fallback choice into CSS
    /// for several browser families. It also renders a live GDI+ preview and an SVG fallback image.
    /// </summary>
    public class BackgroundGradientControl : UserControl, ICssBackgroundLayerControl, ICssSettingsParentWindow, ICssSettingsClientComponent
    {
        #region Private members

        /// <summary>
        /// Container created in InitializeComponent for the tooltip and the numeric boxes that are
        /// built with it. Dispose releases it together with those components.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Nesting counter, not a flag, so nested lockEvents/unlockEvents pairs stay balanced.
        /// While it is above zero, change handlers skip saving and previewing.
        /// </summary>
        private int _eventsLock = 0;

        /// <summary>
        /// Caption for colours that have no known name. The default text is replaced by a localized
        /// string in UpdateGUI.
        /// </summary>
        private string unknownColorName = "unknown color";

        /// <summary>
        /// Localized name of the transparent colour, filled in by UpdateGUI.
        /// </summary>
        private string transparentName;

        private bool isTransparentInList = false;

        private int transparency1 = 0;
        private int transparency2 = 0;

        /// <summary>
        /// Backing value of TransparentEnabled. getColorValue reads it to decide whether a
        /// Transparent selection is passed through unchanged.
        /// </summary>
        private bool transparentEnabled = false;

        /// <summary>
        /// Read only in getColorValue. While it is false, an empty combo selection is replaced by
        /// black in the combo instead of being returned as an empty colour.
        /// </summary>
        private bool autoEnabled = false;

        private int _UnknownColorIndex1 = -1;
        private int _UnknownColorIndex2 = -1;

        private Quaretix.InShop.Designer.DesignerUtilities.BackgroundElement backgroundElement = new BackgroundElement();

        /// <summary>
        /// Intermediate colour stops between the start and end colours, kept in gradient order.
        /// Neighbour position limits, layout and CSS output all rely on list order matching
        /// position order.
        /// </summary>
        private List<ColorStopControl> colorStopControls = new List<ColorStopControl>();

        /// <summary>
        /// Solid base colour of the element. It is one fallback choice and seeds the start colour
        /// while no real gradient exists.
        /// </summary>
        private Quaretix.InShop.Designer.DesignerUtilities.ColorCssValue _baseColor = null;

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because the wiring below uses the controls it
        /// creates. Each colour combo is given its own new-colour and delete buttons, transparency
        /// box and code box, so it can drive them itself. Both combos share one selection handler
        /// and one custom-colour handler, so a change in either one reaches colorValueChanged or
        /// RaiseCustomColorsChanged in the same way.
        /// </summary>
        public BackgroundGradientControl()
        {
            InitializeComponent();
            
            cbColors1.DeleteColorButton = btnRemoveCustom1;
            cbColors1.NewColorButton = btnSelectColor1;
            cbColors1.numTransparency = numTransparency1;
            cbColors1.ColorCodeBox = tbColorCode1;

            cbColors2.DeleteColorButton = btnRemoveCustom2;
            cbColors2.NewColorButton = btnSelectColor2;
            cbColors2.numTransparency = numTransparency2;
            cbColors2.ColorCodeBox = tbColorCode2;

            cbColors1.OnColorSelected += new EventHandler(cbColors_OnColorSelected);
            cbColors2.OnColorSelected += new EventHandler(cbColors_OnColorSelected);
            
            cbColors1.OnCustomColorsChanged += new EventHandler(cbColors_OnCustomColorsChanged);
            cbColors2.OnCustomColorsChanged += new EventHandler(cbColors_OnCustomColorsChanged);
        }


        #endregion

        #region cbColor OnCustomColorsChanged events

        /// <summary>
        /// Forwards custom-colour edits from either combo to subscribers of CustomColorsChanged, so
        /// the list can be kept in step elsewhere.
        /// </summary>
        private void cbColors_OnCustomColorsChanged(object sender, EventArgs e)
        {
            RaiseCustomColorsChanged();
        }

        #endregion

        #region cbColors OnColorSelected events

        /// <summary>
        /// A selection in either combo ends up here. colorValueChanged repaints at once and saves
        /// only when events are not locked.
        /// </summary>
        private void cbColors_OnColorSelected(object sender, EventArgs e)
        {
            colorValueChanged();
        }

        #endregion

        #region Events lock methods

        /// <summary>
        /// True while any lockEvents call is still unmatched. For example, two locks followed by
        /// one unlock leave it true.
        /// </summary>
        private bool eventsLocked()
        {
            return _eventsLock > 0;
        }

        /// <summary>
        /// Every call must be paired with unlockEvents in a finally block. Otherwise the counter
        /// stays raised and the panel stops saving.
        /// </summary>
        private void lockEvents()
        {
            _eventsLock++;
        }

        /// <summary>
        /// Never goes below zero, so an extra unlock cannot make a later lock ineffective.
        /// </summary>
        private void unlockEvents()
        {
            if (_eventsLock > 0)
                _eventsLock--;
        }

        #endregion

        #region ICssBackgroundLayerControl members

        /// <summary>
        /// The layer control is the user control itself, so the host can place it directly in its
        /// layout.
        /// </summary>
        public UserControl Control
        {
            get { return this; }
        }

        private DesignerInfrastructure infrastructure;
        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            // Setting it also passes the same instance to both colour combos. Stop controls
            // receive it later when createColorStopControl builds them.
            set
            {
                infrastructure = value;
                cbColors1.setInfrastructure(value);
                cbColors2.setInfrastructure(value);
            }
        }

        private ICssSettingsParentWindow parentWindow;
        public ICssSettingsParentWindow ParentWindow
        {
            get { return parentWindow; }
            set { parentWindow = value; }
        }

        private string styleName;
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

        private CssXmlElement cssXmlElement;
        public CssXmlElement CssXmlElement
        {
            get { return cssXmlElement; }
            set { cssXmlElement = value; }
        }

        /// <summary>
        /// Asks the parent window to store this layer's CSS and passes the control itself. Without
        /// a parent the call does nothing.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// A gradient layer has no image URL. The getter gives an empty string and the setter
        /// ignores its value.
        /// </summary>
        public string ImageUrl
        {
            get { return string.Empty; }
            set { }
        }

        private string image;

        public string Image
        {
            get { return image; }
            set { image = value; }
        }

        /// <summary>
        /// For the layer contract the repeat is fixed at no-repeat, and writes are ignored. The
        /// repeat the user picks lives in cbRepeat and is read by acceptRepeatValue.
        /// </summary>
        public Quaretix.InShop.Designer.DesignerUtilities.BackgroundElement.RepeatEnum BackgroundRepeat
        {
            get { return Quaretix.InShop.Designer.DesignerUtilities.BackgroundElement.RepeatEnum.norepeat; }
            set
            {
            }
        }

        /// <summary>
        /// Position is not edited for a gradient. It reads as empty and writes are ignored.
        /// </summary>
        public string BackgroundPosition
        {
            get { return string.Empty; }
            set
            {
            }
        }

        /// <summary>
        /// Attachment reads as scroll and writes are ignored. The body style instead gets " fixed"
        /// appended to its gradient values.
        /// </summary>
        public Quaretix.InShop.Designer.DesignerUtilities.BackgroundElement.AttachmentEnum BackgroundAttachment
        {
            get { return Quaretix.InShop.Designer.DesignerUtilities.BackgroundElement.AttachmentEnum.scroll; }
            set
            {
            }
        }

        public string Value
        {
            // The value is the standard CSS form. The body style gets " fixed" so its gradient
            // does not scroll with the page. Nothing is appended when the gradient is empty.
            get
            {
                // Stored form, not the preview form, so derived colours stay as their CSS text.
                string result = acceptGradient(BrowserCompatibilityEnum.standard, false);
                if (!string.IsNullOrEmpty(result))
                {
                    if (this.styleName == "body")
                    {
                        result += " fixed";
                    }
                }
                return result;
            }
            set
            {
                // Loading pushes values into many controls, and each would otherwise save and
                // preview on its own. The preview runs once after unlocking, because ShowPreview
                // returns early while the lock is held.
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

        /// <summary>
        /// Parses a full background layer value. The repeat keyword goes to cbRepeat and the
        /// remaining gradient text to showGradient. A null value throws on Trim.
        /// </summary>
        private void setValue(string value)
        {
            // Surrounding whitespace is trimmed so the layer parser sees the bare value.
            string val = value.Trim();
            // The layer parser splits the raw text into the repeat keyword (Repeat) and the rest
            // (OtherValue), which holds the gradient itself.
            BackgroundCssLayerValue bkLayer = new BackgroundCssLayerValue();
            bkLayer.RawValue = val;

            // The repeat is shown before the gradient. Both happen under the caller's lock, so the
            // combo change only repaints.
            showRepeatValue(bkLayer.Repeat);

            showGradient(bkLayer.OtherValue);
        }

        /// <summary>
        /// Rebuilds the whole editor from gradient CSS. Existing stop controls are removed and
        /// disposed first, so repeated loads do not pile up controls.
        /// </summary>
        private void showGradient(string value)
        {

            // Each added stop row changes the panel. Suspending layout gives one layout pass at
            // ResumeLayout instead of one per row.
            this.SuspendLayout();

            try
            {

                foreach (ColorStopControl colorStopControl in colorStopControls)
                {
                    pnlGradientBase.Controls.Remove(colorStopControl);
                    colorStopControl.Dispose();
                }
                colorStopControls.Clear();

                // GradientCssValue parses the text into start and end colours with positions, an
                // orientation and the full stop list, ends included.
                GradientCssValue gradient = new GradientCssValue(value);
                // The start colour goes into the combo as its raw CSS text, so a derived colour
                // keeps its symbolic form.
                cbColors1.CssValue = gradient.StartColor.RawValue;
                // The start position arrives as a double and is converted for the decimal-valued
                // numeric box.
                numColorPosition1.Value = (decimal)gradient.StartPosition.NumValue;

                cbColors2.CssValue = gradient.EndColor.RawValue;
                numColorPosition2.Value = (decimal)gradient.EndPosition.NumValue;

                // Selects the orientation item and, for a custom angle, fills numAngle as well.
                this.showOrientation(gradient.Orientation);

                ColorStopControl prev = null;
                // The first and last parsed stops belong to the start and end colour controls, so
                // only indices 1 to Count-2 become stop controls. For example, four parsed stops
                // give two stop controls.
                for (int i = 1; i < gradient.ColorStops.Count - 1; i++)
                {
                    ColorStopCssValue item = gradient.ColorStops[i];
                    // createColorStopControl already parents the row to pnlGradientBase and wires
                    // its events. placeColorStopControls positions it after the loop.
                    ColorStopControl colorStopControl = createColorStopControl();
                    colorStopControl.ColorValue = item.Color;
                    // The position is truncated to a whole percent, so 12.7 becomes 12.
                    colorStopControl.Position = (int)item.Position.NumValue;
                    // Each stop caps the previous stop's maximum, and the first stop caps the
                    // start position. This keeps positions non-decreasing along the list.
                    if (prev != null)
                    {
                        prev.MaxPosition = colorStopControl.Position;
                    }
                    else
                    {
                        numColorPosition1.Maximum = colorStopControl.Position;
                    }

                    prev = colorStopControl;
                    colorStopControls.Add(colorStopControl);
                }

                // Stacks the new rows and moves the end panel and the bottom row below them.
                placeColorStopControls();

            }
            finally
            {
                // Resumes layout even when parsing throws, so the panel is not left suspended.
                this.ResumeLayout(true);
            }

        }

        /// <summary>
        /// Builds the colour-stop list for one browser family. For IE8 only the start and end
        /// colours are emitted, as filter parameters, and intermediate stops are dropped.
        /// </summary>
        private string acceptColorStops(BrowserCompatibilityEnum compatibility, bool forPreview)
        {
            if (compatibility == BrowserCompatibilityEnum.IE8)
            {
                // Both colours keep their transparency, so the filter receives alpha-first colours
                // where needed.
                string color1Value = acceptColor1ValueForIE8(true, forPreview);
                string color2Value = acceptColor2ValueForIE8(true, forPreview);
                // The orientation is read back from the combo, not from the parsed text, so it
                // matches what the user sees.
                BackgroundElement.GradientOrientation orientation = getOrientation();
                // The IE8 filter can express fewer directions than CSS. Some orientations are
                // emulated by swapping the start and end colours.
                if (orientation.getNeedSwapForFilter())
                {
                    string swap = color1Value;
                    color1Value = color2Value;
                    color2Value = swap;
                }
                // For example, opaque red to opaque blue gives StartColorStr='#ff0000',
                // EndColorStr='#0000ff'. IE8 colours are never shortened to three digits.
                return "StartColorStr='" + color1Value + "', EndColorStr='" + color2Value + "'";
            } else {
                // Start and end colours are read through the combos with transparency included. In
                // the preview form, derived colours resolve to concrete ones.
                string color1Value = acceptColor1Value(true, forPreview);
                string color2Value = acceptColor2Value(true, forPreview);
                // A position equal to the default is omitted. That means 0 for the start and for
                // intermediate stops, and 100 for the end. For example, "#fff, #000" is written
                // instead of "#fff 0%, #000 100%".
                string result = acceptColorStop(color1Value, numColorPosition1.Value, 0, compatibility);
                string list = result;
                // Stops are written in list order. This is why the list must stay sorted by
                // position.
                for (int i = 0; i < colorStopControls.Count; i++)
                {
                    ColorStopControl csc = colorStopControls[i];
                    string value = colorToString(csc.ColorValue, compatibility);
                    // Derived colours are symbolic CSS text. The preview needs a concrete colour,
                    // so the resolved preview colour is used instead.
                    if (forPreview && csc.ColorValue.IsDerivedValue)
                    {
                        value = colorToString(csc.ColorForPreview.Color, compatibility);
                    }
                    // Intermediate stops use 0 as their default, so a stop at 0 % is written
                    // without a position.
                    string item = acceptColorStop(value, csc.Position, 0, compatibility);
                    list = appendColorStopValue(list, item);
                }
                // The end colour is compared with 100. For example, an end at 80 gives "#000 80%"
                // in standard syntax and "color-stop(80%, #000)" in old WebKit syntax.
                string lastItem = acceptColorStop(color2Value, numColorPosition2.Value, 100, compatibility);
                list = appendColorStopValue(list, lastItem);
                return list;
            }
        }

        /// <summary>
        /// Standard syntax puts the position after the colour, as in "#fc0 50%". Old WebKit wants
        /// it first and wrapped, as in "color-stop(50%, #fc0)". When the position is the default,
        /// the WebKit form is just "color-stop(#fc0)".
        /// </summary>
        private string acceptColorStop(string color, decimal position, decimal defaultPosition, BrowserCompatibilityEnum compatibility)
        {
            string result = color;
            // Default positions are left out in both syntaxes. The old WebKit form still gets its
            // wrapper below.
            if (position != defaultPosition)
            {
                string pos = acceptColorPosition(position);
                // appendValue joins with a space, giving "#fc0 50%". appendColorStopValue joins
                // with a comma and puts the position first, giving "50%, #fc0".
                if (compatibility != BrowserCompatibilityEnum.WebkitOld)
                    result = appendValue(result, pos);
                else
                    result = appendColorStopValue(pos, result);
            }
            if (compatibility == BrowserCompatibilityEnum.WebkitOld)
                result = "color-stop(" + result + ")";
            return result;
        }

        /// <summary>
        /// Produces one gradient expression for a browser family. When both end colours are
        /// transparent it returns an empty string, so no gradient declaration is emitted at all.
        /// </summary>
        private string acceptGradient(BrowserCompatibilityEnum compatibility, bool forPreview)
        {
            // The colours are read here only for the both-transparent test. acceptColorStops reads
            // them again when it builds the stop list.
            string color1Value = acceptColor1Value(true, forPreview);
            string color2Value = acceptColor2Value(true, forPreview);
            if (color1Value == "transparent" && color2Value == "transparent")
                return string.Empty;
            // Each browser family gets its own orientation text from
            // GradientOrientation.ToCssString.
            string orientation = acceptOrientation(compatibility);
            string gradient = string.Empty;
            string func = string.Empty;
            // Old WebKit syntax needs the gradient type as its first argument, for example
            // "-webkit-gradient(linear, <orientation>, color-stop(...), ...)".
            if (compatibility == BrowserCompatibilityEnum.WebkitOld)
                func = "linear";
            // The prefix is func plus orientation. For every family except old WebKit, func is
            // empty, so the prefix is just the orientation.
            if (compatibility != BrowserCompatibilityEnum.IE8)
                gradient = appendColorStopValue(func, orientation);

            string stops = acceptColorStops(compatibility, forPreview);

            // For the standard family with no intermediate stops this gives "<orientation>, #fff,
            // #000", which is wrapped below as linear-gradient(<orientation>, #fff, #000).
            gradient = appendColorStopValue(gradient, stops);
            // In IE8 filter syntax the orientation parameter follows the colour parameters rather
            // than preceding them.
            if (compatibility == BrowserCompatibilityEnum.IE8)
                gradient = appendColorStopValue(gradient, orientation);
            

            // The string is empty only when the orientation and the stop list are both empty.
            if (!string.IsNullOrEmpty(gradient))
            {
                string funcName = getFunctionName(compatibility);
                return funcName + "(" + gradient + ")";
            }
            else
            {
                // Reached only when nothing was built. The result is then just the repeat keyword.
                BackgroundElement.RepeatEnum repeat = acceptRepeatValue();
                // repeatToString gives the CSS keyword. An empty keyword adds nothing, so the
                // result can stay empty.
                string str = BackgroundElement.repeatToString(repeat);
                if (!string.IsNullOrEmpty(str))
                    gradient = appendValue(gradient, str);
                return gradient;
            }

        }

        /// <summary>
        /// Maps each browser family to its gradient function name. Families without their own case,
        /// the standard one included, get the unprefixed name.
        /// </summary>
        private string getFunctionName(BrowserCompatibilityEnum compatibility)
        {
            switch (compatibility)
            {
                case BrowserCompatibilityEnum.WebkitOld:
                    return "-webkit-gradient";
                case BrowserCompatibilityEnum.Webkit:
                    return "-webkit-linear-gradient";
                case BrowserCompatibilityEnum.Opera:
                    return "-o-linear-gradient";
                case BrowserCompatibilityEnum.Mozilla:
                    return "-moz-linear-gradient";
                case BrowserCompatibilityEnum.IE10:
                    return "-ms-linear-gradient";
                case BrowserCompatibilityEnum.IE8:
                    return "progid:DXImageTransform.Microsoft.gradient";
                default:
                    return "linear-gradient";
            }
        }

        /// <summary>
        /// Adds ", " only when both sides are non-empty, so empty parts never leave stray commas.
        /// </summary>
        private static string appendColorStopValue(string originalValue, string colorStopValue)
        {
            // For example, ("", "#fff") gives "#fff", ("#fff", "") gives "#fff", and ("#fff",
            // "#000") gives "#fff, #000".
            string result = originalValue;
            if (!string.IsNullOrEmpty(originalValue) && !string.IsNullOrEmpty(colorStopValue))
                result += ", ";
            result += colorStopValue;
            return result;
        }

        private string acceptOrientation(BrowserCompatibilityEnum browser)
        {
            BackgroundElement.GradientOrientation orientation = getOrientation();
            return orientation.ToCssString(browser);
        }

        /// <summary>
        /// Invariant culture keeps a dot as the decimal separator whatever the UI locale. For
        /// example, 12.5 becomes "12.5%", never "12,5%".
        /// </summary>
        private string acceptColorPosition(decimal position)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}%", position);
        }

        /// <summary>
        /// The indices must match the item order in cbRepeat: repeat, repeat-x, repeat-y,
        /// no-repeat, inherit. Unknown values fall back to index 0.
        /// </summary>
        private void showRepeatValue(BackgroundElement.RepeatEnum repeat)
        {
            // Starts at 0, so an unmatched value selects the first item, repeat.
            int index = 0;
            switch (repeat)
            {
                case BackgroundElement.RepeatEnum.repeat:
                    index = 0;
                    break;
                case BackgroundElement.RepeatEnum.repeatX:
                    index = 1;
                    break;
                case BackgroundElement.RepeatEnum.repeatY:
                    index = 2;
                    break;
                case BackgroundElement.RepeatEnum.norepeat:
                    index = 3;
                    break;
                case BackgroundElement.RepeatEnum.inherit:
                    index = 4;
                    break;
                default:
                    break;
            }

            // Setting the index raises cbRepeat_SelectedIndexChanged. While events are locked that
            // handler only repaints the preview.
            cbRepeat.SelectedIndex = index;
        }

        /// <summary>
        /// Inverse of showRepeatValue. No selection (-1) maps to repeat.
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
                    break;
            }
            return BackgroundElement.RepeatEnum.repeat;
        }

        /// <summary>
        /// Position is not edited in this control, so the position element has no content.
        /// </summary>
        private string acceptPosition()
        {
            return string.Empty;
        }

        /// <summary>
        /// Invariant culture gives a dot decimal separator, for example 0.5 rather than 0,5.
        /// </summary>
        private string numToString(double value)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}", value);
        }

        /// <summary>
        /// Array.IndexOf returns -1 when the value is not in the array.
        /// </summary>
        private static int getIndexInArray(string value, string[] array)
        {
            return Array.IndexOf(array, value);
        }

        /// <summary>
        /// Splits a length into its numeric part and unit. Digits, '-' and '.' go to the number and
        /// all other characters to the unit. For example, "12.5px" gives 12.5 and "px". An
        /// unparsable number gives 0.
        /// </summary>
        private double GetValueWithUnit(string val, ref string unit)
        {
            string valWOUnit = string.Empty;
            string valAscii = string.Empty;
            // Each character is routed by membership in the numeric set, wherever it appears. For
            // example, "1-2px" gives the numeric text "1-2", which does not parse and so yields 0.
            for (int i = 0; i <= val.Length - 1; i++)
                if ("0123456789-.".IndexOf(val[i]) > -1)
                    valWOUnit += val[i];
                else
                    valAscii += val[i];
            unit = valAscii;

            double result;
            if (double.TryParse(valWOUnit, out result))
                return result;
            else
                return 0;
        }

        /// <summary>
        /// Localizes captions and refreshes the colour combos. Events are locked because
        /// relocalizing can change combo selections.
        /// </summary>
        public void UpdateGUI()
        {
            lockEvents();
            try
            {
                // Localizing the control can change combo texts and selections. The lock keeps
                // those changes from saving or previewing.
                infrastructure.LanguageManager.LocalizeControl(this);
                // The transparent colour's name is looked up in the "Normal" group under this
                // control's key.
                transparentName = infrastructure.LanguageManager.GetString("Normal", "BackgroundGradientControl.TransparentColorName");
                unknownColorName = infrastructure.LanguageManager.GetString(1502);

                // The combos are given the infrastructure again after the new language is loaded.
                cbColors1.setInfrastructure(infrastructure);
                cbColors2.setInfrastructure(infrastructure);
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Temp-folder path of an image file. It needs Infrastructure to be set, because the temp
        /// folder comes from there.
        /// </summary>
        private string getEmptyImagePath()
        {
            return Path.Combine(infrastructure.DesignerPaths.Temp, "backpos_box.png");
        }

        #region Before control show

        /// <summary>
        /// This method is called before the control is shown and selects the fallback color
        /// </summary>
        public void BeforeControlShow()
        {
            // The first candidate is the stored base colour, or an empty colour when no base
            // colour was set.
            ColorCssValue originalValue;
            if (_baseColor != null)
                originalValue = new ColorCssValue(_baseColor.RawValue);
            else
                originalValue = new ColorCssValue(Color.Empty);


            // When the parent's parser holds more than one declaration of this element for the
            // style, the first declaration's colour replaces the base colour as the value to
            // match.
            if (parentWindow != null && parentWindow.Parser != null)
            {
                BaseStyle style = parentWindow.Parser.GetStyle(this.StyleName);
                if (style != null)
                {
                    List<BaseElement> elements = style.GetElements(this.elementName);
                    if (elements.Count > 1)
                    {
                        string value = elements[0].RawValue;
                        ColorCssValue originalValue1 = new ColorCssValue(value);
                        originalValue = originalValue1;
                    }
                }
            }

            // Stays 0, the start colour, when none of the three tests below matches.
            int found = 0;
            lockEvents();
            try
            {
                ColorCssValue value1 = new ColorCssValue(cbColors1.CssValue);
                ColorCssValue value2 = new ColorCssValue(cbColors2.CssValue);
                // Opaque colours match even if the combo colour carries transparency, because
                // alpha is forced to 255 before comparing. Index 0 means the start colour, 1 the
                // end colour and 2 the solid base colour. With no match the selection stays at 0.
                if (originalValue.Equals(value1) ||
                    !originalValue.IsDerivedValue && !value1.IsDerivedValue && originalValue.Color == Color.FromArgb(255, value1.Color))
                    found = 0;
                else if (originalValue.Equals(value2) ||
                    !originalValue.IsDerivedValue && !value2.IsDerivedValue && originalValue.Color == Color.FromArgb(255, value2.Color))
                    found = 1;
                else if (originalValue.Equals(this._baseColor))
                    found = 2;

                // The index is set while locked, so cbFallBackColor_SelectedIndexChanged only
                // repaints and does not save.
                cbFallBackColor.SelectedIndex = found;
            }
            finally
            {
                unlockEvents();
            }
        }

        #endregion

        /// <summary>
        /// Restores the default gradient. For background-image it also resets the companion
        /// properties and applies any stored defaults for the extra elements. Saving and previewing
        /// happen after unlocking, because both are skipped while locked.
        /// </summary>
        public void SetDefaultValue()
        {
            lockEvents();
            try
            {
                // defaultValue must not be null, because setValue calls Trim on it.
                setValue(defaultValue);

                if (this.ElementName == "background-image")
                {
                    // These three calls go through setElementValue. Of the three, only the repeat
                    // call changes a control.
                    setElementValue("background-repeat", "repeat");
                    setElementValue("background-position", "left top");
                    setElementValue("background-attachment", "scroll");

                    // Stored defaults apply only after SetElementDefaultValue has created the
                    // dictionary. An element without a stored default is passed an empty string.
                    if (this.otherDefaultValues != null)
                    {
                        foreach (string element in this.OtherElements)
                        {
                            string val = string.Empty;
                            if (otherDefaultValues.ContainsKey(element))
                            {
                                val = otherDefaultValues[element];
                            }
                            // Writes the value back into the dictionary being read. Stored
                            // defaults keep their value, and missing ones become empty strings.
                            // The loop runs over OtherElements rather than the dictionary, so the
                            // writes are allowed during the loop.
                            SetElementDefaultValue(element, val);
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

        /// <summary>
        /// Extra CSS properties written alongside the background. Only the IE8 "filter" is
        /// produced.
        /// </summary>
        public string[] OtherElements
        {
            get
            {
                // Splitting the single name on ';' gives a one-element array, {"filter"}.
                return "filter".Split(';');
            }
        }

        /// <summary>
        /// Defaults per extra element name. It stays null until the first SetElementDefaultValue
        /// call.
        /// </summary>
        Dictionary<string, string> otherDefaultValues = null;

        /// <summary>
        /// Public entry point. The lock keeps a programmatic repeat change from saving on its own.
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
            // Names are compared after ToLower. Only background-repeat changes the editor. The
            // other names are accepted and have no effect.
            switch (element.ToLower())
            {
                case "background-repeat":
                    showRepeatValue(BackgroundElement.repeatFromString(value));
                    break;
                case "background-position":
                    break;
                case "background-attachment":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds or replaces a default, so setting the same element twice keeps the last value.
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
        /// Only "filter" produces output, namely the IE8 gradient filter. The position, repeat and
        /// attachment elements always return an empty string here.
        /// </summary>
        public string GetElementValue(string element)
        {
            // Element values are stored CSS, so the preview form is never used here.
            bool forPreview = false;
            switch (element.ToLower())
            {
                case "filter":
                    // The filter uses the same acceptGradient path in IE8 syntax: the filter
                    // function from getFunctionName with StartColorStr, EndColorStr and the
                    // orientation parameter.
                    return acceptGradient(BrowserCompatibilityEnum.IE8, forPreview);
                case "background-repeat":
                    BackgroundElement.RepeatEnum repeat = acceptRepeatValue();
                    return string.Empty;
                case "background-position":
                    string position = acceptPosition();
                    return string.Empty;
                case "background-attachment":
                    return string.Empty;
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Also regenerates the SVG preview file as a side effect, before asking the parent to
        /// refresh.
        /// </summary>
        private void ShowPreview()
        {
            if (eventsLocked())
                return;

            string imageUrl = getSVGImageUrl(true);
            if (parentWindow != null)
                parentWindow.ShowPreview(string.Empty);
        }

        private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        #endregion

        #region Private methods

        /// <summary>
        /// The key itself serves as the fallback text.
        /// </summary>
        private string getText(string key)
        {
            return getText(key, key);
        }

        /// <summary>
        /// defValue is returned only without infrastructure or without a language manager.
        /// Otherwise whatever GetString returns is used.
        /// </summary>
        private string getText(string key, string defValue)
        {
            if (infrastructure != null&& infrastructure.LanguageManager != null)
                return infrastructure.LanguageManager.GetString("Normal", "BackgroundGradientControl." + key);
            else
                return defValue;
        }

        /// <summary>
        /// Fallback colour from the fallback combo. Index 0 is the start colour, index 1 the end
        /// colour, and anything else the base colour. When withTransparency is false, a translucent
        /// base colour is made opaque, for browsers without rgba support.
        /// </summary>
        private string getFallBackColorValue(bool withTransparency, bool forPreview)
        {
            switch (cbFallBackColor.SelectedIndex)
            {
                case 0:
                    return acceptColor1Value(withTransparency, forPreview);
                case 1:
                    return acceptColor2Value(withTransparency, forPreview);
                default: break;
            }
            // Only the base colour needs this step here. The start and end colours already honour
            // withTransparency through their combos.
            if (!withTransparency)
            {
                ColorCssValue value = new ColorCssValue(this.BaseColorValue);
                if (getTransparency(value.Color) > 0)
                {
                    // For example, a base colour of rgba(255,0,0,0.5) gives alpha 255 and then
                    // "#f00".
                    Color color = Color.FromArgb(255, value.Color);
                    return colorToString(color);
                }
            }
            return this.BaseColorValue;
        }

        /// <summary>
        /// Returns one of two URL forms. For stored CSS it builds a server-relative query with
        /// escaped colours and positions. For the preview it writes the SVG markup to a temp file
        /// and returns a file URL to it.
        /// </summary>
        private string getSVGImageUrl(bool forPreview)
        {
            string orientationValue = acceptOrientation(BrowserCompatibilityEnum.standard);
            string result, startValue, startValueWithPos, colorValue;
            string startPosValue = string.Empty, endPosValue = string.Empty;
            if (!forPreview)
            {
                // For example, start #fff at 0 and end #000 at 80 give
                // "...?orientation=<orientation>&start=%23fff&end=%23000&endpos=80%25".
                // EscapeDataString turns '#' into %23 and '%' into %25.
                result = "/inshop/scripts/svggradient.aspx?orientation=" + orientationValue;
                startValue = acceptColor1Value(true, forPreview);
                startValueWithPos = startValue;
                // Positions of 0 for the start and 100 for the end are defaults and are left out
                // of the query.
                if (numColorPosition1.Value != 0)
                {
                    startPosValue = acceptColorPosition(numColorPosition1.Value);
                    startValueWithPos = appendValue(startValueWithPos, startPosValue);
                }
                result += "&start=" + Uri.EscapeDataString(startValue);
                if (!string.IsNullOrEmpty(startPosValue))
                    result += "&startpos=" + Uri.EscapeDataString(startPosValue);

                string endValue = acceptColor2Value(true, forPreview);
                string endValueWithPos = endValue;
                if (numColorPosition2.Value != 100)
                {
                    endPosValue = acceptColorPosition(numColorPosition2.Value);
                    endValueWithPos = appendValue(endValueWithPos, endPosValue);
                }
                result += "&end=" + Uri.EscapeDataString(endValue);
                if (!string.IsNullOrEmpty(endPosValue))
                    result += "&endpos=" + Uri.EscapeDataString(endPosValue);
            }
            else
            {
                // SvgGradient builds the SVG markup from the orientation, end colours, stops and
                // offsets set below.
                SvgGradient gradient = new SvgGradient();
                gradient.Orientation = orientationValue;

                gradient.StartingColor = acceptColor1ValueForSVG(true, forPreview);
                string[] svgStops = null;
                string svgStopsList = string.Empty;
                // The array stays null when there are no intermediate stops.
                if (colorStopControls.Count > 0)
                    svgStops = new string[colorStopControls.Count];
                for (int i = 0; i < colorStopControls.Count; i++)
                {
                    // Stops use their resolved preview colour, because SVG needs a concrete colour
                    // and not symbolic CSS text.
                    colorValue = colorToSVGString(colorStopControls[i].ColorForPreview.Color);
                    string stop = acceptColorStop(colorValue, colorStopControls[i].Position, 0, BrowserCompatibilityEnum.standard);
                    svgStops[i] = stop;
                    // Stops are joined with ',' without spaces for the file name. For example, two
                    // opaque stops give "#ff0000 50%,#0000ff 70%".
                    svgStopsList = appendValue(svgStopsList, stop, ",");
                }
                gradient.ColorStops = svgStops;
                gradient.EndingColor = acceptColor2ValueForSVG(true, forPreview);
                // Offsets are set even at 0 and 100, unlike the file-name parts below, which leave
                // defaults out.
                gradient.StartingOffset = acceptColorPosition(numColorPosition1.Value);
                gradient.EndingOffset = acceptColorPosition(numColorPosition2.Value);

                string fileContent = gradient.GetSVGValue();
                // The settings are encoded into the file name, so each distinct gradient gets its
                // own file. The preview cannot then show a stale cached image.
                string fileName = this.getPreviewFileName("svggradient.svg");
                fileName += "&orientation=" + orientationValue;
                fileName += "&start=" + gradient.StartingColor;
                fileName += "&end=" + gradient.EndingColor;
                if (!string.IsNullOrEmpty(svgStopsList))
                    fileName += "&colstops=" + svgStopsList;

                // Positions are worked out again here, so the file name only mentions positions
                // that are not the defaults.
                startPosValue = endPosValue = string.Empty;
                if (numColorPosition1.Value != 0)
                {
                    startPosValue = acceptColorPosition(numColorPosition1.Value);
                }
                if (numColorPosition2.Value != 100)
                {
                    endPosValue = acceptColorPosition(numColorPosition2.Value);
                }
                if (!string.IsNullOrEmpty(startPosValue))
                    fileName += "&startpos=" + startPosValue;
                if (!string.IsNullOrEmpty(endPosValue))
                    fileName += "&endpos=" + endPosValue;

                fileName += ".svg";
                // Backslashes become forward slashes so the Windows path forms a valid file URL.
                result = "file:///" + fileName.Replace("\\", "/");
                // The file is not written in the designer or without infrastructure, because the
                // temp path comes from infrastructure.
                if (!DesignMode && infrastructure != null)
                    SaveTextFile(fileName, fileContent);
            }
            return result;
        }

        /// <summary>
        /// Keeps only the last segment of a slash-separated name, so the file always lands directly
        /// in the temp folder. Without infrastructure the bare name is returned.
        /// </summary>
        private string getPreviewFileName(string fileName)
        {
            // For example, "a/b/c.svg" becomes "c.svg".
            if (fileName != null && fileName.Contains("/"))
                fileName = Path.GetFileName(fileName.Replace('/', '\\'));

            if (infrastructure != null)
            {
                return Path.Combine(infrastructure.DesignerPaths.Temp, fileName);
            }
            else
                return fileName;
        }

        /// <summary>
        /// The second argument, false, overwrites any existing file. The using block closes the
        /// writer even if Write throws.
        /// </summary>
        private static void SaveTextFile(string fileName, string text)
        {
            using (StreamWriter writer = new StreamWriter(fileName, false))
            {
                writer.Write(text);
            }
        }

        /// <summary>
        /// Declarations are ordered from least to most capable: opaque colour, translucent colour
        /// (only if it differs), SVG image, then the vendor gradients. Under normal CSS cascading,
        /// a browser keeps the last declaration it understands.
        /// </summary>
        internal string[] getFallBackValues(bool forPreview)
        {
            List<string> fallBacks = new List<string>();
            // The opaque form comes first for browsers without rgba. The translucent form is added
            // only when it differs, for example "#f00" followed by "rgba(255,0,0,0.50)".
            string fallBack = getFallBackColorValue(false, forPreview);
            fallBacks.Add(fallBack);

            string fallBack1 = getFallBackColorValue(true, forPreview);
            if (fallBack != fallBack1)
                fallBacks.Add(fallBack1);

            // With forPreview false, as FallBackValues passes it, this is the server query form
            // rather than a temp-file URL.
            fallBack = "url('" + getSVGImageUrl(forPreview) + "')";
            fallBacks.Add(fallBack);

            fallBack = acceptGradient(BrowserCompatibilityEnum.Mozilla, forPreview);
            // An empty gradient is still added to the list. appendCssValue skips it when the
            // declarations are joined.
            if (!string.IsNullOrEmpty(fallBack) && this.styleName == "body")
            {
                fallBack += " fixed";
            }
            fallBacks.Add(fallBack);

            fallBack = acceptGradient(BrowserCompatibilityEnum.Opera, forPreview);
            if (!string.IsNullOrEmpty(fallBack) && this.styleName == "body")
            {
                fallBack += " fixed";
            }
            fallBacks.Add(fallBack);

            fallBack = acceptGradient(BrowserCompatibilityEnum.WebkitOld, forPreview);
            if (!string.IsNullOrEmpty(fallBack) && this.styleName == "body")
            {
                fallBack += " fixed";
            }
            fallBacks.Add(fallBack);

            fallBack = acceptGradient(BrowserCompatibilityEnum.Webkit, forPreview);
            if (!string.IsNullOrEmpty(fallBack) && this.styleName == "body")
            {
                fallBack += " fixed";
            }
            fallBacks.Add(fallBack);

            fallBack = acceptGradient(BrowserCompatibilityEnum.IE10, forPreview);
            if (!string.IsNullOrEmpty(fallBack) && this.styleName == "body")
            {
                fallBack += " fixed";
            }
            fallBacks.Add(fallBack);

            return fallBacks.ToArray();
        }

        /// <summary>
        /// Space-joined form. For example, ("#fff", "50%") gives "#fff 50%".
        /// </summary>
        private static string appendValue(string originalValue, string value)
        {
            return appendValue(originalValue, value, " ");
        }

        /// <summary>
        /// The separator is added only when both sides are non-empty. For example, ("", "x", ",")
        /// gives "x".
        /// </summary>
        private static string appendValue(string originalValue, string value, string separator)
        {
            string result = originalValue;
            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(value))
                result += separator;
            result += value;
            return result;
        }

        /// <summary>
        /// Joins declarations as "name: value; name: value". Empty values are skipped entirely, so
        /// absent gradients add no empty declaration.
        /// </summary>
        private static string appendCssValue(string originalValue, string elementName, string value)
        {
            // For example, ("", "background", "#fff") gives "background: #fff". An empty value
            // leaves the string unchanged.
            string result = originalValue;
            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(value))
                result += "; ";
            if (!string.IsNullOrEmpty(value))
                result += elementName + ": " + value;
            return result;
        }

        /// <summary>
        /// Full CSS for the element. The fallbacks come first, then the standard gradient, so the
        /// standard form wins wherever supported. The extra elements such as the IE8 filter come
        /// last.
        /// </summary>
        public string getAllCss(bool forPreview)
        {
            // The result looks like "<element>: #fff; <element>: url('...'); <element>:
            // -moz-linear-gradient(...); ...; <element>: linear-gradient(...); filter: <filter>",
            // with empty entries left out.
            string result = string.Empty;

            foreach (string fallBack in this.FallBackValues)
            {
                result = appendCssValue(result, this.ElementName, fallBack);
            }
            result = appendCssValue(result, this.ElementName, this.Value);
            foreach (string element in this.OtherElements)
            {
                result = appendCssValue(result, element, GetElementValue(element));
            }
            return result;
        }

        /// <summary>
        /// Window message and virtual-key codes used by ProcessKeyPreview and
        /// RemovePendingMessages.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        private const int VK_ESCAPE = 0x1b;
        private const int WM_KEYUP = 0x0101;
        private const int WM_CHAR = 0x0102;
        private const int WM_SYSCHAR = 0x0106;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;
        private const int WM_IME_CHAR = 0x0286;

        /// <summary>
        /// Escape on key-down hands focus back to the parent window. The exception is an open combo
        /// drop-down, which is left to close itself.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormattingMethods")]
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // For key messages WParam carries the virtual-key code. The current modifier keys are
            // combined with it, and KeyCode strips them again for the Escape test.
            KeyEventArgs e = new KeyEventArgs((Keys)(long)m.WParam | ModifierKeys);

            // Only key-down is handled, so the matching key-up passes through to the base class.
            if (e.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN && ActiveControl != null)
            {
                bool processEsc = true;
                if (ActiveControl is ComboBox)
                {
                    ComboBox combo = ActiveControl as ComboBox;
                    if (combo.DroppedDown)
                        processEsc = false;
                }
                if (processEsc)
                {
                    e.SuppressKeyPress = true;
                    e.Handled = true;

                    // Queued character messages from the same key press are removed so the Escape
                    // does not also reach the next focused control.
                    if (e.SuppressKeyPress)
                    {
                        RemovePendingMessages(WM_CHAR, WM_CHAR);
                        RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                        RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                    }

                    if (e.Handled)
                    {
                        // parentWindow must be set at this point, because it is used without a
                        // null check.
                        parentWindow.SelectParent();
                        return e.Handled;
                    }
                }
            }

            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Field order matches the native message record that PeekMessage fills in, with the point
        /// split into two ints.
        /// </summary>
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

        /// <summary>
        /// Returns true while a message in the range was found, which keeps the draining loop
        /// running.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PeekMessage", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool PeekMessage([In, Out] ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

        /// <summary>
        /// With a remove flag of 1, PeekMessage removes each message it finds. The loop drains
        /// every pending message in the given range for this window.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            // A disposed control has no window whose queue could be drained.
            if (IsDisposed)
                return;
            MSG msg = new MSG();
            // Reading Handle creates the window handle if it does not exist yet.
            IntPtr hwnd = Handle;
            while (PeekMessage(ref msg, new HandleRef(this, hwnd), msgMin, msgMax, 1))
            {
            }
        }

        #endregion

        /// <summary>
        /// Reads the raw CSS of the stored base colour. Writing stores it and may also replace the
        /// start colour.
        /// </summary>
        public string BaseColorValue
        {
            get { return getBaseColorValue(); }
            set { setBaseColorValue(value); }
        }

        /// <summary>
        /// Stores the base colour. The start colour is replaced only while there is no gradient
        /// yet, or while both ends are equal and there are no stops, so the gradient is effectively
        /// solid. A real gradient is never overwritten.
        /// </summary>
        private void setBaseColorValue(string value)
        {
            lockEvents();
            try
            {
                // The new base colour is stored before the test, so getFallBackColorValue sees it
                // at once.
                _baseColor = new ColorCssValue(value);

                ColorCssValue cssValue1 = new ColorCssValue(cbColors1.CssValue);
                ColorCssValue cssValue2 = new ColorCssValue(cbColors2.CssValue);
                // For example, start and end both "#fff" with no stops count as solid, so a new
                // base "#eee" replaces the start colour. The Items test skips the replacement
                // while the combo is still empty.
                if (cbColors1.Items.Count > 0 && (string.IsNullOrEmpty(this.Value) ||
                    (cssValue1.Equals(cssValue2) && colorStopControls.Count == 0)))
                    SetColor1(value);
            }
            finally
            {
                unlockEvents();
            }
        }

        private void SetColor1(string value)
        {
            cbColors1.CssValue = value;
        }

        /// <summary>
        /// Invalid text gives Transparent instead of failing.
        /// </summary>
        private Color ParseColor(string value)
        {
            ColorCssValue c = new ColorCssValue(value);
            if (!c.IsInvalid)
                return c.Color;
            else
                return Color.Transparent;
        }

        private string getBaseColorValue()
        {
            if (_baseColor == null)
                return string.Empty;
            else
                return _baseColor.RawValue;
        }

        #region Change Events
        /// <summary>
        /// Raised through RaiseWarning, for example when the fallback colour turns out transparent.
        /// </summary>
        public event EventHandler<WarningEventArgs> OnWarning;

        //Custom Color ------------------------------------------------------------------

        private NamedColorList _customColors;

        private void RaiseCustomColorsChanged()
        {
            // The event is null while nobody subscribes, so the check comes before the call.
            if (CustomColorsChanged != null)
                CustomColorsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Colours from the colour dialog are compared in its 0x00BBGGRR order. For example, pure
        /// red (255,0,0) becomes 255. Returns true only when the colour is in the dialog list and
        /// not yet among the custom colours.
        /// </summary>
        private bool isNewCustomColor(Color value, int[] dialogColors)
        {
            int valueArgb = value.ToArgb();

            // Replaces the ToArgb value above, because the dialog stores blue in the high byte and
            // red in the low byte.
            valueArgb = value.B * 256 * 256 + value.G * 256 + value.R;
            int index = Array.IndexOf(dialogColors, valueArgb);

            if (index == -1)
                return false;
            else
            {
                if (CustomColors == null)
                    return true;

                // Custom colours are compared in full ARGB form, alpha included.
                int customIndex = CustomColors.FindIndex(nc => nc.Value.ToArgb() == value.ToArgb());
                if (customIndex == -1)
                {
                    return true;
                }            
            

                return false;
            }
        }

        /// <summary>
        /// Converts alpha to a transparency percentage. A=255 gives 0, A=128 gives 100 -
        /// round(50.2) = 50, and A=0 gives 100.
        /// </summary>
        private static int getTransparency(Color color)
        {
            if (color.A == 255)
                return 0;
            else
            {
                return 100 - (int)Math.Round(((double)100 * (double)color.A / 255));
            }
        }

        /// <summary>
        /// Transparency percent to CSS opacity. For example, 25 gives 0.75.
        /// </summary>
        private static double getOpacity(int transparency)
        {
            return (double)(100 - transparency) / 100;
        }

        private static double getOpacity(Color c)
        {
            if (c.A == 255)
            {
                return 1;
            }
            else
            {
                return (double)(255 - c.A) / 255;
            }
        }

        /// <summary>
        /// The preview is invalidated even while locked, so loading still redraws. Saving, the
        /// fallback warning and the external preview wait for unlocking.
        /// </summary>
        private void colorValueChanged()
        {
            previewPanel.Invalidate();
            if (eventsLocked())
                return;

            // The warning check runs before saving, so any warning refers to the value about to be
            // stored.
            CheckFallBackColor();

            SaveData();
            ShowPreview();
        }
        #endregion

        #region Properties

        public bool TransparentEnabled
        {
            get { return transparentEnabled; }
            // Setting it also updates both combos. New stop controls copy the value when they are
            // created.
            set
            {
                transparentEnabled = value;
                setTransparentEnabled(value);
            }
        }

        public string[] FallBackValues
        {
            // Computed again on each read from the current controls, in stored form rather than
            // preview form.
            get 
            {
                return getFallBackValues(false);
            }
        }

        /// <summary>
        /// Colors to be added to the combo-box
        /// </summary>
        public NamedColorList CustomColors
        {
            get { return _customColors; }
            // The same list instance goes to both combos. createColorStopControl passes it to new
            // stop rows as well.
            set {
                _customColors = value;
                cbColors1.CustomColors = value;
                cbColors2.CustomColors = value;
            }
        }

        public event EventHandler CustomColorsChanged;
        #endregion
        #region Private methods

        /// <summary>
        /// Inverse of getTransparency. 0 gives 255, and 50 gives Math.Round(127.5) = 128.
        /// </summary>
        private static int getAlpha(int transparency)
        {
            return (int)Math.Round((double)255 * (100 - transparency) / 100);
        }

        private string ColorToRGBAString(Color c)
        {
            int transparency = getTransparency(c);
            return ColorToRGBAString(c, transparency);
        }

        /// <summary>
        /// "{0:f2}" follows the current culture, so any decimal comma is replaced with a dot. For
        /// example, red at 50 % transparency gives "rgba(255,0,0,0.50)".
        /// </summary>
        private string ColorToRGBAString(Color c, int transparency)
        {
            double opacity = getOpacity(transparency);
            string opacityStr = String.Format("{0:f2}", opacity).Replace(",", ".");
            return String.Format("rgba({0},{1},{2},{3})", c.R, c.G, c.B, opacityStr);
        }

        /// <summary>
        /// All four channels must match, so a colour that differs only in alpha is not found and -1
        /// is returned. Every item must be a Color, because each one is unboxed without a check.
        /// </summary>
        private int GetColorIndex(System.Drawing.Color c, ComboBox cbColors)
        {
            for (int i = 0; i <= cbColors.Items.Count - 1; i++)
            {
                Color color = (Color)cbColors.Items[i];
                if (color.R == c.R && color.G == c.G && color.B == c.B && color.A == c.A)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Uses three-digit shorthand when every channel's two hex digits repeat. For example,
        /// ffcc00 gives "#fc0", while ffcc01 stays "#ffcc01".
        /// </summary>
        private string ColorToHexString(Color c)
        {
            // ToLower keeps the output lowercase, so "FFCC00" becomes "ffcc00" before the
            // shorthand test.
            string value = String.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B).ToLower();
            if (value[0] == value[1] && value[2] == value[3] && value[4] == value[5])
                return "#" + value[0] + value[2] + value[4];
            else
                return "#" + value;
        }

        /// <summary>
        /// The IE8 filter reads colours as #AARRGGBB with alpha first. For example, red with A=128
        /// gives "#80ff0000". Opaque colours drop the alpha byte.
        /// </summary>
        private string ColorToHexStringForIE8(Color c)
        {
            string value;
            if (c.A != 255)
            {
                value = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", c.A, c.R, c.G, c.B).ToLower();
                return "#" + value;
            }
            else
            {
                value = String.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B).ToLower();
                return "#" + value;
            }
        }

        /// <summary>
        /// Translucent colours are written as rgba(). Opaque colours are written as six-digit hex,
        /// never shortened.
        /// </summary>
        private string ColorToHexStringForSVG(Color c)
        {
            string value;
            if (c.A != 255)
            {
                value = ColorToRGBAString(c);
                return value;
            }
            else
            {
                value = String.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B).ToLower();
                return "#" + value;
            }
        }

        private void setTransparentEnabled(bool value)
        {
            cbColors1.TransparentEnabled = value;
            cbColors2.TransparentEnabled = value;
        }

        /// <summary>
        /// Combines the combo colour with a transparency percentage. The checks below run in order:
        /// Transparent, then empty, then the percentage.
        /// </summary>
        private Color getColorValue(IColorSelector cbColors, int transparency)
        {
            int alpha;

            bool isTransparent = true;
            // Transparent is passed through unchanged only when transparency is allowed at all.
            if (transparentEnabled && cbColors.ColorValue == Color.Transparent)
                return Color.Transparent;

            // When auto is not enabled, an empty selection is replaced by black in the combo
            // itself. This changes the control, not just the returned value.
            if (cbColors.ColorValue == Color.Empty)
            {
                if (!autoEnabled)
                    cbColors.CssValue = "black";
                else
                    return Color.Empty;
            }

            // With 0 % the combo colour is returned as it is, including any alpha it already has.
            if (transparency == 0)
                return cbColors.ColorValue;

            // For example, 20 % gives alpha round(204) = 204.
            alpha = getAlpha(transparency);
            return Color.FromArgb(alpha, cbColors.ColorValue);
        }

        private string acceptColor1Value(bool withTransparency, bool forPreview)
        {
            return acceptColorValue(cbColors1, numTransparency1, withTransparency, forPreview);
        }

        private string acceptColor2Value(bool withTransparency, bool forPreview)
        {
            return acceptColorValue(cbColors2, numTransparency2, withTransparency, forPreview);
        }

        private string acceptColor1ValueForIE8(bool withTransparency, bool forPreview)
        {
            return acceptColorValueForIE8(cbColors1, numTransparency1, withTransparency, forPreview);
        }

        private string acceptColor2ValueForIE8(bool withTransparency, bool forPreview)
        {
            return acceptColorValueForIE8(cbColors2, numTransparency2, withTransparency, forPreview);
        }

        private string acceptColor1ValueForSVG(bool withTransparency, bool forPreview)
        {
            return acceptColorValueForSVG(cbColors1, numTransparency1, withTransparency, forPreview);
        }

        private string acceptColor2ValueForSVG(bool withTransparency, bool forPreview)
        {
            return acceptColorValueForSVG(cbColors2, numTransparency2, withTransparency, forPreview);
        }

        /// <summary>
        /// Start and end colours in CSS form come from the combo's own GetCssValue, with
        /// transparency and preview handling done there.
        /// </summary>
        private string acceptColorValue(IColorSelector cbColors, System.Windows.Forms.NumericUpDown numTransparency, bool withTransparency, bool forPreview)
        {
            return cbColors.GetCssValue(withTransparency, forPreview);
        }

        /// <summary>
        /// Derived colours are passed through as CSS text, except in the preview, which needs a
        /// concrete colour. The numeric transparency is then applied on top of the colour.
        /// </summary>
        private string acceptColorValueForIE8(IColorSelector cbColors, System.Windows.Forms.NumericUpDown numTransparency, bool withTransparency, bool forPreview)
        {
            if (cbColors.SelectedIsDerived && !forPreview)
                return cbColors.GetCssValue(withTransparency, forPreview);
            int transparency = (int)numTransparency.Value;
            if (!withTransparency)
                transparency = 0;
            Color value = cbColors.ColorValue;
            if (forPreview)
                value = cbColors.ColorForPreview;
            // addTransparency leaves the colour unchanged at 0 %, so a colour that is already
            // translucent keeps its alpha.
            value = addTransparency(value, transparency);
            // For example, opaque red at 25 % gets alpha round(191.25) = 191 and becomes
            // "#bfff0000".
            return colorToIE8String(value);
        }

        private Color addTransparency(Color color, int transparency)
        {
            if (transparency == 0)
                return color;
            int alpha = getAlpha(transparency);
            return Color.FromArgb(alpha, color);
        }

        /// <summary>
        /// Same as the IE8 path but without the derived-colour shortcut. SVG needs a concrete
        /// colour, so derived colours are always resolved.
        /// </summary>
        private string acceptColorValueForSVG(IColorSelector cbColors, System.Windows.Forms.NumericUpDown numTransparency, bool withTransparency, bool forPreview)
        {
            int transparency = (int)numTransparency.Value;
            if (!withTransparency)
                transparency = 0;
            Color value = cbColors.ColorValue;
            if (forPreview)
                value = cbColors.ColorForPreview;
            value = addTransparency(value, transparency);
            return colorToSVGString(value);
        }

        /// <summary>
        /// Empty gives "", and Transparent is checked before the alpha test so it prints as the
        /// keyword. Other translucent colours give rgba(), and opaque ones give hex.
        /// </summary>
        private string colorToString(Color color)
        {
            if (color == Color.Empty)
                return string.Empty;
            else if (color == Color.Transparent)
                return "transparent";
            else if (color.A != 255)
                return ColorToRGBAString(color);
            else
                return ColorToHexString(color);
        }

        /// <summary>
        /// Derived colour values are returned as their raw CSS text whatever the browser family.
        /// </summary>
        private string colorToString(ColorCssValue color, BrowserCompatibilityEnum compatibility)
        {
            if (color.IsDerivedValue)
            {
                return color.RawValue;
            }
            return colorToString(color.Color, compatibility);
        }

        /// <summary>
        /// IE8 gets alpha-first hex. Every other family uses the CSS form from colorToString.
        /// </summary>
        private string colorToString(Color color, BrowserCompatibilityEnum compatibility)
        {
            if (compatibility == BrowserCompatibilityEnum.IE8)
            {
                return colorToIE8String(color);
            }
            else
                return colorToString(color);
        }

        private string colorToIE8String(Color color)
        {
            // The IE8 filter has no transparent keyword, so Transparent becomes an explicit
            // zero-alpha hex value.
            if (color == Color.Empty)
                return string.Empty;
            else if (color == Color.Transparent)
                return "#00000000";
            else
                return ColorToHexStringForIE8(color);
        }

        private string colorToSVGString(Color color)
        {
            // SVG output uses the same zero-alpha hex value for Transparent as the IE8 path.
            if (color == Color.Empty)
                return string.Empty;
            else if (color == Color.Transparent)
                return "#00000000";
            else
                return ColorToHexStringForSVG(color);
        }

        /// <summary>
        /// Preview start colour. If nothing is selected yet, this selects Transparent or the first
        /// item, so painting can change the combo's selection.
        /// </summary>
        private Color getColor1()
        {
            if (cbColors1.SelectedItem == null && cbColors1.Items.Count > 0)
            {
                if (this.TransparentEnabled)
                {
                    cbColors1.SelectedItem = Color.Transparent;
                }
                else
                    cbColors1.SelectedIndex = 0;
            }

            Color selectedColor = cbColors1.ColorForPreview;
            if (this.TransparentEnabled)
            {
                if (selectedColor == Color.Transparent)
                    return selectedColor;

                // The round trip snaps alpha to whole percents. For example, A=100 gives 61 %
                // transparency, and that gives alpha 99.
                int transparency = getTransparency(selectedColor);
                int alpha = getAlpha(transparency);
                return Color.FromArgb(alpha, selectedColor);
            }
            else
                return selectedColor;
        }

        /// <summary>
        /// Same as getColor1 but for the end combo, including the default selection when nothing is
        /// selected.
        /// </summary>
        private Color getColor2()
        {
            if (cbColors2.SelectedItem == null && cbColors2.Items.Count > 0)
            {
                if (this.TransparentEnabled)
                    cbColors2.SelectedItem = Color.Transparent;
                else
                    cbColors2.SelectedIndex = 0;
            }

            Color selectedColor = cbColors2.ColorForPreview;
            if (this.TransparentEnabled)
            {
                if (selectedColor == Color.Transparent)
                    return selectedColor;

                int transparency = getTransparency(selectedColor);
                int alpha = getAlpha(transparency);
                return Color.FromArgb(alpha, selectedColor);
            }
            else
                return selectedColor;
        }

        private void showOrientation(BackgroundElement.GradientOrientation orientation)
        {
            // The angle box is filled only for custom orientations. Keyword orientations leave it
            // with its previous value.
            this.cbOrientation.SelectedIndex = getComboOrientationIndex(orientation);
            if (orientation.AngleType == BackgroundElement.GradientOrientationEnum.custom)
            {
                this.numAngle.Value = (decimal)orientation.AngleValue;
            }
        }

        /// <summary>
        /// Indices must follow the item order of cbOrientation. Index 8 is "custom angle" and is
        /// also used for unknown values.
        /// </summary>
        private int getComboOrientationIndex(BackgroundElement.GradientOrientation orientation)
        {
            // For example, toRightDown gives 5, which is "to down right" in the combo.
            switch (orientation.AngleType)
            {
                case BackgroundElement.GradientOrientationEnum.toDown:
                    return 0;
                case BackgroundElement.GradientOrientationEnum.toUp:
                    return 1;
                case BackgroundElement.GradientOrientationEnum.toRight:
                    return 2;
                case BackgroundElement.GradientOrientationEnum.toLeft:
                    return 3;
                case BackgroundElement.GradientOrientationEnum.toLeftDown:
                    return 4;
                case BackgroundElement.GradientOrientationEnum.toRightDown:
                    return 5;
                case BackgroundElement.GradientOrientationEnum.toLeftUp:
                    return 6;
                case BackgroundElement.GradientOrientationEnum.toRightUp:
                    return 7;
                case BackgroundElement.GradientOrientationEnum.custom:
                    return 8;
            }
            return 8;
        }

        private BackgroundElement.GradientOrientation getOrientation()
        {
            BackgroundElement.GradientOrientation orientation = new BackgroundElement.GradientOrientation();
            switch (cbOrientation.SelectedIndex)
            {
                case 0:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.toDown;
                    break;
                case 1:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.toUp;
                    break;
                case 2:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.toRight;
                    break;
                case 3:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.toLeft;
                    break;
                case 4:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.toLeftDown;
                    break;
                case 5:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.toRightDown;
                    break;
                case 6:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.toLeftUp;
                    break;
                case 7:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.toRightUp;
                    break;
                case 8:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.custom;
                    // Only the custom case reads numAngle, converted from decimal to double.
                    orientation.AngleValue = (double)this.numAngle.Value;
                    break;
                default:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.toDown;
                    break;
            }
            return orientation;
        }

        /// <summary>
        /// Paint handler for the preview box. Any exception is swallowed so a bad intermediate
        /// value cannot break painting of the panel.
        /// </summary>
        private void previewPanel_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is painted at design time.
            if (DesignMode)
                return;

            try
            {
                Color color1 = getColor1();
                Color color2 = getColor2();

                // Half-pixel offset and high-quality smoothing soften the slanted edges of the end
                // areas and the arrow.
                e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                double position1 = (double)this.numColorPosition1.Value;
                double position2 = (double)this.numColorPosition2.Value;
                // An end position before the start position is drawn as if both were equal.
                if (position2 < position1)
                    position2 = position1;

                BackgroundElement.GradientOrientation orientation = getOrientation();

                // The drawing area leaves margins of 15 px left and right and 20 px top and bottom
                // inside the panel.
                Rectangle rect = new Rectangle(15, 20, previewPanel.ClientSize.Width - 30, previewPanel.ClientSize.Height - 40);
                Point pt1 = getStartingPoint(orientation, rect);
                Point pt2 = getEndingPoint(orientation, rect);
                // Point.Empty is the failure marker from the angle calculations. Nothing is drawn
                // in that case.
                if (pt1 == Point.Empty || pt2 == Point.Empty)
                {
                    return;
                }

                Point p1 = pt1;
                Point p2 = pt2;
                // Moves the arrow ends to the chosen positions along the gradient line. For
                // example, with a line length of 100 px and a start position of 20, p1 lies 20 px
                // from pt1 towards pt2. A negative start moves p1 past pt1, away from pt2.
                if (position1 != 0 || position2 != 0)
                {
                    Line line = new Line(pt1, pt2);
                    double dist = Line.getDistance(pt1, pt2);
                    if (position1 != 0)
                    {
                        double d = Math.Abs(dist * position1 / 100);
                        PointF[] pts = line.getPointsOnLine(pt1, d);

                        // getPointsOnLine gives both candidates around pt1. For a normal start the
                        // one nearest pt2 lies on the segment. For a negative start, the one
                        // nearest pt2 mirrored through pt1 lies outside it.
                        PointF pt2pF = pt2;
                        if (position1 < 0)
                            pt2pF = Line.getOppositePoint(pt1, pt2);
                        PointF pF = Line.getNearestPoint(pt2pF, pts);
                        p1 = new Point((int)Math.Round(pF.X), (int)Math.Round(pF.Y));
                    }

                    if (position2 != 0)
                    {
                        // The end is measured back from pt2. For example, an end position of 80 on
                        // a 100 px line puts p2 20 px before pt2.
                        double d = Math.Abs(dist * (100 - position2) / 100);
                        PointF[] pts = line.getPointsOnLine(pt2, d);

                        PointF pt1pF = pt1;
                        if (position2 < 0)
                            pt1pF = Line.getOppositePoint(pt2, pt1);

                        PointF pF = Line.getNearestPoint(pt1pF, pts);
                        p2 = new Point((int)Math.Round(pF.X), (int)Math.Round(pF.Y));
                    }
                }

                int transparency1 = getTransparency(color1);
                int transparency2 = getTransparency(color2);

                // A checkerboard is drawn under the gradient only when some colour is translucent,
                // so the transparency is visible.
                if (transparency1 > 0 || transparency2 > 0 || this.getHasTransparency(this.colorStopControls))
                {
                    fillTransparentBackground(e.Graphics, rect);
                }



                // Equal points give no direction, so the fill is skipped and only the frame and
                // arrow are drawn.
                if (pt1 != pt2 && !pt1.IsEmpty)
                {
                    // Plain two-colour gradients at 0 % and 100 % use a simple brush. Otherwise a
                    // ColorBlend over the full line carries the positions and stops.
                    if (this.colorStopControls.Count == 0 && position1 == 0 && position2 == 100)
                        drawGradient(e.Graphics, color1, color2, orientation, rect, pt1, pt2, p1, p2, true, true);
                    else
                    {
                        ColorBlend interpol = getInterpolationColors(color1, color2, position1, position2);

                        // The blend spans the whole line from pt1 to pt2. The start and end
                        // positions sit inside the blend, so the brush ends do not move.
                        drawGradient(e.Graphics, color1, color2, orientation, rect, pt1, pt2, pt1, pt2, false, true, interpol);
                    }
                }

                // The frame is drawn after the fill so it stays visible on top.
                e.Graphics.DrawRectangle(Pens.Gray, rect);

                // The arrow runs between p1 and p2, the ends moved to the chosen positions, not
                // the raw line ends.
                drawArrow(e.Graphics, color1, color2, p1, p2, rect);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// For example, one stop at 50 with a start of 20 and an end of 80 gives five slots: c1 at
        /// 0, c1 at 0.2, the stop at 0.5, c2 at 0.8 and c2 at 1.
        /// </summary>
        private ColorBlend getInterpolationColors(Color color1, Color color2, double position1, double position2)
        {
            // Two slots are always present for the ends. One more is added for a start above 0,
            // and one for an end below 100.
            int length = this.colorStopControls.Count + 2;
            if (position1 > 0)
                length++;
            if (position2 < 100)
                length++;
            ColorBlend result = new ColorBlend(length);

            // first color
            result.Colors[0] = color1;
            result.Positions[0] = 0;
            int index = 1;
            if (position1 > 0)
            {
                result.Colors[1] = color1;
                result.Positions[1] = (float)position1 / 100;
                index++;
            }

            // last color
            if (position2 < 100)
            {
                result.Colors[length - 2] = color2;
                result.Positions[length - 2] = (float)position2 / 100;
            }
            result.Colors[length - 1] = color2;
            if (position2 > 100)
                result.Positions[length - 1] = (float)position2 / 100;
            else
                result.Positions[length - 1] = 1;



            for (int i = 0; i < this.colorStopControls.Count; i++)
            {
                ColorStopControl cssc = this.colorStopControls[i];
                // Stops go between the start slots and the end slots, in list order. This relies
                // on the stop list being sorted by position.
                result.Colors[i + index] = cssc.ColorForPreview.Color;
                // Positions are divided by 100 for the blend's 0 to 1 range, so 50 becomes 0.5.
                result.Positions[i + index] = cssc.Position / 100f;
            }
            return result;
        }

        /// <summary>
        /// True as soon as any stop colour has alpha below 255.
        /// </summary>
        private bool getHasTransparency(List<ColorStopControl> colorStopControls)
        {
            foreach (ColorStopControl csc in colorStopControls)
            {
                if (csc.ColorValue.Color.A < 255 || csc.ColorValue.Color == Color.Transparent)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Point at a percentage along pt1 to pt2. Exactly 0 and 100 return the end points
        /// directly, without the line calculation.
        /// </summary>
        private PointF getStopPoint(PointF pt1, PointF pt2, float position)
        {
            if (pt1 == pt2)
                return pt2;
            if (position == 0)
                return pt1;
            if (position == 100)
                return pt2;

            // For example, pt1 (0,0), pt2 (100,0) and position 25 give a distance of 25. The
            // candidates are (25,0) and (-25,0), and the one nearest pt2, (25,0), is returned.
            float dist = Line.getDistance(pt1, pt2);
            float distToStop = dist * position / 100;
            Line line = new Line(pt1, pt2);
            PointF[] pts = line.getPointsOnLine(new PointF(pt1.X, pt1.Y), distToStop);
            return Line.getNearestPoint(new PointF(pt2.X, pt2.Y), pts);
        }

        #region Gradient

        /// <summary>
        /// Convenience overload without a ColorBlend, so the brush uses a plain two-colour blend.
        /// </summary>
        private void drawGradient(Graphics graphics, 
            Color color1, Color color2,
            BackgroundElement.GradientOrientation orientation, 
            Rectangle rect, Point pt1, Point pt2, 
            PointF ptA, PointF ptB, bool drawStart, bool drawEnd)
        {
            drawGradient(graphics, color1, color2, orientation, rect, pt1, pt2, ptA, ptB, drawStart, drawEnd, null);
        }

        /// <summary>
        /// Fills the rectangle with the gradient between ptA and ptB. The areas beyond the ends are
        /// painted as solid polygons in the end colours. The caller's clip is restored afterwards.
        /// </summary>
        private void drawGradient(Graphics graphics,
            Color color1, Color color2,
            BackgroundElement.GradientOrientation orientation,
            Rectangle rect, Point pt1, Point pt2,
            PointF ptA, PointF ptB, bool drawStart, bool drawEnd,
            ColorBlend interpolationColors)
        {
            // Kept so the caller's clip can be put back at the end.
            Region previousClip = graphics.Clip;

            using (Region region = new Region(rect))
            {
                PointF[] regionStart = null;
                PointF[] regionEnd = null;
                regionEnd = null;
                // A start area exists only when the gradient begins after the line start, that is,
                // when ptA lies away from pt1.
                if (pt1 != ptA && ptA != ptB)
                {
                    float increment = 0;
                    regionStart = getStartingRegion(ptA, ptB, orientation, rect, increment);
                    // An end area is cut out of the gradient region unless its colour is opaque
                    // and it will be drawn solid. This way a translucent solid fill never stacks
                    // on a translucent gradient.
                    if (regionStart != null)
                        if (!(getTransparency(color1) <= 0 && drawStart))
                            using (GraphicsPath p = new GraphicsPath())
                            {
                                p.AddLines(regionStart);
                                p.CloseFigure();
                                region.Exclude(p);
                            }
                }
                // Likewise, an end area exists only when ptB lies away from pt2.
                if (pt2 != ptB && ptA != ptB)
                {
                    float increment = 0;
                    regionEnd = getEndingRegion(ptA, ptB, orientation, rect, increment);
                    if (regionEnd != null)
                        if (!(getTransparency(color2) <= 0 && drawEnd))
                            using (GraphicsPath p = new GraphicsPath())
                            {
                                p.AddLines(regionEnd);
                                p.CloseFigure();
                                region.Exclude(p);
                            }
                }

                // Clipping to the rectangle keeps the brush fill and the solid polygons inside the
                // preview frame.
                using (Region rectRegion = new Region(rect))
                {
                    graphics.Clip = rectRegion;
                    if (ptA != ptB)
                    {
                        // The region already excludes the translucent end areas, so the gradient
                        // fill does not reach them.
                        using (LinearGradientBrush brush = new LinearGradientBrush(ptA, ptB, color1, color2))
                        {
                            if (interpolationColors != null)
                                brush.InterpolationColors = interpolationColors;

                            graphics.FillRegion(brush, region);
                        }
                    }

                    // Opaque start areas were left in the region, so this solid polygon paints
                    // over the brush there.
                    if (regionStart != null && drawStart)
                        using (SolidBrush brush = new SolidBrush(color1))
                        {
                            graphics.FillPolygon(brush, regionStart);
                        }
                }

                if (regionEnd != null && drawEnd)
                    using (SolidBrush brush = new SolidBrush(color2))
                    {
                        graphics.FillPolygon(brush, regionEnd);
                    }
                graphics.Clip = previousClip;
            }
        }


        #endregion

        /// <summary>
        /// Chooses arrow colours for contrast. The thresholds are brightness 0.3 and transparency
        /// 50 %. A white outline is added when the colours are both light and dark, or when an
        /// arrow end lies outside the rectangle, which is enlarged by 1 px.
        /// </summary>
        private void drawArrow(Graphics graphics, Color color1, Color color2, PointF pt1, PointF pt2, Rectangle rect)
        {
            float brightness1 = color1.GetBrightness();
            float brightness2 = color2.GetBrightness();
            int transparency1 = getTransparency(color1);
            int transparency2 = getTransparency(color2);
            bool black = (brightness1 > 0.3 || brightness2 > 0.3 || transparency1 > 50 || transparency2 > 50);
            bool white = brightness1 < 0.3 && transparency1 < 50 || brightness2 < 0.3 && transparency2 < 50;
            // Inflating by 1 px lets ends lying exactly on the frame count as inside.
            RectangleF inflatedRect = new RectangleF(rect.Location, rect.Size);
            inflatedRect.Inflate(1, 1);
            bool outSideClick = !inflatedRect.Contains(pt1) || !inflatedRect.Contains(pt2);
            // The start marker is a 6 px circle centred on pt1.
            RectangleF circle1 = new RectangleF(pt1.X - 3, pt1.Y - 3, 6, 6);
            PointF[] ptArray = getArrowPoints(pt1, pt2);
            // For example, a black start and a white end make both flags true, so the arrow gets a
            // white outline.
            bool outline = (black && white) || (black && outSideClick);
            Pen linePen = Pens.Black;
            if (!black && white)
            {
                linePen = Pens.White;
            }
            // The 3 px white strokes are drawn first, so the thin line and the markers sit on top
            // of them.
            if (outline)
            {
                using (Pen pen = new Pen(Color.White, 3))
                {
                    graphics.DrawLine(pen, pt1, pt2);
                    graphics.DrawEllipse(pen, circle1);
                }
            }
            if (outline)
            {
                using (Pen pen = new Pen(Color.White, 3))
                    graphics.DrawPolygon(pen, ptArray);
            }
            graphics.DrawLine(linePen, pt1, pt2);
            graphics.FillEllipse(Brushes.White, circle1);
            graphics.DrawEllipse(Pens.Black, circle1);
            graphics.FillPolygon(Brushes.Red, ptArray);
            graphics.DrawPolygon(linePen, ptArray);
        }

        /// <summary>
        /// Arrowhead triangle. The tip is at pt2 and the base sits 6 px back towards pt1, spreading
        /// 3 px to either side along the normal.
        /// </summary>
        private PointF[] getArrowPoints(PointF pt1, PointF pt2)
        {
            PointF[] ptArray = new PointF[3];
            ptArray[0] = new PointF(pt2.X, pt2.Y);

            Line baseLine = new Line(pt1, pt2);
            // Both candidates lie 6 px from pt2 along the shaft. The one nearer pt1 is the base
            // centre.
            PointF[] arrowPts = baseLine.getPointsOnLine(pt2, 6);
            PointF startPt1 = Line.getNearestPoint(pt1, arrowPts);
            Line normalLine = baseLine.getNormalLine(startPt1);
            PointF[] arrowPts1 = normalLine.getPointsOnLine(startPt1, 3);
            ptArray[1] = arrowPts1[0];
            ptArray[2] = arrowPts1[1];
            return ptArray;
        }

        /// <summary>
        /// Checkerboard of 10 px squares. The two brushes swap every row, so squares alternate in
        /// both directions. It is clipped to the rectangle and the previous clip is restored.
        /// </summary>
        private void fillTransparentBackground(Graphics graphics, Rectangle rect)
        {
            // Each inner step paints a pair of squares and moves 20 px. For a 146 px wide
            // rectangle that is eight pairs, with the last squares clipped.
            int step = 10;
            Brush brush1 = SystemBrushes.ControlLight;
            Brush brush2 = SystemBrushes.ControlDark;
            Region previousClip = graphics.Clip;
            using (Region r = new Region(rect))
            {
                graphics.Clip = r;
                for (int y = rect.Top; y < rect.Bottom; y += step)
                {
                    for (int x = rect.Left; x < rect.Right; x += 2 * step)
                    {
                        Rectangle rect1 = new Rectangle(x, y, step, step);
                        graphics.FillRectangle(brush1, rect1);
                        Rectangle rect2 = new Rectangle(x + step, y, step, step);
                        graphics.FillRectangle(brush2, rect2);
                    }
                    Brush t = brush1;
                    brush1 = brush2;
                    brush2 = t;
                }
            }
            graphics.Clip = previousClip;
        }

        #region Gradient Region Points

        /// <summary>
        /// Start of the gradient line in preview coordinates. Keywords start on the opposite edge
        /// or corner. Angles follow CSS, where 0 points up and angles run clockwise, so 0 starts at
        /// the bottom middle.
        /// </summary>
        private Point getStartingPoint(BackgroundElement.GradientOrientation orientation, Rectangle rect)
        {
            // Keyword directions return fixed edge midpoints or corners without any angle
            // calculation.
            switch (orientation.AngleType)
            {
                case BackgroundElement.GradientOrientationEnum.toDown:
                    return new Point(rect.X + rect.Width / 2, rect.Top);
                case BackgroundElement.GradientOrientationEnum.toRightDown:
                    return new Point(rect.X, rect.Top);
                case BackgroundElement.GradientOrientationEnum.toUp:
                    return new Point(rect.X + rect.Width / 2, rect.Bottom);
                case BackgroundElement.GradientOrientationEnum.toRightUp:
                    return new Point(rect.X, rect.Bottom);
                case BackgroundElement.GradientOrientationEnum.toLeft:
                    return new Point(rect.Right, rect.Top + rect.Height / 2);
                case BackgroundElement.GradientOrientationEnum.toRight:
                    return new Point(rect.X, rect.Top + rect.Height / 2);
                case BackgroundElement.GradientOrientationEnum.toLeftDown:
                    return new Point(rect.Right, rect.Top);
                case BackgroundElement.GradientOrientationEnum.toLeftUp:
                    return new Point(rect.Right, rect.Bottom);
                case BackgroundElement.GradientOrientationEnum.custom:
                    break;
            }
            // A custom angle is first reduced below one full turn, so 450 becomes 90.
            double angle = getBaseAngle(orientation.AngleValue);
            // pt is the centre of the rectangle, and the gradient line passes through it.
            Point pt = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

            // For multiples of 90 the start is the midpoint of the edge opposite the direction.
            // Other angles project the corner away from the direction onto the line through the
            // centre. This matches how CSS sizes angled gradients so the corners receive the end
            // colours.
            if (angle % 90 == 0)
            {
                if (angle == 0)
                    return new Point(rect.X + rect.Width / 2, rect.Bottom);
                else if (angle == 90 || angle == -270)
                    return new Point(rect.Left, rect.Top + rect.Height / 2);
                else if (angle == 180 || angle == -180)
                    return new Point(rect.X + rect.Width / 2, rect.Top);
                else if (angle == 270 || angle == -90)
                    return new Point(rect.Right, rect.Top + rect.Height / 2);
                else
                    return new Point(rect.X + rect.Width / 2, rect.Top);
            }
            else
            {
                // For 45 the referral corner is left-bottom. The start is the foot of the
                // perpendicular from that corner onto the line through the centre at screen angle
                // -45.
                AngleSetting setting = new AngleSetting();
                Point cornerPoint = getReferralCorner(rect, angle, true, setting);
                PointF result = getNearestPointOnLine(pt, angle, cornerPoint, setting);
                // PointF.Empty from the intersection marks a failure. Point.Empty then tells the
                // paint handler to draw nothing.
                if (result != PointF.Empty)
                    return new Point((int)Math.Round(result.X), (int)Math.Round(result.Y));
                else
                    return Point.Empty;
            }
        }

        private Point getEndingPoint(BackgroundElement.GradientOrientation orientation, Rectangle rect)
        {
            switch (orientation.AngleType)
            {
                case BackgroundElement.GradientOrientationEnum.toDown:
                    return new Point(rect.X + rect.Width / 2, rect.Bottom);
                case BackgroundElement.GradientOrientationEnum.toRightDown:
                    return new Point(rect.Right, rect.Bottom);
                case BackgroundElement.GradientOrientationEnum.toUp:
                    return new Point(rect.X + rect.Width / 2, rect.Top);
                case BackgroundElement.GradientOrientationEnum.toRightUp:
                    return new Point(rect.Right, rect.Top);
                case BackgroundElement.GradientOrientationEnum.toLeft:
                    return new Point(rect.Left, rect.Top + rect.Height / 2);
                case BackgroundElement.GradientOrientationEnum.toRight:
                    return new Point(rect.Right, rect.Top + rect.Height / 2);
                case BackgroundElement.GradientOrientationEnum.toLeftDown:
                    return new Point(rect.Left, rect.Bottom);
                case BackgroundElement.GradientOrientationEnum.toLeftUp:
                    return new Point(rect.Left, rect.Top);
                case BackgroundElement.GradientOrientationEnum.custom:
                    break;
            }
            // Adding 180 turns the multiple-of-90 table into the end point. Non-right angles use
            // the original angle with the corner on the direction side instead.
            double angle = getBaseAngle(orientation.AngleValue + 180);

            if (angle % 90 == 0)
            {
                if (angle == 0)
                    return new Point(rect.X + rect.Width / 2, rect.Bottom);
                else if (angle == 90 || angle == -270)
                    return new Point(rect.Left, rect.Top + rect.Height / 2);
                else if (angle == 180 || angle == -180)
                    return new Point(rect.X + rect.Width / 2, rect.Top);
                else if (angle == 270 || angle == -90)
                    return new Point(rect.Right, rect.Top + rect.Height / 2);
                else
                    return new Point(rect.X + rect.Width / 2, rect.Top);
            }
            else
            {
                double d = Math.Sqrt((double)rect.Width * rect.Width + rect.Height * rect.Height) / 2;
                Point pt = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                // The corner comes from the original angle, not the turned one. oppositeSide false
                // picks the corner the gradient points towards, which for 45 is right-top.
                angle = getBaseAngle(orientation.AngleValue);
                AngleSetting setting = new AngleSetting();
                Point cornerPoint = getReferralCorner(rect, angle, false, setting);
                PointF result = getNearestPointOnLine(pt, angle, cornerPoint, setting);
                if (result != PointF.Empty)
                    return new Point((int)Math.Round(result.X), (int)Math.Round(result.Y));
                else
                    return Point.Empty;
            }
        }

        /// <summary>
        /// Polygon of the rectangle part lying before pt1, across the gradient line. Straight
        /// directions give a strip along one edge. Diagonals give a triangle made of the corner and
        /// the points where the normal through pt1 meets its two edges.
        /// </summary>
        private PointF[] getStartingRegion(PointF pt1, PointF pt2, BackgroundElement.GradientOrientationEnum angleType, Rectangle rect, float increment)
        {
            PointF A, B, C, D;
            Line line1concreteOrientation, line2concreteOrientation, line3concreteOrientation, line4concreteOrientation;

            Line gradientLine = new Line(pt1, pt2);
            Line normalLine = gradientLine.getNormalLine(pt1);

            // With increment 0, as drawGradient passes it, shorterSide is 0 and the polygon points
            // sit exactly on the normal.
            float shorterSide = increment * 2;

            switch (angleType)
            {
                // For example, a top of 20 and pt1.Y of 40 give a strip across the full width from
                // y 20 to 40.
                case BackgroundElement.GradientOrientationEnum.toDown:
                    A = new PointF(rect.X, rect.Y);
                    B = new PointF(rect.Right, rect.Y);
                    C = new PointF(rect.Right, pt1.Y + increment);
                    D = new PointF(rect.X, pt1.Y + increment);
                    return new PointF[] { A, B, C, D };

                case BackgroundElement.GradientOrientationEnum.toRightDown:
                    A = new PointF(rect.Left, rect.Top); //top left

                    line1concreteOrientation = new Line(A, new Point(rect.Left, rect.Bottom));
                    // If the normal runs parallel to one of the edges, no triangle exists. The
                    // straight direction along the other edge is used instead.
                    if (line1concreteOrientation.isParallel(normalLine))
                        return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toRight, rect, increment);
                    // B is where the normal through pt1 crosses the left edge, and C where it
                    // crosses the top edge. With the corner A they form the start triangle.
                    B = line1concreteOrientation.getIntersection(normalLine);
                    B.Y += shorterSide;

                    line2concreteOrientation = new Line(A, new Point(rect.Right, rect.Top));
                    if (line2concreteOrientation.isParallel(normalLine))
                        return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toDown, rect, increment);
                    C = line2concreteOrientation.getIntersection(normalLine);
                    C.X += shorterSide;
                    return new PointF[] { A, B, C};

                case BackgroundElement.GradientOrientationEnum.toUp:
                // Directions without their own case, custom included, use the toUp strip along the
                // bottom edge.
                default:
                    A = new PointF(rect.X, rect.Bottom);
                    B = new PointF(rect.Right, rect.Bottom);
                    C = new PointF(rect.Right, pt1.Y - increment);
                    D = new PointF(rect.X, pt1.Y - increment);
                    return new PointF[] { A, B, C, D };
                case BackgroundElement.GradientOrientationEnum.toRightUp:
                    A = new PointF(rect.Left, rect.Bottom); //bottom left
                    line1concreteOrientation = new Line(A, new Point(rect.Left, rect.Top));
                    if (line1concreteOrientation.isParallel(normalLine))
                        return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toRight, rect, increment);
                    B = line1concreteOrientation.getIntersection(normalLine);
                    B.Y -= shorterSide;

                    line2concreteOrientation = new Line(A, new Point(rect.Right, rect.Bottom));
                    if (line2concreteOrientation.isParallel(normalLine))
                        return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toUp, rect, increment);

                    C = line2concreteOrientation.getIntersection(normalLine);
                    C.X += shorterSide;
                    return new PointF[] { A, B, C};

                case BackgroundElement.GradientOrientationEnum.toLeft:
                    A = new PointF(rect.Right, rect.Bottom);
                    B = new PointF(rect.Right, rect.Y);
                    C = new PointF(pt1.X - increment, rect.Y);
                    D = new PointF(pt1.X - increment, rect.Bottom);
                    return new PointF[] { A, B, C, D };

                case BackgroundElement.GradientOrientationEnum.toRight:
                    A = new PointF(rect.Left, rect.Bottom);
                    B = new PointF(rect.Left, rect.Y);
                    C = new PointF(pt1.X + increment, rect.Y);
                    D = new PointF(pt1.X + increment, rect.Bottom);
                    return new PointF[] { A, B, C, D };
                case BackgroundElement.GradientOrientationEnum.toLeftDown:
                    A = new PointF(rect.Right, rect.Top); //top right
                    line1concreteOrientation = new Line(A, new Point(rect.Right, rect.Bottom));
                    if (line1concreteOrientation.isParallel(normalLine))
                        return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toLeft, rect, increment);
                    B = line1concreteOrientation.getIntersection(normalLine);
                    B.Y += shorterSide;

                    line2concreteOrientation = new Line(A, new Point(rect.Left, rect.Top));
                    if (line2concreteOrientation.isParallel(normalLine))
                        return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toDown, rect, increment);
                    C = line2concreteOrientation.getIntersection(normalLine);
                    C.X -= shorterSide;
                    return new PointF[] { A, B, C };

                case BackgroundElement.GradientOrientationEnum.toLeftUp:
                    A = new PointF(rect.Right, rect.Bottom); //bottom right
                    line1concreteOrientation = new Line(A, new Point(rect.Right, rect.Top));
                    if (line1concreteOrientation.isParallel(normalLine))
                        return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toLeft, rect, increment);
                    B = line1concreteOrientation.getIntersection(normalLine);
                    B.Y -= shorterSide;

                    line2concreteOrientation = new Line(A, new Point(rect.Left, rect.Bottom));
                    if (line2concreteOrientation.isParallel(normalLine))
                        return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toUp, rect, increment);
                    C = line2concreteOrientation.getIntersection(normalLine);
                    C.X -= shorterSide;
                    return new PointF[] { A, B, C};
            }

        }

        /// <summary>
        /// Same as getStartingRegion but for the part beyond pt2, so the sides are mirrored.
        /// </summary>
        private PointF[] getEndingRegion(PointF pt1, PointF pt2, BackgroundElement.GradientOrientationEnum angleType, Rectangle rect, float increment)
        {
            PointF A, B, C, D;
            Line line1concreteOrientation, line2concreteOrientation, line3concreteOrientation, line4concreteOrientation;

            Line gradientLine = new Line(pt1, pt2);
            // Here the normal passes through pt2, the end of the gradient.
            Line normalLine = gradientLine.getNormalLine(pt2);

            // Uses 1.4 times the increment, where the start uses 2. With increment 0 both give 0.
            float shorterSide = increment * 1.4f;

            switch (angleType)
            {
                // toUp ends at the top, so its end area is the strip from the top edge down to
                // pt2.
                case BackgroundElement.GradientOrientationEnum.toUp:
                    A = new PointF(rect.X, rect.Y);
                    B = new PointF(rect.Right, rect.Y);
                    C = new PointF(rect.Right, pt2.Y + increment);
                    D = new PointF(rect.X, pt2.Y + increment);
                    return new PointF[] { A, B, C, D };

                case BackgroundElement.GradientOrientationEnum.toLeftUp:
                    A = new PointF(rect.Left, rect.Top); //top left

                    line1concreteOrientation = new Line(A, new Point(rect.Left, rect.Bottom));
                    if (line1concreteOrientation.isParallel(normalLine))
                        return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toLeft, rect, increment);
                    B = line1concreteOrientation.getIntersection(normalLine);
                    B.Y += shorterSide;

                    line2concreteOrientation = new Line(A, new Point(rect.Right, rect.Top));
                    if (line2concreteOrientation.isParallel(normalLine))
                        return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toUp, rect, increment);
                    C = line2concreteOrientation.getIntersection(normalLine);
                    C.X += shorterSide;
                    return new PointF[] { A, B, C};

                case BackgroundElement.GradientOrientationEnum.toDown:
                default:
                    A = new PointF(rect.X, rect.Bottom);
                    B = new PointF(rect.Right, rect.Bottom);
                    C = new PointF(rect.Right, pt2.Y - increment);
                    D = new PointF(rect.X, pt2.Y - increment);
                    return new PointF[] { A, B, C, D };
                case BackgroundElement.GradientOrientationEnum.toLeftDown:
                    A = new PointF(rect.Left, rect.Bottom); //bottom left

                    line1concreteOrientation = new Line(A, new Point(rect.Left, rect.Top));
                    if (line1concreteOrientation.isParallel(normalLine))
                        return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toLeft, rect, increment);
                    B = line1concreteOrientation.getIntersection(normalLine);
                    B.Y -= shorterSide;

                    line2concreteOrientation = new Line(A, new Point(rect.Right, rect.Bottom));
                    if (line2concreteOrientation.isParallel(normalLine))
                        return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toDown, rect, increment);
                    C = line2concreteOrientation.getIntersection(normalLine);
                    C.X += shorterSide;
                    return new PointF[] { A, B, C};

                case BackgroundElement.GradientOrientationEnum.toRight:
                    A = new PointF(rect.Right, rect.Bottom);
                    B = new PointF(rect.Right, rect.Y);
                    C = new PointF(pt2.X - increment, rect.Y);
                    D = new PointF(pt2.X - increment, rect.Bottom);
                    return new PointF[] { A, B, C, D };

                case BackgroundElement.GradientOrientationEnum.toLeft:
                    A = new PointF(rect.Left, rect.Bottom);
                    B = new PointF(rect.Left, rect.Y);
                    C = new PointF(pt2.X + increment, rect.Y);
                    D = new PointF(pt2.X + increment, rect.Bottom);
                    return new PointF[] { A, B, C, D };

                case BackgroundElement.GradientOrientationEnum.toRightUp:
                    A = new PointF(rect.Right, rect.Top); //top right;

                    line1concreteOrientation = new Line(A, new Point(rect.Right, rect.Bottom));
                    if (line1concreteOrientation.isParallel(normalLine))
                        return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toRight, rect, increment);

                    B = line1concreteOrientation.getIntersection(normalLine);
                    B.Y += shorterSide;

                    line2concreteOrientation = new Line(A, new Point(rect.Left, rect.Top));
                    if (line2concreteOrientation.isParallel(normalLine))
                        return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toUp, rect, increment);
                    C = line2concreteOrientation.getIntersection(normalLine);
                    C.X -= shorterSide;
                    return new PointF[] { A, B, C};

                case BackgroundElement.GradientOrientationEnum.toRightDown:
                    A = new PointF(rect.Right, rect.Bottom); //bottom right;

                    line1concreteOrientation = new Line(A, new Point(rect.Right, rect.Top));
                    if (line1concreteOrientation.isParallel(normalLine))
                        return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toRight, rect, increment);
                    B = line1concreteOrientation.getIntersection(normalLine);
                    B.Y -= shorterSide;

                    line2concreteOrientation = new Line(A, new Point(rect.Left, rect.Bottom));
                    if (line2concreteOrientation.isParallel(normalLine))
                        return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.toDown, rect, increment);
                    C = line2concreteOrientation.getIntersection(normalLine);
                    C.X -= shorterSide;
                    return new PointF[] { A, B, C};
            }

        }



        /// <summary>
        /// Angle version. Multiples of 90 map to a straight direction. Other angles map to the
        /// diagonal direction whose start corner matches the referral corner.
        /// </summary>
        private PointF[] getStartingRegion(PointF pt1, PointF pt2, BackgroundElement.GradientOrientation orientation, Rectangle rect, float increment)
        {
            Point A, B, C, D;
            Line line1concreteOrientation, line2concreteOrientation, line3concreteOrientation, line4concreteOrientation;

            Line gradientLine = new Line(pt1, pt2);
            Line normalLine = gradientLine.getNormalLine(pt1);

            // Keyword orientations go straight to the enum version.
            if (orientation.AngleType != BackgroundElement.GradientOrientationEnum.custom)
                return getStartingRegion(pt1, pt2, orientation.AngleType, rect, increment);

            double angle = getBaseAngle(orientation.AngleValue);
            Point pt = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

            BackgroundElement.GradientOrientationEnum concreteOrientation;
            if (angle % 90 == 0)
            {
                concreteOrientation = getDirectionByAngle(angle);
                return getStartingRegion(pt1, pt2, concreteOrientation, rect, increment);
            }
            else
            {
                AngleSetting setting = new AngleSetting();
                Point cornerPoint = getReferralCorner(rect, angle, true, setting);
                Point leftTop = new Point(rect.Left, rect.Top);
                Point rightTop = new Point(rect.Right, rect.Top);
                Point leftBottom = new Point(rect.Left, rect.Bottom);
                Point rightBottom = new Point(rect.Right, rect.Bottom);

                concreteOrientation = BackgroundElement.GradientOrientationEnum.toRightDown;
                // For example, 45 gives the left-bottom corner and so toRightUp, whose start
                // triangle hangs off that corner.
                if (cornerPoint.Equals(leftTop))
                {
                    concreteOrientation = BackgroundElement.GradientOrientationEnum.toRightDown;
                }
                else if (cornerPoint.Equals(rightTop))
                    concreteOrientation = BackgroundElement.GradientOrientationEnum.toLeftDown;
                else if (cornerPoint.Equals(leftBottom))
                    concreteOrientation = BackgroundElement.GradientOrientationEnum.toRightUp;
                else
                    concreteOrientation = BackgroundElement.GradientOrientationEnum.toLeftUp;
                return getStartingRegion(pt1, pt2, concreteOrientation, rect, increment);
            }
        }

        private PointF[] getEndingRegion(PointF pt1, PointF pt2, BackgroundElement.GradientOrientation orientation, Rectangle rect, float increment)
        {
            Point A, B, C, D;
            Line line1concreteOrientation, line2concreteOrientation, line3concreteOrientation, line4concreteOrientation;

            Line gradientLine = new Line(pt1, pt2);
            Line normalLine = gradientLine.getNormalLine(pt1);

            if (orientation.AngleType != BackgroundElement.GradientOrientationEnum.custom)
                return getEndingRegion(pt1, pt2, orientation.AngleType, rect, increment);

            double angle = getBaseAngle(orientation.AngleValue);
            PointF pt = new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);

            BackgroundElement.GradientOrientationEnum concreteOrientation;
            if (angle % 90 == 0)
            {
                concreteOrientation = getDirectionByAngle(angle);
                return getEndingRegion(pt1, pt2, concreteOrientation, rect, increment);
            }
            else
            {
                AngleSetting setting = new AngleSetting();
                // The start-side corner is used here too, so the direction matches
                // getStartingRegion. The enum version then builds the end triangle at the opposite
                // corner.
                Point cornerPoint = getReferralCorner(rect, angle, true, setting);
                Point leftTop = new Point(rect.Left, rect.Top);
                Point rightTop = new Point(rect.Right, rect.Top);
                Point leftBottom = new Point(rect.Left, rect.Bottom);
                Point rightBottom = new Point(rect.Right, rect.Bottom);

                concreteOrientation = BackgroundElement.GradientOrientationEnum.toRightDown;
                if (cornerPoint.Equals(leftTop))
                {
                    concreteOrientation = BackgroundElement.GradientOrientationEnum.toRightDown;
                }
                else if (cornerPoint.Equals(rightTop))
                    concreteOrientation = BackgroundElement.GradientOrientationEnum.toLeftDown;
                else if (cornerPoint.Equals(leftBottom))
                    concreteOrientation = BackgroundElement.GradientOrientationEnum.toRightUp;
                else
                    concreteOrientation = BackgroundElement.GradientOrientationEnum.toLeftUp;
                return getEndingRegion(pt1, pt2, concreteOrientation, rect, increment);
            }
        }

        /// <summary>
        /// CSS angle to direction: 0 is up, 90 right, 180 down and 270 left, with negatives counted
        /// the other way. Anything else defaults to up.
        /// </summary>
        private static BackgroundElement.GradientOrientationEnum getDirectionByAngle(double angle)
        {
            // For example, -90 gives toLeft, and 450 reduces to 90 and gives toRight.
            double baseAngle = getBaseAngle(angle);
            BackgroundElement.GradientOrientationEnum concreteOrientation = BackgroundElement.GradientOrientationEnum.toUp;
            if (baseAngle == 0)
            {
                concreteOrientation = BackgroundElement.GradientOrientationEnum.toUp;
            }
            else if (baseAngle == 90 || baseAngle == -270)
            {
                concreteOrientation = BackgroundElement.GradientOrientationEnum.toRight;
            }
            else if (baseAngle == 180 || baseAngle == -180)
            {
                concreteOrientation = BackgroundElement.GradientOrientationEnum.toDown;
            }
            else if (baseAngle == 270 || baseAngle == -90)
            {
                concreteOrientation = BackgroundElement.GradientOrientationEnum.toLeft;
            }
            else
                concreteOrientation = BackgroundElement.GradientOrientationEnum.toUp;
            return concreteOrientation;
        }

        /// <summary>
        /// Foot of the perpendicular from point onto the line through linePoint. The CSS angle,
        /// which runs clockwise from the top, is turned into a screen angle by subtracting 90. For
        /// example, 45 becomes -45.
        /// </summary>
        private PointF getNearestPointOnLine(Point linePoint, double lineAngle, Point point, AngleSetting angleSetting)
        {


            // With the default settings, CSS 90 becomes screen angle 0, a horizontal line, and CSS
            // 0 becomes -90, a vertical one.
            double angle = lineAngle;
            if (angleSetting != null && !angleSetting.ClockWise)
                angle = -lineAngle;

            if (angleSetting == null || angleSetting.FromTop)
            {
                angle = -90 + angle;
            }

            // The line runs through linePoint. The perpendicular through point meets it at the
            // returned foot.
            Line line = new Line(linePoint, angle);
            Line normalLine = line.getNormalLine(point);
            return line.getIntersection(normalLine);
        }

        /// <summary>
        /// Corner used to size an angled gradient. For example, CSS 45 becomes -45 and falls in
        /// quadrant 4. The opposite side is then the left-bottom corner, where a gradient pointing
        /// to the upper right starts.
        /// </summary>
        private static Point getReferralCorner(Rectangle rect, double angle, bool oppositeSide, AngleSetting angleSetting)
        {
            // For example, CSS 135 becomes 45, which is quadrant 1. The opposite corner, left-top,
            // is where a gradient towards the lower right starts.
            double angle1 = angle;
            if (angleSetting != null && !angleSetting.ClockWise)
                angle1 = -angle;

            if (angleSetting == null || angleSetting.FromTop)
            {
                angle1 = -90 + angle1;
            }
            int quadrant = getQuadrant(angle1);

            if (quadrant == 1)
            {
                if (!oppositeSide)
                    return new Point(rect.Right, rect.Bottom);
                else
                    return new Point(rect.Left, rect.Top);
            }
            else if (quadrant == 2)
            {
                if (!oppositeSide)
                    return new Point(rect.Left, rect.Bottom);
                else
                    return new Point(rect.Right, rect.Top);
            }
            else if (quadrant == 3)
            {
                if (!oppositeSide)
                    return new Point(rect.Left, rect.Top);
                else
                    return new Point(rect.Right, rect.Bottom);
            }
            else
            {
                if (!oppositeSide)
                    return new Point(rect.Right, rect.Top);
                else
                    return new Point(rect.Left, rect.Bottom);
            }
        }

        /// <summary>
        /// Quadrant of a normalized angle. The boundaries go to the lower quadrant, for example 90
        /// gives 1 and 180 gives 2. Negative angles are counted clockwise from 4 down to 1.
        /// </summary>
        private static int getQuadrant(double angle)
        {
            double baseAngle = getBaseAngle(angle);

            if (baseAngle >= 0 && baseAngle <= 90)
                return 1;
            else if (baseAngle > 90 && baseAngle <= 180)
                return 2;
            else if (baseAngle > 180 && baseAngle <= 270)
                return 3;
            else if (baseAngle > 270 && baseAngle < 360)
                return 4;

            else if (baseAngle < 0 && baseAngle >= -90)
                return 4;
            else if (baseAngle < -90 && baseAngle >= -180)
                return 3;
            else if (baseAngle < -180 && baseAngle >= -270)
                return 2;
            else
                return 1;

        }

        /// <summary>
        /// Reduces an angle below one full turn and keeps its sign. For example, 370 gives 10, -370
        /// gives -10, 360 gives 0, and 359 stays 359.
        /// </summary>
        private static double getBaseAngle(double angle)
        {
            double absAngle = angle;

            // C# % keeps the sign of the dividend, which is why -370 gives -10.
            if (absAngle >= 360 || absAngle <= -360)
                absAngle = absAngle % 360;
            return absAngle;
        }

        #endregion

        /// <summary>
        /// The angle box is shown only for "custom angle". Focus moves there only outside a locked
        /// load, so loading never steals focus.
        /// </summary>
        private void cbOrientation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 8 is "custom angle" in cbOrientation.
            this.numAngle.Visible = cbOrientation.SelectedIndex == 8;
            if (this.cbOrientation.SelectedIndex == 8)
            {
                // With the angle box shown, the combo ends 2 px left of it. Otherwise the combo
                // spans the preview width.
                this.cbOrientation.Width = this.numAngle.Left - this.cbOrientation.Left - 2;
            }
            else
            {
                this.cbOrientation.Width = this.previewPanel.Width;
            }

            colorValueChanged();

            if (!eventsLocked() && numAngle.Visible && numAngle.CanFocus)
                numAngle.Focus();
        }

        private void numAngle_ValueChanged(object sender, EventArgs e)
        {
            colorValueChanged();
        }

        /// <summary>
        /// Also wired to numColorPosition2. Neighbour limits are updated by sender.
        /// </summary>
        private void numColorPosition1_ValueChanged(object sender, EventArgs e)
        {
            // A position change affects both the CSS and the neighbour limits, so both steps run.
            colorValueChanged();
            colorStopControl_PositionChanged(sender, EventArgs.Empty);
        }

        private void cbFallBackColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            colorValueChanged();
        }

        /// <summary>
        /// Warns when the chosen fallback resolves to transparent while the gradient itself is
        /// visible. Browsers without gradient support would otherwise show nothing.
        /// </summary>
        public void CheckFallBackColor()
        {
            // Preview forms are compared, so derived colours count as their resolved colour.
            string fallBack = getFallBackColorValue(true, true);
            ColorCssValue color1Value = new ColorCssValue(this.cbColors1.CssValueForPreview);
            ColorCssValue color2Value = new ColorCssValue(this.cbColors2.CssValueForPreview);
            // For example, fallback "solid" with a transparent base colour and a red start colour
            // raises the warning.
            if (fallBack == "transparent" && (color1Value.Color != Color.Transparent || color2Value.Color != Color.Transparent))
                RaiseWarning(WarningPanelStyle.LightWarning, getText("Warning.FallbackColorIsTransparent"));
        }

        private void RaiseWarning(WarningPanelStyle warningStyle, string message)
        {
            // Without subscribers the warning is dropped.
            if (OnWarning != null)
            {
                OnWarning(this, new WarningEventArgs(warningStyle, message));
            }
        }

        private void btnAddColorStop_Click(object sender, EventArgs e)
        {
            // The header button passes null, so the new stop goes before all existing stops.
            addColorStopControl(null);
        }

        /// <summary>
        /// Inserts a new stop after the given stop, or before all stops when none is given. Its
        /// position and colour sit halfway between the neighbours. For example, neighbours at 0 and
        /// 100 give a stop at 50.
        /// </summary>
        private void addColorStopControl(ColorStopControl after)
        {
            int minPosition = (int)this.numColorPosition1.Value;

            int minIndex = 0;
            Color minColor = getColor1();
            if (after != null)
            {
                minPosition = after.Position;
                minColor = after.ColorValue.Color;
            }

            Color maxColor = getColor2();
            int maxPosition = (int)this.numColorPosition2.Value;

            ColorStopControl next = null;
            if (after == null)
                next = getFirstColorStopControl();
            else
            {
                next = getNextColorStopControl(after);
                // The new stop is inserted directly after the given stop.
                minIndex = this.colorStopControls.IndexOf(after) + 1;
            }
            if (next != null)
            {
                maxPosition = next.Position;
                maxColor = next.ColorValue.Color;
            }

            // Colour and position are both midpoints between the neighbours.
            Color middleColor = getMiddleColor(minColor, maxColor);
            int middlePosition = getMiddlePosition(minPosition, maxPosition);

            // For example, after a stop at 30 with the next stop at 60, the new stop lands at
            // getAvg(30, 60) = 45 with limits 30 and 60.
            ColorStopControl newCsc = addColorStopControl(middleColor, middlePosition, minPosition, maxPosition);
            // addColorStopControl appends to the list, so the stop is moved to its sorted index.
            // Position order must match list order.
            this.colorStopControls.Remove(newCsc);
            this.colorStopControls.Insert(minIndex, newCsc);
            // Running the neighbour-limit update for the new stop caps its neighbours at its
            // position.
            colorStopControl_PositionChanged(newCsc, EventArgs.Empty);
            placeColorStopControls();
            newCsc.Focus();

            colorValueChanged();
        }

        /// <summary>
        /// MinPosition and MaxPosition bound the new stop between its neighbours. The caller places
        /// it at the right index afterwards.
        /// </summary>
        private ColorStopControl addColorStopControl(Color color, int position, int minPos, int maxPos)
        {
            ColorStopControl colorStopControl = createColorStopControl();
            colorStopControl.ColorValue = new ColorCssValue(color);
            colorStopControl.Position = position;
            colorStopControl.MinPosition = minPos;
            colorStopControl.MaxPosition = maxPos;

            this.colorStopControls.Add(colorStopControl);
            return colorStopControl;
        }

        private ColorStopControl createColorStopControl()
        {
            ColorStopControl colorStopControl = new ColorStopControl();
            // Parenting to pnlGradientBase lets the row scroll with that auto-scrolling panel.
            colorStopControl.Parent = this.pnlGradientBase;
            colorStopControl.Left = panelColor1.Left;
            colorStopControl.ParentWindow = this;
            colorStopControl.Infrastructure = infrastructure;
            colorStopControl.TransparentEnabled = this.TransparentEnabled;
            colorStopControl.CustomColors = this.CustomColors;
            colorStopControl.PredefinedColors = this.PredefinedColors;
            // These handlers route a stop's edits, removal and insert requests back into this
            // control. Without them its changes would not reach colorValueChanged.
            colorStopControl.CustomColorsChanged += new EventHandler(colorStopControl_CustomColorsChanged);
            colorStopControl.OnClose += new EventHandler(colorStopControl_OnClose);
            colorStopControl.AddColorStop += new EventHandler(colorStopControl_AddColorStop);
            colorStopControl.ValueChanged += new EventHandler(colorStopControl_ValueChanged);
            colorStopControl.PositionChanged += new EventHandler(colorStopControl_PositionChanged);
            colorStopControl.CaptionsVisible = false;
            colorStopControl.BeforeControlShow();
            return colorStopControl;
        }

        /// <summary>
        /// Keeps positions ordered by bounding neighbours. The previous element's maximum and the
        /// next element's minimum become this position. The start and end boxes stand in when there
        /// is no neighbour stop.
        /// </summary>
        private void colorStopControl_PositionChanged(object sender, EventArgs e)
        {
            int pos = 0;
            ColorStopControl prev = null;
            ColorStopControl next = null;
            // The start box has no previous element, so it only updates the first stop or the end
            // box.
            if (sender == numColorPosition1)
            {
                pos = (int)numColorPosition1.Value;
                next = getFirstColorStopControl();
            }
            else if (sender == numColorPosition2)
            {
                pos = (int)numColorPosition2.Value;
                prev = getLastColorStopControl();
            }
            else if (sender is ColorStopControl)
            {
                ColorStopControl colorStopControl = sender as ColorStopControl;
                pos = colorStopControl.Position;
                prev = getPrevColorStopControl(colorStopControl);
                next = getNextColorStopControl(colorStopControl);
            }
            else
                return;
            // For example, stops at 30 and 60 with the first moved to 40: there is no previous
            // stop, so the start box's maximum becomes 40, and the stop at 60 gets minimum 40.
            if (prev != null)
            {
                prev.MaxPosition = pos;
            }
            else if (sender != this.numColorPosition1)
                numColorPosition1.Maximum = pos;
            if (next != null)
                next.MinPosition = pos;
            else if (sender != this.numColorPosition2)
                numColorPosition2.Minimum = pos;
        }

        /// <summary>
        /// After a stop is removed, the limits of its neighbours are widened to each other's
        /// positions so the gap can be used again.
        /// </summary>
        private void colorStopControl_OnClose(object sender, EventArgs e)
        {
            string caption = getText("captionQueryRemoveColorStop");
            string msg = getText("queryRemoveColorStop");

            // Nothing changes unless the user confirms the removal.
            if (StandardHTMLDialog.Show(caption, msg, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                ColorStopControl csc = sender as ColorStopControl;

                ColorStopControl prev = getPrevColorStopControl(csc);
                ColorStopControl next = getNextColorStopControl(csc);

                this.pnlGradientBase.Controls.Remove(csc);
                this.colorStopControls.Remove(csc);

                // For example, removing the middle of stops at 20, 50 and 80 gives the 20 stop a
                // maximum of 80 and the 80 stop a minimum of 20.
                int maxPos = (int)numColorPosition2.Value;
                if (next != null)
                    maxPos = next.Position;
                if (prev != null)
                {
                    prev.MaxPosition = maxPos;
                }
                else
                    numColorPosition1.Maximum = maxPos;

                int minPos = (int)numColorPosition1.Value;
                if (prev != null)
                    minPos = prev.Position;
                if (next != null)
                    next.MinPosition = minPos;
                else
                    numColorPosition2.Minimum = minPos;
                placeColorStopControls();
                colorValueChanged();
            }
        }

        /// <summary>
        /// Stacks the stops below the start panel with a 2 px gap. The end panel and the bottom row
        /// follow. The end panel overlaps the last gap by 3 px.
        /// </summary>
        private void placeColorStopControls()
        {
            // For example, with no stops, top starts at 3 + 75 + 2 = 80. The end panel moves to 77
            // and the fallback combo to 80 + 61 + 4 = 145.
            int top = this.panelColor1.Top + this.panelColor1.Height + 2;
            for (int i = 0; i < this.colorStopControls.Count; i++)
            {
                ColorStopControl cssc = this.colorStopControls[i];
                cssc.Top = top;
                top += cssc.Height + 2;
            }
            this.panelColor2.Top = top - 3;
            top += this.panelColor2.Height;
            this.cbFallBackColor.Top = top + 4;
            this.lblFallBackColor.Top = top + 6;
            this.lblRepeat.Top = top + 6;
            this.cbRepeat.Top = this.cbFallBackColor.Top;
        }

        private void colorStopControl_ValueChanged(object sender, EventArgs e)
        {
            colorValueChanged();

        }

        private void colorStopControl_AddColorStop(object sender, EventArgs e)
        {
            addColorStopControl(sender as ColorStopControl);
        }

        private void colorStopControl_CustomColorsChanged(object sender, EventArgs e)
        {
            RaiseCustomColorsChanged();
        }

        /// <summary>
        /// Midpoint colour taken in HSB space with a plain average of each component. The hue is
        /// averaged linearly, so 350 and 10 give 180. Alpha is averaged separately.
        /// </summary>
        private Color getMiddleColor(Color color1, Color color2)
        {
            // For example, alphas 255 and 0 average to 127.5, which Math.Round takes to 128.
            int alpha = getAvg(color1.A, color2.A);
            HSBColor hsb1 = new HSBColor(color1);
            HSBColor hsb2 = new HSBColor(color2);
            double br1 = hsb1.Brightness;
            double br2 = hsb2.Brightness;
            double hue1 = hsb1.Hue;
            double hue2 = hsb2.Hue;
            double sat1 = hsb1.Saturation;
            double sat2 = hsb2.Saturation;
            HSBColor hsbRes = new HSBColor(Color.Empty);
            hsbRes.Hue = getAvg(hue1, hue2);
            hsbRes.Saturation = getAvg(sat1, sat2);
            hsbRes.Brightness = getAvg(br1, br2);
            double br = hsbRes.RGB.GetBrightness();
            double hue = hsbRes.RGB.GetHue();
            double sat = hsbRes.RGB.GetSaturation();
            // The averaged HSB colour is converted back to RGB with the averaged alpha.
            return Color.FromArgb(alpha, hsbRes.RGB);
        }

        /// <summary>
        /// For example, 30 and 60 give 45, and 30 and 61 give 46, because 45.5 rounds to the even
        /// 46.
        /// </summary>
        private int getMiddlePosition(int pos1, int pos2)
        {
            return getAvg(pos1, pos2);
        }

        /// <summary>
        /// Math.Round rounds halves to the even number. For example, 1 and 2 give 2, while 2 and 3
        /// give 2.
        /// </summary>
        private int getAvg(int value1, int value2)
        {
            return (int)Math.Round((value1 + value2) / 2.0);
        }

        private float getAvg(float value1, float value2)
        {
            return (value1 + value2) / 2;
        }

        private double getAvg(double value1, double value2)
        {
            return (value1 + value2) / 2;
        }


        private ColorStopControl getFirstColorStopControl()
        {
            if (this.colorStopControls.Count > 0)
                return this.colorStopControls[0];
            else return null;
        }

        private ColorStopControl getLastColorStopControl()
        {
            if (this.colorStopControls.Count > 0)
                return this.colorStopControls[this.colorStopControls.Count - 1];
            else return null;
        }

        /// <summary>
        /// With null it returns the first stop. For the last stop, or for a control not in the
        /// list, it returns null.
        /// </summary>
        private ColorStopControl getNextColorStopControl(ColorStopControl after)
        {
            // The loop returns once after is found. Only when no entry matched and after is null
            // is the first stop returned.
            for (int i = 0; i < this.colorStopControls.Count; i++)
            {
                if (this.colorStopControls[i] == after)
                {
                    if (i < this.colorStopControls.Count - 1)
                        return this.colorStopControls[i + 1];
                    return null;
                }
            }
            if (after == null && this.colorStopControls.Count > 0)
                return this.colorStopControls[0];
            return null;
        }

        /// <summary>
        /// Returns null for the first stop or an unknown control.
        /// </summary>
        private ColorStopControl getPrevColorStopControl(ColorStopControl before)
        {
            // Starting at 1 skips the first stop, which has no previous stop.
            for (int i = 1; i < this.colorStopControls.Count; i++)
            {
                if (this.colorStopControls[i] == before)
                {
                    return this.colorStopControls[i - 1];
                }
            }
            return null;
        }

        #region Aux Controls

        /// <summary>
        /// The add-stop button sits in the start panel, so it is shown along with the start
        /// colour's code box.
        /// </summary>
        private void showAuxControls1()
        {
            lblColorCode1.Visible = true;
            tbColorCode1.Visible = true;
            btnAddColorStop.Visible = true;
        }

        private void hideAuxControls1()
        {
            lblColorCode1.Visible = false;
            tbColorCode1.Visible = false;
            btnAddColorStop.Visible = false;
        }

        private void showAuxControls2()
        {
            lblColorCode2.Visible = true;
            tbColorCode2.Visible = true;
        }

        private void hideAuxControls2()
        {
            lblColorCode2.Visible = false;
            tbColorCode2.Visible = false;
            btnAddColorStop.Visible = false;
        }

        private void showColorCodeControl1()
        {
            lblColorCode1.Visible = true;
            tbColorCode1.Visible = true;
        }
        private void showColorCodeControl2()
        {
            lblColorCode2.Visible = true;
            tbColorCode2.Visible = true;
        }

        private void hideColorCodeControl1()
        {
            lblColorCode1.Visible = false;
            tbColorCode1.Visible = false;

        }

        private void hideColorCodeControl2()
        {
            lblColorCode2.Visible = false;
            tbColorCode2.Visible = false;
        }


        #endregion

        #region ICssParentWindow members

        /// <summary>
        /// Stop controls call this with themselves as sender. The save is reported for this
        /// control, because its CSS covers all stops.
        /// </summary>
        public void SaveCssValue(ICssSettingsClientComponent sender)
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Forwarded unchanged to the parent. Without a parent nothing happens.
        /// </summary>
        public void ShowPreview(string htmlCode)
        {
            if (parentWindow != null)
                parentWindow.ShowPreview(htmlCode);
        }

        /// <summary>
        /// Returns false when there is no parent.
        /// </summary>
        public bool ShowPreview(CssXmlElement cssXmlElement)
        {
            if (parentWindow != null)
                return parentWindow.ShowPreview(cssXmlElement);
            return false;
        }

        /// <summary>
        /// This property and the two after it pass the parent's skin, schema and parser through to
        /// stop controls. Each is null without a parent.
        /// </summary>
        public Quaretix.InShop.LayoutModule.Skin SelectedSkin
        {
            get
            {
                if (parentWindow != null)
                    return parentWindow.SelectedSkin;
                return null;
            }
        }

        public Schema ActualSchema
        {
            get
            {
                if (parentWindow != null)
                    return parentWindow.ActualSchema;
                return null;
            }
        }

        public EnhCSSParser Parser
        {
            get
            {
                if (parentWindow != null)
                    return parentWindow.Parser;
                return null;
            }
        }

        /// <summary>
        /// Forwarded to the parent window when there is one.
        /// </summary>
        public void SelectParent()
        {
            if (parentWindow != null)
                parentWindow.SelectParent();
        }
        #endregion

        #endregion

        private void panelColor1_Leave(object sender, EventArgs e)
        {
            hideAuxControls1();
        }

        /// <summary>
        /// Focus entering the start panel shows its extra controls. Leaving it hides them again.
        /// </summary>
        private void panelColor1_Enter(object sender, EventArgs e)
        {
            showAuxControls1(); 
        }

        private void panelColor2_Enter(object sender, EventArgs e)
        {
            showAuxControls2();
        }

        private void panelColor2_Leave(object sender, EventArgs e)
        {
            hideAuxControls2();
        }

        /// <summary>
        /// Only the upper part of the panel, above the separator line, reveals the extra controls.
        /// </summary>
        private void panelColor1_MouseHover(object sender, EventArgs e)
        {
            if (panelColor1.PointToClient(System.Windows.Forms.Cursor.Position).Y < lblLine.Top + lblLine.Height)
                showAuxControls1();
        }

        private void cbColors1_MouseHover(object sender, EventArgs e)
        {
            showAuxControls1();
        }

        /// <summary>
        /// The extras stay while any input of the panel has focus or the pointer is still inside.
        /// MouseLeave also fires when the pointer moves onto a child control, so the position is
        /// checked.
        /// </summary>
        private void panelColor1_MouseLeave(object sender, EventArgs e)
        {
            if (!(panelColor1.Focused || cbColors1.Focused || tbColorCode1.Focused || numColorPosition1.Focused || numTransparency1.Focused))
            {
                System.Drawing.Point pt = panelColor1.PointToClient(System.Windows.Forms.Cursor.Position);
                bool inClient = panelColor1.ClientRectangle.Contains(pt);
                if (!inClient)
                    hideAuxControls1();
            }
        }

        private void cbColors2_MouseHover(object sender, EventArgs e)
        {
            showColorCodeControl2();
        }

        /// <summary>
        /// For the end panel only the code box is hidden on mouse leave.
        /// </summary>
        private void panelColor2_MouseLeave(object sender, EventArgs e)
        {
            if (!(panelColor2.Focused || cbColors2.Focused || tbColorCode2.Focused || numColorPosition2.Focused || numTransparency2.Focused))
            {
                System.Drawing.Point pt = panelColor2.PointToClient(System.Windows.Forms.Cursor.Position);
                bool inClient = panelColor2.ClientRectangle.Contains(pt);
                if (!inClient)
                    hideColorCodeControl2();
            }
        }

        private void panelColor2_MouseHover(object sender, EventArgs e)
        {
            showAuxControls2();
        }

        private void lblSelectColor2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A click on the end panel's background focuses its colour combo.
        /// </summary>
        private void panelColor2_Click(object sender, EventArgs e)
        {
            cbColors2.Focus();
            showAuxControls2();
        }

        /// <summary>
        /// A click above the separator focuses the start colour. Below it, focus goes to the first
        /// stop, or to the end colour when there are no stops.
        /// </summary>
        private void panelColor1_Click(object sender, EventArgs e)
        {
            if (panelColor1.PointToClient(System.Windows.Forms.Cursor.Position).Y < lblLine.Top + lblLine.Height)
                cbColors1.Focus();
            else
            {
                ColorStopControl csc = getFirstColorStopControl();
                if (csc != null)
                    csc.Focus();
                else
                    cbColors2.Focus();
            }
        }

        private void numAngle_Move(object sender, EventArgs e)
        {

        }

        private void panelColor1_MouseClick(object sender, MouseEventArgs e)
        {

        }

        private void cbRepeat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Repeat changes alter the stored value, so they take the same save path as colour
            // changes.
            colorValueChanged();
        }

        private void tbColorCode1_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {

        }

        //Custom Color ------------------------------------------------------------------

        public List<DerivedNamedColor> PredefinedColors
        {
            get { return _predefinedColors; }
            // The same list goes to both combos. createColorStopControl passes it to new stops
            // too.
            set
            {
                _predefinedColors = value;
                cbColors1.PredefinedColors = value;
                cbColors2.PredefinedColors = value;
            }
        }

        private List<DerivedNamedColor> _predefinedColors;

        private static Keys[] hexaKeys = new Keys[] { Keys.D0, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9, Keys.A, Keys.B, Keys.C, Keys.D, Keys.E, Keys.F };

        #region Component Designer generated code

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlGradientBase;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.Panel panelColor2;
        private System.Windows.Forms.Button btnRemoveCustom2;
        private System.Windows.Forms.Label label1;
        private PKNumericUpDown numTransparency2;
        private System.Windows.Forms.Label lblTransparency2;
        private System.Windows.Forms.MaskedTextBox tbColorCode2;
        private System.Windows.Forms.Label lblColorCode2;
        private System.Windows.Forms.Button btnSelectColor2;
        private ColorCombo cbColors2;
        private System.Windows.Forms.Label lblSelectColor2;
        private System.Windows.Forms.Panel panelColor1;
        private System.Windows.Forms.Button btnRemoveCustom1;
        private System.Windows.Forms.Label label2;
        private PKNumericUpDown numTransparency1;
        private System.Windows.Forms.Label lblTransparency1;
        private System.Windows.Forms.MaskedTextBox tbColorCode1;
        private System.Windows.Forms.Label lblColorCode1;
        private System.Windows.Forms.Button btnSelectColor1;
        private ColorCombo cbColors1;
        private System.Windows.Forms.Label lblSelectColor1;
        private System.Windows.Forms.Label label8;
        private PKNumericUpDown numColorPosition2;
        private System.Windows.Forms.Label lblEndingPointPosition;
        private System.Windows.Forms.Label label6;
        private PKNumericUpDown numColorPosition1;
        private System.Windows.Forms.Label lblStartinPointPosition;
        private System.Windows.Forms.Panel previewPanel;
        private System.Windows.Forms.ComboBox cbOrientation;
        private PKNumericUpDown numAngle;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.ComboBox cbFallBackColor;
        private System.Windows.Forms.Label lblFallBackColor;
        private PKHoverButton btnAddColorStop;
        private System.Windows.Forms.ComboBox cbRepeat;
        private System.Windows.Forms.Label lblRepeat;

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container and the components created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The item order of cbRepeat (repeat through inherit),
        /// cbFallBackColor (starting, ending, solid) and cbOrientation (eight keywords, then custom
        /// angle) is what the index switches elsewhere rely on. numAngle spans -360 to 360,
        /// numColorPosition2 starts at 100, and both position boxes share
        /// numColorPosition1_ValueChanged. The code boxes take '#' plus six alphanumeric characters
        /// and, like the add-stop button, start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlGradientBase = new System.Windows.Forms.Panel();
            this.cbRepeat = new System.Windows.Forms.ComboBox();
            this.cbFallBackColor = new System.Windows.Forms.ComboBox();
            this.cbOrientation = new System.Windows.Forms.ComboBox();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.lblRepeat = new System.Windows.Forms.Label();
            this.lblFallBackColor = new System.Windows.Forms.Label();
            this.panelColor1 = new System.Windows.Forms.Panel();
            this.lblStartinPointPosition = new System.Windows.Forms.Label();
            this.btnRemoveCustom1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblTransparency1 = new System.Windows.Forms.Label();
            this.btnSelectColor1 = new System.Windows.Forms.Button();
            this.cbColors1 = new ColorCombo();
            this.lblSelectColor1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.lblColorCode1 = new System.Windows.Forms.Label();
            this.tbColorCode1 = new System.Windows.Forms.MaskedTextBox();
            this.panelColor2 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.lblEndingPointPosition = new System.Windows.Forms.Label();
            this.btnRemoveCustom2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTransparency2 = new System.Windows.Forms.Label();
            this.lblColorCode2 = new System.Windows.Forms.Label();
            this.btnSelectColor2 = new System.Windows.Forms.Button();
            this.cbColors2 = new ColorCombo();
            this.tbColorCode2 = new System.Windows.Forms.MaskedTextBox();
            this.lblSelectColor2 = new System.Windows.Forms.Label();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.numAngle = new PKNumericUpDown(this.components);
            this.btnAddColorStop = new PKHoverButton();
            this.numColorPosition1 = new PKNumericUpDown(this.components);
            this.numTransparency1 = new PKNumericUpDown(this.components);
            this.numColorPosition2 = new PKNumericUpDown(this.components);
            this.numTransparency2 = new PKNumericUpDown(this.components);
            this.pnlGradientBase.SuspendLayout();
            this.panelColor1.SuspendLayout();
            this.panelColor2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColorPosition1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColorPosition2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency2)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlGradientBase
            // 
            this.pnlGradientBase.AutoScroll = true;
            this.pnlGradientBase.Controls.Add(this.cbRepeat);
            this.pnlGradientBase.Controls.Add(this.cbFallBackColor);
            this.pnlGradientBase.Controls.Add(this.numAngle);
            this.pnlGradientBase.Controls.Add(this.cbOrientation);
            this.pnlGradientBase.Controls.Add(this.previewPanel);
            this.pnlGradientBase.Controls.Add(this.lblRepeat);
            this.pnlGradientBase.Controls.Add(this.lblFallBackColor);
            this.pnlGradientBase.Controls.Add(this.panelColor1);
            this.pnlGradientBase.Controls.Add(this.panelColor2);
            this.pnlGradientBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGradientBase.Location = new System.Drawing.Point(0, 0);
            this.pnlGradientBase.Name = "pnlGradientBase";
            this.pnlGradientBase.Size = new System.Drawing.Size(546, 173);
            this.pnlGradientBase.TabIndex = 15;
            // 
            // cbRepeat
            // 
            this.cbRepeat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRepeat.FormattingEnabled = true;
            this.cbRepeat.Items.AddRange(new object[] {
            "repeat",
            "repeat-x",
            "repeat-y",
            "no-repeat",
            "inherit"});
            this.cbRepeat.Location = new System.Drawing.Point(359, 146);
            this.cbRepeat.Name = "cbRepeat";
            this.cbRepeat.Size = new System.Drawing.Size(178, 21);
            this.cbRepeat.TabIndex = 19;
            this.cbRepeat.SelectedIndexChanged += new System.EventHandler(this.cbRepeat_SelectedIndexChanged);
            // 
            // cbFallBackColor
            // 
            this.cbFallBackColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFallBackColor.FormattingEnabled = true;
            this.cbFallBackColor.Items.AddRange(new object[] {
            "starting",
            "ending",
            "solid"});
            this.cbFallBackColor.Location = new System.Drawing.Point(110, 146);
            this.cbFallBackColor.Name = "cbFallBackColor";
            this.cbFallBackColor.Size = new System.Drawing.Size(121, 21);
            this.cbFallBackColor.TabIndex = 4;
            this.cbFallBackColor.SelectedIndexChanged += new System.EventHandler(this.cbFallBackColor_SelectedIndexChanged);
            // 
            // cbOrientation
            // 
            this.cbOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrientation.FormattingEnabled = true;
            this.cbOrientation.Items.AddRange(new object[] {
            "to down",
            "to up",
            "to right",
            "to left",
            "to down left",
            "to down right",
            "to up left",
            "to up right",
            "custom angle"});
            this.cbOrientation.Location = new System.Drawing.Point(359, 123);
            this.cbOrientation.Name = "cbOrientation";
            this.cbOrientation.Size = new System.Drawing.Size(178, 21);
            this.cbOrientation.TabIndex = 2;
            this.cbOrientation.SelectedIndexChanged += new System.EventHandler(this.cbOrientation_SelectedIndexChanged);
            // 
            // previewPanel
            // 
            this.previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.previewPanel.Location = new System.Drawing.Point(359, 8);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(178, 110);
            this.previewPanel.TabIndex = 18;
            this.previewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.previewPanel_Paint);
            // 
            // lblRepeat
            // 
            this.lblRepeat.AutoSize = true;
            this.lblRepeat.Location = new System.Drawing.Point(283, 149);
            this.lblRepeat.Name = "lblRepeat";
            this.lblRepeat.Size = new System.Drawing.Size(64, 13);
            this.lblRepeat.TabIndex = 8;
            this.lblRepeat.Text = "Opakování:";
            // 
            // lblFallBackColor
            // 
            this.lblFallBackColor.AutoSize = true;
            this.lblFallBackColor.Location = new System.Drawing.Point(6, 149);
            this.lblFallBackColor.Name = "lblFallBackColor";
            this.lblFallBackColor.Size = new System.Drawing.Size(69, 13);
            this.lblFallBackColor.TabIndex = 8;
            this.lblFallBackColor.Text = "Jistící barva:";
            // 
            // panelColor1
            // 
            this.panelColor1.BackColor = System.Drawing.Color.Transparent;
            this.panelColor1.Controls.Add(this.btnAddColorStop);
            this.panelColor1.Controls.Add(this.numColorPosition1);
            this.panelColor1.Controls.Add(this.lblStartinPointPosition);
            this.panelColor1.Controls.Add(this.btnRemoveCustom1);
            this.panelColor1.Controls.Add(this.label2);
            this.panelColor1.Controls.Add(this.numTransparency1);
            this.panelColor1.Controls.Add(this.lblTransparency1);
            this.panelColor1.Controls.Add(this.btnSelectColor1);
            this.panelColor1.Controls.Add(this.cbColors1);
            this.panelColor1.Controls.Add(this.lblSelectColor1);
            this.panelColor1.Controls.Add(this.label6);
            this.panelColor1.Controls.Add(this.lblLine);
            this.panelColor1.Controls.Add(this.lblColorCode1);
            this.panelColor1.Controls.Add(this.tbColorCode1);
            this.panelColor1.Location = new System.Drawing.Point(3, 3);
            this.panelColor1.Name = "panelColor1";
            this.panelColor1.Size = new System.Drawing.Size(351, 75);
            this.panelColor1.TabIndex = 0;
            this.panelColor1.Click += new System.EventHandler(this.panelColor1_Click);
            this.panelColor1.Enter += new System.EventHandler(this.panelColor1_Enter);
            this.panelColor1.Leave += new System.EventHandler(this.panelColor1_Leave);
            this.panelColor1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelColor1_MouseClick);
            this.panelColor1.MouseLeave += new System.EventHandler(this.panelColor1_MouseLeave);
            this.panelColor1.MouseHover += new System.EventHandler(this.panelColor1_MouseHover);
            // 
            // lblStartinPointPosition
            // 
            this.lblStartinPointPosition.AutoSize = true;
            this.lblStartinPointPosition.Location = new System.Drawing.Point(261, 7);
            this.lblStartinPointPosition.Name = "lblStartinPointPosition";
            this.lblStartinPointPosition.Size = new System.Drawing.Size(39, 13);
            this.lblStartinPointPosition.TabIndex = 14;
            this.lblStartinPointPosition.Text = "Pozice";
            // 
            // btnRemoveCustom1
            // 
            this.btnRemoveCustom1.Location = new System.Drawing.Point(167, 23);
            this.btnRemoveCustom1.Name = "btnRemoveCustom1";
            this.btnRemoveCustom1.Size = new System.Drawing.Size(22, 21);
            this.btnRemoveCustom1.TabIndex = 2;
            this.btnRemoveCustom1.Text = "×";
            this.btnRemoveCustom1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(244, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "%";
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
            // btnSelectColor1
            // 
            this.btnSelectColor1.Location = new System.Drawing.Point(144, 23);
            this.btnSelectColor1.Name = "btnSelectColor1";
            this.btnSelectColor1.Size = new System.Drawing.Size(22, 21);
            this.btnSelectColor1.TabIndex = 1;
            this.btnSelectColor1.Text = "…";
            this.btnSelectColor1.UseVisualStyleBackColor = true;
            // 
            // cbColors1
            // 
            this.cbColors1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbColors1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColors1.FormattingEnabled = true;
            this.cbColors1.Location = new System.Drawing.Point(6, 23);
            this.cbColors1.Name = "cbColors1";
            this.cbColors1.Size = new System.Drawing.Size(137, 21);
            this.cbColors1.TabIndex = 0;
            this.cbColors1.MouseHover += new System.EventHandler(this.cbColors1_MouseHover);
            // 
            // lblSelectColor1
            // 
            this.lblSelectColor1.AutoSize = true;
            this.lblSelectColor1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectColor1.Location = new System.Drawing.Point(3, 7);
            this.lblSelectColor1.Name = "lblSelectColor1";
            this.lblSelectColor1.Size = new System.Drawing.Size(102, 13);
            this.lblSelectColor1.TabIndex = 4;
            this.lblSelectColor1.Text = "Počáteční barva";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(314, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(15, 13);
            this.label6.TabIndex = 16;
            this.label6.Text = "%";
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLine.Location = new System.Drawing.Point(3, 63);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(350, 2);
            this.lblLine.TabIndex = 9;
            this.lblLine.Text = " ";
            // 
            // lblColorCode1
            // 
            this.lblColorCode1.AutoSize = true;
            this.lblColorCode1.BackColor = System.Drawing.Color.Transparent;
            this.lblColorCode1.Location = new System.Drawing.Point(6, 48);
            this.lblColorCode1.Name = "lblColorCode1";
            this.lblColorCode1.Size = new System.Drawing.Size(55, 13);
            this.lblColorCode1.TabIndex = 8;
            this.lblColorCode1.Text = "Kód barvy";
            this.lblColorCode1.Visible = false;
            // 
            // tbColorCode1
            // 
            this.tbColorCode1.AsciiOnly = true;
            this.tbColorCode1.BackColor = System.Drawing.SystemColors.Info;
            this.tbColorCode1.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.tbColorCode1.Location = new System.Drawing.Point(84, 41);
            this.tbColorCode1.Mask = "\\#AAAAAA";
            this.tbColorCode1.Name = "tbColorCode1";
            this.tbColorCode1.Size = new System.Drawing.Size(82, 20);
            this.tbColorCode1.TabIndex = 5;
            this.tbColorCode1.Visible = false;
            this.tbColorCode1.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.tbColorCode1_MaskInputRejected);
            // 
            // panelColor2
            // 
            this.panelColor2.Controls.Add(this.label8);
            this.panelColor2.Controls.Add(this.numColorPosition2);
            this.panelColor2.Controls.Add(this.lblEndingPointPosition);
            this.panelColor2.Controls.Add(this.btnRemoveCustom2);
            this.panelColor2.Controls.Add(this.label1);
            this.panelColor2.Controls.Add(this.numTransparency2);
            this.panelColor2.Controls.Add(this.lblTransparency2);
            this.panelColor2.Controls.Add(this.lblColorCode2);
            this.panelColor2.Controls.Add(this.btnSelectColor2);
            this.panelColor2.Controls.Add(this.cbColors2);
            this.panelColor2.Controls.Add(this.tbColorCode2);
            this.panelColor2.Controls.Add(this.lblSelectColor2);
            this.panelColor2.Location = new System.Drawing.Point(3, 78);
            this.panelColor2.Name = "panelColor2";
            this.panelColor2.Size = new System.Drawing.Size(351, 61);
            this.panelColor2.TabIndex = 1;
            this.panelColor2.Click += new System.EventHandler(this.panelColor2_Click);
            this.panelColor2.Enter += new System.EventHandler(this.panelColor2_Enter);
            this.panelColor2.Leave += new System.EventHandler(this.panelColor2_Leave);
            this.panelColor2.MouseLeave += new System.EventHandler(this.panelColor2_MouseLeave);
            this.panelColor2.MouseHover += new System.EventHandler(this.panelColor2_MouseHover);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(313, 17);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(15, 13);
            this.label8.TabIndex = 19;
            this.label8.Text = "%";
            // 
            // lblEndingPointPosition
            // 
            this.lblEndingPointPosition.AutoSize = true;
            this.lblEndingPointPosition.Location = new System.Drawing.Point(261, 6);
            this.lblEndingPointPosition.Name = "lblEndingPointPosition";
            this.lblEndingPointPosition.Size = new System.Drawing.Size(42, 13);
            this.lblEndingPointPosition.TabIndex = 17;
            this.lblEndingPointPosition.Text = "Pozice:";
            this.lblEndingPointPosition.Visible = false;
            // 
            // btnRemoveCustom2
            // 
            this.btnRemoveCustom2.Location = new System.Drawing.Point(167, 15);
            this.btnRemoveCustom2.Name = "btnRemoveCustom2";
            this.btnRemoveCustom2.Size = new System.Drawing.Size(22, 21);
            this.btnRemoveCustom2.TabIndex = 2;
            this.btnRemoveCustom2.Text = "×";
            this.btnRemoveCustom2.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(244, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "%";
            // 
            // lblTransparency2
            // 
            this.lblTransparency2.AutoSize = true;
            this.lblTransparency2.Location = new System.Drawing.Point(192, 6);
            this.lblTransparency2.Name = "lblTransparency2";
            this.lblTransparency2.Size = new System.Drawing.Size(63, 13);
            this.lblTransparency2.TabIndex = 9;
            this.lblTransparency2.Text = "Průhlednost";
            this.lblTransparency2.Visible = false;
            // 
            // lblColorCode2
            // 
            this.lblColorCode2.AutoSize = true;
            this.lblColorCode2.Location = new System.Drawing.Point(6, 39);
            this.lblColorCode2.Name = "lblColorCode2";
            this.lblColorCode2.Size = new System.Drawing.Size(55, 13);
            this.lblColorCode2.TabIndex = 8;
            this.lblColorCode2.Text = "Kód barvy";
            this.lblColorCode2.Visible = false;
            // 
            // btnSelectColor2
            // 
            this.btnSelectColor2.Location = new System.Drawing.Point(144, 15);
            this.btnSelectColor2.Name = "btnSelectColor2";
            this.btnSelectColor2.Size = new System.Drawing.Size(22, 21);
            this.btnSelectColor2.TabIndex = 1;
            this.btnSelectColor2.Text = "…";
            this.btnSelectColor2.UseVisualStyleBackColor = true;
            // 
            // cbColors2
            // 
            this.cbColors2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbColors2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColors2.FormattingEnabled = true;
            this.cbColors2.Location = new System.Drawing.Point(6, 16);
            this.cbColors2.Name = "cbColors2";
            this.cbColors2.Size = new System.Drawing.Size(137, 21);
            this.cbColors2.TabIndex = 0;
            this.cbColors2.MouseHover += new System.EventHandler(this.cbColors2_MouseHover);
            // 
            // tbColorCode2
            // 
            this.tbColorCode2.AsciiOnly = true;
            this.tbColorCode2.BackColor = System.Drawing.SystemColors.Info;
            this.tbColorCode2.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.tbColorCode2.Location = new System.Drawing.Point(84, 36);
            this.tbColorCode2.Mask = "\\#AAAAAA";
            this.tbColorCode2.Name = "tbColorCode2";
            this.tbColorCode2.Size = new System.Drawing.Size(82, 20);
            this.tbColorCode2.TabIndex = 5;
            this.tbColorCode2.Visible = false;
            // 
            // lblSelectColor2
            // 
            this.lblSelectColor2.AutoSize = true;
            this.lblSelectColor2.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectColor2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectColor2.Location = new System.Drawing.Point(3, 1);
            this.lblSelectColor2.Name = "lblSelectColor2";
            this.lblSelectColor2.Size = new System.Drawing.Size(93, 13);
            this.lblSelectColor2.TabIndex = 4;
            this.lblSelectColor2.Text = "Koncová barva";
            this.lblSelectColor2.Click += new System.EventHandler(this.lblSelectColor2_Click);
            // 
            // colorDialog
            // 
            this.colorDialog.FullOpen = true;
            // 
            // numAngle
            // 
            this.numAngle.Location = new System.Drawing.Point(482, 124);
            this.numAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numAngle.Name = "numAngle";
            this.numAngle.Size = new System.Drawing.Size(55, 20);
            this.numAngle.TabIndex = 3;
            this.numAngle.ValueChanged += new System.EventHandler(this.numAngle_ValueChanged);
            this.numAngle.Move += new System.EventHandler(this.numAngle_Move);
            // 
            // btnAddColorStop
            // 
            this.btnAddColorStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddColorStop.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Properties.Resources.btn_add_color_20x20;
            this.btnAddColorStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddColorStop.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnAddColorStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnAddColorStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddColorStop.Location = new System.Drawing.Point(321, 46);
            this.btnAddColorStop.Name = "btnAddColorStop";
            this.btnAddColorStop.Size = new System.Drawing.Size(28, 28);
            this.btnAddColorStop.TabIndex = 6;
            this.btnAddColorStop.UseVisualStyleBackColor = true;
            this.btnAddColorStop.Visible = false;
            this.btnAddColorStop.Click += new System.EventHandler(this.btnAddColorStop_Click);
            // 
            // numColorPosition1
            // 
            this.numColorPosition1.Location = new System.Drawing.Point(264, 23);
            this.numColorPosition1.Name = "numColorPosition1";
            this.numColorPosition1.Size = new System.Drawing.Size(47, 20);
            this.numColorPosition1.TabIndex = 4;
            this.numColorPosition1.ValueChanged += new System.EventHandler(this.numColorPosition1_ValueChanged);
            // 
            // numTransparency1
            // 
            this.numTransparency1.Location = new System.Drawing.Point(195, 24);
            this.numTransparency1.Name = "numTransparency1";
            this.numTransparency1.Size = new System.Drawing.Size(47, 20);
            this.numTransparency1.TabIndex = 3;
            // 
            // numColorPosition2
            // 
            this.numColorPosition2.Location = new System.Drawing.Point(264, 15);
            this.numColorPosition2.Name = "numColorPosition2";
            this.numColorPosition2.Size = new System.Drawing.Size(47, 20);
            this.numColorPosition2.TabIndex = 4;
            this.numColorPosition2.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numColorPosition2.ValueChanged += new System.EventHandler(this.numColorPosition1_ValueChanged);
            // 
            // numTransparency2
            // 
            this.numTransparency2.Location = new System.Drawing.Point(195, 15);
            this.numTransparency2.Name = "numTransparency2";
            this.numTransparency2.Size = new System.Drawing.Size(47, 20);
            this.numTransparency2.TabIndex = 3;
            // 
            // BackgroundGradientControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlGradientBase);
            this.Name = "BackgroundGradientControl";
            this.Size = new System.Drawing.Size(546, 173);
            this.pnlGradientBase.ResumeLayout(false);
            this.pnlGradientBase.PerformLayout();
            this.panelColor1.ResumeLayout(false);
            this.panelColor1.PerformLayout();
            this.panelColor2.ResumeLayout(false);
            this.panelColor2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColorPosition1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numColorPosition2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Line in the form a*x + b*y + c = 0. It also keeps the slope k and intercept q, for y =
        /// k*x + q. Vertical lines have k = +infinity, and their q stays unused.
        /// </summary>
        private class Line
        {
            /// <summary>
            /// For example, (0,0) and (4,3) give k = 0.75 and q = 0, so a = -0.75, b = 1 and c = 0.
            /// </summary>
            public Line(Point point1, Point point2)
            {
                // Two equal points define no line, so this throws and callers must avoid equal
                // points.
                if (point1 == point2)
                    throw new ArgumentException("Line not specified, points are equal");
                // A vertical line is stored as 1*x + 0*y - X = 0, with k set to +infinity as the
                // vertical marker.
                if (point2.X - point1.X == 0)
                {
                    this.k = Double.PositiveInfinity;
                    this.a = 1;
                    this.b = 0;
                    this.c = -point1.X;
                }
                else
                {
                    this.k = (double)(point2.Y - point1.Y) / (point2.X - point1.X);
                    this.q = point2.Y - this.k * point2.X;
                    this.a = -this.k;
                    this.b = 1;
                    this.c = -this.q;

                }
                // Sample points are filled for every constructed line.
                fillDefaultPoints();
            }

            /// <summary>
            /// PointF version with the same rules. Points are compared exactly, so nearly equal
            /// points still give a very steep line.
            /// </summary>
            public Line(PointF point1, PointF point2)
            {
                if (point1 == point2)
                    throw new ArgumentException("Line not specified, points are equal");
                if (point2.X - point1.X == 0)
                {
                    this.k = Double.PositiveInfinity;
                    this.a = 1;
                    this.b = 0;
                    this.c = -point1.X;
                }
                else
                {
                    this.k = (double)(point2.Y - point1.Y) / (point2.X - point1.X);
                    this.q = point2.Y - this.k * point2.X;
                    this.a = -this.k;
                    this.b = 1;
                    this.c = -this.q;

                }
                fillDefaultPoints();
            }

            /// <summary>
            /// The angle is in degrees. Multiples of 180 give a horizontal line and other multiples
            /// of 90 a vertical one. This avoids the infinite tangent at 90.
            /// </summary>
            public Line(Point point, double angle)
            {
                // For example, 0 or 180 gives the horizontal y = point.Y, and 90 or -90 gives the
                // vertical x = point.X.
                if (angle % 90 == 0)
                {
                    if (angle % 180 == 0)
                    {
                        this.a = 0;
                        this.b = 1;
                        this.c = -point.Y;
                    }
                    else
                    {
                        this.k = Double.PositiveInfinity;
                        this.a = 1;
                        this.b = 0;
                        this.c = -point.X;
                    }
                }
                else
                {
                    // Math.Tan takes radians, so degrees are multiplied by 2*pi/360. For -45 the
                    // slope is -1, which points up to the right on screen because y grows
                    // downward.
                    this.k = (double)Math.Tan(angle * 2 * Math.PI / 360);
                    this.q = point.Y - this.k * point.X;
                    this.a = -this.k;
                    this.b = 1;
                    this.c = -this.q;
                }
                fillDefaultPoints();
            }

            /// <summary>
            /// Line through point with the given a and b. c is solved so the point satisfies the
            /// equation. b = 0 means a vertical line.
            /// </summary>
            public Line(Point point, double a, double b)
            {
                // For example, a = -1 and b = 0 through (5,2) give c = 5, a vertical line x = 5
                // with k set to +infinity.
                this.a = a;
                this.b = b;
                this.c = -a * point.X - b * point.Y;
                if (b != 0)
                {
                    this.k = -a / b;
                    this.q = -c / b;
                }
                else
                {
                    this.k = Double.PositiveInfinity;
                }
                fillDefaultPoints();
            }

            public Line(PointF point, double a, double b)
            {
                this.a = a;
                this.b = b;
                this.c = -a * point.X - b * point.Y;
                if (b != 0)
                {
                    this.k = -a / b;
                    this.q = -c / b;
                }
                else
                {
                    this.k = Double.PositiveInfinity;
                }
                fillDefaultPoints();
            }

            /// <summary>
            /// A vertical line has no single y for a given x, so +infinity is returned.
            /// </summary>
            public double getY(double x)
            {
                if (!this.IsVertical)
                {
                    return this.k * x + this.q;
                }
                else
                    return Double.PositiveInfinity;
            }

            /// <summary>
            /// Coefficients of a*x + b*y + c = 0.
            /// </summary>
            private double a = 0;
            private double b = 0;
            private double c = 0;
            private double d = 0;
            /// <summary>
            /// k is the slope, +infinity for vertical lines. q is the y-intercept when k is finite.
            /// </summary>
            private double k;
            private double q;

            public PointF[] SamplePoints { get; private set; }
            public PointF P10 { get; private set; }
            public PointF P20 { get; private set; }
            public PointF P50 { get; private set; }
            public PointF P100 { get; private set; }

            /// <summary>
            /// Eleven sample points at fixed x values, or at fixed y values for vertical lines.
            /// </summary>
            private void fillDefaultPoints()
            {
                // For example, y = 2x + 1 gives the first sample point (-100, -199).
                this.SamplePoints = new PointF[11];
                if (!this.IsVertical)
                {
                    float[] xess = new float[] { -100, -50, -20, -10, 0, 10, 20, 30, 40, 50, 100 };
                    for (int i = 0; i < xess.Length; i++)
                    {
                        this.SamplePoints[i] = new PointF(xess[i], (float)this.getY(xess[i]));
                    }
                }
                else
                {
                    float[] yess = new float[] { -100, -50, -20, -10, 0, 10, 20, 30, 40, 50, 100 };
                    for (int i = 0; i < yess.Length; i++)
                    {
                        // -C is the fixed x of a vertical line, because a is 1 and b is 0.
                        this.SamplePoints[i] = new PointF((float)-this.C, yess[i]);
                    }
                }
            }

            public double A
            {
                get
                {
                    return this.getA();

                }
            }

            public double B
            {
                get
                {
                    return this.getB();
                }
            }

            public double C
            {
                get
                {
                    return this.getC();
                }
            }

            public double K
            {
                get
                {
                    return this.getK();
                }
            }

            public double Q
            {
                get
                {
                    return this.getQ();
                }
            }

            private double getA()
            {
                return this.a;
            }

            private double getB()
            {
                return this.b;
            }

            private double getC()
            {
                return this.c;
            }

            private double getK()
            {
                return this.k;
            }

            private double getQ()
            {
                return q;

            }

            /// <summary>
            /// Tolerance of 0.0001 on the line equation, so float rounding does not reject points
            /// that lie on the line.
            /// </summary>
            public bool IsOnLine(PointF point)
            {
                // For example, y = x is stored as -x + y = 0. (3,3) gives 0 and (3,4) gives 1.
                double val = a * point.X + b * point.Y + c;
                return val == 0 || System.Math.Abs(val) < 0.0001;


            }

            /// <summary>
            /// Returns the two points at the given distance on either side of fromPoint. For
            /// example, a horizontal line through (10,10) with distance 5 gives (15,10) and (5,10).
            /// Callers choose one with getNearestPoint.
            /// </summary>
            public PointF[] getPointsOnLine(PointF fromPoint, double distance)
            {
                // A point off the line throws. Callers pass line ends or points taken from the
                // same line.
                if (!this.IsOnLine(fromPoint))
                    throw new ArgumentException("point is not on the line");

                PointF pt1, pt2;
                if (!double.IsInfinity(this.k))
                {
                    // For example, k = 0.75 and distance 5 give xi = 5 / 1.25 = 4 and yi = 3, so
                    // the points are fromPoint plus and minus (4,3).
                    float xi = (float)(distance / System.Math.Sqrt(1 + this.k * this.k));
                    float yi = (float)(this.k * xi);

                    pt1 = new PointF((float)(fromPoint.X + xi), (float)(fromPoint.Y + yi));
                    pt2 = new PointF((float)(fromPoint.X - xi), (float)(fromPoint.Y - yi));
                }
                else
                {
                    // On a vertical line the distance is measured straight along y.
                    pt1 = new PointF(fromPoint.X, (float)(fromPoint.Y + distance));
                    pt2 = new PointF(fromPoint.X, (float)(fromPoint.Y - distance));
                }

                return new PointF[] { pt1, pt2 };
            }

            /// <summary>
            /// On a tie the earlier point wins. An empty or null array gives PointF.Empty.
            /// </summary>
            public static PointF getNearestPoint(PointF toPoint, PointF[] fromPoints)
            {
                if (fromPoints == null || fromPoints.Length == 0)
                    return PointF.Empty;
                PointF result = fromPoints[0];
                // Starting at float.MaxValue makes the first point win the first comparison.
                float fromLength = float.MaxValue;
                foreach (PointF pt in fromPoints)
                {
                    float length = getDistance(toPoint, pt);
                    if (length < fromLength)
                    {
                        fromLength = length;
                        result = pt;
                    }
                }
                return result;
            }

            /// <summary>
            /// Euclidean distance. For example, (0,0) to (3,4) gives 5.
            /// </summary>
            public static float getDistance(PointF p1, PointF p2)
            {
                return (float)System.Math.Sqrt(System.Math.Pow(p1.X - p2.X, 2) + System.Math.Pow(p1.Y - p2.Y, 2));
            }

            public static float getDistance(Point p1, Point p2)
            {
                return (float)System.Math.Sqrt(System.Math.Pow(p1.X - p2.X, 2) + System.Math.Pow(p1.Y - p2.Y, 2));
            }

            /// <summary>
            /// The coefficients (-b, a) are perpendicular to (a, b). The result is the line through
            /// inPoint at right angles to this one.
            /// </summary>
            public Line getNormalLine(PointF inPoint)
            {
                Line line;
                bool reverse = false;
                // For example, the horizontal y = 3 (a = 0, b = 1) gives normal coefficients a =
                // -1, b = 0, a vertical line through inPoint.
                line = new Line(inPoint, -b, a);
                return line;
            }

            /// <summary>
            /// Tolerance shared by the coefficient comparisons in isParallel.
            /// </summary>
            internal static bool isZero(double number)
            {
                return Math.Abs(number) < 0.00001;
            }

            /// <summary>
            /// Compares coefficients with a tolerance of 0.00001, either directly or after scaling
            /// by the ratio of a non-zero coefficient.
            /// </summary>
            internal bool isParallel(Line line)
            {
                // Equal A and B within tolerance mean parallel at once.
                if (isZero(this.A - line.A) && isZero(this.B - line.B))
                {
                    return true;
                }
                else
                {
                    double coef;
                    // For example, 2x + 4y + 1 = 0 against x + 2y = 0 gives coef 2. Scaled, A and
                    // B match, so the lines count as parallel.
                    if (!isZero(this.A) && !isZero(line.A))
                        coef = this.A / line.A;
                    else if (!isZero(this.B) && !isZero(line.B))
                        coef = this.B / line.B;
                    else if (!isZero(this.C) && !isZero(line.C))
                    {
                        coef = this.C / line.C;
                    }
                    else
                    {
                        // With no usable ratio, two all-zero lines count as parallel and anything
                        // else does not.
                        if (isZero(this.A) && isZero(this.B) && isZero(this.C))
                        {
                            return isZero(line.A) && isZero(line.B) && isZero(line.C);
                        }
                        else
                            return false;
                    }
                    double sevA = coef * line.A;
                    if (!isZero(this.A - sevA))
                        return false;
                    double sevB = coef * line.B;
                    if (!isZero(this.B - sevB))
                        return false;
                    return true;
                }
            }

            /// <summary>
            /// Parallel lines return PointF.Empty, and callers treat that as "no intersection".
            /// </summary>
            public PointF getIntersection(Line line)
            {
                // Identical lines also test as parallel and give no single point.
                if (isParallel(line))
                    return PointF.Empty;
                double koX;
                double koY;
                if (!this.IsVertical && !line.IsVertical)
                {
                    if (this.k - line.k != 0)
                    {
                        // For example, y = x and y = -x + 4 give x = (4 - 0) / (1 - (-1)) = 2 and
                        // y = 2.
                        koX = (line.q - this.q) / (this.k - line.k);
                        koY = this.k * koX + q;
                        return new PointF((float)koX, (float)koY);
                    }
                    else
                    {
                        return PointF.Empty;
                    }
                }
                else
                {
                    // When one line is vertical, its x is fixed at -C, and the other line's slope
                    // form gives y.
                    if (this.IsVertical)
                    {
                        koX = -this.C;
                        koY = line.k * koX + line.q;

                    }
                    else
                    {
                        koX = -line.C;
                        koY = this.k * koX + q;
                    }
                    return new PointF((float)koX, (float)koY);
                }
            }

            private bool IsVertical
            {
                get
                {
                    return Double.IsInfinity(k);
                }
            }

            /// <summary>
            /// Reflects point through center. For example, center (10,10) and point (15,10) give
            /// (5,10).
            /// </summary>
            public static PointF getOppositePoint(PointF center, PointF point)
            {
                float xx = point.X - center.X;
                float yy = point.Y - center.Y;
                return new PointF(center.X - xx, center.Y - yy);
            }
        }

        /// <summary>
        /// Defaults follow the CSS angle convention: measured from the top and running clockwise.
        /// </summary>
        private class AngleSetting
        {
            /// <summary>
            /// FromTop makes getNearestPointOnLine and getReferralCorner subtract 90 from the
            /// angle. ClockWise false would negate the angle first.
            /// </summary>
            public bool FromTop = true;
            public bool ClockWise = true;
        }
    }
}
