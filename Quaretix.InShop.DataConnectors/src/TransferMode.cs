namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// The transfer mode Enum.
    /// </summary>
    public enum TransferMode 
    {
        /// <summary>
        /// Undefine
        /// </summary>
        Undefine,

        /// <summary>
        /// Insert
        /// </summary>
        Insert,

        /// <summary>
        /// Update
        /// </summary>
        Update,

        /// <summary>
        /// Delete
        /// </summary>
        Delete
    }
}
