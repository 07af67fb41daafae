/*
 * ToolStrip that raises OnEnterPress when plain Enter, without modifier keys, reaches dialog-key
 * processing; the key still goes on to the base handling afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class EnterToolStrip : ToolStrip
    {
        public event EventHandler OnEnterPress;

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                if (this.OnEnterPress != null)
                    this.OnEnterPress(this, new EventArgs());
            }

            return base.ProcessDialogKey(keyData);
        }
    }
}
