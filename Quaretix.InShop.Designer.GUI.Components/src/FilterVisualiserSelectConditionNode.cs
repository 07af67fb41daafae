/*
 * Draws a panel as a rounded node with a header strip, and keeps its look in step with selection,
 * hover and drag state. The header shows an optional image, a bold operator symbol, a name and an
 * optional button at its right end. OnPaint picks its fills from three flags: selected, hovering
 * and dragging. The mouse and drag handlers set those flags and call Invalidate, so the next paint
 * shows the change. A press outside the button arms a drag: the next mouse move raises BeginDrag
 * and starts a move drag-drop carrying this control, while a press on the button raises
 * ButtonClick instead.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Child controls sit inside the body below the header; the Padding set by HeaderHeight and the
    /// resize handler keep them out of the header strip.
    /// </summary>
    public class FilterVisualiserSelectConditionNode : Panel
    {

        private int id;
        private string friendlyName;
        private string operatorSymbol;
        Color _frameColor = SystemColors.ControlDark;
        Color _backgroundColor = Color.White;
        Color _hoverColor = Color.White;
        /// <summary>
        /// Start colour of the vertical body gradient while the dragging flag is set; the gradient
        /// runs down to the background colour.
        /// </summary>
        Color _dragColor = ControlPaint.LightLight(SystemColors.ControlLight);
        Color _buttonColor = ControlPaint.LightLight(SystemColors.ControlLight);
        Color _buttonHoverColor = SystemColors.ButtonHighlight;
        
        Color _headerColor = Color.White;
        Color _headerEndColor = ControlPaint.LightLight(SystemColors.ControlLight);
        Color _hoverHeaderColor = ControlPaint.LightLight(SystemColors.ControlLight);
        Color _hoverHeaderEndColor = Color.White;

        private ImageList imageList;
        private bool selected = false;
        private Color _selectedColor = SystemColors.Highlight;
        private Color _selectedFontColor = SystemColors.HighlightText;

        /// <summary>
        /// Header strip height in pixels. It also sets the top Padding, so it must be assigned
        /// through the property.
        /// </summary>
        private int headerHeight;
        /// <summary>
        /// Shared by OnPaint and the hit test in OnMouseMove, so both use the same button area.
        /// </summary>
        int buttonWidth = 22;
        /// <summary>
        /// Set on mouse enter and cleared on mouse leave; it selects the hover gradients for the
        /// body and the header.
        /// </summary>
        bool hovering = false;
        /// <summary>
        /// Set on a press outside the button and while something is dragged over the node; it is
        /// cleared on mouse up, drag leave and drop.
        /// </summary>
        bool dragging = false;
        /// <summary>
        /// Makes sure a drag-drop starts only once per press; it is reset in OnMouseDown.
        /// </summary>
        bool dragStarted = false;
        /// <summary>
        /// True only while the pointer is inside the shrunken button rectangle. OnMouseDown reads
        /// it to tell a button press from a drag press.
        /// </summary>
        bool buttonHovering = false;
        bool buttonVisible = true;
        int spaceBetweenValues = 10;
        /// <summary>
        /// Drawing margin for the rounded shapes. It is separate from the control's Padding
        /// property, which HeaderHeight derives from it.
        /// </summary>
        Padding padding;
        Color _friendlyNameColor = Color.Black;
        Color _operatorColor = Color.Red;
        Color _operatorValueColor = Color.Navy;
        /// <summary>
        /// -1 means no image. OnPaint draws one only when the index falls inside the image list.
        /// </summary>
        int imageIndex = -1;

        public FilterVisualiserSelectConditionNode()
        {
            // Every state change repaints the whole control, so double buffering keeps that from
            // flickering.
            this.DoubleBuffered = true;
            this.BackColor = Color.Transparent;
            padding = new Padding(3,3,3,3);
            this.AutoSize = false;

            this.AllowDrop = true;
            this.Height = 200;
            // Set through the property so Padding is recomputed: with a margin of 3 and a height
            // of 17, Padding becomes (6, 23, 6, 6).
            HeaderHeight = 17;
        }

        
        public event EventHandler ButtonClick;
        public event EventHandler BeginDrag;

        /// <summary>
        /// Repaints only when the value actually changes; selection turns the body, the header and
        /// the text to the highlight colours.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    Invalidate();
                }
            }
        }
        #region Custom Properties

        #region Colors


        
        public Color HoverHeaderColor
        {
            get { return _hoverHeaderColor; }
            set
            {
                _hoverHeaderColor = value;
                Invalidate();
            }
        }

        
        public Color HoverHeaderEndColor
        {
            get { return _hoverHeaderEndColor; }
            set
            {
                _hoverHeaderEndColor = value;
                Invalidate();
            }
        }

        
        /// <summary>
        /// End colour of the header gradient when the pointer is not over the node; HeaderColor is
        /// its start.
        /// </summary>
        public Color HeaderEndColor
        {
            get { return _headerEndColor; }
            set { _headerEndColor = value; }
        }

        
        public Color HeaderColor
        {
            get { return _headerColor; }
            set { _headerColor = value; Invalidate(); }
        }

        #endregion

        /// <summary>
        /// OnPaint checks the index against the ImageList count, so an out-of-range value just
        /// draws no image.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return imageIndex;
            }
            set
            {
                imageIndex = value;
            }
        }

        
        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; Invalidate(); }
        }

        
        #region Display properties

        
        public int HeaderHeight
        {
            get { return headerHeight; }
            set {
                headerHeight = value;
                // Doubles the drawing margin and adds the header height to the top, so docked
                // children are laid out below the header. For example, a header of 20 gives
                // Padding (6, 26, 6, 6).
                this.Padding = new Padding(padding.Left * 2, padding.Top * 2 + headerHeight, padding.Right * 2, padding.Bottom * 2);
            }
        }



        
        public Color FriendlyNameColor
        {
            get { return _friendlyNameColor; }
            set { _friendlyNameColor = value; Invalidate(); }
        }

        
        public Color OperatorColor
        {
            get { return _operatorColor; }
            set { _operatorColor = value; Invalidate(); }
        }

        
        public Color OperatorValueColor
        {
            get { return _operatorValueColor; }
            set { _operatorValueColor = value; Invalidate(); }
        }

        
        /// <summary>
        /// Gap in pixels added after the measured width of the operator symbol before the name is
        /// drawn.
        /// </summary>
        public int SpaceBetweenValues
        {
            get { return spaceBetweenValues; }
            set { spaceBetweenValues = value; Invalidate(); }
        }

        
        #endregion

        #region Button

        
        /// <summary>
        /// Also narrows the header text area by ButtonWidth and turns on button hover detection in
        /// OnMouseMove.
        /// </summary>
        public bool ButtonVisible
        {
            get { return buttonVisible; }
            set
            {
                buttonVisible = value;
                Invalidate();
            }
        }

        
        public int ButtonWidth
        {
            get { return buttonWidth; }
            set { buttonWidth = value; Invalidate(); }
        }

        
        public Color ButtonColor
        {
            get { return _buttonColor; }
            set
            {
                _buttonColor = value;
                Invalidate();
            }
        }

        
        public Color ButtonHoverColor
        {
            get { return _buttonHoverColor; }
            set { _buttonHoverColor = value; Invalidate(); }
        }


        #endregion

        #region Background

        
        public Color DragColor
        {
            get { return _dragColor; }
            set { _dragColor = value; Invalidate(); }
        }

        
        public Color HoverColor
        {
            get { return _hoverColor; }
            set { _hoverColor = value; Invalidate(); }
        }

        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; Invalidate(); }
        }

        
        public Color FrameColor
        {
            get { return _frameColor; }
            set { _frameColor = value; Invalidate(); }
        }

        #endregion

        
        public string OperatorSymbol
        {
            get { return operatorSymbol; }
            set { operatorSymbol = value; Invalidate(); }
        }

        
        public string FriendlyName
        {
            get { return friendlyName; }
            set { friendlyName = value; Invalidate(); }
        }

        
        /// <summary>
        /// Only stored; no shown code draws or checks it.
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        #endregion

        #region Drawing functions

        /// <summary>
        /// Draw round corner rectangle.
        /// </summary>
        public void DrawRoundRectangle(Graphics g, Pen pen, Brush br, RectangleF rectangle, float radius)
        {

            // Fills first and then outlines the same path, so the fill does not cover the frame.
            GraphicsPath gp = GetRoundedRect(rectangle, radius);
            g.FillPath(br, gp);
            g.DrawPath(pen, gp);
        }

        /// <summary>
        /// Combination of two functions:
        /// <see cref="GetCapsule"/>
        /// <see cref="GetRoundedRect"/>.
        /// </summary>
        private GraphicsPath GetRoundedRect(RectangleF baseRect, float radius)
        {
            /// if corner radius is less than or equal to zero, 
            /// return the original rectangle 
            if (radius <= 0.0F)
            {
                GraphicsPath mPath = new GraphicsPath();
                mPath.AddRectangle(baseRect);
                mPath.CloseFigure();
                return mPath;
            }

            /// if the corner radius is greater than or equal to 
            /// half the width, or height (whichever is shorter) 
            /// then return a capsule instead of a lozenge 
            if (radius >= (Math.Min(baseRect.Width, baseRect.Height) / 2.0))
                return GetCapsule(baseRect);

            /// create the arc for the rectangle sides and declare 
            /// a graphics path object for the drawing 
            float diameter = radius * 2.0F;
            // One diameter-sized square is moved to each corner in turn. The arcs start at 180,
            // 270, 0 and 90 degrees and each sweeps 90, which traces the corners clockwise from
            // the top left.
            SizeF sizeF = new SizeF(diameter, diameter);
            RectangleF arc = new RectangleF(baseRect.Location, sizeF);
            GraphicsPath path = new GraphicsPath();

            /// top left arc 
            path.AddArc(arc, 180, 90);

            /// top right arc 
            arc.X = baseRect.Right - diameter;
            // Moving the square to the right edge; AddArc joins each arc to the one before with a
            // straight side.
            path.AddArc(arc, 270, 90);

            /// bottom right arc 
            arc.Y = baseRect.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            /// bottom left arc
            arc.X = baseRect.Left;
            path.AddArc(arc, 90, 90);

            // Closing the figure draws the left side from the bottom-left arc back up to the
            // start.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Create a 'capsule' vertex.
        /// </summary>
        private GraphicsPath GetCapsule(RectangleF baseRect)
        {
            float diameter;
            RectangleF arc;
            GraphicsPath path = new GraphicsPath();

            try
            {
                // The shorter side becomes the diameter. For a 100x17 rectangle, semicircles of
                // diameter 17 sit at x 0 and x 83, joined by straight top and bottom edges.
                if (baseRect.Width > baseRect.Height)
                {
                    /// return horizontal capsule 
                    diameter = baseRect.Height;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 90, 180);
                    arc.X = baseRect.Right - diameter;
                    path.AddArc(arc, 270, 180);
                }
                else if (baseRect.Width < baseRect.Height)
                {
                    /// return vertical capsule 
                    diameter = baseRect.Width;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    // A vertical capsule takes the top half circle (180 sweep 180) and the bottom
                    // half circle (0 sweep 180).
                    path.AddArc(arc, 180, 180);
                    arc.Y = baseRect.Bottom - diameter;
                    path.AddArc(arc, 0, 180);
                }
                else
                {
                    /// return circle 
                    path.AddEllipse(baseRect);
                }
            }
            catch
            {
                // If building the arcs throws, the shape falls back to an ellipse filling the
                // rectangle.
                path.AddEllipse(baseRect);
            }
            finally
            {
                path.CloseFigure();//Bardzo wazne aby zawsze zamykac sciezki!
            }
            return path;
        }


        #endregion

        #region Events handling
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Body of the node, inset by the margin on every side; a 200x200 control gives (3, 3,
            // 194, 194).
            Rectangle selectRect = new Rectangle(padding.Left, padding.Top, ClientRectangle.Width - padding.Left - padding.Right, ClientRectangle.Height - padding.Bottom - padding.Top);
             
            // Header has the same left, top and width as the body and covers its top headerHeight
            // pixels.
            Rectangle headerRect = new Rectangle(padding.Left, padding.Top, ClientRectangle.Width - padding.Left - padding.Right, headerHeight);
            // Button sits at the right end of the header. With a width of 200 it starts at x 200 -
            // 3 - 22 = 175.
            Rectangle buttonRect = new Rectangle(ClientRectangle.Width - padding.Right - buttonWidth, padding.Top, buttonWidth, headerHeight);
            

            //VertexBackground
            if (selected)
            {
                // Radius 8 against a 17-pixel header: 8 is less than half of 17 (8.5), so
                // GetRoundedRect gives rounded corners. With a 16-pixel header it would give a
                // capsule.
                using (SolidBrush br = new SolidBrush(_selectedColor))
                using (Pen pen = new Pen(FrameColor))
                    DrawRoundRectangle(e.Graphics, pen, br, selectRect, 8);
            }
            else if (!hovering && !dragging)
            {
                using (SolidBrush br = new SolidBrush(_backgroundColor))
                using (Pen pen = new Pen(FrameColor))
                    DrawRoundRectangle(e.Graphics, pen, br, selectRect, 8);
            }
            else
            {
                // Dragging takes precedence over hovering for the gradient's start colour.
                using(LinearGradientBrush br = new LinearGradientBrush(selectRect, (dragging)?_dragColor:_hoverColor,
                    _backgroundColor, LinearGradientMode.Vertical))
                using (Pen pen = new Pen(FrameColor))
                    DrawRoundRectangle(e.Graphics, pen, br, selectRect, 8);
            }

            //VertexHeader
            using (Pen pen = new Pen(FrameColor))
            {


                if (selected)
                {
                    // The selected header gets the same solid fill as the body, so the two blend
                    // together.
                    using (SolidBrush br = new SolidBrush(_selectedColor))
                    using (Pen penSelected = new Pen(FrameColor))
                        DrawRoundRectangle(e.Graphics, penSelected, br, headerRect, 8);
                }
                else
                {
                    using (LinearGradientBrush br = new LinearGradientBrush(headerRect, (hovering) ? _hoverHeaderColor : _headerColor,
                        (hovering) ? _hoverHeaderEndColor : _headerEndColor, LinearGradientMode.Vertical))
                        DrawRoundRectangle(e.Graphics, pen, br, headerRect, 8);

                }

                

                // The image is centred vertically from the list's ImageSize, not from the image's
                // own size.
                if (imageIndex >= 0 && imageList != null && imageList.Images.Count - 1 >= imageIndex)
                {
                    e.Graphics.DrawImage(imageList.Images[imageIndex], headerRect.Left + 5, headerRect.Y + (headerRect.Height - imageList.ImageSize.Height) / 2);
                    // Moves only the text layout right by 16 pixels; the header itself has already
                    // been drawn.
                    headerRect.X += 16;
                    headerRect.Width -= 16;
                }
                int dx = 0;
                // Leaves 5 pixels at each side and 2 at top and bottom, and keeps clear of the
                // button. A 194-wide header with a visible 22-pixel button gives a text width of
                // 194 - 10 - 22 = 162.
                Rectangle strRect = new Rectangle(headerRect.X + 5, headerRect.Y+2, headerRect.Width - 10 - (buttonVisible ? buttonWidth : 0), headerRect.Height-4);
                using (Font fn = new Font(this.Font, FontStyle.Bold))
                using (StringFormat format = new StringFormat())
                {

                    // Keeps the text on one line, centred vertically, with an ellipsis when it
                    // does not fit.
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    e.Graphics.DrawString(operatorSymbol, fn, new SolidBrush((selected)?_selectedFontColor:_operatorColor), strRect, format);
                    // The name starts after the measured bold symbol plus the spacing. A symbol
                    // 12.4 wide plus 10 gives 22.4, which Convert.ToInt32 rounds to 22.
                    dx = Convert.ToInt32(e.Graphics.MeasureString(operatorSymbol, fn).Width + spaceBetweenValues);
                    strRect.X += dx;
                    strRect.Width -= dx;
                    e.Graphics.DrawString(friendlyName, this.Font, new SolidBrush((selected) ? _selectedFontColor : _friendlyNameColor), strRect, format);

               }
                
            }
            if (buttonVisible)
            {
                // When selected, the button matches the selected fill; otherwise the hover state
                // picks its colour.
                using (SolidBrush brButton = new SolidBrush(selected?_selectedColor:buttonHovering ? _buttonHoverColor : _buttonColor))
                using(Pen pen = new Pen(FrameColor))
                {
                    DrawRoundRectangle(e.Graphics, pen, brButton, buttonRect, 8);
                    using (Font btnFont = new Font("Wingdings 2", 9, FontStyle.Bold))
                    using (StringFormat btnFormat = new StringFormat())
                    {
                        btnFormat.Alignment = StringAlignment.Center;
                        btnFormat.LineAlignment = StringAlignment.Center;
                        // Moves the glyph's layout box down one pixel inside the drawn button.
                        buttonRect.Y += 1;
                        e.Graphics.DrawString(System.Text.Encoding.UTF7.GetString(new byte[] { 207 }), btnFont, 
                            (selected)?SystemBrushes.HighlightText:SystemBrushes.ControlText, 
                            buttonRect, btnFormat);
                    }
                }
            }
        }


        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            hovering = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hovering = false;
            // Cleared here because no move event will clear it once the pointer has left.
            buttonHovering = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Relies on buttonHovering from the last mouse move, so a press on the button with no
            // move over it first is taken as a drag press.
            if (buttonHovering)
            {
                if (ButtonClick != null)
                    ButtonClick.Invoke(this, new EventArgs());
            }
            else
            {
                if (!dragging)
                {
                    dragging = true;
                    Invalidate();
                    // Click is raised on the press, not on release.
                    OnClick(e);
                    // Reset so the next mouse move starts exactly one drag-drop.
                    dragStarted = false;
                }
                else
                    base.OnMouseDown(e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (buttonVisible)
            {
                // The same button rectangle OnPaint uses, shrunk by 2 on each side so its edges
                // don't count: 22x17 becomes 18x13 at an offset of 2, 2.
                Rectangle buttonRect = new Rectangle(ClientRectangle.Width - padding.Right - buttonWidth, padding.Top, buttonWidth, headerHeight);
                buttonRect.Inflate(-2, -2);
                if (buttonRect.Contains(e.X, e.Y))
                {
                    // Repaints only on a change of hover state, not on every move.
                    if (!buttonHovering)
                    {
                        buttonHovering = true;
                        Invalidate();
                    }
                }
                else
                {
                    if (buttonHovering)
                    {
                        buttonHovering = false;
                        Invalidate();
                    }
                }
            }
            if (dragging)
            {
                if (!dragStarted)
                {
                    dragStarted = true;
                    // BeginDrag is raised before DoDragDrop, which does not return until the
                    // drag-drop operation ends.
                    if (BeginDrag != null)
                        BeginDrag.Invoke(this, new EventArgs());
                    DoDragDrop(this, DragDropEffects.Move);
                }
            }

        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            dragging = false;
            Invalidate();
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // Move is set before the base call, so DragOver subscribers can still change the
            // effect.
            drgevent.Effect = DragDropEffects.Move;
            base.OnDragOver(drgevent);
            // As a drop target (AllowDrop), the node reuses the dragging flag to show the drag
            // gradient while something is over it.
            dragging = true;
            Invalidate();
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            dragging = false;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Clears the drag state when a press ends without a drag-drop having reset it.
            if (dragging)
            {
                dragging = false;
                Invalidate();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
            // Resizes children after each resize, so they track the control's height.
            CalculateClientSize();
        }

        private void CalculateClientSize()
        {
            if (this.Controls.Count > 0)
            {
                // Splits the height below the header evenly, using integer division. A height of
                // 200 with a margin of 3, a header of 17 and 2 children gives (200 - 3 - 3 - 17) /
                // 2 = 88 each.
                int h = (this.Height - padding.Top - padding.Bottom - headerHeight) / this.Controls.Count;
                foreach (Control c in this.Controls)
                    if (c.Dock != DockStyle.Fill && !(c is FilterVisualiserSelectCondition))
                        c.Height = h;
            }
        }

        #endregion
    }
}
