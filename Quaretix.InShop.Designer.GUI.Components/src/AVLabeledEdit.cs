using System;
using System.Windows.Forms;
using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
  {
  /// <summary>
  /// Spravny textbox.
  /// </summary>
  public class AVLabeledEdit : TextBox
    {
    #region Private Fields

    /// <summary>
    /// The label is a separate sibling control; it only shows on screen once OnParentChanged places
    /// it in this textbox's parent.
    /// </summary>
    private System.Windows.Forms.Label label;

    // The spacing between this textbox and the label it owns.
    private int labelSpacing = 3;

    // Label for this textbox.
    private string labelText;
    private Font labelFont;

    /// <summary>
    /// The default position is Above; LabelPosition.Left also raises a spacing of 3 or less to 8.
    /// </summary>
    LabelPosition labelPosition = LabelPosition.Above;

    string _emptyText = string.Empty;
    #endregion

    /// <summary>
    /// Gets or sets the font used for displaying the label text.
    /// </summary>
    /// <value>The label's font.</value>
    public Font LabelFont
      {
      get
        {
        return labelFont;
        }
      set
        {
        labelFont = value;
        // LabelFont must not be set before the constructor has created the label.
        label.Font = labelFont;
        }
      }


    /// <summary>
    /// Gets the label.
    /// </summary>
    /// <value>The label.</value>
    public Label Label
      {
      get
        {
        return label;
        }
      }

    /// <summary>
    /// Gets or sets the empty text - text, which is drawn, when textbox is empty
    /// </summary>
    /// <value>The empty text.</value>
    public string EmptyText {
      get {
        return _emptyText;
      }
      set {
        _emptyText = value;
      }
    }

    /// <summary>
    /// Gets or sets the label spacing.
    /// </summary>
    /// <value>The label spacing.</value>
    public int LabelSpacing
      {
      get
        {
        return labelSpacing;
        }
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
    /// Gets or sets the label position.
    /// </summary>
    /// <value>The label position.</value>
    public LabelPosition LabelPosition
      {
      get
        {
        return labelPosition;
        }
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
    /// Gets or sets the label text.
    /// </summary>
    /// <value>The label text.</value>
    public string LabelText
      {
      get
        {
        return labelText;
        }
      set
        {
        // A null labelText or value compares as not equal to a non-null one and is assigned.
        if (string.Compare(labelText, value) != 0)
          {
          labelText = value;

          label.Text = labelText;
          UpdateLabelPosition();
          }
        }
      }


    /// <summary>
    /// Initializes a new instance of the <see cref="AVLabeledEdit"/> class.
    /// </summary>
    public AVLabeledEdit()
      {

      // Initialize fields.
      labelText = this.GetType().Name;
      // A separate regular-style copy keeps the label font independent of later changes to the
      // textbox font.
      labelFont = new Font(this.Font, FontStyle.Regular);

      // Create the label.
      label = new Label();
      // The handler is attached before the text is assigned, so assigning the text also triggers a
      // repositioning.
      label.TextChanged += new EventHandler(label_TextChanged);
      label.BackColor = System.Drawing.Color.Transparent;
      label.AutoSize = true;
      label.Text = labelText;
      label.Font = labelFont;

      // This first positioning happens while the control has no parent; OnParentChanged
      // repositions the label once one is set.
      UpdateLabelPosition();

      // Sets properties.
      this.AcceptsReturn = true;
      this.AcceptsTab = true;
      }

    /// <summary>
    /// Sets the width of combo box.
    /// </summary>
    /// <param name="cmb">The CMB.</param>
    public static void SetWidthOfComboBox(ToolStripComboBox cmb)
      {
      // The caller must ensure cmb.Owner is non-null; every item is cast to string, so a
      // non-string item throws.
      Graphics g = cmb.Owner.CreateGraphics();
      SizeF size;
      double width = cmb.Width;
      // Room for a vertical scrollbar is added only when the item count exceeds MaxDropDownItems,
      // since only then does the list scroll.
      int vertScrollBarWidth =
        (cmb.Items.Count > cmb.MaxDropDownItems)
        ? SystemInformation.VerticalScrollBarWidth : 0;

      foreach (string s in cmb.Items)
        {
        size = g.MeasureString(s, cmb.Font);
        if (size.Width + vertScrollBarWidth > width)
          {
          width = size.Width + vertScrollBarWidth;
          }
        }

      // AutoSize is turned off first so the computed width is not overridden.
      cmb.AutoSize = false;
      cmb.Width = (int)width;
      cmb.DropDownWidth = (int)width;
      }



    #region Private Methods

    /// <summary>
    /// Updates the label position.
    /// </summary>
    private void UpdateLabelPosition()
      {
      Graphics g;
      switch (labelPosition)
        {
        case LabelPosition.Above:

          // Position label.
          label.Left = Left;

          g = this.CreateGraphics();
          try
          {
            // Example: Top 50, text height 13.2, spacing 3 gives Top 33 after truncation.
            label.Top = (int)(Top - g.MeasureString(labelText, label.Font).Height - labelSpacing);
          }
          finally
          {
            g.Dispose();
          }

          break;

        case LabelPosition.Left:

          // This permanently changes the stored labelSpacing value, not only the value used for
          // this layout.
          if(labelSpacing <= 3)
            {
            labelSpacing = 8;
            }

          g = this.CreateGraphics();
          try
          {
            label.Left = Left - label.PreferredWidth - labelSpacing;
            // The label is centered vertically, then nudged one pixel down.
            label.Top = Top + ((Height - label.PreferredHeight) / 2) + 1;
          }
          finally
          {
            g.Dispose();
          }
          break;

        case LabelPosition.Right:

          // Position label.
          label.Left = Left + Width + labelSpacing;
          // The label is centered vertically, then nudged one pixel up.
          label.Top = Top + ((Height - label.Height) / 2) - 1;

          break;

        case LabelPosition.Under:

          // Position label.
          label.Left = Left;
          label.Top = Top + Height + labelSpacing;
          break;
        }
      }

    /// <summary>
    /// Raises the Paint event.
    /// </summary>
    /// <param name="e">A PaintEventArgs that contains the event data.</param>
    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
      base.OnPaint(e);

      //Is text empty, pain _emptyText
      if(string.IsNullOrEmpty(this.Text) && !string.IsNullOrEmpty(_emptyText) && !this.Focused) {

        // The placeholder is drawn relative to the clip rectangle, not the client area, so a
        // partial repaint places it at that region's corner.
        e.Graphics.DrawString(_emptyText, this.Font, SystemBrushes.GrayText, e.ClipRectangle.X + 2, e.ClipRectangle.Y + 2);
      }
    }


    /// <summary>
    /// Handles the TextChanged event of the label control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void label_TextChanged(object sender, EventArgs e)
      {
      UpdateLabelPosition();
      }

    /// <summary>
    /// Raises the EnabledChanged event.
    /// </summary>
    /// <param name="e">An EventArgs that contains the event data.</param>
    protected override void OnEnabledChanged(EventArgs e)
      {
      base.OnEnabledChanged(e);
      label.Enabled = Enabled;
      }

    /// <summary>
    /// Raises the ParentChanged event.
    /// </summary>
    /// <param name="e">An EventArgs that contains the event data.</param>
    protected override void OnParentChanged(EventArgs e)
      {
      base.OnParentChanged(e);
      // The label joins the same parent so it shares the textbox's coordinate space.
      label.Parent = Parent;
      UpdateLabelPosition();
      }

    /// <summary>
    /// Raises the SizeChanged event.
    /// </summary>
    /// <param name="e">An EventArgs that contains the event data.</param>
    protected override void OnSizeChanged(EventArgs e)
      {
      base.OnSizeChanged(e);
      UpdateLabelPosition();
      }

    /// <summary>
    /// Raises the LocationChanged event.
    /// </summary>
    /// <param name="e">An EventArgs that contains the event data.</param>
    protected override void OnLocationChanged(EventArgs e)
      {
      base.OnLocationChanged(e);
      UpdateLabelPosition();
      }

    /// <summary>
    /// Raises the VisibleChanged event.
    /// </summary>
    /// <param name="e">An EventArgs that contains the event data.</param>
    protected override void OnVisibleChanged(EventArgs e)
      {
      base.OnVisibleChanged(e);

      // Sometimes in the designer mode it can throw an exception for owner control
      if(!DesignMode)
        {
        // Set label visibility.
        label.Visible = Visible;
        // The label is sent to the back so it does not cover sibling controls.
        label.SendToBack();
        }
      }

    #endregion
    }
  }
