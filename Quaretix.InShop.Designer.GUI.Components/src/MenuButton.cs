using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quaretix.InShop.Designer.GUI.Components
  {
  /// <summary>
  /// A custom control for the button item in MenuPanel.
  /// </summary>
  public class MenuButton : UserControl
    {
    #region Fields

    // Text to display this MenuButton
    private string buttonText = "6";

    // A value whether this control is in hover mode
    private bool isHover = false;

    // Frame colors of light and dark
    private Color lightFrameColor = Color.Gray;
    private Color darkFrameColor = Color.Gray;

    // Two colors for the noraml text and the hover text
    private Color textColor = Color.FromName(KnownColor.WindowText.ToString());
    private Color textHoverColor = Color.FromName(KnownColor.WindowText.ToString());

    // The gradient brush colors
    private Color hoverGradientStartColor =
      Color.FromName(KnownColor.ControlLightLight.ToString());

    private Color hoverGradientEndColor =
      Color.FromName(KnownColor.ControlLight.ToString());

    #endregion // Fields

    #region Constructor

    public MenuButton()
      {
      // The button text is rendered as glyphs of the Webdings symbol font, so Text holds symbol
      // characters rather than readable words.
      this.Font = new Font("Webdings", 10.0F);

      // Double buffering keeps the hover redraw on every mouse enter and leave from flickering.
      this.DoubleBuffered = true;
      }
    #endregion //Constructor

    #region MenuButton Properties

    /// <summary>
    /// Sets the text value of the control.
    /// </summary>
    public override string Text
      {
      get { return this.buttonText; }
      set
        {
        // Repainting only on an actual change avoids needless redraws when the same text is
        // assigned again.
        if (this.buttonText != value)
          {
          this.buttonText = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Sets the HoverGradientStartColor color of the control.
    /// </summary>
    public Color HoverGradientStartColor
      {
      get { return this.hoverGradientStartColor; }
      set
        {
        if (this.hoverGradientStartColor != value)
          {
          this.hoverGradientStartColor = value;
          this.Invalidate();
          }
        }
      }


    /// <summary>
    /// Gets or sets the HoverGradientEndColor color of the control.
    /// </summary>
    public Color HoverGradientEndColor
      {
      get { return this.hoverGradientEndColor; }
      set
        {
        if (this.hoverGradientEndColor != value)
          {
          this.hoverGradientEndColor = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Sets the LightFrameColor color of the control.
    /// </summary>
    public Color LightFrameColor
      {
      get { return this.lightFrameColor; }
      set
        {
        if (this.lightFrameColor != value)
          {
          this.lightFrameColor = value;
          this.Invalidate();
          }
        }
      }


    /// <summary>
    /// Gets or sets the DarkFrameColor color of the control.
    /// </summary>
    public Color DarkFrameColor
      {
      get { return this.darkFrameColor; }
      set
        {
        if (this.darkFrameColor != value)
          {
          this.darkFrameColor = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Sets the TextColor color of the control.
    /// </summary>
    public Color TextColor
      {
      get { return this.textColor; }
      set
        {
        if (this.textColor != value)
          {
          this.textColor = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Gets or sets the TextHoverColor color of the control.
    /// </summary>
    public Color TextHoverColor
      {
      get { return this.textHoverColor; }
      set
        {
        if (this.textHoverColor != value)
          {
          this.textHoverColor = value;
          this.Invalidate();
          }
        }
      }

    #endregion // MenuButton Properties

    #region MenuButton Methods
    
    /// <summary>
    /// Draws the MenuButton control.
    /// </summary>
    /// <param name="e">Provides data for the OnPaint event.</param>
    protected override void OnPaint(PaintEventArgs e)
      {
      StringFormat StringFormat = new StringFormat();
      StringFormat.Alignment = StringAlignment.Center;
      StringFormat.LineAlignment = StringAlignment.Center;

      if (this.isHover)
        {
        // Pens, brushes and the StringFormat created in this method are not disposed, so each
        // paint allocates fresh GDI objects.
        Pen lightPen = new Pen(this.lightFrameColor);
        Pen darkPen = new Pen(this.darkFrameColor);

        // Paint gradient
          LinearGradientBrush brush =
        new LinearGradientBrush(new Rectangle(0, 0,
      this.ClientSize.Width - 1, this.ClientSize.Height - 1),
      this.hoverGradientStartColor, this.hoverGradientEndColor, 90.0F);

          // The brush rectangle is one pixel smaller than the client area, so the gradient is
          // sized to the frame while the fill covers the whole client rectangle.
          e.Graphics.FillRectangle(brush, this.ClientRectangle);

        // Draws the line for light color of frame
        e.Graphics.DrawLine(lightPen, 0, this.ClientSize.Height,
          0, 0);
        // The light edges run along the top and left, and the dark edges along the right and
        // bottom, giving a raised look when hovered.
        e.Graphics.DrawLine(lightPen, 0, 0, this.ClientSize.Width, 0);

        // Draws the line for dark color of frame
        e.Graphics.DrawLine(darkPen, this.ClientSize.Width - 1, 0,
          this.ClientSize.Width - 1, this.ClientSize.Height);
        // The dark lines use Width - 1 and Height - 1 because the last pixel column and row lie at
        // those coordinates; drawing at Width or Height would fall outside the client area.
        e.Graphics.DrawLine(darkPen, this.ClientSize.Width - 1,
          this.ClientSize.Height - 1, 0, this.ClientSize.Height - 1);

        e.Graphics.DrawString(this.buttonText, Font,
          new SolidBrush(this.textHoverColor), ClientRectangle, StringFormat);
        }
      else
        {
        // In the normal state only the text is drawn, with no gradient or frame; a disabled button
        // falls back to the InactiveCaption system color.
        e.Graphics.DrawString(this.buttonText, Font,
        new SolidBrush(this.Enabled == true ? this.textColor : Color.FromName("InactiveCaption")), ClientRectangle, StringFormat);
        }
      }

    /// <summary>
    /// Gets called when the mouse enter this control.
    /// </summary>
    /// <param name="e">Provides data for the OnMouseEnter event.</param>
    protected override void OnMouseEnter(EventArgs e)
      {
      // Base runs first here, while OnMouseLeave runs it last; either way, the hover flag is set
      // before the repaint that reads it.
      base.OnMouseEnter(e);

      this.isHover = true;

      this.Invalidate();
      }

    /// <summary>
    /// Gets called when the mouse left this control.
    /// </summary>
    /// <param name="e">Provides data for the OnMouseLeave event.</param>
    protected override void OnMouseLeave(EventArgs e)
      {
      // Clearing the flag before Invalidate makes the next paint take the plain, non-hover branch.
      this.isHover = false;

      this.Invalidate();

      base.OnMouseLeave(e);
      }
    #endregion // MenuButton Methods
    }
  }
