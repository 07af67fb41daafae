/*
 * Sets or clears ListView extended styles by sending Win32 list-view messages through user32
 * SendMessage. Each method reads the current extended style, changes some bits, and writes the
 * whole value back, so bits it does not touch are kept.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public enum ListViewMessages
    {
        /// <summary>
        /// 0x1000 is the list-view message base, so SetExtendedStyle is 0x1036 and GetExtendedStyle
        /// is 0x1037.
        /// </summary>
        First = 0x1000,
        SetExtendedStyle = (First + 54),
        GetExtendedStyle = (First + 55),
    }

		public class ListViewHelper
		{
			private ListViewHelper()
			{
			}

			[DllImport("user32.dll", CharSet=CharSet.Auto)]
			static extern int SendMessage(IntPtr handle, int messg, int wparam, int lparam);

			public static void SetExtendedStyle(Control control, ListViewExtendedStyles exStyle)
			{
                ListViewExtendedStyles styles;
                // Reading Handle creates the window handle if it does not exist yet.
                styles = (ListViewExtendedStyles)SendMessage(control.Handle, (int)ListViewMessages.GetExtendedStyle, 0, 0);
				styles	|= exStyle;
                SendMessage(control.Handle, (int)ListViewMessages.SetExtendedStyle, 0, (int)styles);
			}

			public static void EnableDoubleBuffer(Control control)
			{
                ListViewExtendedStyles styles;
                styles = (ListViewExtendedStyles)SendMessage(control.Handle, (int)ListViewMessages.GetExtendedStyle, 0, 0);
				// Enable the double buffer and border select styles
				styles |= ListViewExtendedStyles.DoubleBuffer | ListViewExtendedStyles.BorderSelect;
                SendMessage(control.Handle, (int)ListViewMessages.SetExtendedStyle, 0, (int)styles);
			}

			public static void DisableDoubleBuffer(Control control)
			{
                ListViewExtendedStyles styles;
                styles = (ListViewExtendedStyles)SendMessage(control.Handle, (int)ListViewMessages.GetExtendedStyle, 0, 0);
				// Disable the double buffer and border select styles
				styles &= ~ListViewExtendedStyles.DoubleBuffer;
				// Only these two bits are cleared; all other style bits stay as read.
				styles &= ~ListViewExtendedStyles.BorderSelect;
                SendMessage(control.Handle, (int)ListViewMessages.SetExtendedStyle, 0, (int)styles);
			}
		}
}
