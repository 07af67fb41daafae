/*
 * Edits one CSS border shorthand value (width with unit, line style, colour) in a Windows Forms
 * control. For the plain "border" element it also edits a border-width value through four side
 * check boxes. The Value setter splits a "width style colour" string into the editors while events
 * are locked. User edits then go through handlers that save through the parent window and refresh
 * the preview. A nesting counter, eventsLock, keeps programmatic filling from saving. An Escape
 * key press hands focus back to the parent window after its pending character messages are
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.DesignerUtilities;
using System.Drawing;
using Quaretix.InShop.Designer.GUI.Components;
using System.Collections;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
  /// <summary>
  /// Lists the CSS properties this one control edits, so "border" and each single-side border share
  /// this editor.
  /// </summary>
  [CssElementIdentifier("Border, Border-Left, Border-Bottom, Border-Top, Border-Right")]
  public class Border : UserControl, ICssGroupSettingsClientComponent, ICssSettingsClientComponent, ICssColorSettingComponent
  {
    #region Component Designer generated code

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ComboBox cbUnits;
    private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceValue;
    private System.Windows.Forms.Label lblInfo;
    private System.Windows.Forms.Label lblLineStyle;
    private System.Windows.Forms.ComboBox cbLineStyle;
    private System.Windows.Forms.Button btnColorSelect;
    private ColorCombo cbColors;
    private System.Windows.Forms.Label lblColor;
    private System.Windows.Forms.MaskedTextBox tbColorCode;
    private System.Windows.Forms.Label lblColorCode;
    private System.Windows.Forms.CheckBox chbTop;
    private System.Windows.Forms.CheckBox chbLeft;
    private System.Windows.Forms.CheckBox chbRight;
    private System.Windows.Forms.CheckBox chbBottom;
    private System.Windows.Forms.Panel pnlPosition;
    private System.Windows.Forms.Panel pnlFrame;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Button btnRemoveCustom;
    private System.Windows.Forms.ColorDialog colorDialog;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.cbUnits = new System.Windows.Forms.ComboBox();
      this.lblInfo = new System.Windows.Forms.Label();
      this.lblLineStyle = new System.Windows.Forms.Label();
      this.cbLineStyle = new System.Windows.Forms.ComboBox();
      this.btnColorSelect = new System.Windows.Forms.Button();
      this.cbColors = new ColorCombo();
      this.lblColor = new System.Windows.Forms.Label();
      this.tbColorCode = new System.Windows.Forms.MaskedTextBox();
      this.lblColorCode = new System.Windows.Forms.Label();
      this.chbTop = new System.Windows.Forms.CheckBox();
      this.chbLeft = new System.Windows.Forms.CheckBox();
      this.chbRight = new System.Windows.Forms.CheckBox();
      this.chbBottom = new System.Windows.Forms.CheckBox();
      this.pnlPosition = new System.Windows.Forms.Panel();
      this.pnlFrame = new System.Windows.Forms.Panel();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.ceValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
      this.btnRemoveCustom = new System.Windows.Forms.Button();
      this.colorDialog = new System.Windows.Forms.ColorDialog();
      this.pnlPosition.SuspendLayout();
      this.SuspendLayout();
      // 
      // cbUnits
      // 
      this.cbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbUnits.FormattingEnabled = true;
      this.cbUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
      this.cbUnits.Location = new System.Drawing.Point(52, 20);
      this.cbUnits.Name = "cbUnits";
      this.cbUnits.Size = new System.Drawing.Size(46, 21);
      this.cbUnits.TabIndex = 6;
      this.cbUnits.SelectedIndexChanged += new System.EventHandler(this.cbLineStyle_SelectedIndexChanged);
      // 
      // lblInfo
      // 
      this.lblInfo.AutoSize = true;
      this.lblInfo.Location = new System.Drawing.Point(6, 6);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Size = new System.Drawing.Size(27, 13);
      this.lblInfo.TabIndex = 4;
      this.lblInfo.Text = "Info";
      // 
      // lblLineStyle
      // 
      this.lblLineStyle.AutoSize = true;
      this.lblLineStyle.Location = new System.Drawing.Point(102, 6);
      this.lblLineStyle.Name = "lblLineStyle";
      this.lblLineStyle.Size = new System.Drawing.Size(25, 13);
      this.lblLineStyle.TabIndex = 7;
      this.lblLineStyle.Text = "Styl";
      // 
      // cbLineStyle
      // 
      this.cbLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbLineStyle.FormattingEnabled = true;
      this.cbLineStyle.Location = new System.Drawing.Point(104, 20);
      this.cbLineStyle.Name = "cbLineStyle";
      this.cbLineStyle.Size = new System.Drawing.Size(218, 21);
      this.cbLineStyle.TabIndex = 8;
      this.cbLineStyle.SelectedIndexChanged += new System.EventHandler(this.cbLineStyle_SelectedIndexChanged);
      this.cbLineStyle.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbLineStyle_Format);
      // 
      // btnColorSelect
      // 
      this.btnColorSelect.Location = new System.Drawing.Point(214, 64);
      this.btnColorSelect.Name = "btnColorSelect";
      this.btnColorSelect.Size = new System.Drawing.Size(22, 21);
      this.btnColorSelect.TabIndex = 11;
      this.btnColorSelect.Text = "…";
      this.btnColorSelect.UseVisualStyleBackColor = true;
      // 
      // cbColors
      // 
      this.cbColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbColors.FormattingEnabled = true;
      this.cbColors.Location = new System.Drawing.Point(8, 64);
      this.cbColors.Name = "cbColors";
      this.cbColors.Size = new System.Drawing.Size(204, 22);
      this.cbColors.TabIndex = 10;
      // 
      // lblColor
      // 
      this.lblColor.AutoSize = true;
      this.lblColor.Location = new System.Drawing.Point(6, 50);
      this.lblColor.Name = "lblColor";
      this.lblColor.Size = new System.Drawing.Size(35, 13);
      this.lblColor.TabIndex = 9;
      this.lblColor.Text = "Barva";
      // 
      // tbColorCode
      // 
      this.tbColorCode.AsciiOnly = true;
      this.tbColorCode.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
      this.tbColorCode.Location = new System.Drawing.Point(140, 87);
      this.tbColorCode.Mask = "\\#AAAAAA";
      this.tbColorCode.Name = "tbColorCode";
      this.tbColorCode.Size = new System.Drawing.Size(72, 21);
      this.tbColorCode.TabIndex = 12;
      // 
      // lblColorCode
      // 
      this.lblColorCode.AutoSize = true;
      this.lblColorCode.Location = new System.Drawing.Point(10, 91);
      this.lblColorCode.Name = "lblColorCode";
      this.lblColorCode.Size = new System.Drawing.Size(56, 13);
      this.lblColorCode.TabIndex = 13;
      this.lblColorCode.Text = "Kód barvy";
      // 
      // chbTop
      // 
      this.chbTop.AutoSize = true;
      this.chbTop.Location = new System.Drawing.Point(42, 8);
      this.chbTop.Name = "chbTop";
      this.chbTop.Size = new System.Drawing.Size(15, 14);
      this.chbTop.TabIndex = 14;
      this.chbTop.UseVisualStyleBackColor = true;
      this.chbTop.CheckedChanged += new System.EventHandler(this.chbTop_CheckedChanged);
      // 
      // chbLeft
      // 
      this.chbLeft.AutoSize = true;
      this.chbLeft.Location = new System.Drawing.Point(19, 31);
      this.chbLeft.Name = "chbLeft";
      this.chbLeft.Size = new System.Drawing.Size(15, 14);
      this.chbLeft.TabIndex = 14;
      this.chbLeft.UseVisualStyleBackColor = true;
      this.chbLeft.CheckedChanged += new System.EventHandler(this.chbTop_CheckedChanged);
      // 
      // chbRight
      // 
      this.chbRight.AutoSize = true;
      this.chbRight.Location = new System.Drawing.Point(65, 31);
      this.chbRight.Name = "chbRight";
      this.chbRight.Size = new System.Drawing.Size(15, 14);
      this.chbRight.TabIndex = 14;
      this.chbRight.UseVisualStyleBackColor = true;
      this.chbRight.CheckedChanged += new System.EventHandler(this.chbTop_CheckedChanged);
      // 
      // chbBottom
      // 
      this.chbBottom.AutoSize = true;
      this.chbBottom.Location = new System.Drawing.Point(42, 54);
      this.chbBottom.Name = "chbBottom";
      this.chbBottom.Size = new System.Drawing.Size(15, 14);
      this.chbBottom.TabIndex = 14;
      this.chbBottom.UseVisualStyleBackColor = true;
      this.chbBottom.CheckedChanged += new System.EventHandler(this.chbTop_CheckedChanged);
      // 
      // pnlPosition
      // 
      this.pnlPosition.Controls.Add(this.chbLeft);
      this.pnlPosition.Controls.Add(this.chbBottom);
      this.pnlPosition.Controls.Add(this.chbTop);
      this.pnlPosition.Controls.Add(this.chbRight);
      this.pnlPosition.Controls.Add(this.pnlFrame);
      this.pnlPosition.Location = new System.Drawing.Point(337, 11);
      this.pnlPosition.Name = "pnlPosition";
      this.pnlPosition.Size = new System.Drawing.Size(102, 82);
      this.pnlPosition.TabIndex = 15;
      // 
      // pnlFrame
      // 
      this.pnlFrame.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pnlFrame.Location = new System.Drawing.Point(26, 15);
      this.pnlFrame.Name = "pnlFrame";
      this.pnlFrame.Size = new System.Drawing.Size(45, 45);
      this.pnlFrame.TabIndex = 16;
      // 
      // ceValue
      // 
      this.ceValue.AutoUpdateInterval = 1500;
      this.ceValue.AutoUpdateValue = false;
      this.ceValue.CurrencyFormat = "{0}";
      this.ceValue.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ceValue.IgnoreDecimalSeparator = false;
      this.ceValue.Location = new System.Drawing.Point(8, 20);
      this.ceValue.MaxLength = 20;
      this.ceValue.MinusValueEnabled = false;
      this.ceValue.Name = "ceValue";
      this.ceValue.NullString = "(nezadáno)";
      this.ceValue.NumberFormat = "#,##0.00";
      this.ceValue.Size = new System.Drawing.Size(42, 21);
      this.ceValue.TabIndex = 5;
      this.ceValue.Text = "0";
      this.ceValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ceValue.TruncateNumberFormat = "#,##0.";
      this.ceValue.Value = 0D;
      this.ceValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged_1);
      this.ceValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged_1);
      // 
      // btnRemoveCustom
      // 
      this.btnRemoveCustom.Location = new System.Drawing.Point(238, 64);
      this.btnRemoveCustom.Name = "btnRemoveCustom";
      this.btnRemoveCustom.Size = new System.Drawing.Size(22, 21);
      this.btnRemoveCustom.TabIndex = 16;
      this.btnRemoveCustom.Text = "×";
      this.btnRemoveCustom.UseVisualStyleBackColor = true;
      // 
      // colorDialog
      // 
      this.colorDialog.FullOpen = true;
      // 
      // Border
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnRemoveCustom);
      this.Controls.Add(this.pnlPosition);
      this.Controls.Add(this.tbColorCode);
      this.Controls.Add(this.lblColorCode);
      this.Controls.Add(this.btnColorSelect);
      this.Controls.Add(this.cbColors);
      this.Controls.Add(this.lblColor);
      this.Controls.Add(this.cbLineStyle);
      this.Controls.Add(this.lblLineStyle);
      this.Controls.Add(this.cbUnits);
      this.Controls.Add(this.ceValue);
      this.Controls.Add(this.lblInfo);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "Border";
      this.Size = new System.Drawing.Size(483, 112);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Border_KeyDown);
      this.pnlPosition.ResumeLayout(false);
      this.pnlPosition.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    public Border()
    {
      InitializeComponent();
      // The colour combo drives the delete, pick and code-entry controls itself, so this class
      // only listens for its selection and custom-colour events.
      cbColors.DeleteColorButton = btnRemoveCustom;
      cbColors.NewColorButton = btnColorSelect;
      cbColors.ColorCodeBox = tbColorCode;
      cbColors.OnColorSelected += new EventHandler(cbColors_OnColorSelected);
      cbColors.OnCustomColorsChanged += new EventHandler(cbColors_OnCustomColorsChanged);
      cbColors.TransparentEnabled = false;
    }

    private void cbColors_OnCustomColorsChanged(object sender, EventArgs e)
    {
      // Re-raises the combo's custom-colour change to subscribers of this control's own
      // CustomColorsChanged event.
      RaiseCustomColorsChanged();
    }

    void cbColors_OnColorSelected(object sender, EventArgs e)
    {
      colorValueChanged();
    }

    #region private properties
    private DesignerInfrastructure infrastructure;
    private ICssSettingsParentWindow parentWindow;
    /// <summary>
    /// CSS keywords in the same order as EnumBorderStyle and the items UpdateGUI puts in
    /// cbLineStyle, because acceptValue and the Value setter use the combo index directly as an
    /// index into this array; reordering either side breaks the mapping.
    /// </summary>
    private string[] BorderStyleValues = new string[]{"none", "hidden", "dotted", "dashed", "solid", "double", "groove", "ridge", "inset", "outset", "inherit"};
    private string styleName = null;
    private string defaultValue = null;
    private string elementName = null;
    private double transparency = 0;
    private bool isTransparentInList = false;
    private int _UnknownColorIndex = -1;
    /// <summary>
    /// Nesting counter instead of a bool, so a locked section can call another locked section (the
    /// Value setter and SetElementValue can both run inside SetDefaultValue) without unlocking
    /// early.
    /// </summary>
    private int eventsLock = 0;
    /// <summary>
    /// Defaults for the extra elements listed by OtherElements, filled by SetElementDefaultValue
    /// and applied by SetDefaultValue.
    /// </summary>
    private Dictionary<string, string> otherDefaultValues = null;
    private string transparentName;
    private NamedColorList _customColors;
    private List<DerivedNamedColor> _predefinedColors;
    private CssXmlElement _cssXmlElement;

    /* keyboard helpers */
    const int WM_KEYDOWN            = 0x100;
    const int WM_SYSKEYDOWN            = 0x0104; 
    const int WM_CHAR               = 0x102; 
    const int WM_SYSCHAR            = 0x0106; 
    const int WM_IME_CHAR           = 0x0286; 
    const int WM_KEYUP              = 0x0101; 
    const int WM_SYSKEYUP           = 0x0105; 
    const int VK_ESCAPE             = 0x1B;

    /// <summary>
    /// PeekMessage is only called by RemovePendingMessages, with remove set to 1, so each matching
    /// message is taken off the queue.
    /// </summary>
    [DllImport("User32.dll", CharSet = CharSet.Auto)]
    private static extern bool PeekMessage([In, Out] ref MSG msg, HandleRef hwnd,
        int msgMin, int msgMax, int remove);

    /// <summary>
    /// Sequential layout so the struct can be passed by reference to the native PeekMessage call.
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
    };

    #endregion

    #region ICssSettingsClientComponent Members

    public UserControl Control
    {
      get { return this;}
    }

    public DesignerInfrastructure Infrastructure
    {
      get
      {
        return infrastructure;
      }
      set
      {
        infrastructure = value;
      }
    }

    public ICssSettingsParentWindow ParentWindow
    {
      get
      {
        return parentWindow;
      }
      set
      {
        parentWindow = value;
      }
    }

    public string StyleName
    {
      get
      {
        return styleName;
      }
      set
      {
        styleName = value;
      }
    }

    public string ElementName
    {
      get
      {
        return elementName;
      }
      set
      {
        elementName = value;
      }
    }

    public string DefaultValue
    {
      get
      {
        return defaultValue;
      }
      set
      {
        defaultValue = value;
      } 
    }
    #endregion

    public CssXmlElement CssXmlElement
    {
      get { return _cssXmlElement; }
      set { _cssXmlElement = value; }
    }


    public void SaveData()
    {
      // The parent window reads the current values back from this control; without a parent
      // nothing is stored.
      if (parentWindow != null)
        parentWindow.SaveCssValue(this);
    }

    public string Value
    {
      get
      {
        return acceptValue(false);
      }
      set
      {
        // Parses "width style colour", splitting at the first two spaces: "2px solid #ff0000"
        // gives wv "2px", st "solid", cv "#ff0000". With only "2px", st and cv stay empty, and
        // style index 0 ("none") is chosen. An empty string falls back to defaultValue.
        string value2 = value;
        if (value2 == string.Empty)
          value2 = defaultValue;
        int pos = value2.IndexOf(" ");
        string wv = value2;
        if (pos >= 0)
        {
          wv = value2.Substring(0, pos);
          value2 = value2.Remove(0, pos).Trim();
        }
        else
          value2 = string.Empty;
        string st = value2;
        pos = value2.IndexOf(" ");
        if (pos >= 0)
        {
          st = value2.Substring(0, pos);
          value2 = value2.Remove(0, pos).Trim();
        }
        string cv = value2;

        // Filling the editors raises their change events; the lock keeps those handlers from
        // saving half-set values, and the preview is shown once after unlocking.
        lockEvents();
        try
        {
          string wval = string.Empty;
          string wunit = string.Empty;
          // Digits and dots go to the number and every other character goes to the unit, wherever
          // they appear: "1.5em" gives "1.5" and "em".
          for (pos = 0; pos <= wv.Length - 1; pos++)
            if (".0123456789".IndexOf(wv[pos]) > -1)
              wval += wv[pos];
            else
              wunit += wv[pos];

          // fill line width
          wval = wval.Trim();
          wunit = wunit.Trim().ToLower();
          double wd;
          // An unparsable width, or one with no digits, becomes 0.
          if (!Double.TryParse(wval, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out wd))
            wd = 0;
          ceValue.Value = wd;

          // fill width unit
          cbUnits.SelectedItem = wunit;
          // An unknown or empty style keyword leaves selIdx at 0, so the style becomes "none".
          int selIdx = 0;
          for (pos = 0; pos <= BorderStyleValues.Length - 1; pos++)
            if (string.Compare(st, BorderStyleValues[pos], true) == 0)
            {
              selIdx = pos;
              break;
            }
          cbLineStyle.SelectedIndex = selIdx;

          cbColors.CssValue = cv;
        }
        finally
        {
          unlockEvents();
        }
        ShowPreview();
      }
    }

    /// <summary>
    /// Builds "width style colour". With no style selected, Math.Max turns index -1 into 0, giving
    /// "none". The preview variant uses the combo's preview form of the colour instead of its CSS
    /// form.
    /// </summary>
    private string acceptValue(bool forPreview)
    {
      System.Text.StringBuilder sb = new System.Text.StringBuilder();

      sb.Append(getWidthValue());
      sb.Append(" ");
      sb.Append(BorderStyleValues[Math.Max(cbLineStyle.SelectedIndex, 0)]);
      sb.Append(" ");
      if (!forPreview)
        sb.Append(cbColors.CssValue);
      else
        sb.Append(cbColors.CssValueForPreview);

      return sb.ToString();
    }

    private string getWidthValue()
    {
      // en-US formatting keeps a dot as the decimal separator whatever the UI culture is: 1.5 and
      // px give "1.5px". With no unit selected the bare number is returned.
      string wdth = ceValue.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US"));
      if (cbUnits.SelectedItem != null)
        wdth += cbUnits.SelectedItem.ToString();
      return wdth;
    }

    private string getText(string key)
    {
      return this.infrastructure.LanguageManager.GetString("Normal", "CssBorderSettingComponent." + key);
    }
    public void UpdateGUI()
    {
      // update all GUI elements with language strings
      lockEvents();
      try
      {
        transparentName = getText("TransparentColorName");

        this.infrastructure.LanguageManager.LocalizeControl("Normal", this, "CssBorderSettingComponent");
        this.cbColors.setInfrastructure(this.infrastructure);

        lblInfo.Text = this.infrastructure.LanguageManager.GetString(1556);
        lblLineStyle.Text = this.infrastructure.LanguageManager.GetString(1557);
        lblColor.Text = this.infrastructure.LanguageManager.GetString(1558);
        lblColorCode.Text = getText("lblColorCode");
        toolTip1.SetToolTip(chbTop, getText("chbTop.ToolTip"));
        toolTip1.SetToolTip(chbRight, getText("chbRight.ToolTip"));
        toolTip1.SetToolTip(chbBottom, getText("chbBottom.ToolTip"));
        toolTip1.SetToolTip(chbLeft, getText("chbLeft.ToolTip"));
        
        cbLineStyle.BeginUpdate();
        try
        {
          // Items must be added in BorderStyleValues order; the index, not the text, is what maps
          // to the CSS keyword.
          cbLineStyle.Items.Clear();
          cbLineStyle.Items.Add(EnumBorderStyle.None);
          cbLineStyle.Items.Add(EnumBorderStyle.Hidden);
          cbLineStyle.Items.Add(EnumBorderStyle.Dotted);
          cbLineStyle.Items.Add(EnumBorderStyle.Dashed);
          cbLineStyle.Items.Add(EnumBorderStyle.Solid);
          cbLineStyle.Items.Add(EnumBorderStyle.Double);
          cbLineStyle.Items.Add(EnumBorderStyle.Groove);
          cbLineStyle.Items.Add(EnumBorderStyle.Ridge);
          cbLineStyle.Items.Add(EnumBorderStyle.Inset);
          cbLineStyle.Items.Add(EnumBorderStyle.Outset);
          cbLineStyle.Items.Add(EnumBorderStyle.Inherit);
        }
        finally
        {
          cbLineStyle.EndUpdate();
        }
      }
      finally
      {
        unlockEvents();
      }
      
    }
    public void BeforeControlShow()
    {
      // The side check boxes apply only to the plain "border" element, matching OtherElements.
      pnlPosition.Visible = (ElementName.ToLower() == "border");
    }
    public void SetDefaultValue()
    {
      // The own value is set first, then each extra element gets its stored default, or an empty
      // string when none was stored.
      Value = defaultValue;
      if (otherDefaultValues != null)
      {
        foreach (string el in OtherElements)
        {
          string elVal = string.Empty;
          if (otherDefaultValues.ContainsKey(el))
            elVal = otherDefaultValues[el];
          SetElementValue(el, elVal);
        }
      }
    }
    private void ShowPreview()
    {
      // No preview is shown while editors are being filled programmatically.
      if (eventsLocked)
        return;

      // The parent window gets the first chance to preview the whole element; the locally
      // generated border snippet is used only when it returns false.
      if (parentWindow.ShowPreview(CssXmlElement))
        return;
      // The side selection becomes a "border-width: …" declaration only when not all four sides
      // are checked; otherwise msw stays empty.
      string msw = GetElementValue("border-width");
      if (!string.IsNullOrEmpty(msw))
        msw = "border-width: " + msw;
      string acv = acceptValue(true);
      string code = HTMLPreviewCodeGenerator.GenerateCodeForBorder(elementName, acv, msw);
      parentWindow.ShowPreview(code);
    }
    private enum EnumBorderStyle
    {
      None,
      Hidden,
      Dotted,
      Dashed,
      Solid,
      Double,
      Groove,
      Ridge,
      Inset,
      Outset,
      Inherit
    }
    private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (eventsLocked)
        return;
      SaveData();
      ShowPreview();
    }

    /// <summary>
    /// Orders colours by a weighted sum of differences: alpha weighs most, then hue and saturation,
    /// then brightness. Equal colours give 0, and the result is truncated to int.
    /// </summary>
    internal class HSB_ColorComparer : IComparer<Color>
    {
      #region IComparer Members

      public int Compare(Color c1, Color c2)
      {
        int alphaDiff = c1.A - c2.A;
        float hueDiff = c1.GetHue() - c2.GetHue();
        float saturationDiff = c1.GetSaturation() - c2.GetSaturation();
        float brightnessDiff = c1.GetBrightness() - c2.GetBrightness();
        return (int)(((((alphaDiff * 360 + hueDiff + saturationDiff) * 255) + brightnessDiff) * 255));
      }
      #endregion
    }

    private void cbLineStyle_Format(object sender, ListControlConvertEventArgs e)
    {
      string s = string.Empty;
      // The combo holds EnumBorderStyle values, so each item casts back to the enum and is shown
      // as localized text.
      switch ((EnumBorderStyle)e.ListItem)
      {
        case EnumBorderStyle.None:
          s = infrastructure.LanguageManager.GetString(1545);
          break;
        case EnumBorderStyle.Hidden:
          s = infrastructure.LanguageManager.GetString(1546);
          break;
        case EnumBorderStyle.Dotted:
          s = infrastructure.LanguageManager.GetString(1547);
          break;
        case EnumBorderStyle.Dashed:
          s = infrastructure.LanguageManager.GetString(1548);
          break;
        case EnumBorderStyle.Solid:
          s = infrastructure.LanguageManager.GetString(1549);
          break;
        case EnumBorderStyle.Double:
          s = infrastructure.LanguageManager.GetString(1550);
          break;
        case EnumBorderStyle.Groove:
          s = infrastructure.LanguageManager.GetString(1551);
          break;
        case EnumBorderStyle.Ridge:
          s = infrastructure.LanguageManager.GetString(1552);
          break;
        case EnumBorderStyle.Inset:
          s = infrastructure.LanguageManager.GetString(1553);
          break;
        case EnumBorderStyle.Outset:
          s = infrastructure.LanguageManager.GetString(1554);
          break;
        case EnumBorderStyle.Inherit:
          s = infrastructure.LanguageManager.GetString(1555);
          break;
      }
      e.Value = s;
    }

    public event EventHandler CustomColorsChanged;

    private void RaiseCustomColorsChanged()
    {
      if (CustomColorsChanged != null)
        CustomColorsChanged(this, EventArgs.Empty);
    }

    private void colorValueChanged()
    {
      if (eventsLocked)
        return;
      SaveData();
      ShowPreview();
    }

    private void cbLineStyle_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (eventsLocked)
        return;
      SaveData();
      ShowPreview();
    }

    private bool eventsLocked
    {
      get
      {
        return eventsLock > 0;
      }
    }

    private void lockEvents()
    {
      eventsLock++;
    }

    private void unlockEvents()
    {
      if (eventsLock > 0)
        eventsLock--;
    }

    /// <summary>
    /// Wired to both OnValueChanged and TextChanged. The lock stops the assignments below from
    /// calling this handler again.
    /// </summary>
    private void ceValue_OnValueChanged_1(object sender, EventArgs e)
    {
      if (eventsLocked)
        return;
      CurrencyEdit ce;
      ce = sender as CurrencyEdit;
      lockEvents();
      try
      {
        try
        {
          // Copies the edited value into Value unless CurrentValue equals int.MinValue.
          if (ce.Value != ce.CurrentValue && ce.CurrentValue != int.MinValue)
            ce.Value = ce.CurrentValue;
          // A positive width with nothing selected gets the first unit and first style, so
          // acceptValue yields a usable value, e.g. 2 gives "2px none …".
          if (ce.Value > 0 && cbUnits.SelectedIndex == -1)
            cbUnits.SelectedIndex = 0;
          if (ce.Value > 0 && cbLineStyle.SelectedIndex == -1)
            cbLineStyle.SelectedIndex = 0;

        }
        catch
        {
        }
      }
      finally
      {
        unlockEvents();
      }
      // Saving and preview run after unlocking, once per user edit.
      SaveData();
      ShowPreview();
    }


    private void ceValue_TextChanged(object sender, EventArgs e)
    {
    }


    #region ICssGroupSettingsClientComponent Members

    public string[] OtherElements
    {
      get
      {
        // Only the plain "border" element carries an extra border-width element; single-side
        // elements have none.
        if (ElementName.ToLower() == "border")
          return new string[] { "border-width" };
        return new string[] { };
      }
    }

    public void SetElementValue(string element, string value)
    {
      lockEvents();
      try
      {
        if (element == "border-width")
        {
          // A single-size width value checks all four sides; otherwise each side is checked only
          // when its size is not zero.
          BorderWidthValue wv = new BorderWidthValue(value);
          if (wv.IsOneSize)
          {
            chbTop.Checked = true;
            chbRight.Checked = true;
            chbBottom.Checked = true;
            chbLeft.Checked = true;
          }
          else
          {
            chbTop.Checked = !BorderWidthValue.IsZero(wv.TopSize);
            chbRight.Checked = !BorderWidthValue.IsZero(wv.RightSize);
            chbBottom.Checked = !BorderWidthValue.IsZero(wv.BottomSize);
            chbLeft.Checked = !BorderWidthValue.IsZero(wv.LeftSize);
          }
        }
      }
      finally
      {
        unlockEvents();
      }
    }

    public void SetElementDefaultValue(string element, string value)
    {
      // Adds the element or replaces its stored default; the dictionary is created on first use.
      if (otherDefaultValues == null)
        otherDefaultValues = new Dictionary<string, string>();
      if (otherDefaultValues.ContainsKey(element))
        otherDefaultValues[element] = value;
      else
        otherDefaultValues.Add(element, value);
    }

    public string GetElementValue(string element)
    {
      if (ElementName.ToLower() == "border" && element == "border-width")
      {
        // With all four sides checked the border shorthand already covers every side, so no
        // border-width is emitted.
        if (chbTop.Checked && chbRight.Checked && chbBottom.Checked && chbLeft.Checked)
        {
          return string.Empty;
        }
        else
        {
          // Sides follow CSS order top, right, bottom, left, with "0" for unchecked sides: width
          // 2px with top and bottom checked gives "2px 0 2px 0".
          string wv = getWidthValue();
          string v = string.Empty;
          if (chbTop.Checked)
            v += wv;
          else
            v += "0";
          v += " ";
          if (chbRight.Checked)
            v += wv;
          else
            v += "0";
          v += " ";
          if (chbBottom.Checked)
            v += wv;
          else
            v += "0";
          v += " ";
          if (chbLeft.Checked)
            v += wv;
          else
            v += "0";
          return v;
        }
      }
      return string.Empty;
    }

    #endregion

    private void chbTop_CheckedChanged(object sender, EventArgs e)
    {
      if (eventsLocked)
        return;
      SaveData();
      ShowPreview();
    }

    private string appendValue(string originalValue, string elementName, string value)
    {
      string v = originalValue;
      // Empty values are skipped, and "; " is added only between two non-empty parts.
      if (!string.IsNullOrEmpty(v) && !string.IsNullOrEmpty(value))
        v += "; ";
      if (!string.IsNullOrEmpty(value))
        v += elementName + ": " + value;
      return v;
    }

    public string getAllCss(bool forPreview)
    {
      // Joins the own value and the extra elements into one declaration list, e.g. "border: 2px
      // solid #ff0000; border-width: 2px 0 2px 0".
      string value = string.Empty;
      string ownValue = acceptValue(forPreview);
      value = appendValue(value, ElementName, ownValue);
      foreach (string el in OtherElements)
      {
        value = appendValue(value, el, GetElementValue(el));
      }
      return value;
    }

    public bool TransparentEnabled
    {
      get
      {
        return false;
      }
      set
      {
        // The setter is forwarded to the colour combo.
        cbColors.TransparentEnabled = value;
      }
    }

    public string FallBackValue
    {
      get
      {
        return string.Empty;
      }
    }

    public string[] FallBackValues
    {
      get
      {
        // FallBackValue is always empty here, so this returns null.
        string fv = FallBackValue;
        if (!string.IsNullOrEmpty(fv))
          return new string[] { fv };
        return null;
      }
    }

    public bool AutoEnabled
    {
      get
      {
        return false;
      }
      set
      {
      }
    }

    public NamedColorList CustomColors
    {
      get { return _customColors; }
      set 
      {
        // Stored here and handed to the colour combo, which shows these colours.
        _customColors = value;
        cbColors.CustomColors = value; 
      }
    }

    public List<DerivedNamedColor> PredefinedColors
    {
      get { return _predefinedColors; }
      set 
      {
        _predefinedColors = value;
        cbColors.PredefinedColors = value; 
      }
    }

    private void Border_KeyDown(object sender, KeyEventArgs e)
    {
      // Escape that no child control handled returns focus to the parent window.
      if ((e.KeyCode == Keys.Escape) && (!e.Handled))
      {
        parentWindow.SelectParent();
        e.Handled = true;
      }
    }

    protected override bool ProcessKeyPreview(ref Message m)
    {
      // Builds key data from WParam plus the current modifiers; only Escape on a WM_KEYDOWN
      // message is acted on.
      KeyEventArgs keyEvent = new KeyEventArgs(((Keys)(int)(long)m.WParam) | ModifierKeys);
      if (keyEvent.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
      {
        if (this.ActiveControl != null)
        {
          bool doInvoke = true;
          // While a combo box list is dropped down, Escape is left to the combo so it closes the
          // list first.
          if (this.ActiveControl is ComboBox)
          {
            ComboBox cb = this.ActiveControl as ComboBox;
            if (cb.DroppedDown)
              doInvoke = false;
          }
          if (doInvoke)
          {
            keyEvent.SuppressKeyPress = true;
            keyEvent.Handled = true;
            if (keyEvent.SuppressKeyPress)
            {
              // Removes the character messages queued for this Escape, so they are not delivered
              // after focus moves.
              RemovePendingMessages(WM_CHAR, WM_CHAR);
              RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
              RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
            }
            if (keyEvent.Handled)
            {
              // Returning true marks the key as processed, so base preview handling is skipped.
              parentWindow.SelectParent();
              return keyEvent.Handled;
            }
          }
        }
      }

      return base.ProcessKeyPreview(ref m);
    }

    private void RemovePendingMessages(int msgMin, int msgMax)
    {
      // Reading Handle on a disposed control would fail, so a disposed control returns early.
      if (IsDisposed)
      {
        return;
      }
      MSG msg = new MSG();
      // Removes every queued message in the range for this window until none remain.
      while (PeekMessage(ref msg, new HandleRef(this, this.Handle), msgMin, msgMax, 1))
      {
      }
    }

  }
}
