using System;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Provides data for UI change events.
    /// </summary>
    public class UIChangedEventArgs : EventArgs
    {
        public bool InvokedByUser = false;
        /// <summary>
        /// The flag tells handlers whether a user action caused the change or code did.
        /// </summary>
        public UIChangedEventArgs(bool invokedByUser)
        {
            InvokedByUser = invokedByUser;
        }
    }
}
