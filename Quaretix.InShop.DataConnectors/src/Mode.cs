namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Mode Enum.
    /// </summary>
    public enum Mode
    {
        /// <summary>
        /// The none mode.
        /// </summary>
        None,

        /// <summary>
        /// The all mode.
        /// </summary>
        All,

        /// <summary>
        /// Mode only change.
        /// </summary>
        OnlyChange,

        /// <summary>
        /// The with files mode.
        /// </summary>
        AllWithFiles,

        /// <summary>
        /// The only change with files mode.
        /// </summary>
        OnlyChangeWithFiles,

        /// <summary>
        /// The all mirror mode.
        /// </summary>
        AllMirror,
        /// <summary>
        /// The only change mirror mode.
        /// </summary>
        OnlyChangeMirror,

        /// <summary>
        /// The with files mirror mode.
        /// </summary>
        AllWithFilesMirror,

        /// <summary>
        /// The only change with files mirror mode.
        /// </summary>
        OnlyChangeWithFilesMirror
    }
}
