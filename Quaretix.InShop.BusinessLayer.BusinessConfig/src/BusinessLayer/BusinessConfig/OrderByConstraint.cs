/*
 * Builds one ORDER BY item: the SQL expression is copied into _DynSqlDefinition when the object is
 * built from XML or from an available constraint, and ToStoreProcSql appends " DESC" when IsDesc
 * is set.
 */
using System.Text;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Pouzite omezeni ORDER BY vcetne smeru razeni
    /// </summary>
    public class OrderByConstraint : AvalaibleOrderByConstraint
    {
        private string _DynSqlDefinition;

        /// <summary>
        /// Desc
        /// </summary>
        public bool IsDesc
        {
            get
            {
                return _IsDesc;
            }
            set
            {
                _IsDesc = value;
            }
        }
        private bool _IsDesc = false;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public OrderByConstraint()
        {
             
        }
        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="node">Xml node konfigurace</param>
        public OrderByConstraint( XmlNode node )
            : base( node )
        {
            // The copy is taken once, so later changes to SqlExpression do not reach the generated
            // SQL.
            this._DynSqlDefinition = SqlExpression;
        }

        /// <summary>
        /// IsDesc keeps its false default here, so a copied constraint sorts ascending until the
        /// caller sets it.
        /// </summary>
        public OrderByConstraint( AvalaibleOrderByConstraint availConstr )
        {
            this._DynSqlDefinition = availConstr.SqlExpression;
            Constraint = availConstr.Constraint;
        }

        public string ToStoreProcSql()
        {
            StringBuilder ss = new StringBuilder();
            ss.Append( _DynSqlDefinition );
            
            // With the expression "Price", IsDesc gives "Price DESC" and otherwise "Price"; after
            // the parameterless constructor the definition is null and appends nothing.
            if(_IsDesc)
                ss.Append( " DESC" );

            return ss.ToString();
        }
    }
}
