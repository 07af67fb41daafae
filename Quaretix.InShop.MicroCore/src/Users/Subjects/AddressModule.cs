/*
 * Address module that passes the shared MicroCoreModule to its base and adds no members of its
 * own.
 */
using System.Data.SqlClient;

using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Users.Subjects
{
    public class AddressModule: BaseModule
    {
        public AddressModule( MicroCoreModule inMicroCoreModule ):base( inMicroCoreModule )
        { }
    }
}
