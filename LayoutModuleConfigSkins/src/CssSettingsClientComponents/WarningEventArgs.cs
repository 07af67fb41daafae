/*
 * Carries a warning panel style and its message text as public fields, set together by the
 * constructor, for event handlers.
 */
using System;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public class WarningEventArgs : EventArgs
    {
        public WarningPanelStyle Style;
        public string Message;

        public WarningEventArgs(WarningPanelStyle style, string message)
        {
            this.Style = style;
            this.Message = message;
        }
    }
}
