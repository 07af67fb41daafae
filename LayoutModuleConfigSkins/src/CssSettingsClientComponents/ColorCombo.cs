/*
 * Presents colors in an owner-drawn drop-down list and converts the selection to and from CSS
 * color text. fillColors rebuilds the list from derived predefined colors, custom colors, an
 * optional Transparent entry and the public static System.Drawing.Color colors except Transparent.
 * A color that matches no row is shown in an extra slot at index 0. Optional external controls are
 * wired in through properties: a button that adds a custom color through ColorDialog, a button
 * that deletes one, a NumericUpDown holding a transparency percentage and a MaskedTextBox holding
 * the hex code. Updates made by the code itself run under a nesting lock counter, so
 * OnColorSelected and the code box handler do not react to them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Linq;

using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Implements IColorSelector. The selected item is a Color, a NamedColor or a
    /// DerivedNamedColor, and most getters below branch on which of these it is.
    /// </summary>
    internal class ColorCombo: ComboBox, IColorSelector
    {
        public ColorCombo()
        {
            
        }

        /// <summary>
        /// Position of the slot for a color that matches no row. Only -1 (no slot) or 0 is ever
        /// assigned. fillColors resets it because clearing Items drops the slot.
        /// </summary>
        private int _UnknownColorIndex = -1;
        /// <summary>
        /// Records whether a Transparent entry is currently in Items, so setTransparentEnabled
        /// neither adds a second one nor searches for one that is absent.
        /// </summary>
        private bool isTransparentInList = false;
        /// <summary>
        /// Text drawn in place of the Transparent entry's name; it can be replaced through
        /// TransparentName.
        /// </summary>
        private string transparentName = "(průhledná)";
        /// <summary>
        /// Text drawn for the unknown-color slot; it can be replaced through UnknownColorName.
        /// </summary>
        private string unknownColorName = "Vlastní";
        /// <summary>
        /// The add-color button creates this on first use and then reuses it, so the dialog keeps
        /// its custom palette between openings.
        /// </summary>
        private ColorDialog colorDialog = null;
        /// <summary>
        /// Current transparency percentage, where 0 is opaque and 100 is fully transparent.
        /// getSelectedColor applies it only when a transparency control is attached and the value
        /// is non-zero.
        /// </summary>
        private int transparency = 0;
        /// <summary>
        /// Last percentage passed through showTransparency while the transparency control was
        /// enabled. It is restored when the control becomes enabled again after a derived or
        /// transparent selection.
        /// </summary>
        private int _userDefinedTransparency = 0;
        /// <summary>
        /// Nesting counter for lockEvents and unlockEvents. For example, setCssValue locks and
        /// SetColor locks again; after the inner unlock the count is still 1, so notifications stay
        /// suppressed until the outer unlock.
        /// </summary>
        private int eventsLock = 0;

        /// <summary>
        /// Supplies the language manager used by getText and is passed to the naming prompt. It may
        /// stay null.
        /// </summary>
        DesignerInfrastructure infrastructure;

        #region Events
        /// <summary>
        /// True in the designer or while any lock is held. colorValueChanged, the code box handler
        /// and OnSelectedIndexChanged check it before notifying or reacting.
        /// </summary>
        private bool eventsLocked
        {
            get
            {
                return DesignMode || eventsLock > 0;
            }
        }
        void lockEvents()
        {
            eventsLock++;
        }
        /// <summary>
        /// Stops at zero, so an extra unlock cannot push the counter below zero and cancel out a
        /// later lock.
        /// </summary>
        void unlockEvents()
        {
            if (eventsLock>0)
                eventsLock--;
        }
        #endregion

        /// <summary>
        /// Fills the list once the control is created. PredefinedColors and CustomColors set before
        /// this point are picked up here, because their setters only refill a list that already has
        /// items. DropDownList forbids typed text, and OwnerDrawFixed routes painting to
        /// OnDrawItem.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            fillColors();
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
        }


        
        /// <summary>
        /// Detaches the handlers from the externally supplied controls so they stop calling into
        /// this combo. The controls themselves are left undisposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (btnRemoveCustom != null && !btnRemoveCustom.IsDisposed)
                btnRemoveCustom.Click -= btnRemoveCustom_Click;

            if (_newColorButton != null && !_newColorButton.IsDisposed)
                _newColorButton.Click -= _newColorButton_Click;

            if (_numTransparency != null && !_numTransparency.IsDisposed)
                _numTransparency.ValueChanged -= numTransparency_ValueChanged;

            if (tbColorCode != null && !tbColorCode.IsDisposed)
                tbColorCode.TextChanged -= tbColorCode_TextChanged;

            base.Dispose(disposing);
        }



        #region IColorSelector Members

        /// <summary>
        /// The getter applies the transparency percentage and returns a derived color's own CSS
        /// text without evaluating it. The setter parses CSS text through setCssValue without
        /// raising OnColorSelected.
        /// </summary>
        [Browsable(true)]
        public string CssValue
        {
            get
            {
                return getCssValue(true, false);
            }
            set
            {
                setCssValue(value);
            }
        }

        /// <summary>
        /// Same as CssValue but without the transparency percentage, so a plain color comes out as
        /// hex.
        /// </summary>
        [Browsable(true)]
        public string CssValueSolid
        {
            get
            {
                return getCssValue(false, false);
            }
        }

        /// <summary>
        /// Evaluates derived colors to concrete color text, which is used to show a preview.
        /// </summary>
        public string CssValueForPreview
        {
            get
            {
                return getCssValue(true, true);
            }
        }

        /// <summary>
        /// forPreview is passed on as the evaluate flag of getCssValue.
        /// </summary>
        public string GetCssValue(bool withTransparency, bool forPreview)
        {
            return getCssValue(withTransparency, forPreview);
        }

        /// <summary>
        /// For a derived selection this is Color.Empty, because getColorValue is called without
        /// evaluation. ColorForPreview gives the resolved color instead.
        /// </summary>
        [Browsable(true)]
        public Color ColorValue
        {
            get
            {
                return getColorValue(false, true);
            }
        }
        public Color ColorForPreview
        {
            get
            {
                return getColorValue(true,true);
            }
        }

        [Browsable(true)]
        public string ColorName
        {
            get
            {
                return getColorName();
            }
        }

        /// <summary>
        /// The setter stores the flag, then adds or removes the Transparent entry in the existing
        /// list. fillColors also reads the flag on every rebuild.
        /// </summary>
        [Browsable(true)]
        public bool TransparentEnabled
        {
            get
            {
                return transparentEnabled;
            }
            set
            {
                transparentEnabled = value;
                setTransparentEnabled(value);
            }
        }
        #endregion

        bool transparentEnabled = false;

        [Browsable(false)]
        public void setInfrastructure(DesignerInfrastructure value)
        {
            infrastructure = value;
        }

        #region Derived

        /// <summary>
        /// True when the selected entry is a DerivedNamedColor. This includes one created in the
        /// unknown slot for a derived value that matched no row.
        /// </summary>
        public bool SelectedIsDerived
        {
            get
            {
                return SelectedItem != null && SelectedItem is DerivedNamedColor;
            }
        }
        /// <summary>
        /// True only while the unknown slot exists and is the selected entry.
        /// </summary>
        public bool SelectedIsUnknown
        {
            get
            {
                return SelectedItem != null && _UnknownColorIndex != -1 && SelectedIndex == _UnknownColorIndex;
            }
        }
        List<DerivedNamedColor> _predefinedColors;
        [Browsable(false)]
        public List<DerivedNamedColor> PredefinedColors
        {
            get
            {
                return _predefinedColors;
            }
            // Refills only when the list already has items. Before the control is created, the
            // fillColors call in OnCreateControl uses the new list.
            set
            {
                _predefinedColors = value;
                if (Items.Count > 0)
                    fillColors();
            }
        }
        #endregion

        #region Customs
        NamedColorList _customColors;
        [Browsable(false)]
        public NamedColorList CustomColors
        {
            get
            {
                return _customColors;
            }
            // Same refill rule as PredefinedColors. button1_Click also assigns a new list here
            // when none exists.
            set
            {
                _customColors = value;
                if (Items.Count > 0)
                    fillColors();
            }
        }
        #endregion

        /// <summary>
        /// Raised after a selection or transparency change, but not while events are locked.
        /// </summary>
        public event EventHandler OnColorSelected;
        /// <summary>
        /// Raised after a custom color is added through the dialog or deleted through the delete
        /// button.
        /// </summary>
        public event EventHandler OnCustomColorsChanged;



        Button _newColorButton = null;
        [Browsable(true)]
        public Button NewColorButton
        {
            get { return _newColorButton; }
            // Unhooks the previous button before hooking the new one. Assigning the same button
            // again therefore still leaves a single Click subscription.
            set
            {
                if (_newColorButton != null && !_newColorButton.IsDisposed)
                    _newColorButton.Click -= _newColorButton_Click;

                _newColorButton = value;
                
                if (_newColorButton != null)
                    _newColorButton.Click += _newColorButton_Click;
            }
        }

        Button btnRemoveCustom = null;
        [Browsable(true)]
        public Button DeleteColorButton
        {
            get { return btnRemoveCustom; }
            // Same unhook-then-hook rule as NewColorButton. The button's visibility is later
            // driven by canDeleteColor.
            set
            {
                if (btnRemoveCustom != null && !btnRemoveCustom.IsDisposed)
                    btnRemoveCustom.Click -= btnRemoveCustom_Click;
                btnRemoveCustom = value;

                if (btnRemoveCustom != null)
                    btnRemoveCustom.Click += btnRemoveCustom_Click;
            }
        }

        [Browsable(true)]
        public string TransparentName
        {
            get { return transparentName; }
            set { transparentName = value; }
        }

        [Browsable(true)]
        public string UnknownColorName
        {
            get { return unknownColorName; }
            set { unknownColorName = value; }
        }

        NumericUpDown _numTransparency = null;
        [Browsable(true)]
        public NumericUpDown numTransparency
        {
            get { return _numTransparency; }
            // Same unhook-then-hook rule. The control's Value is the transparency percentage, kept
            // in step by showTransparency and read back in numTransparency_ValueChanged.
            set 
            {
                if (_numTransparency != null && !_numTransparency.IsDisposed)
                    _numTransparency.ValueChanged -= numTransparency_ValueChanged;

                _numTransparency = value;

                if (_numTransparency != null)
                    _numTransparency.ValueChanged += numTransparency_ValueChanged;
            }
        }

        MaskedTextBox tbColorCode = null;
        [Browsable(true)]
        public MaskedTextBox ColorCodeBox
        {
            get { return tbColorCode; }
            // Same unhook-then-hook rule. The box is made read-only for derived selections and
            // editable for plain ones.
            set
            {
                if (tbColorCode != null && !tbColorCode.IsDisposed)
                    tbColorCode.TextChanged -= tbColorCode_TextChanged;

                tbColorCode = value;

                if (tbColorCode != null)
                    tbColorCode.TextChanged += tbColorCode_TextChanged;
            }
        }
        #region Private method

        #region Get

        /// <summary>
        /// A NamedColor entry, including a derived one, reports its custom name. A plain Color
        /// reports its known name, or its ToString text when it was built from ARGB values. No
        /// selection gives an empty string.
        /// </summary>
        private string getColorName()
        {
            if (SelectedItem != null)
            {
                if (SelectedItem is NamedColor)
                {
                    NamedColor nc = SelectedItem as NamedColor;
                    return nc.CustomName;
                }
                else if (SelectedItem is Color)
                {
                    Color c = (Color)SelectedItem;
                    if (c.IsNamedColor)
                        return c.Name;
                    else
                        return c.ToString();
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// evaluate matters only for derived selections: without it the result is Color.Empty, and
        /// with it the result is the derived entry's resolved value. Other selections go through
        /// getSelectedColor.
        /// </summary>
        private Color getColorValue(bool evaluate, bool withTransparency)
        {
            if (!SelectedIsDerived)
            {
                return getSelectedColor(withTransparency);
            } else
            {
                if (!evaluate) return Color.Empty;
                else return getEvaluatedColor(withTransparency);
            }
        }
        /// <summary>
        /// Chooses among four outputs. With TransparentEnabled and a selection that is the
        /// Transparent entry or 100 percent transparent, the result is the keyword transparent. No
        /// selection gives #000. An unevaluated derived entry returns its stored CssValue.
        /// Otherwise the result is hex, or rgba when transparency applies: red at 25 percent with a
        /// transparency control attached gives rgba(255,0,0,0.75), and gives #f00 when
        /// withTransparency is false.
        /// </summary>
        private string getCssValue(bool withTransparency, bool evaluate)
        {
            // With the percentage at 100, getSelectedColor(true) yields alpha 0, and
            // getTransparency maps that back to 100.
            if (transparentEnabled && SelectedItem != null && (getSelectedColor(true) == Color.Transparent || getTransparency(getSelectedColor(true))==100))
            {
                return "transparent";
            }
            else
            {
                if (SelectedItem == null)
                    return ColorToHexString(Color.Black);
                else if (SelectedItem is DerivedNamedColor && !evaluate)
                {
                    return (SelectedItem as DerivedNamedColor).CssValue;
                }
                else
                {
                    int tran;
                    // Reached only for non-derived entries, because derived ones without
                    // evaluation returned above. tran is 0 when no transparency control is
                    // attached and the stored color is opaque, which forces hex output even if the
                    // percentage is set.
                    if (!evaluate || !SelectedIsDerived)
                    {
                        tran = getTransparency(getSelectedColor(true));
                        if (transparency == 0 || !withTransparency || tran == 0)
                            return ColorToHexString(getSelectedColor(false));
                        else
                            return ColorToRGBAString(getSelectedColor(false), transparency);
                    } else
                    {
                        // Evaluated derived entry. The percentage is not applied to derived
                        // colors, so tran reflects only the resolved color's own alpha. rgba is
                        // used when either that alpha or the percentage is non-zero.
                        tran = getTransparency(getEvaluatedColor(true));
                        if ((transparency == 0 && tran == 0) || !withTransparency)
                            return ColorToHexString(getEvaluatedColor(false));
                        else
                            return ColorToRGBAString(getEvaluatedColor(true), transparency);
                    }
                }
            }
        }
        #endregion

        #region Set
        /// <summary>
        /// Runs under the event lock, so setting CssValue raises no OnColorSelected and does not
        /// echo into the code box handler. A null or empty value means Transparent when that entry
        /// is enabled; otherwise ColorCssValue parses the text.
        /// </summary>
        private void setCssValue(string value)
        {
            lockEvents();
            try
            {
                ColorCssValue css;
                if (String.IsNullOrEmpty(value) && TransparentEnabled)
                    css = new ColorCssValue(Color.Transparent);
                else
                    css = new ColorCssValue(value);
                SetColor(css, true);

                // A plain opaque color resets the percentage to 0, so a transparency left from the
                // previous value is not carried over. Partial alpha was already moved into the
                // percentage by SetColor.
                if (!css.IsDerivedValue)
                {
                    if (css.Color.A == 0xff)
                    {
                        showTransparency(0);
                    }
                }
            } finally
            {
                unlockEvents();
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds Items in a fixed order: predefined derived colors, custom colors, Transparent
        /// when enabled, then the system colors. BeginUpdate and EndUpdate hold off repainting, and
        /// the finally resumes it even if adding fails. The selection is not restored here;
        /// deleteCustomColor and button1_Click reselect afterwards.
        /// </summary>
        private void fillColors()
        {
            // Clearing Items removes the unknown slot, so its index is reset first.
            _UnknownColorIndex = -1;

            BeginUpdate();
            try
            {
                Items.Clear();
                List<Color> preDefItems = new List<Color>();

                Type colorType = typeof(Color);
                // Collects the public static Color properties of System.Drawing.Color. The
                // PropertyType check skips any static property of another type.
                PropertyInfo[] propInfos = colorType.GetProperties(BindingFlags.Static | BindingFlags.Public);

                Color c;
                foreach (PropertyInfo p in propInfos)
                {
                    if (p.PropertyType.Equals(typeof(Color)))
                    {
                        c = (Color)p.GetValue(colorType, null);
                        // Transparent is left out here and added separately, only when it is
                        // enabled.
                        if (c.Name != "Transparent")
                            preDefItems.Add((Color)p.GetValue(colorType, null));
                    }
                }

                // The system colors are ordered by Border.HSB_ColorComparer rather than by
                // reflection order.
                preDefItems.Sort(new Border.HSB_ColorComparer());

                NamedColor nc;

                if (PredefinedColors != null)
                    foreach (DerivedNamedColor dnc in PredefinedColors)
                    {
                        nc = dnc;
                        Items.Add(nc);
                    }

                if (CustomColors != null)
                    foreach (NamedColor customColor in CustomColors)
                    {
                        nc = customColor;
                        Items.Add(nc);
                    }

                if (TransparentEnabled)
                {
                    Items.Add(Color.Transparent);
                    isTransparentInList = true;
                }
                foreach (Color systemColor in preDefItems)
                    Items.Add(systemColor);

            } finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Paints one row: the background, a 25-pixel swatch, then the name 30 pixels from the
        /// left, trimmed with an ellipsis on a single line. Index -1 gets only the background.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index == -1)
                return;

            // Count of custom colors minus one, plus one when the unknown slot occupies index 0.
            // For example, 3 custom colors give 2, or 3 with the slot.
            int totalCustomIndex = -1;
            if (CustomColors != null)
                totalCustomIndex = CustomColors.Count - 1;

            if (_UnknownColorIndex != -1)
                totalCustomIndex++;

            // Rows up to that index get a PeachPuff background in the open list. The unknown slot
            // and the highlighted row are excluded, so the highlighted row keeps the selection
            // color.
            if (CustomColors != null && e.Index <= totalCustomIndex && (_UnknownColorIndex==-1 || e.Index != _UnknownColorIndex) && DroppedDown && (e.State & DrawItemState.Selected) != DrawItemState.Selected)
            {
                e.Graphics.FillRectangle(Brushes.PeachPuff, e.Bounds);
            }

            Color c = Color.Empty;
            string colorName = string.Empty;
            if (Items[e.Index] is Color)
            {
                c = (Color)Items[e.Index];
                colorName = c.Name;
            } else if (Items[e.Index] is NamedColor)
            {
                colorName = (Items[e.Index] as NamedColor).CustomName;
                c = (Items[e.Index] as NamedColor).Value;
            }

            Color tc = c;
            Rectangle cr = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 25, e.Bounds.Height - 5);

            bool isTransparent = false;
            // Transparent cannot be shown as a fill, so the swatch is light gray crossed by two
            // diagonals and labelled with transparentName.
            if (tc == Color.Transparent)
            {
                tc = Color.LightGray;
                isTransparent = true;
            }
            e.Graphics.FillRectangle(new SolidBrush(tc), cr);
            e.Graphics.DrawRectangle(SystemPens.WindowFrame, cr);

            if (CustomColors != null)
            {
                // Looks up a custom color with the same ARGB value. The name is replaced only when
                // that custom entry's index equals this row, or this row minus one when the
                // unknown slot shifts everything down. A system color of the same value therefore
                // keeps its own name.
                int customIndex = CustomColors.FindIndex(nc => nc.Value.ToArgb() == c.ToArgb());
                if (customIndex > -1)
                {
                    if (customIndex == e.Index || (_UnknownColorIndex != -1 && customIndex == e.Index - 1))
                    {
                        colorName = CustomColors[customIndex].CustomName;


                        // While the list is open, a line under the last custom row separates the
                        // custom colors from the rows below.
                        if (e.Index == totalCustomIndex && DroppedDown)
                        {
                            e.Graphics.DrawLine(SystemPens.WindowFrame, e.Bounds.X, e.Bounds.Bottom - 1,
                                e.Bounds.Right, e.Bounds.Bottom-1);
                        }
                    }
                }
            }

            if (isTransparent)
            {
                e.Graphics.DrawLine(Pens.Black, cr.X, cr.Y, cr.X + cr.Width, cr.Y + cr.Height);
                e.Graphics.DrawLine(Pens.Black, cr.X, cr.Y + cr.Height, cr.X + cr.Width, cr.Y);
                colorName = transparentName;
            }

            // The unknown slot always shows unknownColorName, whatever color it holds.
            if (_UnknownColorIndex != -1 && e.Index == _UnknownColorIndex)
                colorName = unknownColorName;

            StringFormat sf = new StringFormat();
            try
            {
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.FormatFlags = StringFormatFlags.NoWrap;

                e.Graphics.DrawString(colorName, this.Font, (e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText, new Rectangle(e.Bounds.X + 30, e.Bounds.Y, e.Bounds.Width - 30, e.Bounds.Height), sf);
            } finally
            {
                if (sf != null)
                    sf.Dispose();
            }
        }





        /// <summary>
        /// Adds or removes the Transparent entry in place, without rebuilding the list, so the
        /// other rows and the selection stay as they are.
        /// </summary>
        private void setTransparentEnabled(bool value)
        {
            if (value)
            {
                if (!isTransparentInList)
                {
                    // Inserted at index 1, or at the end when the list is shorter than that.
                    Items.Insert(Math.Min(1, Items.Count), Color.Transparent);
                    isTransparentInList = true;
                    this.Invalidate();
                }
            }
            else
            {
                if (isTransparentInList)
                {
                    // Indexes 0 and 1 are checked first, matching where the insert above places
                    // the entry. fillColors puts it after the custom colors, and the GetColorIndex
                    // fallback finds it there by ARGB.
                    int index = -1;
                    if (Items[0] is Color && (Color)Items[0] == Color.Transparent)
                        index = 0;
                    else if (Items[1] is Color && (Color)Items[1] == Color.Transparent)
                        index = 1;
                    else
                        index = GetColorIndex(Color.Transparent);

                    if (index != -1)
                    {
                        Items.RemoveAt(index);
                        this.Invalidate();
                    }
                    isTransparentInList = false;
                }
            }
        }

        #region Transparency
        /// <summary>
        /// Maps alpha to a percentage where 0 is opaque: A=255 gives 0, A=128 gives 100 -
        /// round(50.2) = 50, and A=0 gives 100.
        /// </summary>
        int getTransparency(Color color)
        {
            if (color.A == 0xff)
                return 0;
            else
            {
                return 100 - (int)Math.Round(100.0 * (double)color.A / 255.0);
            }
        }
        /// <summary>
        /// Converts the percentage to a CSS opacity: transparency 25 gives 0.75.
        /// </summary>
        private static double getOpacity(int transparency)
        {
            return (100D - (double)transparency) / 100.0;
        }

        /// <summary>
        /// Formats the opacity with two decimals and replaces a comma decimal separator, which some
        /// cultures produce, so the CSS always has a dot. For example, RGB(255,0,0) at 25 gives
        /// rgba(255,0,0,0.75).
        /// </summary>
        private string ColorToRGBAString(Color c, int transparency)
        {
            double alpha = getOpacity(transparency);
            string alphaSt = string.Format("{0:f2}", alpha).Replace(",",".");
            string cs = "rgba({0},{1},{2},{3})";
            return string.Format(cs, c.R, c.G, c.B, alphaSt);
        }

        #endregion

        /// <summary>
        /// Returns the first row whose ARGB components match, so an earlier custom entry wins over
        /// a system color of the same value. Components are compared instead of using Color.Equals,
        /// which also compares naming state and would miss a FromArgb color that equals a known
        /// color. Derived rows are skipped, and -1 means no row matched.
        /// </summary>
        private int GetColorIndex(Color c)
        {
            for (int i = 0; i <= Items.Count - 1; i++)
            {
                Color row = Color.Empty;
                if (Items[i] is Color)
                    row = (Color)Items[i];
                else if (Items[i] is NamedColor && !(Items[i] is DerivedNamedColor))
                    row = (Items[i] as NamedColor).Value;
                if (!row.Equals(Color.Empty))
                {
                    if (row.R == c.R && row.G == c.G && row.B == c.B && row.A == c.A)
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Produces lower-case #rrggbb, shortened to #rgb when each channel's two digits match. For
        /// example, 0x11,0x22,0x33 gives #123, while 0x12,0x34,0x56 stays #123456. Alpha is
        /// ignored.
        /// </summary>
        private string ColorToHexString(System.Drawing.Color c)
        {
            string cs = String.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B).ToLower();
            if (cs[0] == cs[1] && cs[2] == cs[3] && cs[4] == cs[5])
            {
                return "#" + cs[0] + cs[2] + cs[4];
            }
            else
                return "#" + cs;
        }



        /// <summary>
        /// Inverse of getTransparency. Transparency 50 gives Math.Round(127.5), which rounds to
        /// even, giving 128; 0 gives 255 and 100 gives 0.
        /// </summary>
        private static int getAlpha(int transparency)
        {
            return (int)Math.Round(255 * (100 - transparency) / 100.0);
        }

        /// <summary>
        /// Returns the stored value of the selected entry, or Color.Empty with no selection.
        /// Optionally its alpha is replaced from the percentage; the percentage is ignored when no
        /// transparency control is attached.
        /// </summary>
        private Color getSelectedColor(bool withTransparency)
        {
            Color retVal = Color.Empty;

            if (SelectedItem != null && SelectedItem is Color)
                retVal = (Color)SelectedItem;
            else if (SelectedItem != null && SelectedItem is NamedColor)
                retVal = (SelectedItem as NamedColor).Value;
            else
                retVal = Color.Empty;

            if (withTransparency && numTransparency != null && transparency != 0)
            {
                int alpha = getAlpha(transparency);
                retVal = Color.FromArgb(alpha, retVal);
            }
            return retVal;
        }

        protected override void OnSelectedItemChanged(EventArgs e)
        {
            base.OnSelectedItemChanged(e);
        }
        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
        }

        public new object SelectedItem
        {
            get
            {
                return base.SelectedItem;
            }
            set
            {
                base.SelectedItem = value;
            }
        }
        public override int SelectedIndex
        {
            get
            {
                return base.SelectedIndex;
            }
            set
            {
                base.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Resolves the selected entry to a concrete color. A derived entry contributes its Value
        /// with that value's own alpha, and other entries get the percentage applied. With
        /// withTransparency false, any alpha is forced to 255.
        /// </summary>
        private Color getEvaluatedColor(bool withTransparency)
        {
            Color retVal = Color.Empty;

            if (SelectedItem != null)
            {
                if (SelectedItem is NamedColor)
                {
                    NamedColor nc = SelectedItem as NamedColor;
                    retVal = nc.Value;
                }
                else if (SelectedItem is Color)
                {
                    retVal = (Color)SelectedItem;
                }
            }

            if (withTransparency && transparency != 0 && !SelectedIsDerived)
            {
                int alpha = getAlpha(transparency);
                retVal = Color.FromArgb(alpha, retVal);
            }

            if (!withTransparency && retVal.A != 255)
            {
                retVal = Color.FromArgb(255, retVal);
            }
            return retVal;
        }

        #endregion

        #region CustomColors
        /// <summary>
        /// Looks up a localized text in section Normal, with the key prefixed by
        /// CssColorSettingComponent. Without a language manager it returns the bare key, so the
        /// default name format becomes the literal key text.
        /// </summary>
        private string getText(string key)
        {
            if (infrastructure != null && infrastructure.LanguageManager!=null)
                return infrastructure.LanguageManager.GetString("Normal", "CssColorSettingComponent."+key);
            else
                return key;
        }
        /// <summary>
        /// Opens the color dialog on the current opaque color. A chosen color is offered for naming
        /// only when isNewCustomColor accepts it. After a confirmed name it is appended to
        /// CustomColors, the list is rebuilt and OnCustomColorsChanged is raised. After any OK, the
        /// chosen color is selected through SetColor, which is not locked here, so OnColorSelected
        /// can fire.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (colorDialog == null)
                colorDialog = new ColorDialog();

            colorDialog.Color = getSelectedColor(false);

            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // Copy of the dialog's custom palette, in the dialog's integer format, used for
                // the lookup in isNewCustomColor.
                int[] dcs = colorDialog.CustomColors.Clone() as int[];

                if (isNewCustomColor(colorDialog.Color, dcs))
                {
                    int customCount = 0;
                    if (CustomColors != null)
                        customCount = CustomColors.Count;

                    string captionNewColorName = getText("captionNewColorName");
                    string captionReactiveEditor = getText("captionPanelNewColorName");
                    string msgPanelNewColorName = getText("labelInsertNewColorName");

                    if (string.IsNullOrEmpty(msgPanelNewColorName))
                        msgPanelNewColorName = "Zadejte název vlastní barvy:";

                    // The format placeholder receives the next ordinal: with 2 existing custom
                    // colors it is 3.
                    string defaultCustomColorName = string.Format(getText("defCustomColorName"), customCount + 1);

                    string ccn = defaultCustomColorName;


                    // On cancel nothing is added, but the color is still selected below.
                    if (InputQuery.Show(captionNewColorName, captionReactiveEditor, captionReactiveEditor,
                        msgPanelNewColorName, defaultCustomColorName, this.infrastructure, out ccn))
                    {
                        NamedColor nc = new NamedColor(ccn, colorDialog.Color);

                        if (CustomColors == null)
                        {
                            // Assigning through the property refills a list that already has
                            // items; the fillColors call below rebuilds again after the add.
                            CustomColors = new NamedColorList();
                        } 
                        CustomColors.Add(nc);

                        fillColors();
                        RaiseCustomColorsChanged();
                    }
                }

                SetColor(colorDialog.Color, true);
            }
        }

        private void RaiseCustomColorsChanged()
        {
            if (OnCustomColorsChanged != null)
                OnCustomColorsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Accepts a color only when it is in the dialog's custom palette and not yet in
        /// CustomColors by ARGB. The palette stores colors as integers with blue in the high byte
        /// and red in the low byte, so gic is built as B*65536 + G*256 + R; for example,
        /// RGB(255,0,0) gives 255. A null CustomColors list accepts any palette color.
        /// </summary>
        private bool isNewCustomColor(Color value, int[] dialogColors)
        {
            int gic = value.ToArgb();

            gic = value.B * 256 * 256 + value.G * 256 + value.R;

            int s = Array.IndexOf<int>(dialogColors, gic); // dialog color

            if (s == -1)
                return false; //Není v uživatelských barvách dialogu

            if (CustomColors == null)
                return true;

            int d = CustomColors.FindIndex(nc => nc.Value.ToArgb() == value.ToArgb());
            
            if (d==-1)
            {
                return true;
            }
            
            return false;
        }
        #endregion

        /// <summary>
        /// Values outside 0..100 are ignored. Setting the control's Value raises ValueChanged when
        /// the value changes, which runs setTransparency and may raise OnColorSelected unless
        /// events are locked. The value is recorded for restoring only while the control is
        /// enabled, so values pushed for derived or transparent selections do not overwrite it.
        /// </summary>
        private void showTransparency(int value)
        {
            if (value >= 0 && value <= 100)
            {
                transparency = value;
                if (numTransparency != null)
                {
                    numTransparency.Value = value;
                    if (numTransparency.Enabled)
                        _userDefinedTransparency = value;
                }
            }
        }

        private void restoreUserTransparency()
        {
            showTransparency(_userDefinedTransparency);
        }


        /// <summary>
        /// Writes the color's hex text into the code box under the event lock, so
        /// tbColorCode_TextChanged does not feed it back into SetColor. The text is written only
        /// when it differs.
        /// </summary>
        private void showColorCode(Color color)
        {
            lockEvents();
            try
            {
                ColorCssValue colorCss = new ColorCssValue(color);
                if (tbColorCode != null && tbColorCode.Text != colorCss.HexaRGB)
                {
                    tbColorCode.Text = colorCss.HexaRGB;
                }
            } finally
            {
                unlockEvents();
            }
        }

        #region SetColor
        /// <summary>
        /// Dispatches parsed CSS text: plain values go to the Color overload and derived references
        /// go to SetDerivedColor.
        /// </summary>
        private void SetColor(ColorCssValue cssColor, bool showCode)
        {
            if (!cssColor.IsDerivedValue)
                SetColor(cssColor.Color, showCode);
            else
            {
                //derived value
                SetDerivedColor(cssColor, showCode);
            }
        }
        /// <summary>
        /// Selects the color in the list, or places it in the unknown slot at index 0 when no row
        /// matches. List rows are opaque, so a partially transparent color is matched by its opaque
        /// form and its alpha moves into the percentage; for example, A=64 gives transparency 75.
        /// Selection changes run under the lock, and colorValueChanged afterwards raises
        /// OnColorSelected when the caller holds no lock.
        /// </summary>
        private void SetColor(Color color, bool showCode)
        {
            Color c = color;
            // Transparent is kept as it is, because it has its own row.
            if (color.A != 255 && color != Color.Transparent)
            {
                c = Color.FromArgb(255, color);
                transparency = getTransparency(color);
                // This runs before the lock below, so the control's ValueChanged may already
                // notify listeners.
                showTransparency(transparency);
            }

            int ci = GetColorIndex(c);

            lockEvents();
            try
            {
                if (ci > -1)
                    SelectedIndex = ci;
                else
                {
                    // The slot is inserted once and then reused, so repeated unmatched colors
                    // never add more rows.
                    if (_UnknownColorIndex == -1)
                    {
                        Items.Insert(0, c);
                        _UnknownColorIndex = 0;
                    }
                    else
                        Items[_UnknownColorIndex] = c;

                    // When index 0 is already selected, assigning it again raises no selection
                    // change, so the row is only repainted.
                    if (SelectedIndex != 0)
                        SelectedIndex = _UnknownColorIndex;
                    else
                    {
                        this.Invalidate();
                    }
                }
                // A plain color can be edited as hex, unlike a derived one.
                if (tbColorCode != null)
                    tbColorCode.ReadOnly = false;
                if (transparentEnabled && numTransparency != null)
                    numTransparency.Enabled = c != Color.Transparent;
            } finally
            {
                unlockEvents();
            }
            colorValueChanged();
            // The code box gets the color as passed in, not its opaque match.
            if (showCode)
                showColorCode(color);
        }

        /// <summary>
        /// Matches a derived reference against the derived rows by UID or by stored CSS text. A
        /// plain value gives -1.
        /// </summary>
        private int GetDerivedColorIndex(ColorCssValue cssColor)
        {
            if (!cssColor.IsDerivedValue)
                return -1;

            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i] is DerivedNamedColor)
                {
                    DerivedNamedColor dnc = Items[i] as DerivedNamedColor;
                    if (dnc.UID == cssColor.RawValue ||
                        dnc.CssValue == cssColor.RawValue)
                    {
                        return i;
                    }
                }
            }
            return -1;

        }
        
        /// <summary>
        /// Works like SetColor but for derived references. A reference that matches no row becomes
        /// a new DerivedNamedColor with a fresh GUID as UID and no name, built over
        /// _predefinedColors and placed in the unknown slot. While a derived value is selected, the
        /// code box is read-only and the transparency control is disabled.
        /// </summary>
        private void SetDerivedColor(ColorCssValue cssColor, bool showCode)
        {
            int ci = GetDerivedColorIndex(cssColor);

            lockEvents();
            try
            {
                if (ci > -1)
                    SelectedIndex = ci;
                else
                {
                    DerivedNamedColor dnc = new DerivedNamedColor(Guid.NewGuid().ToString(), string.Empty, cssColor.RawValue, _predefinedColors); 
                        

                    if (_UnknownColorIndex == -1)
                    {
                        Items.Insert(0, dnc);
                        _UnknownColorIndex = 0;
                    }
                    else
                        Items[_UnknownColorIndex] = dnc;

                    if (SelectedIndex != 0)
                        SelectedIndex = _UnknownColorIndex;
                    else
                    {
                        this.Invalidate();
                    }
                }
                if (tbColorCode != null)
                    tbColorCode.ReadOnly = true;

                Color c = getSelectedColor(false);
                if (numTransparency != null) numTransparency.Enabled = false;
                // A derived value with its own partial alpha is shown in the percentage display.
                // Because the control is disabled, the recorded restore value is left alone.
                if (c.A != 255 && c != Color.Transparent)
                {
                    transparency = getTransparency(c);
                    showTransparency(transparency);
                }
                if (showCode)
                    showColorCode(c);
            }
            finally
            {
                unlockEvents();
            }
            colorValueChanged();
        }

        #endregion

        #region Events handling

        private void _newColorButton_Click(object sender, EventArgs e)
        {
            button1_Click(sender, e);
        }

        /// <summary>
        /// Reacts only to edits made outside the locked updates. Only complete 7-character text
        /// such as #1a2b3c is parsed, and invalid text is ignored. showCode is false, so the box is
        /// not rewritten while it is being edited.
        /// </summary>
        private void tbColorCode_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;

            if (tbColorCode != null && tbColorCode.Text.Length == 7)
            {
                ColorCssValue hv = new ColorCssValue(tbColorCode.Text);
                if (!hv.IsInvalid)
                {
                    SetColor(hv.Color, false);
                }
                
            }
        }

        private void colorValueChanged()
        {
            if (!eventsLocked && OnColorSelected != null)
                OnColorSelected(this, EventArgs.Empty);
        }
        /// <summary>
        /// Brings the attached controls in line with the new row and notifies through
        /// OnColorSelected. The base method is not called, so the control's SelectedIndexChanged
        /// event is not raised from here. The updating of attached controls runs even while events
        /// are locked; only the notification and the transparency restore are suppressed.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            Color c = getSelectedColor(false);
            bool oldEnabled = false;
            if (numTransparency != null)
            {
                oldEnabled = numTransparency.Enabled;
                // Percentage editing is disabled for Transparent and for derived rows.
                numTransparency.Enabled = c != Color.Transparent && !SelectedIsDerived;
            }

            // Rows with their own partial alpha, and derived rows, show their stored transparency;
            // for an opaque derived row this is 0.
            if ((c.A != 255 && c != Color.Transparent) ||
                SelectedIsDerived)
            {

                showTransparency(getTransparency(c));
            }


            // When the selection moves from a derived or transparent row to a plain one, the
            // control switches from disabled to enabled and the recorded percentage comes back.
            // For example, 40 recorded on a plain row survives a derived row showing 0 and returns
            // on the next plain row.
            if (!eventsLocked && !SelectedIsDerived &&
                !oldEnabled &&
                numTransparency!=null && numTransparency.Enabled)
                restoreUserTransparency();

            showColorCode(c);
            // The delete button is shown only for custom color rows.
            if (btnRemoveCustom != null)
                btnRemoveCustom.Visible = canDeleteColor(SelectedIndex);

            if (!eventsLocked && OnColorSelected != null)
                OnColorSelected(this, e);
        }
        /// <summary>
        /// Only NamedColor rows that are not derived can be deleted, which are the custom colors.
        /// The unknown slot holds a Color or a DerivedNamedColor, so it never qualifies.
        /// </summary>
        private bool canDeleteColor(int comboIndex)
        {
            if (comboIndex < 0)
                return false;
            if (Items[comboIndex] is NamedColor && !(Items[comboIndex] is DerivedNamedColor))
                return true;
            else
                return false;
        }

        private void btnRemoveCustom_Click(object sender, EventArgs e)
        {
            deleteCustomColor(SelectedIndex);
        }

        /// <summary>
        /// Every change of the control, whether typed or set by showTransparency, updates the
        /// percentage and may raise OnColorSelected.
        /// </summary>
        private void numTransparency_ValueChanged(object sender, EventArgs e)
        {
            if (numTransparency != null)
                setTransparency((int)numTransparency.Value);
        }

        private void setTransparency(int value)
        {
            transparency = value;
            colorValueChanged();
        }



        /// <summary>
        /// An index of -1 (no selection) is ignored, and rows other than custom colors are left
        /// alone.
        /// </summary>
        private void deleteCustomColor(int comboIndex)
        {
            if (comboIndex == -1)
                return;

            if (Items[comboIndex] is NamedColor &&
                !(Items[comboIndex] is DerivedNamedColor))
                deleteCustomColor(Items[comboIndex] as NamedColor);
        }

        /// <summary>
        /// Removes the entry by list identity, remembering the selected color's value first, then
        /// rebuilds and reselects that value through SetColor. If the deleted entry was selected,
        /// its color now lands on a system row with the same ARGB or in the unknown slot.
        /// </summary>
        private void deleteCustomColor(NamedColor color)
        {
            if (CustomColors!=null)
            {
                int cci = CustomColors.IndexOf(color);
                if (cci != -1)
                {
                    Color sc = getSelectedColor(false);
                    CustomColors.RemoveAt(cci);
                    fillColors();
                    SetColor(sc, true);
                    RaiseCustomColorsChanged();
                }
            }
        }

        /// <summary>
        /// Same as the NamedColor overload, but finds the entry by ARGB value.
        /// </summary>
        private void deleteCustomColor(Color value)
        {
            if (CustomColors != null)
            {
                Color sc = getSelectedColor(false);

                
                int ci = CustomColors.FindIndex(nc => nc.Value.ToArgb() == value.ToArgb());

                if (ci != -1)
                {
                    CustomColors.RemoveAt(ci);
                    fillColors();

                    //Selected item has to change
                    SetColor(sc, true);
                    RaiseCustomColorsChanged();
                }
            }
        }
        #endregion

        #region String conversions
        /// <summary>
        /// Always gives the full form: #aarrggbb when alpha is below 255 and #rrggbb otherwise,
        /// with no #rgb shortening.
        /// </summary>
        private string ColorToHexStringForIE8(System.Drawing.Color c)
        {
            string cs;
            if (c.A != 255)
            {
                cs = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", c.A, c.R, c.G, c.B).ToLower();
                return "#" + cs;

            }
            else
            {
                cs = String.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B).ToLower();
                return "#" + cs;
            }
        }

        /// <summary>
        /// Takes the percentage from the color's own alpha instead of the transparency field.
        /// </summary>
        private string ColorToRGBAString(Color c)
        {
            int transparency = getTransparency(c);
            return ColorToRGBAString(c, transparency);
        }
        /// <summary>
        /// Partial alpha becomes rgba text; opaque colors become #rrggbb.
        /// </summary>
        private string ColorToHexStringForSVG(System.Drawing.Color c)
        {
            string cs;
            if (c.A != 255)
            {
                cs = ColorToRGBAString(c);
                return cs;
            }
            else
            {
                cs = String.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B).ToLower();
                return "#" + cs;
            }
        }

        /// <summary>
        /// Empty gives an empty string. Transparent is checked before the general case and gives
        /// #00000000 with all channels zero, rather than the #00ffffff that its stored white RGB
        /// would format to.
        /// </summary>
        private string colorToIE8String(System.Drawing.Color color)
        {
            if (color == System.Drawing.Color.Empty)
                return string.Empty;
            else if (color == System.Drawing.Color.Transparent)
                return "#00000000";
            else
                return ColorToHexStringForIE8(color);
        }

        /// <summary>
        /// Same special cases as colorToIE8String, followed by SVG formatting.
        /// </summary>
        private string colorToSVGString(System.Drawing.Color color)
        {
            if (color == System.Drawing.Color.Empty)
                return string.Empty;
            else if (color == System.Drawing.Color.Transparent)
                return "#00000000";
            else
                return ColorToHexStringForSVG(color);
        }
        #endregion
    }

}
