using System;
using System.Windows.Forms;
using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// UserControl that can display a label, either above, below, left or right of control
    /// </summary>
    public class AVLabeledDateTimePicker : NullableDateTimePicker
    {
        /// <summary>
        /// actual label that will be displayed
        /// </summary>
        private Label label;
        /// <summary>
        /// label caption
        /// </summary>
        private String labelText;
        /// <summary>
        /// Font of the label
        /// </summary>
        private Font labelFont;
        /// <summary>
        /// spacing between the label and control
        /// </summary>
        private int labelSpacing = 3;
        /// <summary>
        /// position of label
        /// </summary>
        private LabelPosition labelPosition = LabelPosition.Above;


        /// <summary>
        ///constructor Default!
        ///</summary>
        ///<remarks>
        /// - creates new instance of label and attaches label_TextChanged to TextChanged event 
        ///</remarks>
        public AVLabeledDateTimePicker()
        {
            // An unset caption shows the type name.
            labelText = this.GetType().Name;
            labelFont = new Font(this.Font, FontStyle.Regular);

            label = new Label();
            // The handler is attached before Text is set, so setting the first caption already
            // runs the positioning.
            label.TextChanged += new EventHandler(label_TextChanged);
            label.BackColor = Color.Transparent;
            label.AutoSize = true;
            this.label.Text = labelText;
            this.label.Font = labelFont;
            UpdateLabelPosition();
        }

        public Font LabelFont
        {
            get { return labelFont; }
            set
            {
                labelFont = value;
                this.label.Font = labelFont;
            }
        }

        /// <summary>
        /// TextChanged event handler - call UpdateLabelPosition()
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_TextChanged(Object sender, EventArgs e)
        {
            UpdateLabelPosition();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            label.Enabled = this.Enabled;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // The label is a sibling in the picker's parent, not a child of the picker. Its
            // coordinates are therefore computed from this control's Left and Top, and every move
            // or resize has to reposition it.
            label.Parent = this.Parent;
            UpdateLabelPosition();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateLabelPosition();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            UpdateLabelPosition();
        }

        /// <summary>
        /// Label that can be accessed - used for enabling/disabling label, read-only value
        /// </summary>
        public Label Label
        {
            get { return label; }
        }

        /// <summary>
        /// spacing between label and control in pixels
        /// </summary>
        public int LabelSpacing
        {
            get { return labelSpacing; }
            set
            {
                if (labelSpacing == value)
                    return;

                labelSpacing = value;
                UpdateLabelPosition();
            }
        }

        /// <summary>
        /// position of label - see LabelPosition
        /// </summary>
        public LabelPosition LabelPosition
        {
            get { return labelPosition; }
            set
            {
                if (labelPosition == value)
                    return;

                labelPosition = value;
                UpdateLabelPosition();
            }
        }

        /// <summary>
        /// Text of label, user defined - can be used for resources
        /// </summary>
        public String LabelText
        {
            get { return labelText; }
            set
            {
                if (string.Compare(labelText, value) == 0)
                    return;

                labelText = value;
                this.label.Text = labelText;

                // In the designer, Above and Under captions show the label's size after the text.
                // LabelText still holds the plain caption.
                if (this.DesignMode && ((labelPosition == LabelPosition.Above) || (labelPosition == LabelPosition.Under)))
                {
                    this.label.Text += " (" + label.Size.Width + " x " + label.Size.Height + ")";
                }

                UpdateLabelPosition();
            }
        }

        /// <summary>
        /// updates the label position depending on LabelPosition, LabelSpacing, control and label sizes
        /// </summary>
        private void UpdateLabelPosition()
        {
            switch (labelPosition)
            {
                case LabelPosition.Above:
                    label.Left = (this.Left);
                    using (Graphics screen = this.CreateGraphics())
                    {
                        // The label's bottom sits labelSpacing pixels above the picker. For
                        // example, Top 100, text height 15 and spacing 3 give label.Top 82.
                        label.Top = (Int32)(this.Top - screen.MeasureString(labelText, label.Font).Height - labelSpacing);
                    }
                    break;
                case LabelPosition.Left:
                    using (Graphics screen = this.CreateGraphics())
                    {
                        // The text's right edge ends labelSpacing pixels left of the picker. It is
                        // centred vertically and then moved down one pixel. For example, Top 100,
                        // Height 21 and text height 15 give 103 + 1 = 104.
                        label.Left = Convert.ToInt32(this.Left - GraphicUtils.GetTextExtentPoint(labelText, screen, labelFont).Width - labelSpacing);
                        label.Top = (Int32)(this.Top + (this.Height - screen.MeasureString(labelText, label.Font).Height) / 2f) + 1;
                    }
                    break;
                case LabelPosition.Right:
                    label.Left = (this.Left + this.Width + labelSpacing);
                    // This uses label.Height with integer division. For example, Height 21 and
                    // label height 15 give 6 / 2 - 1 = 2, so label.Top is 102.
                    label.Top = (this.Top + ((this.Height - label.Height) / 2 - 1));
                    break;
                case LabelPosition.Under:
                    label.Left = (this.Left);
                    label.Top = (this.Top + this.Height + labelSpacing);
                    break;
            }

        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!DesignMode)
            {
                label.Visible = this.Visible;
                // This runs only at run time. Sending the label to the back keeps it behind
                // overlapping siblings.
                label.SendToBack();
            }
        }
    }
}
