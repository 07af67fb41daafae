/*
 * A WinForms editor for CSS padding, with one value field and unit list, plus a panel of right,
 * bottom and left fields that is shown only when the element name has no '-'. The Value setter
 * parses a padding string of one, two or four space-separated tokens into the fields, and the
 * getter rebuilds the string from them. Every value field and unit list feeds two shared handlers,
 * which save through the parent window and then refresh the preview. An integer lock counter mutes
 * those handlers while code fills the fields, so loading a value does not save it back. UpdateGUI
 * needs Infrastructure set before it runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
  
  /// <summary>
  /// Every name in this list contains '-', and an element name of that form makes UpdateGUI hide
  /// the side panel and makes Value read only the main field.
  /// </summary>
  [CssElementIdentifier("-Padding, -Padding-Left, -Padding-Bottom, -Padding-Top, -Padding-Right")]
  public class Padding : UserControl, ICssSettingsClientComponent
  {
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// All four value fields are wired to the same handler for both OnValueChanged and TextChanged,
    /// so typing alone triggers a save and a preview, and all four unit lists share one selection
    /// handler.
    /// </summary>
    private void InitializeComponent()
    {
      this.cbUnits = new System.Windows.Forms.ComboBox();
      this.ceValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
      this.lblInfo = new System.Windows.Forms.Label();
      this.cbRightUnits = new System.Windows.Forms.ComboBox();
      this.ceRightValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
      this.lblRightInfo = new System.Windows.Forms.Label();
      this.cbBottomUnits = new System.Windows.Forms.ComboBox();
      this.ceBottomValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
      this.lblBottomInfo = new System.Windows.Forms.Label();
      this.cbLeftUnits = new System.Windows.Forms.ComboBox();
      this.ceLeftValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
      this.lblLeftInfo = new System.Windows.Forms.Label();
      this.pnlDesktop = new System.Windows.Forms.Panel();
      this.pnlDesktop.SuspendLayout();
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
      this.cbUnits.Location = new System.Drawing.Point(54, 23);
      this.cbUnits.Name = "cbUnits";
      this.cbUnits.Size = new System.Drawing.Size(46, 21);
      this.cbUnits.TabIndex = 1;
      this.cbUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
      // 
      // ceValue
      // 
      this.ceValue.AutoUpdateInterval = 1500;
      this.ceValue.AutoUpdateValue = false;
      this.ceValue.CurrencyFormat = "{0}";
      this.ceValue.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ceValue.IgnoreDecimalSeparator = false;
      this.ceValue.Location = new System.Drawing.Point(6, 23);
      this.ceValue.MaxLength = 20;
      this.ceValue.MinusValueEnabled = false;
      this.ceValue.Name = "ceValue";
      this.ceValue.NullString = "(nezadáno)";
      this.ceValue.NumberFormat = "#,##0.00";
      this.ceValue.Size = new System.Drawing.Size(42, 20);
      this.ceValue.TabIndex = 0;
      this.ceValue.Text = "0";
      this.ceValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ceValue.TruncateNumberFormat = "#,##0.";
      this.ceValue.Value = 0;
      this.ceValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
      this.ceValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
      // 
      // lblInfo
      // 
      this.lblInfo.AutoSize = true;
      this.lblInfo.Location = new System.Drawing.Point(3, 6);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Size = new System.Drawing.Size(25, 13);
      this.lblInfo.TabIndex = 7;
      this.lblInfo.Text = "Info";
      // 
      // cbRightUnits
      // 
      this.cbRightUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbRightUnits.FormattingEnabled = true;
      this.cbRightUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
      this.cbRightUnits.Location = new System.Drawing.Point(48, 17);
      this.cbRightUnits.Name = "cbRightUnits";
      this.cbRightUnits.Size = new System.Drawing.Size(46, 21);
      this.cbRightUnits.TabIndex = 3;
      this.cbRightUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
      // 
      // ceRightValue
      // 
      this.ceRightValue.AutoUpdateInterval = 1500;
      this.ceRightValue.AutoUpdateValue = false;
      this.ceRightValue.CurrencyFormat = "{0}";
      this.ceRightValue.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ceRightValue.IgnoreDecimalSeparator = false;
      this.ceRightValue.Location = new System.Drawing.Point(0, 17);
      this.ceRightValue.MaxLength = 20;
      this.ceRightValue.MinusValueEnabled = false;
      this.ceRightValue.Name = "ceRightValue";
      this.ceRightValue.NullString = "(nezadáno)";
      this.ceRightValue.NumberFormat = "#,##0.00";
      this.ceRightValue.Size = new System.Drawing.Size(42, 20);
      this.ceRightValue.TabIndex = 2;
      this.ceRightValue.Text = "0";
      this.ceRightValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ceRightValue.TruncateNumberFormat = "#,##0.";
      this.ceRightValue.Value = 0;
      this.ceRightValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
      this.ceRightValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
      // 
      // lblRightInfo
      // 
      this.lblRightInfo.AutoSize = true;
      this.lblRightInfo.Location = new System.Drawing.Point(0, 0);
      this.lblRightInfo.Name = "lblRightInfo";
      this.lblRightInfo.Size = new System.Drawing.Size(25, 13);
      this.lblRightInfo.TabIndex = 10;
      this.lblRightInfo.Text = "Info";
      // 
      // cbBottomUnits
      // 
      this.cbBottomUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbBottomUnits.FormattingEnabled = true;
      this.cbBottomUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
      this.cbBottomUnits.Location = new System.Drawing.Point(48, 59);
      this.cbBottomUnits.Name = "cbBottomUnits";
      this.cbBottomUnits.Size = new System.Drawing.Size(46, 21);
      this.cbBottomUnits.TabIndex = 5;
      this.cbBottomUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
      // 
      // ceBottomValue
      // 
      this.ceBottomValue.AutoUpdateInterval = 1500;
      this.ceBottomValue.AutoUpdateValue = false;
      this.ceBottomValue.CurrencyFormat = "{0}";
      this.ceBottomValue.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ceBottomValue.IgnoreDecimalSeparator = false;
      this.ceBottomValue.Location = new System.Drawing.Point(0, 59);
      this.ceBottomValue.MaxLength = 20;
      this.ceBottomValue.MinusValueEnabled = false;
      this.ceBottomValue.Name = "ceBottomValue";
      this.ceBottomValue.NullString = "(nezadáno)";
      this.ceBottomValue.NumberFormat = "#,##0.00";
      this.ceBottomValue.Size = new System.Drawing.Size(42, 20);
      this.ceBottomValue.TabIndex = 4;
      this.ceBottomValue.Text = "0";
      this.ceBottomValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ceBottomValue.TruncateNumberFormat = "#,##0.";
      this.ceBottomValue.Value = 0;
      this.ceBottomValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
      this.ceBottomValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
      // 
      // lblBottomInfo
      // 
      this.lblBottomInfo.AutoSize = true;
      this.lblBottomInfo.Location = new System.Drawing.Point(0, 42);
      this.lblBottomInfo.Name = "lblBottomInfo";
      this.lblBottomInfo.Size = new System.Drawing.Size(25, 13);
      this.lblBottomInfo.TabIndex = 13;
      this.lblBottomInfo.Text = "Info";
      // 
      // cbLeftUnits
      // 
      this.cbLeftUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbLeftUnits.FormattingEnabled = true;
      this.cbLeftUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
      this.cbLeftUnits.Location = new System.Drawing.Point(48, 101);
      this.cbLeftUnits.Name = "cbLeftUnits";
      this.cbLeftUnits.Size = new System.Drawing.Size(46, 21);
      this.cbLeftUnits.TabIndex = 7;
      this.cbLeftUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
      // 
      // ceLeftValue
      // 
      this.ceLeftValue.AutoUpdateInterval = 1500;
      this.ceLeftValue.AutoUpdateValue = false;
      this.ceLeftValue.CurrencyFormat = "{0}";
      this.ceLeftValue.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ceLeftValue.IgnoreDecimalSeparator = false;
      this.ceLeftValue.Location = new System.Drawing.Point(0, 101);
      this.ceLeftValue.MaxLength = 20;
      this.ceLeftValue.MinusValueEnabled = false;
      this.ceLeftValue.Name = "ceLeftValue";
      this.ceLeftValue.NullString = "(nezadáno)";
      this.ceLeftValue.NumberFormat = "#,##0.00";
      this.ceLeftValue.Size = new System.Drawing.Size(42, 20);
      this.ceLeftValue.TabIndex = 6;
      this.ceLeftValue.Text = "0";
      this.ceLeftValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ceLeftValue.TruncateNumberFormat = "#,##0.";
      this.ceLeftValue.Value = 0;
      this.ceLeftValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
      this.ceLeftValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
      // 
      // lblLeftInfo
      // 
      this.lblLeftInfo.AutoSize = true;
      this.lblLeftInfo.Location = new System.Drawing.Point(0, 84);
      this.lblLeftInfo.Name = "lblLeftInfo";
      this.lblLeftInfo.Size = new System.Drawing.Size(25, 13);
      this.lblLeftInfo.TabIndex = 16;
      this.lblLeftInfo.Text = "Info";
      // 
      // pnlDesktop
      // 
      this.pnlDesktop.BackColor = System.Drawing.Color.Transparent;
      this.pnlDesktop.Controls.Add(this.cbLeftUnits);
      this.pnlDesktop.Controls.Add(this.ceLeftValue);
      this.pnlDesktop.Controls.Add(this.cbBottomUnits);
      this.pnlDesktop.Controls.Add(this.ceBottomValue);
      this.pnlDesktop.Controls.Add(this.ceRightValue);
      this.pnlDesktop.Controls.Add(this.cbRightUnits);
      this.pnlDesktop.Controls.Add(this.lblRightInfo);
      this.pnlDesktop.Controls.Add(this.lblBottomInfo);
      this.pnlDesktop.Controls.Add(this.lblLeftInfo);
      this.pnlDesktop.Location = new System.Drawing.Point(6, 45);
      this.pnlDesktop.Name = "pnlDesktop";
      this.pnlDesktop.Size = new System.Drawing.Size(174, 128);
      this.pnlDesktop.TabIndex = 19;
      // 
      // Padding
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.Controls.Add(this.pnlDesktop);
      this.Controls.Add(this.cbUnits);
      this.Controls.Add(this.ceValue);
      this.Controls.Add(this.lblInfo);
      this.Name = "Padding";
      this.Size = new System.Drawing.Size(320, 182);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Padding_KeyDown);
      this.pnlDesktop.ResumeLayout(false);
      this.pnlDesktop.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ComboBox cbUnits;
    private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceValue;
    private System.Windows.Forms.Label lblInfo;
    private System.Windows.Forms.ComboBox cbRightUnits;
    private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceRightValue;
    private System.Windows.Forms.Label lblRightInfo;
    private System.Windows.Forms.ComboBox cbBottomUnits;
    private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceBottomValue;
    private System.Windows.Forms.Label lblBottomInfo;
    private System.Windows.Forms.ComboBox cbLeftUnits;
    private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceLeftValue;
    private System.Windows.Forms.Label lblLeftInfo;
    /// <summary>
    /// Holds the right, bottom and left editors, while the main field outside it stands for the top
    /// side, or for the only side.
    /// </summary>
    private System.Windows.Forms.Panel pnlDesktop;
    
    #region Locking
    /// <summary>
    /// This is a nesting counter rather than a flag, so inner lock and unlock pairs cannot clear an
    /// outer lock, and unlocking at zero leaves it at zero.
    /// </summary>
    private int eventsLock = 0;
    
    public Padding()
    {
      InitializeComponent();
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

    private bool eventsLocked()
    {
      return eventsLock > 0;
    }
    #endregion

    #region ICssSettingsClientComponent Members
    public System.Windows.Forms.UserControl Control
    {
      get
      {
        return this;
      }
    }

    private DesignerInfrastructure infrastructure;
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
    
    private ICssSettingsParentWindow parentWindow;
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

    private string styleName;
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

    private string defaultValue;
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

    private string elementName;
    public string ElementName
    {
      get { return elementName; }
      set { elementName = value; }
    }

    private LayoutModule.CssXmlElement cssXmlElement;
    public LayoutModule.CssXmlElement CssXmlElement 
    { 
      get { return cssXmlElement; } 
      set { cssXmlElement = value; } 
    }

    /// <summary>
    /// Passes this control itself to the parent, which reads from it what it stores, and does
    /// nothing when no parent window is set.
    /// </summary>
    public void SaveData()
    {
      if (parentWindow != null)
        parentWindow.SaveCssValue(this);
    }

    /// <summary>
    /// Digits and '.' go to the number and every other character goes to the unit, and the number
    /// is parsed with en-US rules so '.' is the decimal point under any UI culture. For example
    /// "12.5EM" gives 12.5 and "em", while "10" gives 10 and "px". A token with no digits gives 0.
    /// </summary>
    private void GetNumberAndUnit(string input, out double number, out string unit)
    {
      string temporaryResult = string.Empty;
      unit = string.Empty;

      for (int i = 0; i <= input.Length - 1; i++)
        if(".0123456789".IndexOf(input[i]) > -1)
          temporaryResult += input[i];
        else
          unit += input[i];

      temporaryResult = temporaryResult.Trim();
      unit = unit.Trim().ToLower();

      if (!double.TryParse(temporaryResult, NumberStyles.Float, CultureInfo.GetCultureInfo("en-US"), out number))
        number = 0;

      if (unit == string.Empty)
        unit = "px";
    }

    /// <summary>
    /// A null field counts as 0 and a zero value drops its unit, so 0 with "em" selected gives "0".
    /// A value of 5 with no unit selected gives "5px".
    /// </summary>
    private string getValueAsString(CurrencyEdit ceValue, ComboBox cbUnits)
    {
      string units = cbUnits.SelectedItem == null ? "px" : cbUnits.SelectedItem.ToString();
      double result = 0;
      if (!ceValue.IsNull())
        result = ceValue.Value;
      if (result == 0)
      {
        units = string.Empty;
      }

      CultureInfo invCulture = CultureInfo.GetCultureInfo("en-US");

      return result.ToString(invCulture) + units;
    }

    /// <summary>
    /// Returns empty only when all four fields are null. Otherwise it always writes four tokens in
    /// top, right, bottom, left order, with null fields written as "0", as in "5px 0 10em 0".
    /// </summary>
    private string acceptAllValues()
    {
      if (ceValue.IsNull() && ceLeftValue.IsNull() && ceBottomValue.IsNull() && ceRightValue.IsNull())
        return string.Empty;

      string format = "{0} {1} {2} {3}";
      return string.Format(format, getValueAsString(ceValue, cbUnits),
        getValueAsString(ceRightValue, cbRightUnits),
        getValueAsString(ceBottomValue, cbBottomUnits),
        getValueAsString(ceLeftValue, cbLeftUnits));
    }

    public string Value
    {
      get
      {
        CultureInfo invCulture = CultureInfo.GetCultureInfo("en-US");

        // An element name containing '-' stands for one side, so only the main field is read. In
        // that path a zero keeps its unit, and a missing unit selection is written as "px".
        if (elementName.IndexOf('-') > -1)
          return ceValue.Value.ToString(invCulture) + (cbUnits.SelectedItem == null ? "px" : cbUnits.SelectedItem.ToString());
        else
          return acceptAllValues(); 
      }
      // One token sets all four sides, two tokens set top and bottom from the first and right and
      // left from the second, and four go in top, right, bottom, left order. Any other count
      // leaves the fields as they were. The lock keeps the field events from saving while values
      // are written.
      set
      {
        lockEvents();
        try
        {
          string[] values;
          double number;
          string units;

          values = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

          if (values.Length == 1)
          {
            units = string.Empty;
            GetNumberAndUnit(values[0], out number, out units);

            ceValue.Value = ceRightValue.Value = ceBottomValue.Value = ceLeftValue.Value = number;
            cbUnits.SelectedItem = cbBottomUnits.SelectedItem = cbLeftUnits.SelectedItem = cbRightUnits.SelectedItem = units;
          }
          else if (values.Length == 2)
          {
            units = string.Empty;
            GetNumberAndUnit(values[0], out number, out units);
            ceValue.Value = ceBottomValue.Value = number;
            cbUnits.SelectedItem = cbBottomUnits.SelectedItem = units;
            GetNumberAndUnit(values[1], out number, out units);
            ceLeftValue.Value = ceRightValue.Value = number;
            cbLeftUnits.SelectedItem = cbRightUnits.SelectedItem = units;
          }
          else if (values.Length == 4)
          {
            units = string.Empty;
            GetNumberAndUnit(values[0], out number, out units);
            ceValue.Value = number;
            cbUnits.SelectedItem = units;
            GetNumberAndUnit(values[1], out number, out units);
            ceRightValue.Value = number;
            cbRightUnits.SelectedItem = units;
            GetNumberAndUnit(values[2], out number, out units);
            ceBottomValue.Value = number;
            cbBottomUnits.SelectedItem = units;
            GetNumberAndUnit(values[3], out number, out units);
            ceLeftValue.Value = number;
            cbLeftUnits.SelectedItem = units;
          }
        }
        finally
        {
          unlockEvents();
        }
        // Runs after the lock is released, so the preview is drawn unless an outer lock is still
        // held.
        ShowPreview();
      }
    }

    /// <summary>
    /// With a null element name this takes the four-side branch and shows the panel.
    /// </summary>
    public void UpdateGUI()
    {
      lockEvents();
      try
      {
        if ((elementName != null) && (elementName.IndexOf('-') > -1))
        {
          lblInfo.Text = infrastructure.LanguageManager.GetString(StringId.CssPadding);
          pnlDesktop.Visible = false;
        }
        else
        {
          lblInfo.Text = infrastructure.LanguageManager.GetString(StringId.CssPaddingAll);
          lblRightInfo.Text = infrastructure.LanguageManager.GetString(StringId.CssPaddingRight);
          lblBottomInfo.Text = infrastructure.LanguageManager.GetString(StringId.CssPaddingBottom);
          lblLeftInfo.Text = infrastructure.LanguageManager.GetString(StringId.CssPaddingLeft);
          pnlDesktop.Visible = true;
        }
      }
      finally
      {
        unlockEvents();
      }
    }

    public void BeforeControlShow()
    {
    }

    /// <summary>
    /// The setter fills the fields without saving, so SaveData must follow it to store the default.
    /// </summary>
    public void SetDefaultValue()
    {
      Value = defaultValue;
      SaveData();
      ShowPreview();
    }
    #endregion

    /// <summary>
    /// Does nothing while events are locked. When the parent reports that it has previewed the CSS
    /// element itself, no padding HTML is generated. Otherwise the generated code is built from the
    /// current Value string.
    /// </summary>
    private void ShowPreview()
    {
      if (eventsLocked())
        return;
      if (parentWindow.ShowPreview(CssXmlElement))
        return;

      parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForPadding(elementName, Value));
    }

    #region Events Handling
    /// <summary>
    /// After a change, a CurrentValue that differs from Value is copied into Value, unless it
    /// equals Int32.MinValue. The lock stops that assignment from re-entering this handler, and any
    /// exception from the copy is swallowed so that saving and previewing still run.
    /// </summary>
    private void ceValue_OnValueChanged(object sender, EventArgs e)
    {
      if (eventsLocked())
        return;

      CurrencyEdit control = sender as CurrencyEdit;

      lockEvents();
      try
      {
        try
        {
          if (control.Value != control.CurrentValue && control.CurrentValue != Int32.MinValue)
            control.Value = control.CurrentValue;
        }
        catch
        { }
      }
      finally
      {
        unlockEvents();
      }

      SaveData();
      ShowPreview();
    }

    /// <summary>
    /// All four unit lists use this handler, so a change to any side saves and previews the whole
    /// value.
    /// </summary>
    private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (eventsLocked())
        return;
      
      SaveData();
      ShowPreview();
    }

    /// <summary>
    /// Only an Escape key that is not already handled is passed on, and it is then marked handled
    /// so it does not propagate further.
    /// </summary>
    private void Padding_KeyDown(object sender, KeyEventArgs e)
    {
      if ((e.KeyCode == Keys.Escape) && (!e.Handled))
      {
        parentWindow.SelectParent();
        e.Handled = true;
      }
    }
    #endregion

    
  }
}
