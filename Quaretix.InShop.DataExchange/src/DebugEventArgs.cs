/*
 * Event data carrying a single free-text debug message.
 */
using System;

namespace Quaretix.InShop.DataExchange
{
    public class DebugEventArgs : System.EventArgs
    {
        public string Message;
    }
}
