using System;
using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
    /// <summary>
    /// Argumenty události HTMLDialog.OnIconDraw: ikona, kterou dialog vykreslí (null = žádná).
    /// </summary>
    public class OnIconDrawArguments : EventArgs
    {
        private Icon icon;

        public OnIconDrawArguments(Icon icon)
        {
            this.icon = icon;
        }

        /// <summary>
        /// Ikona k vykreslení; obsluha ji může nahradit.
        /// </summary>
        public Icon Icon
        {
            get { return icon; }
            set { icon = value; }
        }
    }
}
