using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.GUI.Components
{
  /// <summary>
  /// Editační pole s automaticky vkládaným Label controlem, který je s hlavním controlem
  /// propojen v pozici, viditelnosti, dostupnosti atd.
  /// </summary>
  public class LabeledCurrencyEdit : CurrencyEdit
  {
    private Label label;
    private string labelText;
    private Font labelFont;
    private int labelSpacing = 3;
    private LabelPosition labelPosition = LabelPosition.Above;

    /// <summary>
    /// Created new instance
    /// </summary>
    public LabeledCurrencyEdit()
    {
      labelText = this.GetType().Name;
      labelFont = new Font(this.Font, FontStyle.Regular);

      label = new Label();
      // Any text change re-runs layout, because the Above and Left positions depend on the text's
      // measured size.
      label.TextChanged += new EventHandler(label_TextChanged);
      label.BackColor = Color.Transparent;
      label.AutoSize = true;
      label.Text = labelText;
      label.Font = labelFont;
      UpdateLabelPosition();
    }

    /// <summary>
    /// Specifies font to be used to display label.
    /// </summary>
    public Font LabelFont
    {
      get { return labelFont; }
      set
      {
        labelFont = value;
        label.Font = labelFont;
      }
    }

    void label_TextChanged(object sender, EventArgs e)
    {
      UpdateLabelPosition();
    }

    /// <summary>
    /// Inherited from Control.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnEnabledChanged(EventArgs e)
    {
      base.OnEnabledChanged(e);
      label.Enabled = this.Enabled;
    }

    /// <summary>
    /// Inherited from Control.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnParentChanged(EventArgs e)
    {
      base.OnParentChanged(e);

      label.Parent = this.Parent;
      UpdateLabelPosition();
    }

    /// <summary>
    /// Inherited from Control.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);

      UpdateLabelPosition();
    }

    /// <summary>
    /// Inherited from Control.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnMove(EventArgs e)
    {
      base.OnMove(e);
      UpdateLabelPosition();
    }

    /// <summary>
    /// Inherited from Control.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLocationChanged(EventArgs e)
    {
      base.OnLocationChanged(e);
      UpdateLabelPosition();
    }

    /// <summary>
    /// Label component being displayed
    /// </summary>
    public Label Label
    {
      get { return label; }
    }

    /// <summary>
    /// Spacing between label and main component in pixels.
    /// </summary>
    public int LabelSpacing
    {
      get { return labelSpacing; }
      set
      {
        if (labelSpacing != value)
        {
          labelSpacing = value;
          UpdateLabelPosition();
        }
      }
    }

    /// <summary>
    /// Position of the label relative to main control.
    /// </summary>
    public LabelPosition LabelPosition
    {
      get { return labelPosition; }
      set
      {
        if (labelPosition != value)
        {
          labelPosition = value;
          UpdateLabelPosition();
        }
      }
    }

    /// <summary>
    /// Text displayed as a label.
    /// </summary>
    public string LabelText
    {
      get { return labelText; }
      set
      {
        // A null labelText or value compares as not equal to a non-null one and is
        // assigned.
        if (string.Compare(labelText, value) != 0)
        {
          labelText = value;
          label.Text = labelText;

          // At design time an Above or Under label gets its size appended; the size is the one
          // from before the new text is laid out.
          if (this.DesignMode && (labelPosition == LabelPosition.Above
              || labelPosition == LabelPosition.Under))
          {
            label.Text += string.Format(" ({0} x {1})", 
              label.Size.Width, label.Size.Height);
          }


          UpdateLabelPosition();
        }
      }
    }

    private void UpdateLabelPosition()
    {
      switch (labelPosition)
      {
        case LabelPosition.Above:
          label.Left = this.Left;
          using (Graphics graphics = this.CreateGraphics())
          {
            // Above: the label's bottom sits labelSpacing pixels over this control's top, using
            // the measured height of labelText rather than label.Height.
            label.Top = (int)(this.Top - graphics.MeasureString(labelText, label.Font).Height - labelSpacing);
          }//using graphics
          break;
        case LabelPosition.Left:
          // A Left label with spacing of 3 or less permanently changes the stored labelSpacing to
          // 8, so the LabelSpacing property then returns 8.
          if (labelSpacing <= 3) labelSpacing = 8;
          using (Graphics graphics = this.CreateGraphics())
          {
            // PreferredWidth is used so the label's right edge ends labelSpacing pixels before
            // this control's left edge, whatever AutoSize has done to Width.
            label.Left = Convert.ToInt32(this.Left - label.PreferredWidth - labelSpacing);
            label.Top = (int)(this.Top + (this.Height - graphics.MeasureString(labelText, label.Font).Height) / 2) + 1;
          }
          break;
        case LabelPosition.Right:
          label.Left = this.Left + this.Width + labelSpacing;
          label.Top = this.Top + (this.Height - label.Height) / 2 - 1;
          break;
        case LabelPosition.Under:
          label.Left = this.Left;
          label.Top = this.Top + this.Height + labelSpacing;
          break;
      }//switch

      // In design mode the label always stays visible so it can be placed even when this control
      // is hidden.
      label.Visible = this.DesignMode || this.Visible;
      // Sending the label to the back keeps it from covering this control or siblings it overlaps.
      label.SendToBack();

    }


    /// <summary>
    /// Inherited from Control.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);

      // In design mode visibility is left to UpdateLabelPosition, which keeps the label shown.
      if (!this.DesignMode)
      {
        label.Visible = this.Visible;
        label.SendToBack();
      }
    }

  }//class LabeledCurrencyEdit
}
