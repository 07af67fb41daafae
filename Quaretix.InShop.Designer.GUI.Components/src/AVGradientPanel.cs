using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quaretix.InShop.Designer.GUI.Components
  {
  /// <summary>
  /// Panel, ktery muze do sebe vykreslit border a gradient
  /// </summary>
  public class AVGradientPanel : Panel
    {
    #region Fields
    private Image image;
    
    //store to avoid disposing by garbage collector
    private Image backgroundImage;

    private bool themesEnabled = false;

    // <summary>
    // Value whether to draw the top line of the panel
    // </summary>
    private bool drawTopLine = true;

    // <summary>
    // Value whether to draw the bottom line of the panel
    // </summary>
    private bool drawBottomLine = true;

    // <summary>
    // Value whether to draw the left line of the panel
    // </summary>
    private bool drawLeftLine = true;

    // <summary>
    // Value whether to draw the right line of the panel
    // </summary>
    private bool drawRightLine = true;

    // <summary>
    // Value whether to draw the color gradient of the panel
    // </summary>
    private bool drawGradient = true;

    // <summary>
    // The gradient start color
    // </summary>
    private Color colorGradientStart =
      Color.FromName(KnownColor.ControlLightLight.ToString());

    // <summary>
    // The gradient end color
    // </summary>
    private Color colorGradientEnd =
      Color.FromName(KnownColor.ControlLight.ToString());

    // <summary>
    // The color of the frame top line
    // </summary>
    private Color frameTopColor = Color.Gray;

    // <summary>
    // The color of the frame bottom line
    // </summary>
    private Color frameBottomColor = Color.Gray;

    // <summary>
    // The color of the frame left line
    // </summary>
    private Color frameLeftColor = Color.Gray;

    // <summary>
    // The color of the frame right line
    // </summary>
    private Color frameRightColor = Color.Gray;

    // <summary>
    // The gradient angle
    // </summary>
    private float gradientAngle = 90.0F;

    // <summary>
    // The text displayed in the panel
    // </summary>
    private string text = string.Empty;

    // <summary>
    // Horizontal string centering of text
    // </summary>
    private StringAlignment horizontalTextAlignment = StringAlignment.Center;

    // <summary>
    // Vertical string centering of text
    // </summary>
    private StringAlignment verticalTextAlignment = StringAlignment.Center;
    private ImageLayout backgroundImageLayout = ImageLayout.Tile;
    private bool _backgroundImageEnabled = true;
    #endregion

    #region Properties

    /// <summary>
    /// Setting this property does not trigger a repaint; the new margin appears on the next paint.
    /// </summary>
    private Padding innerMargin = new Padding(0);
    /// <summary>
    /// Inner margin - width in pixels. Border will be closer to the center.
    /// </summary>
    /// <value>The width of the inner margin.</value>
    [
    Browsable(true),
    Description("Sirka vnitrniho okraje - posunuti ramecku dovnitr."),
    Category("Appearance"),
    ]
    public Padding InnerMargin
      {
      get
        {
        return innerMargin;
        }
      set
        {
        innerMargin = value;
        }
      }


    private Padding textMargin = new Padding(0);
    /// <summary>
    /// Text margin - width in pixels. Text will be closer to the center.
    /// </summary>
    /// <value>The width of the text margin.</value>
    [
    Description("Sirka vnitrniho okraje - posunuti ramecku dovnitr."),
    Category("Appearance"),
    Browsable(true)
    ]
    public Padding TextMargin
      {
      get
        {
        return textMargin;
        }
      set
        {
        textMargin = value;
        }
      }

    /// <summary>
    /// Gets or sets a value indicating whether double buffered rendering is enabled.
    /// </summary>
    public bool DoubleBufferedEnabled
    {
      get
      { 
        return this.DoubleBuffered;
      }
      set
      {
        DoubleBuffered = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether background image using is enabled.
    /// </summary>
    public bool BackgroundImageEnabled 
      {
      get {
        return _backgroundImageEnabled;
        }
      set 
        {
        _backgroundImageEnabled = value;
        if (!this.DesignMode)
        Invalidate();
        }
      }
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AVGradientPanel"/> class.
    /// </summary>
    public AVGradientPanel()
      : base()
      {
      DoubleBuffered = true;
      // The base Panel never paints this class's background image, so it stays hidden until
      // BackgroundImageEnabled is set to true.
      this.BackgroundImageEnabled = false;
      // Themes are switched on here so that designer-mode instances also get them.
      ThemesEnabled = true; //se bude spoust v designer modu, proto je tu zakodovano
      }
    #endregion

    #region AVGradientPanel Methods

    /// <summary>
    /// Raises the Paint event.
    /// </summary>
    /// <param name="e">A PaintEventArgs that contains the event data.</param>
    protected override void OnPaint(PaintEventArgs e)
      {
      // Padding shrinks the painted area. Example: client 100x40 with padding 5 gives 5,5,90,30.
      Rectangle rect = new Rectangle(ClientRectangle.Left + Padding.Left, ClientRectangle.Top + Padding.Top, ClientRectangle.Width -Padding.Right - Padding.Left, ClientRectangle.Height - Padding.Bottom - Padding.Top);

      // Paint gradient
      if (this.drawGradient && rect.Width > 0 && rect.Height > 0)
        {
        LinearGradientBrush brush =
        new LinearGradientBrush(rect,
        this.colorGradientStart, this.colorGradientEnd, this.gradientAngle);

        e.Graphics.FillRectangle(brush, rect);
        }

        // Draws the panel background image - if exists
      if (backgroundImage != null && _backgroundImageEnabled)
        {
        drawBackgroundImage(e);
        }

      // Draws the frame lines if need
      if (this.drawTopLine)
        e.Graphics.DrawLine(new Pen(this.frameTopColor),
          rect.X + innerMargin.Left, rect.Y + innerMargin.Top,
          rect.Right - 1 - innerMargin.Right, rect.Y + innerMargin.Top);

      if (this.drawBottomLine)
        e.Graphics.DrawLine(new Pen(this.frameBottomColor),
          rect.X + innerMargin.Left, rect.Bottom - 1 - innerMargin.Bottom,
          rect.Right - 1 - innerMargin.Right, rect.Bottom - 1 - innerMargin.Bottom);

      if (this.drawLeftLine)
        e.Graphics.DrawLine(new Pen(this.frameLeftColor),
          rect.X + innerMargin.Left, rect.Y + innerMargin.Top,
          rect.X + innerMargin.Left, rect.Bottom - 1 - innerMargin.Bottom);

      if (this.drawRightLine)
        e.Graphics.DrawLine(new Pen(this.frameRightColor),
         rect.Right - 1 - innerMargin.Right, rect.Y + innerMargin.Top,
         rect.Right - 1 - innerMargin.Right, rect.Bottom - 1 - innerMargin.Bottom);


      // Draw text and image
      Rectangle contentRectangle = new Rectangle();

      // Text starts 4 pixels after the image. Example: imageXPos 4, image width 16 gives content X
      // 24.
      if (image != null)
        contentRectangle = new Rectangle(
          this.imageXPos + image.Width + 4, 
          rect.Top, 
          rect.Width - this.imageXPos - image.Width - 4,
          rect.Height);
      else
        contentRectangle = rect;

      // Draws the panel text
      if (text != string.Empty || DesignMode)
        {
        // StringFormat is configured here, but the text is drawn with TextRenderer, which reads
        // only the flags built below.
        using (StringFormat StringFormat = new StringFormat())
          {
        StringFormat.Alignment = this.horizontalTextAlignment;
        StringFormat.LineAlignment = this.verticalTextAlignment;
        StringFormat.Trimming = StringTrimming.EllipsisCharacter;
        StringFormat.FormatFlags = StringFormatFlags.NoWrap;

        Rectangle textWorkingRectangle = new Rectangle(
          contentRectangle.X + InnerMargin.Left + TextMargin.Left, 
          contentRectangle.Y + InnerMargin.Top + TextMargin.Top,
          contentRectangle.Width - (InnerMargin.Left + TextMargin.Left) - (InnerMargin.Right + textMargin.Right),
          contentRectangle.Height - (InnerMargin.Top + textMargin.Top) - (InnerMargin.Bottom + textMargin.Bottom));

        string s = text;
        if (string.IsNullOrEmpty(s) && this.DesignMode) s = this.Name;

        TextFormatFlags flags = new TextFormatFlags();
        flags = TextFormatFlags.Default;
        flags |= stringAlignmentToTextFormatFlags(this.horizontalTextAlignment, true);
        flags |= stringAlignmentToTextFormatFlags(this.verticalTextAlignment, false);


        TextRenderer.DrawText(e.Graphics, s, Font, textWorkingRectangle, ForeColor, flags);
          }
        }

      // Draws the picture if it exists
      if (image != null)
        {
            e.Graphics.DrawImage(image,new Point(imageXPos,imageYPos));
        }
      }
    #region Private methods

    /// <summary>
    /// Near maps to Default in both axes because Default means left and top in TextFormatFlags.
    /// </summary>
    private TextFormatFlags stringAlignmentToTextFormatFlags(StringAlignment value, bool horizontal) {
      if(horizontal) {
        switch (value) {
          case StringAlignment.Near:
            return TextFormatFlags.Default;

          case StringAlignment.Center:
            return TextFormatFlags.HorizontalCenter;

          case StringAlignment.Far:
            return TextFormatFlags.Right;
          }
        } else {
        switch (value) {
           case StringAlignment.Near:
            return TextFormatFlags.Default;

          case StringAlignment.Center:
            return TextFormatFlags.VerticalCenter;

          case StringAlignment.Far:
            return TextFormatFlags.Bottom;
        }
      }
      return TextFormatFlags.Default;
      }

    /// <summary>
    /// Draws the background image.
    /// </summary>
    /// <param name="e">The PaintEventArgs.</param>
    private void drawBackgroundImage(PaintEventArgs e)
      {
      int imageWidth = backgroundImage.Width;
      int imageHeight = backgroundImage.Height;

      bool tile = false;
      int x = 0;
      int y = 0;

      // Positions are relative to the whole control, not the padded rectangle, so the image can
      // extend under the padding.
      switch (backgroundImageLayout)
        {
        case ImageLayout.None:
          break;

        case ImageLayout.Center:
          // Example: panel 100, image 60 gives x 20. A larger image gives a negative offset and is
          // clipped equally on both sides.
          x = (Width - imageWidth) / 2;
          y = (Height - imageHeight) / 2;
          break;

        case ImageLayout.Stretch:
          imageWidth = Width;
          imageHeight = Height;
          break;

        case ImageLayout.Zoom:
          // Zoom scales by width first, then switches to height-based scaling if that would
          // overflow. Example: panel 200x100, image 100x100: width ratio 2 gives height 200, which
          // exceeds 100, so the ratio becomes 1 and the result is 100x100 at x 50.
          double ratio = (double)Width / (double)imageWidth;
          if (ratio * (double)imageHeight > Height)
            {
            ratio = (double)Height / (double)imageHeight;
            imageWidth = (int)Math.Round(imageWidth * ratio);
            imageHeight = Height;
            }
          else
            {
            imageHeight = (int)Math.Round(imageHeight * ratio);
            imageWidth = Width;
            }
          x = (Width - imageWidth) / 2;
          y = (Height - imageHeight) / 2;
          break;

        case ImageLayout.Tile:
          tile = true;
          break;
        }

      if (!tile)
        e.Graphics.DrawImage(backgroundImage, x, y, imageWidth, imageHeight);
      else
        {
        int indexX = 0;
        int indexY = 0;

        // Tiles advance by the image size; a zero-sized image would make this loop never end.
        for (indexY = 0; indexY < this.Height; )
          {
          for (indexX = 0; indexX < this.Width; )
            {
            e.Graphics.DrawImage(backgroundImage, indexX, indexY, imageWidth, imageHeight);

            if (!tile)
              {
              break;
              }

            indexX += imageWidth;
            }

          if (!tile)
            {
            break;
            }

          indexX = 0;
          indexY += imageHeight;
          }
        }
      }

    #endregion

    #endregion // AVGradientPanel Methods
    /// <summary>
    /// Gets the text width.
    /// </summary>
    /// <value>The width of the text.</value>
    public int TextWidth
      {
      get
        {
        return getTextWidth();
        }
      }

    private int getTextWidth()
      {
      return System.Windows.Forms.TextRenderer.MeasureText(text, this.Font).Width;
      }
    #region Protected Methods
    /// <summary>
    /// Gets called when the control is resized.
    /// </summary>
    /// <param name="e">Provides data for the SizeChanged event.</param>
    protected override void OnSizeChanged(EventArgs e)
      {
      base.OnSizeChanged(e);

      // Repainting on resize is needed because the gradient, frame and text all depend on the
      // size.
      this.Invalidate();
      }

    /// <summary>
    /// Gets called when the control is resized.
    /// </summary>
    /// <param name="e">Provides data for the Resize event.</param>
    protected override void OnResize(EventArgs e)
      {
      base.OnResize(e);

      this.Invalidate();
      }
    #endregion

    #region Public methods

    public void GetColorsFromThemeManager()
      {
      if (ThemesEnabled)
        {
        // All four frame lines get the same theme color; the gradient colors are left unchanged.
        ColorElementData line = ThemeColorManager.GetColorElementData(ColorElement.PanelOuterGrayLine);
        this.frameTopColor = line.FirstColor;
        this.frameBottomColor = line.FirstColor;
        this.frameLeftColor = line.FirstColor;
        this.frameRightColor = line.FirstColor;
        }
      this.Invalidate();
      }
    #endregion // Public methods
    #region MultiTabControl Properties


    /// <summary>
    /// Gets or sets a value indicating whether set the gradient effect
    /// </summary>
    [
    Category("Appearance"),
    Description("Priznak zda se ma vykresli gradientni prechod"),
    Browsable(true)
    ]
    public bool DrawGradient
      {
      get { return this.drawGradient; }
      set
        {
        if (this.drawGradient != value)
          {
          this.drawGradient = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Overriding Text keeps the panel text in its own field, so Control.Text and its change event
    /// are bypassed.
    /// </summary>
    [
    Category("Appearance"),
    Description("Text v panelu"),
    Browsable(true)
    ]
    public override string Text
      {
      get { return this.text; }
      set
        {
        if (this.text != value)
          {
          this.text = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Gets or sets a value indicating whether set the top separator line
    /// </summary>
    [
    Category("Design"),
    Description("Příznak zda vykreslovat horní linku")
    ]
    public bool DrawTopLine
      {
      get { return this.drawTopLine; }
      set
        {
        if (this.drawTopLine != value)
          {
          this.drawTopLine = value;
          this.Invalidate();
          }
        }
      }


    /// <summary>
    /// Gets or sets a value indicating whether set the bottom separator line
    /// </summary>
    [
    Category("Design"),
    Description("Příznak zda vykreslovat dolní linku")
    ]
    public bool DrawBottomLine
      {
      get { return this.drawBottomLine; }
      set
        {
        if (this.drawBottomLine != value)
          {
          this.drawBottomLine = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Gets or sets a value indicating whether set the left separator line
    /// </summary>
    [
    Category("Design"),
    Description("Příznak zda vykreslovat levou linku")
    ]
    public bool DrawLeftLine
      {
      get { return this.drawLeftLine; }
      set
        {
        if (this.drawLeftLine != value)
          {
          this.drawLeftLine = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Gets or sets a value indicating whether set the right separator line
    /// </summary>
    [
    Category("Design"),
    Description("Příznak zda vykreslovat pravou linku")
    ]
    public bool DrawRightLine
      {
      get { return this.drawRightLine; }
      set
        {
        if (this.drawRightLine != value)
          {
          this.drawRightLine = value;
          this.Invalidate();
          }
        }
      }


    /// <summary>
    /// Gets or sets the Start color of gradient
    /// </summary>
    [
    Category("Design"),
    Description("Barva pro začátek barevného přechodu")
    ]
    public Color ColorGradientStart
      {
      get { return this.colorGradientStart; }
      set
        {
        if (this.colorGradientStart != value)
          {
          this.colorGradientStart = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Gets or sets the End color of gradient
    /// </summary>
    [
    Category("Design"),
    Description("Barva pro konec barevného přechodu")
    ]
    public Color ColorGradientEnd
      {
      get { return this.colorGradientEnd; }
      set
        {
        if (this.colorGradientEnd != value)
          {
          this.colorGradientEnd = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Gets or sets the Color of left frame's line
    /// </summary>
    [
    Category("Design"),
    Description("Barva leve linky na okraji")
    ]
    public Color FrameLeftColor
      {
      get { return this.frameLeftColor; }
      set
        {
        if (this.frameLeftColor != value)
          {
          this.frameLeftColor = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Gets or sets the Color of right frame's line
    /// </summary>
    [
    Category("Design"),
    Description("Barva prave linky na okraji")
    ]
    public Color FrameRightColor
      {
      get { return this.frameRightColor; }
      set
        {
        if (this.frameRightColor != value)
          {
          this.frameRightColor = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Gets or sets the Color of top frame's line
    /// </summary>
    [
    Category("Design"),
    Description("Barva horni linky na okraji")
    ]
    public Color FrameTopColor
      {
      get { return this.frameTopColor; }
      set
        {
        if (this.frameTopColor != value)
          {
          this.frameTopColor = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Gets or sets the Color of Bottom frame's line
    /// </summary>
    [
    Category("Design"),
    Description("Barva spodni linky na okraji")
    ]
    public Color FrameBottomColor
      {
      get { return this.frameBottomColor; }
      set
        {
        if (this.frameBottomColor != value)
          {
          this.frameBottomColor = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Sets the color of frame lines
    /// </summary>
    [
    Browsable(false),
    Description("Barva linek na okraji")
    ]
    public Color FrameColor
      {
      // This is write-only and sets all four frame colors with a single repaint.
      set
        {
        this.frameLeftColor = value;
        this.frameTopColor = value;
        this.frameRightColor = value;
        this.frameBottomColor = value;
        this.Invalidate();
        }
      }

    /// <summary>
    /// Gets or sets the gradient angle as Float
    /// </summary>
    [
    Category("Design"),
    Description("Úhel barevného přechodu ve stupních")
    ]
    public float GradientAngle
      {
      get { return this.gradientAngle; }
      set
        {
        if (this.gradientAngle != value)
          {
          this.gradientAngle = value;
          this.Invalidate();
          }
        }
      }
    
    
    /// <summary>
    /// Gets or sets the horizontal string text centering
    /// </summary>
    [
    Category("Design"),
    Description("Horizontalni centrovani textu")
    ]
    public StringAlignment HorizontalStringAlignment
      {
      get { return this.horizontalTextAlignment; }
      set
        {
        if (this.horizontalTextAlignment != value)
          {
          this.horizontalTextAlignment = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Gets or sets the vertical string text centering
    /// </summary>
    [
    Category("Design"),
    Description("Vertikalni centrovani textu")
    ]
    public StringAlignment VerticalStringAlignment
      {
      get { return this.verticalTextAlignment; }
      set
        {
        if (this.verticalTextAlignment != value)
          {
          this.verticalTextAlignment = value;
          this.Invalidate();
          }
        }
      }

    private int imageXPos = 4;

    /// <summary>
    /// Gets or sets the picture x position
    /// </summary>
    [
    Category("Design"),
    Description("X-ova souradnice obrazku")
    ]
    public int ImageXPos
      {
      get { return this.imageXPos; }
      set
        {
        if (this.imageXPos != value)
          {
          this.imageXPos = value;
          this.Invalidate();
          }
        }
      }


    private int imageYPos = 3 ;

    /// <summary>
    /// Gets or sets the picture y position
    /// </summary>
    [
    Category("Design"),
    Description("Y-ova souradnice obrazku")
    ]
    public int ImageYPos
      {
      get { return this.imageYPos; }
      set
        {
        if (this.imageYPos != value)
          {
          this.imageYPos = value;
          this.Invalidate();
          }
        }
      }

    /// <summary>
    /// Gets or sets the Image displayed in the panel
    /// </summary>
    [
    Category("Design"),
    Description("Obrazek")
    ]
    public Image Image
      {
      get { return this.image; }
      set
        {
        // Image is reassigned and repainted unconditionally; the old image is not disposed here.
        this.image = value;
        this.Invalidate();
        }
      }

    /// <summary>
    /// Gets or sets the BackgroundImage displayed in the panel
    /// </summary>
    [
    Category("Design"),
    Description("Obrazek na pozadi")
    ]
    public Image BackgroundImage
      {
      get { return this.backgroundImage; }
      set
        {
        this.backgroundImage = value;
        this.Invalidate();
        }
      }

    /// <summary>
    /// Gets or sets the background image layout of panel.
    /// </summary>
    /// <value>BackgroundImageLayout</value>
    public ImageLayout BackgroundImageLayout
      {
      get
        {
        return this.backgroundImageLayout;
        }
      set
        {
        this.backgroundImageLayout = value;
        this.Invalidate();
        }
      }

    public bool ThemesEnabled
      {
      get
        {
        return themesEnabled;
        }
      set
        {
        themesEnabled = value;
        }
      }
    #endregion

    }
  }
