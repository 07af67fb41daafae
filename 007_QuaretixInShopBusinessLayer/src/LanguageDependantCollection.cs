using System.Data.Common;
using Quaretix.InShop.DBEngine.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Collection class that adds no members of its own.
    /// </summary>
    public class LanguageDependantCollection : BasicCollection
    {
        public LanguageDependantCollection()
        {
        }     
    }
}
