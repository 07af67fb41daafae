using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    ///     ProgressBar with preloading effect.
    /// </summary>
    public class ProgressBarEx : ProgressBar
    {
        /// <summary>
        ///     The preloading maximum to the progressbar.
        /// </summary>
        private int _PreloadingMaximum = 100;
        /// <summary>
        ///     The preloading value to the progressbar.
        /// </summary>
        private int _PreloadingValue = 0;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProgressBarEx"/> class.
        /// </summary>
        public ProgressBarEx()
        {
            // UserPaint makes OnPaint draw the whole bar instead of the native control.
            // AllPaintingInWmPaint skips the separate erase step.
            this.SetStyle(
                    ControlStyles.UserPaint |
                    ControlStyles.AllPaintingInWmPaint,
                    true);
            InitializeComponent();
        }
        /// <summary>
        ///     Initializes a new instance of the <see cref="ProgressBarEx"/> class with the specified container.
        /// </summary>
        /// <param name="container">The container to the <see cref="ProgressBarEx"/>.</param>
        public ProgressBarEx(System.ComponentModel.IContainer container)
        {
            this.SetStyle(
                    ControlStyles.UserPaint |
                    ControlStyles.AllPaintingInWmPaint,
                    true);
            // Adding the bar to the container ties its disposal to the container's lifetime.
            container.Add(this);
            InitializeComponent();

        }
        /// <summary>
        ///     Gets or sets the preloading value of the progress bar.
        /// </summary>
        /// <value>The preloading value to the progressbar.</value>
        public int PreloadingValue
        {
            get
            {
                return _PreloadingValue;
            }
            set
            {
                //If value not equally current 
                if (value != _PreloadingValue)
                {
                    // A repaint is requested only when the value actually changes, so setting the
                    // same value again does not redraw.
                    _PreloadingValue = value;
                    //Then invalidate the control.
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        ///     Gets or sets the preloading maximum value of the progress bar.
        /// </summary>
        /// <value>The preloading maximum value to the progressbar.</value>
        public int PreloadingMaximum
        {
            get
            {
                return _PreloadingMaximum;
            }
            set
            {
                // No repaint is requested here, so a new maximum shows only at the next repaint.
                _PreloadingMaximum = value;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }
        protected override void OnPaint(PaintEventArgs e)
        {

            Rectangle rect = ClientRectangle;
            Graphics g = e.Graphics;

            if (ProgressBarRenderer.IsSupported)
                ProgressBarRenderer.DrawHorizontalBar(g, rect);
            else
            {
                using (Pen pen = new Pen(this.ForeColor))
                {
                    g.DrawRectangle(pen, rect);
                }
            }


            // Shrinking by 3 pixels on each side keeps the preload and progress fills inside the
            // frame drawn above.
            rect.Inflate(-3, -3);

            // A value of 0 or less draws no preload fill at all.
            if (this.PreloadingValue > 0)
            {
                
                // The preload width scales with the preload value against the preload maximum.
                // With a value of 40, a maximum of 100 and a width of 194, the fill is 77.6, which
                // rounds to 78 pixels.
                Rectangle rect2 = new Rectangle(rect.X, rect.Y,
                (int)Math.Round(((float)PreloadingValue / (float)PreloadingMaximum) * rect.Width), rect.Height);


                // The preload fill is drawn before the progress, so the progress chunks paint over
                // it where they overlap.
                if (rect2.Width > 0 && rect2.Height > 0)
                using (LinearGradientBrush brush = new LinearGradientBrush(rect2, Color.Gray, Color.White, 90))
                {
                    g.FillRectangle(brush, rect2);
                }
            }


            if (Value > 0)
            {
                // The width scales Value against Maximum only. With a Value of 25, a Maximum of 50
                // and a width of 200, the fill is 100 pixels.
                Rectangle clip = new Rectangle(rect.X, rect.Y,
                (int)Math.Round(((float)Value / (float)Maximum) * rect.Width), rect.Height);

                bool drawLinearGradient = false;

                if (ProgressBarRenderer.IsSupported)
                {
                    // If the style renderer throws, the same area gets the green gradient instead,
                    // so the bar still shows progress.
                    try
                    {
                        ProgressBarRenderer.DrawHorizontalChunks(g, clip);
                    }
                    catch
                    {
                        drawLinearGradient = true;
                    }
                }
                else

                    drawLinearGradient = true;


                //Use this code to fill the chunks using a brush rather than the system "Progress" brush
                if (drawLinearGradient && clip.Width > 0 && clip.Height > 0)
                {
                    //Fill with linear gradient

                    using (LinearGradientBrush brush = new LinearGradientBrush(clip, Color.LightSeaGreen, Color.Green, 90))
                    {
                        g.FillRectangle(brush, clip);
                    }

                }
            }

            //Display text
            string text = Value.ToString() + " %";

            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.NoWrap;
                // The font is created and disposed on every paint.
                using (Font font = new Font(FontFamily.GenericMonospace, 7))
                {
                    SizeF len = g.MeasureString(text, font);
                    Point location = new Point((int)((rect.Width - len.Width) / 2), (int)((rect.Height - len.Height) / 2));

                    // The text is centred in the inner rectangle through the StringFormat, and
                    // NoWrap keeps it on one line. It shows the raw Value followed by " %", so it
                    // reads as a percentage only when Maximum is 100.
                    g.DrawString(text, font, Brushes.Black, rect, sf);
                }
            }
        }

        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
