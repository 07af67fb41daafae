/*
 * Event argument type that bundles a delay, a caption, a message and a Windows Forms ToolTipIcon
 * as public fields.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Modules.Scheduler.Service {
	class TrayBubleEventArgs : EventArgs {
		public int Delay;
		public string Caption;
		public string Message;
		public ToolTipIcon icon;
	} // TrayBubleEventArgs
} // namespace Quaretix.InShop.Modules.Scheduler.Service
