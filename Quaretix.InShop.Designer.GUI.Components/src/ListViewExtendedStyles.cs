using System;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// List-view extended style bits (LVS_EX_*) read and written by ListViewHelper through
    /// ListViewMessages.GetExtendedStyle and SetExtendedStyle.
    /// </summary>
    [Flags]
    public enum ListViewExtendedStyles
    {
        BorderSelect = 0x00008000,
        DoubleBuffer = 0x00010000,
    }
}
