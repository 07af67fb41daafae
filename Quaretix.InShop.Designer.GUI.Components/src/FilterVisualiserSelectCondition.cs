/*
 * A label-based control that paints a single filter condition as a rounded pill. The pill holds
 * three text runs (a name, an operator symbol and a value), an optional icon at the left and an
 * optional button at the right. Mouse handlers set the hovering, buttonHovering and dragging
 * flags, and OnPaint picks the fill from them: selected gives a solid fill, hover or drag a
 * vertical gradient. A press on the button raises ButtonClick. A press elsewhere arms dragging,
 * and the next mouse move raises BeginDrag and starts DoDragDrop with the control itself as the
 * data.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace Quaretix.InShop.Designer.GUI.Components {
  public class FilterVisualiserSelectCondition : Label {

    private Color frameColor          = SystemColors.ControlDark;
    private Color backgroundColor     = Color.White;
    private Color hoverColor          = ControlPaint.LightLight(SystemColors.ControlLight);
    private Color dragColor           = ControlPaint.Light(SystemColors.ControlLight);
    private Color buttonColor         = Color.White;
    private Color buttonHoverColor    = ControlPaint.LightLight(SystemColors.ControlLight);

    /// <summary>
    /// OnPaint and OnMouseMove each build the button rectangle from this width, the client size and
    /// the padding, so the drawn button and the hit test stay in step.
    /// </summary>
    private int buttonWidth           = 22;
    private bool hovering             = false;
    private bool dragging             = false;
    /// <summary>
    /// Lets BeginDrag and DoDragDrop run once per press: OnMouseDown clears it and the first
    /// OnMouseMove after that sets it.
    /// </summary>
    private bool dragStarted          = false;
    /// <summary>
    /// OnMouseDown reads this to choose between ButtonClick and a drag; it is updated only in
    /// OnMouseMove while the button is visible, and cleared in OnMouseLeave.
    /// </summary>
    private bool buttonHovering       = false;
    private bool buttonVisible        = true;
    private int spaceBetweenValues    = 2;

    private Color friendlyNameColor  = Color.Black;
    private Color operatorColor       = Color.Red;
    private Color operatorValueColor  = Color.Navy;

    /// <summary>
    /// A value of -1 means no icon; OnPaint draws the icon only when the index falls inside
    /// ImageList.Images.
    /// </summary>
    private int imageIndex            = -1;
    private bool selected             = false;
    /// <summary>
    /// These two colors have no public property here, so the selected look always uses the system
    /// highlight colors.
    /// </summary>
    private Color selectedColor       = SystemColors.Highlight;
    private Color selectedFontColor   = SystemColors.HighlightText;

    public event EventHandler ButtonClick;
    public event EventHandler BeginDrag;

    public FilterVisualiserSelectCondition()
      : base() {
      // Every state change calls Invalidate, and double buffering keeps those frequent repaints
      // from flickering.
      DoubleBuffered = true;
      BackColor = Color.Transparent;
      Padding = new Padding(3, 2, 3, 2);
      // The painted text comes from FriendlyName, OperatorSymbol and OperatorValue rather than
      // Text, so the size is fixed instead of following Text.
      AutoSize = false;
      // Lets other items be dragged over this one; OnDragOver then shows the drag gradient on it
      // as a drop target.
      AllowDrop = true;
      Height = 20;
    }

    public bool Selected {
      get { return selected; }
      // Repaints only when the value actually changes.
      set { if(selected != value) { selected = value; Invalidate(); } }
    }

    public int ImageIndex {
      get { return imageIndex; }
      // Unlike the other setters this does not invalidate, so a new icon shows on the next
      // repaint.
      set { imageIndex = value; }
    }

    private ImageList imageList;
    public ImageList ImageList {
      get { return imageList; }
      set { imageList = value; Invalidate(); }
    }

    public Color FriendlyNameColor {
      get { return friendlyNameColor; }
      set { friendlyNameColor = value; Invalidate(); }
    }

    public Color OperatorColor {
      get { return operatorColor; }
      set { operatorColor = value; Invalidate(); }
    }

    public Color OperatorValueColor {
      get { return operatorValueColor; }
      set { operatorValueColor = value; Invalidate(); }
    }

    public int SpaceBetweenValues {
      get { return spaceBetweenValues; }
      set { spaceBetweenValues = value; Invalidate(); }
    }

    public bool ButtonVisible {
      get { return buttonVisible; }
      set { buttonVisible = value; Invalidate(); }
    }

    public int ButtonWidth {
      get { return buttonWidth; }
      set { buttonWidth = value; Invalidate(); }
    }

    public Color ButtonColor {
      get { return buttonColor; }
      set { buttonColor = value; Invalidate(); }
    }

    public Color ButtonHoverColor {
      get { return buttonHoverColor; }
      set { buttonHoverColor = value; Invalidate(); }
    }

    public Color DragColor {
      get { return dragColor; }
      set { dragColor = value; Invalidate(); }
    }

    public Color HoverColor {
      get { return hoverColor; }
      set { hoverColor = value; Invalidate(); }
    }

    public Color BackgroundColor {
      get { return backgroundColor; }
      set { backgroundColor = value; Invalidate(); }
    }

    public Color FrameColor {
      get { return frameColor; }
      set { frameColor = value; Invalidate(); }
    }

    public string OperatorValue {
      get { return operatorValue; }
      set { operatorValue = value; Invalidate(); }
    }

    public string OperatorSymbol {
      get { return operatorSymbol; }
      set { operatorSymbol = value; Invalidate(); }
    }

    public string FriendlyName {
      get { return friendlyName; }
      set { friendlyName = value; Invalidate(); }
    }

    private int id;
    public int ID {
      get { return id; }
      set { id = value; }
    }

    private string friendlyName;
    private string operatorSymbol;
    private string operatorValue;

    #region rounded rect

    /// <summary>
    /// Fills first and outlines second, so the frame is drawn on top of the fill.
    /// </summary>
    public void DrawRoundRectangle(Graphics g, Pen pen, Brush br, RectangleF rectangle, float radius) {
      GraphicsPath gp = GetRoundedRect(rectangle, radius);
      g.FillPath(br, gp);
      g.DrawPath(pen, gp);
    }

    private GraphicsPath GetRoundedRect(RectangleF baseRect, float radius) {
      if(radius <= 0.0F) {
        GraphicsPath mPath = new GraphicsPath();
        mPath.AddRectangle(baseRect);
        mPath.CloseFigure();
        return mPath;
      }

      // A radius of half the shorter side or more becomes a capsule. With the default Height of 20
      // and padding 2 and 2, the main rectangle is 16 high, so the radius of 8 that OnPaint passes
      // gives 8 >= 8 and a capsule. The 22 by 16 button is a capsule for the same reason.
      if(radius >= (Math.Min(baseRect.Width, baseRect.Height)) / 2.0)
        return GetCapsule(baseRect);

      float diameter = radius * 2.0F;
      SizeF sizeF = new SizeF(diameter, diameter);
      RectangleF arc = new RectangleF(baseRect.Location, sizeF);
      GraphicsPath path = new GraphicsPath();

      // Corner arcs are added clockwise: top-left, top-right, bottom-right, then bottom-left.
      // GraphicsPath joins consecutive arcs with straight edges, and CloseFigure adds the last
      // edge.
      path.AddArc(arc, 180, 90);

      arc.X = baseRect.Right - diameter;
      path.AddArc(arc, 270, 90);

      arc.Y = baseRect.Bottom - diameter;
      path.AddArc(arc, 0, 90);

      arc.X = baseRect.Left;
      path.AddArc(arc, 90, 90);

      path.CloseFigure();
      return path;
    }

    private GraphicsPath GetCapsule(RectangleF baseRect) {
      float diameter;
      RectangleF arc;
      GraphicsPath path = new GraphicsPath();
      try {
        // Wider than tall: two half circles whose diameter is the height, placed at the left and
        // right ends.
        if(baseRect.Width > baseRect.Height) {
          diameter = baseRect.Height;
          SizeF sizeF = new SizeF(diameter, diameter);
          arc = new RectangleF(baseRect.Location, sizeF);
          path.AddArc(arc, 90, 180);
          arc.X = baseRect.Right - diameter;
          path.AddArc(arc, 270, 180);
        }
        else if(baseRect.Width < baseRect.Height) {
          diameter = baseRect.Width;
          SizeF sizeF = new SizeF(diameter, diameter);
          arc = new RectangleF(baseRect.Location, sizeF);
          path.AddArc(arc, 180, 180);
          arc.Y = baseRect.Bottom - diameter;
          path.AddArc(arc, 0, 180);
        }
        else {
          path.AddEllipse(baseRect);
        }
      }
      catch(Exception) {
        path.AddEllipse(baseRect);
      }
      finally {
        path.CloseFigure();
      }
      return path;
    }

    #endregion rounded rect

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);

      // The pill fills the client area minus padding; for a 200 by 20 control with padding 3,2,3,2
      // this gives X 3, Y 2, width 194, height 16.
      Rectangle recMain = new Rectangle(
          Padding.Left,
          Padding.Top,
          ClientRectangle.Width - Padding.Left - Padding.Right,
          ClientRectangle.Height - Padding.Bottom - Padding.Top);
      // The button sits at the right inside the padding, 200 - 3 - 22 = 175 in the same example,
      // and matches the pill's height.
      Rectangle recButton = new Rectangle(
          ClientRectangle.Width - Padding.Right - buttonWidth, Padding.Top,
          buttonWidth, ClientRectangle.Height - Padding.Bottom - Padding.Top);

      // Selection takes precedence over hover and drag when choosing the fill.
      if(selected) {
        using(SolidBrush sb = new SolidBrush(selectedColor))
          using(Pen p = new Pen(frameColor)) {
            DrawRoundRectangle(e.Graphics, p, sb, recMain, 8.0f);
          }
      }
      else if(!hovering && !dragging) {
        using(SolidBrush sb = new SolidBrush(backgroundColor))
          using(Pen p = new Pen(frameColor)) {
            DrawRoundRectangle(e.Graphics, p, sb, recMain, 8.0f);
          }
      }
      else {
        // A vertical gradient from the drag or hover color at the top to the background at the
        // bottom; dragging wins when both flags are set.
        using(LinearGradientBrush lgb = new LinearGradientBrush(recMain, (dragging ? dragColor : hoverColor), backgroundColor, LinearGradientMode.Vertical))
          using(Pen p = new Pen(frameColor)) {
            DrawRoundRectangle(e.Graphics, p, lgb, recMain, 8.0f);
          }
      }

      int valueOffset = 0;
      // The text box is inset 5 px at each side and 2 px at top and bottom, and narrowed by the
      // button when it is shown: 194 - 10 - 22 = 162 px in the example.
      Rectangle recTextCenter = new Rectangle(
          recMain.X + 5, recMain.Y + 2,
          recMain.Width - 10 - (buttonVisible ? buttonWidth : 0), recMain.Height - 4);

      using(Font boldFont = new Font(this.Font, FontStyle.Bold))
        using(StringFormat stringFormat = new StringFormat()) {
          // The bounds check skips the icon when the list is missing or too short. The icon is
          // centered vertically, and the text box is moved right by a fixed 16 px whatever
          // ImageSize is.
          if(imageIndex >= 0 && imageList != null && imageList.Images.Count - 1 >= imageIndex) {
            e.Graphics.DrawImage(imageList.Images[imageIndex], recMain.Left + 5, recMain.Y + (recMain.Height - imageList.ImageSize.Height) / 2);
            recTextCenter.X += 16;
            recTextCenter.Width -= 16;
          }

          stringFormat.Alignment = StringAlignment.Near;
          stringFormat.LineAlignment = StringAlignment.Center;
          stringFormat.Trimming = StringTrimming.EllipsisCharacter;
          // With NoWrap and EllipsisCharacter, each run stays on one line and is cut with an
          // ellipsis at whatever width is left.
          stringFormat.FormatFlags = StringFormatFlags.NoWrap;

          // display friendly name
          e.Graphics.DrawString(
              friendlyName, this.Font,
              new SolidBrush(selected ? selectedFontColor : friendlyNameColor),
              recTextCenter, stringFormat);
          // Moves the text box past the drawn name by its measured width plus spaceBetweenValues
          // and narrows it by the same amount, so later runs get less room and are trimmed first.
          valueOffset = Convert.ToInt32(e.Graphics.MeasureString(friendlyName, this.Font).Width + spaceBetweenValues);
          recTextCenter.X += valueOffset;
          recTextCenter.Width -= valueOffset;

          // display operator
          e.Graphics.DrawString(
              operatorSymbol, this.Font,
              new SolidBrush(selected ? selectedFontColor : operatorColor),
              recTextCenter, stringFormat);
          // Same advance past the operator symbol, so the value starts right after it.
          valueOffset = Convert.ToInt32(e.Graphics.MeasureString(operatorSymbol, boldFont).Width + spaceBetweenValues);
          recTextCenter.X += valueOffset;
          recTextCenter.Width -= valueOffset;

          // display operator value
          e.Graphics.DrawString(
              operatorValue, boldFont,
              new SolidBrush(selected ? selectedFontColor : operatorValueColor),
              recTextCenter, stringFormat);
        }

      if(buttonVisible) {
        // The button fill is the selection color when selected, otherwise the hover or normal
        // button color.
        using(SolidBrush sb = new SolidBrush(selected ? selectedColor : (buttonHovering ? buttonHoverColor : buttonColor)))
          using(Font wingDingsFont = new Font("Wingdings 2", 9.0f, FontStyle.Bold)) {
            DrawRoundRectangle(e.Graphics, new Pen(frameColor), sb, recButton, 8.0f);
            using(StringFormat stringFormat = new StringFormat()) {
              stringFormat.Alignment = StringAlignment.Center;
              stringFormat.LineAlignment = StringAlignment.Center;

              // Moves the glyph down one pixel within the button before drawing it centered.
              recButton.Y += 1;
              e.Graphics.DrawString(
                  Encoding.UTF7.GetString(new byte[] { 207 }),
                  wingDingsFont,
                  (selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText),
                  recButton, stringFormat);
            }
          }
      }
    }

    protected override void OnMouseEnter(EventArgs e) {
      base.OnMouseEnter(e);
      hovering = true;
      Invalidate();
    }

    protected override void OnMouseLeave(EventArgs e) {
      base.OnMouseLeave(e);
      hovering = false;
      buttonHovering = false;
      Invalidate();
    }

    protected override void OnMouseDown(MouseEventArgs e) {
      // A press on the button raises ButtonClick and never starts a drag. Neither of the first two
      // branches calls base.OnMouseDown, so no MouseDown event is raised for them.
      if(buttonHovering) {
        if(ButtonClick != null)
          ButtonClick(this, new EventArgs());
      }
      else if(dragging == false) {
        dragging = true;
        dragStarted = false;
        Invalidate();
        // Click is raised on press here, not on release.
        OnClick(e);
      }
      else
        base.OnMouseDown(e);
    }


    protected override void OnMouseMove(MouseEventArgs e) {
      base.OnMouseMove(e);

      if(buttonVisible) {
        Rectangle recButton = new Rectangle(
            ClientRectangle.Width - Padding.Right - buttonWidth, Padding.Top,
            buttonWidth, ClientRectangle.Height - Padding.Bottom - Padding.Top);
        // Shrinks the hit area by 2 px on every side, so the outer edge of the drawn button does
        // not count as the button.
        recButton.Inflate(-2, -2);
        if(recButton.Contains(e.X, e.Y)) {
          // Repaints only when the hover state flips, not on every move.
          if(buttonHovering != true) {
            buttonHovering = true;
            Invalidate();
          }
        }
        else {
          if(buttonHovering) {
            buttonHovering = false;
            Invalidate();
          }
        }
      }

      if(dragging) {
        // On the first move after a press, BeginDrag is raised and then DoDragDrop runs;
        // DoDragDrop does not return until the drag operation ends.
        if(dragStarted == false) {
          dragStarted = true;
          if(BeginDrag != null)
            BeginDrag(this, new EventArgs());

          DoDragDrop(this, DragDropEffects.Move);
        }
      }
    }

    protected override void OnDragLeave(EventArgs e) {
      base.OnDragLeave(e);
      // A drag leaving this control clears the drop-target highlight.
      dragging = false;
      Invalidate();
    }

    protected override void OnDragOver(DragEventArgs drgevent) {
      // Sets Move before the base call, so DragOver handlers can still change the effect.
      drgevent.Effect = DragDropEffects.Move;
      base.OnDragOver(drgevent);
      dragging = true;
      Invalidate();
    }

    protected override void OnDragDrop(DragEventArgs drgevent) {
      base.OnDragDrop(drgevent);
      // After a drop the highlight is cleared.
      dragging = false;
      Invalidate();
    }

    protected override void OnMouseUp(MouseEventArgs e) {
      base.OnMouseUp(e);
      // Clears the armed drag when a press is released without a drag having been handled
      // elsewhere.
      if(dragging) {
        dragging = false;
        Invalidate();
      }
    }

    protected override void OnResize(EventArgs e) {
      base.OnResize(e);
      Invalidate();
    }
  }
}
