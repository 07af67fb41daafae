/*
 * Declares the outcome codes an exchange action finishes with and the internal delegate shapes for
 * events raised before and after a data transformation.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;
using System.Media;
using System.Data.SqlClient;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
    public enum EnumFinishState : int
    {
        /// <summary>
        /// Zero, so an unset or default-initialised state reads as no outcome yet.
        /// </summary>
        UNDEFINED = 0,
        SUCCESS = 1,
        WITHERRORS = 2,
        ABORT = 3,
        SKIPPED = 4,
        CANCELLED = 5,
        BROKEN_LICENCE = 6
    }

    internal delegate void BeforeTransformationDelegate(object sender, BeforeTransformationEventArgs args);

    internal delegate void AfterTransformationDelegate(object sender, AfterTransformationEventArgs args);
}
