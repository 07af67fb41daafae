namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// The States.
    /// </summary>
    public enum States
    {
        /// <summary>
        /// Undefine
        /// </summary>
        Undefine,

        /// <summary>
        /// Uknow
        /// </summary>
        Uknow,

        /// <summary>
        /// Success
        /// </summary>
        Success,

        /// <summary>
        /// The success with warnings
        /// </summary>
        SuccessWithWarnings,

        /// <summary>
        /// With errors
        /// </summary>
        WithErrors,

        /// <summary>
        /// Failed
        /// </summary>
        Failed,


        /// <summary>
        /// Ignored
        /// </summary>
        Ignored,

        /// <summary>
        /// Beings canceled
        /// </summary>
        Cancelled
    }
}
