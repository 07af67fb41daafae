using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Date/time picker whose BackColor can be set like any other editor's (AVPropertyGrid colours
    /// the focused editor); DateTimePicker hides BackColor from the designer.
    /// </summary>
    public class AVDateTimePicker : DateTimePicker
    {
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                Invalidate();
            }
        }
    }
}
