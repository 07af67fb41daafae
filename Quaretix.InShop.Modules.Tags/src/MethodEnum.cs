using System;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Enum pro typ metody
    /// </summary>
    public enum MethodEnum
    {
        /// <summary>
        /// Get
        /// </summary>
        get,

        /// <summary>
        /// Post
        /// </summary>
        post
    }
}
