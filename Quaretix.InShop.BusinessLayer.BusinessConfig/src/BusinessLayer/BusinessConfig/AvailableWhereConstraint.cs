/*
 * Extends QueryConstraint with three flags, AsParameter, UseSQLExpression and Reverse, all false
 * by default, and an SQL join string. Both constructors defer to the base, and the XML one passes
 * the node on. WhereConstraint derives from this class, and its copying constructor reads
 * SqlExpression and Constraint from an instance of it.
 */
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class AvailableWhereConstraint : QueryConstraint
    {
        public AvailableWhereConstraint()
            : base()
        {
        }

        public AvailableWhereConstraint(XmlNode node)
            : base(node)
        {
        }

        bool _AsParameter = false;

        public bool AsParameter
        {
            get { return _AsParameter; }
            set { _AsParameter = value; }
        }

        bool _UseSQLExpression = false;

        public bool UseSQLExpression
        {
            get { return _UseSQLExpression; }
            set { _UseSQLExpression = value; }
        }

        bool _Reverse = false;

        public bool Reverse
        {
            get { return _Reverse; }
            set { _Reverse = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so callers can append it to a query without
        /// a null check.
        /// </summary>
        private string _sqlJoin = string.Empty;

        /// <summary>
        /// Obsahuje join, jimž je propojena s tabulkou v dotazu.
        /// </summary>
        /// <example>inner join #table on #table.ID=Tree.Data.</example>
        public string SqlJoin
        {
            get { return _sqlJoin; }
            set { _sqlJoin = value; }
        }
    }
}
