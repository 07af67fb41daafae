/*
 * Event argument type that carries a single text message as a public field.
 */
using System;

namespace Quaretix.InShop.Modules.Scheduler.Service {
	class LogEventArgs : EventArgs {
		public string Message;
	} // LogEventArgs
} // namespace Quaretix.InShop.Modules.Scheduler.Service
