using System;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Enum pro typ filtru
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// aplikovany
        /// </summary>
        APPLIED = 1,

        /// <summary>
        /// permanentni
        /// </summary>
        PERMANENT = 2,

        /// <summary>
        /// search
        /// </summary>
        SEARCH = 3,
    }
}
