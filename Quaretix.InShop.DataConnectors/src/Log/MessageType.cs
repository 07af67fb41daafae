namespace Quaretix.InShop.DataConnectors.Log
{
    /// <summary>
    /// Identifies the type of a message.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Message contains information only.
        /// </summary>
        Info,
        /// <summary>
        /// Message contains a warning only.
        /// </summary>
        Warning,
        /// <summary>
        /// Message contains an error only.
        /// </summary>
        Error
    }
}
