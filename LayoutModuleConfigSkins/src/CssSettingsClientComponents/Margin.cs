/*
 * A WinForms user control that edits CSS margin and padding values, either one side or the
 * four-side shorthand. The Value setter splits a space-separated CSS string into four numeric
 * editors and four unit boxes, and the getter rebuilds the string in top, right, bottom, left
 * order with en-US number formatting. All editors and unit boxes share two change handlers, which
 * save through the parent window and refresh a preview. A counter-based events lock silences those
 * handlers during programmatic updates. Escape is intercepted to move selection back to the
 * parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
  /// <summary>
  /// The side-specific names in this list contain a hyphen, and HasOneValue uses that hyphen to
  /// switch the control into single-value mode.
  /// </summary>
  [CssElementIdentifier("Margin, Margin-Left, Margin-Bottom, Margin-Top, Margin-Right, Padding, Padding-Left, Padding-Bottom, Padding-Top, Padding-Right")]
  public class Margin : UserControl, ICssSettingsClientComponent
  {
    /// <summary>
    /// ProcessKeyPreview compares incoming messages against WM_KEYDOWN, and RemovePendingMessages
    /// drains the character messages declared below.
    /// </summary>
    private const int WM_KEYDOWN = 256; // Key down
    private const int VK_ESCAPE = 27; // ESC key

    private const int WM_KEYUP = 257; // Key up
    private const int WM_CHAR = 258; // WM_CHAR is a WIN32 message: http://msdn.microsoft.com/en-us/library/ms646276(VS.85).aspx
    private const int WM_SYSCHAR = 262; // WM_SYSCHAR is a WIN32 message: http://msdn.microsoft.com/en-us/library/ms646276(VS.85).aspx
    private const int WM_SYSKEYDOWN = 260; // WM_SYSKEYDOWN is a WIN32 message: http://msdn.microsoft.com/en-us/library/ms646276(VS.85).aspx
    private const int WM_SYSKEYUP = 261; // WM_SYSKEYUP is a WIN32 message: http://msdn.microsoft.com/en-us/library/ms646276(VS.85).aspx

    private const int WM_IME_CHAR = 646;  // Microsoft IME message

    /// <summary>
    /// The top editor and unit box; in single-value mode they are the only visible inputs and
    /// supply the whole Value.
    /// </summary>
    private System.Windows.Forms.ComboBox cbUnits;
    private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceValue;
    private System.Windows.Forms.Label lblInfo;
    private System.Windows.Forms.Panel pnlDesktop;
    private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceRightValue;
    private System.Windows.Forms.ComboBox cbLeftUnits;
    private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceLeftValue;
    private System.Windows.Forms.ComboBox cbRightUnits;
    private System.Windows.Forms.ComboBox cbBottomUnits;
    private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceBottomValue;
    private System.Windows.Forms.Label lblRightInfo;
    private System.Windows.Forms.Label lblBottomInfo;
    private System.Windows.Forms.Label lblLeftInfo;
    /// <summary>
    /// Holds the right, bottom and left inputs; UpdateGUI hides it in single-value mode.
    /// </summary>
    private System.Windows.Forms.Panel pnlOtherValues;
    private System.Windows.Forms.Panel pnlTop;

    private DesignerInfrastructure infrastructure;
    private ICssSettingsParentWindow parentWindow;
    private string styleName;
    private string defaultValue;
    private string elementName;
    /// <summary>
    /// Backs CssXmlElement; ShowPreview offers it to the parent window before generating its own
    /// preview.
    /// </summary>
    private Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement cz;

    /// <summary>
    /// Used with the remove flag to discard queued messages for this window.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    private static extern bool PeekMessage([System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out] ref MSG msg, System.Runtime.InteropServices.HandleRef hwnd, int msgMin, int msgMax, int remove);

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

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
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.cbUnits = new System.Windows.Forms.ComboBox();
      this.ceValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
      this.lblInfo = new System.Windows.Forms.Label();
      this.pnlDesktop = new System.Windows.Forms.Panel();
      this.pnlTop = new System.Windows.Forms.Panel();
      this.pnlOtherValues = new System.Windows.Forms.Panel();
      this.ceBottomValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
      this.ceRightValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
      this.ceLeftValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
      this.lblRightInfo = new System.Windows.Forms.Label();
      this.lblLeftInfo = new System.Windows.Forms.Label();
      this.lblBottomInfo = new System.Windows.Forms.Label();
      this.cbLeftUnits = new System.Windows.Forms.ComboBox();
      this.cbBottomUnits = new System.Windows.Forms.ComboBox();
      this.cbRightUnits = new System.Windows.Forms.ComboBox();
      this.pnlDesktop.SuspendLayout();
      this.pnlTop.SuspendLayout();
      this.pnlOtherValues.SuspendLayout();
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
      this.cbUnits.Location = new System.Drawing.Point(47, 21);
      this.cbUnits.Name = "cbUnits";
      this.cbUnits.Size = new System.Drawing.Size(36, 21);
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
      this.ceValue.Location = new System.Drawing.Point(3, 21);
      this.ceValue.MaxLength = 20;
      this.ceValue.MinusValueEnabled = true;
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
      this.lblInfo.Location = new System.Drawing.Point(0, 4);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Size = new System.Drawing.Size(25, 13);
      this.lblInfo.TabIndex = 7;
      this.lblInfo.Text = "Info";
      // 
      // pnlDesktop
      // 
      this.pnlDesktop.AutoScroll = true;
      this.pnlDesktop.BackColor = System.Drawing.Color.Transparent;
      this.pnlDesktop.Controls.Add(this.pnlTop);
      this.pnlDesktop.Controls.Add(this.pnlOtherValues);
      this.pnlDesktop.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlDesktop.Location = new System.Drawing.Point(0, 0);
      this.pnlDesktop.Name = "pnlDesktop";
      this.pnlDesktop.Size = new System.Drawing.Size(306, 116);
      this.pnlDesktop.TabIndex = 20;
      this.pnlDesktop.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlDesktop_Paint);
      this.pnlDesktop.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnlDesktop_MouseDoubleClick);
      // 
      // pnlTop
      // 
      this.pnlTop.Controls.Add(this.ceValue);
      this.pnlTop.Controls.Add(this.cbUnits);
      this.pnlTop.Controls.Add(this.lblInfo);
      this.pnlTop.Location = new System.Drawing.Point(91, 4);
      this.pnlTop.Name = "pnlTop";
      this.pnlTop.Size = new System.Drawing.Size(89, 46);
      this.pnlTop.TabIndex = 20;
      // 
      // pnlOtherValues
      // 
      this.pnlOtherValues.Controls.Add(this.ceBottomValue);
      this.pnlOtherValues.Controls.Add(this.ceRightValue);
      this.pnlOtherValues.Controls.Add(this.ceLeftValue);
      this.pnlOtherValues.Controls.Add(this.lblRightInfo);
      this.pnlOtherValues.Controls.Add(this.lblLeftInfo);
      this.pnlOtherValues.Controls.Add(this.lblBottomInfo);
      this.pnlOtherValues.Controls.Add(this.cbLeftUnits);
      this.pnlOtherValues.Controls.Add(this.cbBottomUnits);
      this.pnlOtherValues.Controls.Add(this.cbRightUnits);
      this.pnlOtherValues.Location = new System.Drawing.Point(3, 34);
      this.pnlOtherValues.Name = "pnlOtherValues";
      this.pnlOtherValues.Size = new System.Drawing.Size(281, 76);
      this.pnlOtherValues.TabIndex = 19;
      // 
      // ceBottomValue
      // 
      this.ceBottomValue.AutoUpdateInterval = 1500;
      this.ceBottomValue.AutoUpdateValue = false;
      this.ceBottomValue.CurrencyFormat = "{0}";
      this.ceBottomValue.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ceBottomValue.IgnoreDecimalSeparator = false;
      this.ceBottomValue.Location = new System.Drawing.Point(91, 49);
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
      // ceRightValue
      // 
      this.ceRightValue.AutoUpdateInterval = 1500;
      this.ceRightValue.AutoUpdateValue = false;
      this.ceRightValue.CurrencyFormat = "{0}";
      this.ceRightValue.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ceRightValue.IgnoreDecimalSeparator = false;
      this.ceRightValue.Location = new System.Drawing.Point(176, 21);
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
      // ceLeftValue
      // 
      this.ceLeftValue.AutoUpdateInterval = 1500;
      this.ceLeftValue.AutoUpdateValue = false;
      this.ceLeftValue.CurrencyFormat = "{0}";
      this.ceLeftValue.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ceLeftValue.IgnoreDecimalSeparator = false;
      this.ceLeftValue.Location = new System.Drawing.Point(3, 21);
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
      // lblRightInfo
      // 
      this.lblRightInfo.AutoSize = true;
      this.lblRightInfo.Location = new System.Drawing.Point(176, 4);
      this.lblRightInfo.Name = "lblRightInfo";
      this.lblRightInfo.Size = new System.Drawing.Size(25, 13);
      this.lblRightInfo.TabIndex = 10;
      this.lblRightInfo.Text = "Info";
      // 
      // lblLeftInfo
      // 
      this.lblLeftInfo.AutoSize = true;
      this.lblLeftInfo.Location = new System.Drawing.Point(3, 4);
      this.lblLeftInfo.Name = "lblLeftInfo";
      this.lblLeftInfo.Size = new System.Drawing.Size(25, 13);
      this.lblLeftInfo.TabIndex = 16;
      this.lblLeftInfo.Text = "Info";
      // 
      // lblBottomInfo
      // 
      this.lblBottomInfo.AutoSize = true;
      this.lblBottomInfo.Location = new System.Drawing.Point(91, 32);
      this.lblBottomInfo.Name = "lblBottomInfo";
      this.lblBottomInfo.Size = new System.Drawing.Size(25, 13);
      this.lblBottomInfo.TabIndex = 4;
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
      this.cbLeftUnits.Location = new System.Drawing.Point(47, 21);
      this.cbLeftUnits.Name = "cbLeftUnits";
      this.cbLeftUnits.Size = new System.Drawing.Size(36, 21);
      this.cbLeftUnits.TabIndex = 7;
      this.cbLeftUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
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
      this.cbBottomUnits.Location = new System.Drawing.Point(135, 49);
      this.cbBottomUnits.Name = "cbBottomUnits";
      this.cbBottomUnits.Size = new System.Drawing.Size(36, 21);
      this.cbBottomUnits.TabIndex = 5;
      this.cbBottomUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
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
      this.cbRightUnits.Location = new System.Drawing.Point(220, 21);
      this.cbRightUnits.Name = "cbRightUnits";
      this.cbRightUnits.Size = new System.Drawing.Size(36, 21);
      this.cbRightUnits.TabIndex = 3;
      this.cbRightUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
      // 
      // Margin
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pnlDesktop);
      this.Name = "Margin";
      this.Size = new System.Drawing.Size(306, 116);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Margin_KeyDown);
      this.pnlDesktop.ResumeLayout(false);
      this.pnlTop.ResumeLayout(false);
      this.pnlTop.PerformLayout();
      this.pnlOtherValues.ResumeLayout(false);
      this.pnlOtherValues.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    

    #region temps methods and properties
    /// <summary>
    /// Nesting depth of lockEvents calls; while above zero, the change handlers and ShowPreview
    /// return at once, so nested locks stay correct.
    /// </summary>
    private int eventsLock = 0;
    public Margin()
    {
      InitializeComponent();
    }

    private void lockEvents()
    {
      eventsLock++;
    }

    private void unlockEvents()
    {
      // Never drops below zero, so an extra unlock leaves the counter at zero.
      if (eventsLock>0)
        eventsLock--;
    }

    private bool eventsLocked()
    {
      return eventsLock > 0;
    }
    #endregion

    #region ICssSettingsClientComponent Members

    public UserControl Control
    {
      get
      {
        return this;
      }      
    }

    public Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure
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

    public Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement CssXmlElement
    {
      get => cz;
      set => cz = value;
    }

    /// <summary>
    /// The parent window receives this control as a whole and takes the value from it; nothing is
    /// saved when no parent is set.
    /// </summary>
    public void SaveData()
    {
      if (parentWindow!=null)
        parentWindow.SaveCssValue(this);
    }

    /// <summary>
    /// A missing unit selection falls back to px, a null editor counts as 0, and a zero value drops
    /// its unit; for example 1.5 with em gives "1.5em", while 0 with em gives "0". The en-US
    /// culture keeps a dot as the decimal separator.
    /// </summary>
    private string getValueAsString(CurrencyEdit ceValue, ComboBox cbUnits)
    {
      string unit = cbUnits.SelectedItem == null ? "px" : cbUnits.SelectedItem.ToString();
      double ret = 0;
      if (!ceValue.IsNull())
        ret = ceValue.Value;

      if (ret == 0)
        unit = string.Empty;

      System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.GetCultureInfo("en-US");
      return ret.ToString(ci) + unit;
    }

    private string acceptAllValues()
    {
      // Empty only when all four editors are null; if just some are null, those sides come out as
      // "0".
      if (ceValue.IsNull() && ceLeftValue.IsNull() && ceBottomValue.IsNull() && ceRightValue.IsNull())
        return string.Empty;

      // Follows the CSS shorthand order top, right, bottom, left, for example "10px 0 5px 0".
      string ret = "{0} {1} {2} {3}";
      ret = string.Format(ret, getValueAsString(ceValue, cbUnits), getValueAsString(ceRightValue, cbRightUnits), getValueAsString(ceBottomValue, cbBottomUnits), getValueAsString(ceLeftValue, cbLeftUnits));
      return ret;
    }

    /// <summary>
    /// In single-value mode the unit is added even to zero, so 0 with px gives "0px", and it is
    /// empty when no unit is selected. Four-side elements use acceptAllValues instead.
    /// </summary>
    public string Value
    {
      get
      {
        System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.GetCultureInfo("en-US");
        string result = string.Empty;
        if (cbUnits.SelectedItem != null)
          result = cbUnits.SelectedItem.ToString();

        if (HasOneValue)
        {
          if (ceValue.IsNull())
          {
            return string.Empty;
          }
          else
            return ceValue.Value.ToString(ci) + result;
        }
        else
        {    
          return acceptAllValues();                    
        }
      }
      set
      {
        // The lock keeps each editor and unit assignment from firing a save and preview on
        // half-updated data; finally releases it even if parsing throws.
        lockEvents();
        try
        {
			// Empty entries are removed, so "  5px   10px " yields two tokens.
			string[] values = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Empty input gives all four editors int.MinValue and leaves the unit boxes as they
			// were.
			if (values.Length == 0)
			{
				ceValue.Value = int.MinValue;
				ceLeftValue.Value = int.MinValue;
				ceRightValue.Value = int.MinValue;
				ceBottomValue.Value = int.MinValue;
			}

			// One token applies to all four sides and all four unit boxes.
			if (values.Length == 1)
			{
				string unit = string.Empty;
				lblInfo.Text = infrastructure.LanguageManager.GetString("ControlCommon.all");
				double dValue;
				GetNumberAndUnit(values[0], out dValue, out unit);
				ceValue.Value = ceRightValue.Value = ceBottomValue.Value = ceLeftValue.Value = dValue;
				cbUnits.SelectedItem = cbBottomUnits.SelectedItem = cbLeftUnits.SelectedItem = cbRightUnits.SelectedItem = unit;
			}
			else if (values.Length == 2)
			{
				// Two tokens: the first sets top and bottom, the second sets left and right; for
				// example "5px 2em" gives top and bottom 5px, left and right 2em.
				lblInfo.Text = infrastructure.LanguageManager.GetString("ControlCommon.topBottom");
				string unit = string.Empty;
				double dValue;
				GetNumberAndUnit(values[0], out dValue, out unit);
				ceBottomValue.Value = ceValue.Value = dValue;
				cbUnits.SelectedItem = cbBottomUnits.SelectedItem = unit;

				GetNumberAndUnit(values[1], out dValue, out unit);
				ceLeftValue.Value = ceRightValue.Value = dValue;
				cbLeftUnits.SelectedItem = cbRightUnits.SelectedItem = unit;
			}
			else if (values.Length == 3)
			{
				// Three tokens: top, then left and right together, then bottom.
				string unit = string.Empty;
				double dValue;
				GetNumberAndUnit(values[0], out dValue, out unit);
				ceValue.Value = dValue;
				cbUnits.SelectedItem = unit;

				GetNumberAndUnit(values[1], out dValue, out unit);
				ceLeftValue.Value = ceRightValue.Value = dValue;
				cbLeftUnits.SelectedItem = cbRightUnits.SelectedItem = unit;

				GetNumberAndUnit(values[2], out dValue, out unit);
				ceBottomValue.Value = dValue;
				cbBottomUnits.SelectedItem = unit;
			}
			else if (values.Length == 4)
			{
				// Four tokens are taken clockwise from top. More than four match no branch and
				// leave the editors unchanged.
				string unit = string.Empty;
				double dValue;
				GetNumberAndUnit(values[0], out dValue, out unit);
				ceValue.Value = dValue;
				cbUnits.SelectedItem = unit;

				GetNumberAndUnit(values[1], out dValue, out unit);
				ceRightValue.Value = dValue;
				cbRightUnits.SelectedItem = unit;

				GetNumberAndUnit(values[2], out dValue, out unit);
				ceBottomValue.Value = dValue;
				cbBottomUnits.SelectedItem = unit;

				GetNumberAndUnit(values[3], out dValue, out unit);
				ceLeftValue.Value = dValue;
				cbLeftUnits.SelectedItem = unit;
			}

		}
        finally
        {
          unlockEvents();
        }
        
        // Runs after the lock is released; if an outer caller still holds a lock, ShowPreview does
        // nothing.
        ShowPreview();
      }
    }

    /// <summary>
    /// Each character goes either to the number (minus, dot, digits) or to the unit. For example
    /// "-1.5EM" gives -1.5 and "em", "10" gives 10 and "px", and "auto" gives 0 and "auto" because
    /// an empty number fails to parse.
    /// </summary>
    private void GetNumberAndUnit(string input, out double number, out string unit)
    {
      string valueOnly = string.Empty;
      unit = string.Empty;
      for (int i = 0; i <= input.Length - 1; i++)
        if ("-.0123456789".IndexOf(input[i]) > -1)
          valueOnly += input[i];
        else
          unit += input[i];

      valueOnly = valueOnly.Trim();
      unit = unit.Trim().ToLower();
      double tmp; 
      if (!double.TryParse(valueOnly, NumberStyles.Float, CultureInfo.InvariantCulture, out tmp))
        tmp = 0;
      number = tmp;
      if (unit == string.Empty)
        unit = "px";
    }

    /// <summary>
    /// A hyphen means one side, such as Margin-Left; plain Margin or Padding edits all four sides.
    /// elementName must be set before this is read.
    /// </summary>
    private bool HasOneValue
    {
      get
      {
        return elementName.Contains("-");
      }
    }

    /// <summary>
    /// Keys are prefixed with "CssMarginSettingComponent." for padding elements as well.
    /// </summary>
    private string getText(String key)
    {
      return infrastructure.LanguageManager.GetString("CssMarginSettingComponent." + key);        
    }

    /// <summary>
    /// A case-insensitive substring test; ShowPreview treats any element that fails it as padding.
    /// </summary>
    private bool isMargin()
    {
      return elementName.ToLower().Contains("margin");
    }

    private bool isPadding()
    {
      return elementName.ToLower().Contains("padding");
    }

    /// <summary>
    /// Moves the top panel to the left edge of the hidden panel in single-value mode. In four-side
    /// mode it goes back to x=91, its designer position, and the side labels are filled from
    /// language resources.
    /// </summary>
    public void UpdateGUI()
    {
      lockEvents();
      try
      {
        if (HasOneValue)
        {
          if (isMargin())
            lblInfo.Text = infrastructure.LanguageManager.GetString("ControlCommon.all");
          else
            if (isPadding())
              lblInfo.Text = infrastructure.LanguageManager.GetString("ControlCommon.Padding");

          pnlOtherValues.Visible = false;
          pnlTop.Left = pnlOtherValues.Left;          
        }
        else
        {
          pnlTop.Left = 91;
          pnlOtherValues.Visible = true;
          lblInfo.Text = getText("topInfo");
          lblBottomInfo.Text = getText("bottomInfo");
          lblLeftInfo.Text = getText("leftInfo");
          lblRightInfo.Text = getText("rightInfo");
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
    /// Goes through the Value setter, so the editors are refilled and the preview refreshed, and
    /// then persists the value.
    /// </summary>
    public void SetDefaultValue()
    {
      Value = defaultValue;
      SaveData();
    }

    #endregion

    /// <summary>
    /// Returns while locked. If the parent shows a preview from the CSS element and returns true,
    /// that is enough; otherwise an HTML snippet is generated from the current Value.
    /// </summary>
    private void ShowPreview()
    {
      if (eventsLocked()) return;
      if (parentWindow.ShowPreview(CssXmlElement)) return;

      string code = string.Empty;
      if (isMargin())
        code = HTMLPreviewCodeGenerator.GenerateCodeForMargin(elementName, this.Value);
      else
        code = HTMLPreviewCodeGenerator.GenerateCodeForPadding(elementName, this.Value);

      parentWindow.ShowPreview(code);
    }

    /// <summary>
    /// Shared by all four editors for both OnValueChanged and TextChanged. It copies CurrentValue
    /// into Value when they differ and CurrentValue is not Int32.MinValue. The inner lock makes the
    /// change event raised by that assignment return early, so the save and preview below run only
    /// once.
    /// </summary>
    private void ceValue_OnValueChanged(object sender, EventArgs e)
    {
      if (eventsLocked())
        return; 

      if (sender is CurrencyEdit)
      {
        var ce = sender as CurrencyEdit;
            lockEvents();
            try
            {
              if (ce.Value != ce.CurrentValue && ce.CurrentValue != Int32.MinValue)
                ce.Value = ce.CurrentValue;
            }
        catch
        {
          // pokud se snazime prekonvertovat neco co se nenecha prekonvertovat do cisla, tak udelame ticho po pe
          }
          finally
          {
            unlockEvents();
          }
      }

      SaveData();
      ShowPreview();
    }

    /// <summary>
    /// Shared by all four unit boxes; unit changes take the same save and preview path as value
    /// edits.
    /// </summary>
    private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (eventsLocked())
        return; 

      SaveData();
      ShowPreview();
    }

    /// <summary>
    /// Double-clicking the background only changes the control's Name.
    /// </summary>
    private void pnlDesktop_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      this.Name = "Margin-test";
    }

    private void pnlDesktop_Paint(object sender, PaintEventArgs e)
    {
      
    }

    /// <summary>
    /// Escape hands selection back to the parent, unless an earlier handler already marked the key
    /// handled.
    /// </summary>
    private void Margin_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape && !e.Handled)
      {
        parentWindow.SelectParent();
        e.Handled = true;
      }
    }

    /// <summary>
    /// KeyCode strips the modifier bits, so Shift+Esc matches as well. An open combo dropdown is
    /// left to close on Escape itself. Otherwise queued character messages are drained so the
    /// Escape is not typed into a child, and returning true stops further processing.
    /// </summary>
    protected override bool ProcessKeyPreview(ref Message m)
    {
      KeyEventArgs keyEvent = new KeyEventArgs((Keys)((int)(long)m.WParam | (int)ModifierKeys));
      if (keyEvent.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
      {
        if (this.ActiveControl != null)
        {
          bool processEsc = true;

          if (this.ActiveControl is ComboBox)
          {
            ComboBox cb = this.ActiveControl as ComboBox;
            if (cb.DroppedDown)
              processEsc = false;
          }

          if (processEsc)
          {
            keyEvent.SuppressKeyPress = true;
            keyEvent.Handled = true;
            if (keyEvent.SuppressKeyPress)
            {
              RemovePendingMessages(WM_CHAR, WM_CHAR);
              RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
              RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
            }

            if (keyEvent.Handled)
            {
              parentWindow.SelectParent();
              return keyEvent.Handled;
            }
          }
        }
      }

      return base.ProcessKeyPreview(ref m);
    }

    /// <summary>
    /// Reading Handle on a disposed control would throw, hence the early return. PeekMessage with
    /// remove flag 1 is called repeatedly until no message in the range remains for this window.
    /// </summary>
    private void RemovePendingMessages(int msgMin, int msgMax)
    {
      if (this.IsDisposed)
      {
        return;
      }
      MSG msg = new MSG();
      var param = this.Handle;

      while (PeekMessage(ref msg, new System.Runtime.InteropServices.HandleRef(this, param), msgMin, msgMax, 1))
      { }
    }

    /// <summary>
    /// Matches the Win32 MSG layout with the point split into two ints; filled by PeekMessage and
    /// then discarded.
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
  }
}
