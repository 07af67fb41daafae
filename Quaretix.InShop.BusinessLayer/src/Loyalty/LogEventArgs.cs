using System;

namespace Quaretix.InShop.BusinessLayer.Loyalty
{
    /// <summary>
    /// Log event args
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        public string message;
    }
}
