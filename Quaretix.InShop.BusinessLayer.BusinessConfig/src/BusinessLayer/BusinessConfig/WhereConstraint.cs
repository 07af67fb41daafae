/*
 * A where-clause condition that renders itself as SQL text for a stored procedure, joining a
 * definition, an operator and an expression with spaces. The constructor that takes an
 * AvailableWhereConstraint turns it into a parameterised condition. The other constructors load
 * from XML or only record the parent BindOperator.
 */
using System;
using System.Xml;
using System.Text;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class WhereConstraint : AvailableWhereConstraint, ITreeNode
    {
        public WhereConstraint()
            : base()
        {
        }

        public WhereConstraint(XmlNode node)
            : base(node)
        {
        }

        public WhereConstraint(BindOperator Parent, AvailableWhereConstraint availConstr)
            : this(Parent)
        {
            _DynSqlDefinition = availConstr.SqlExpression;
            this.Constraint = availConstr.Constraint;

            // The available constraint's expression becomes the left side and the constraint name
            // becomes a parameter. With Constraint "PriceFrom", expression "Price" and Operator
            // ">=", ToStoreProcSql yields "Price >= @PriceFrom".
            this.SqlExpression = "@" + this.Constraint;
        }

        public WhereConstraint(BindOperator Parent, XmlNode Node)
        {
            // Loads only attributes here, and the parameterless base constructor runs instead of
            // the XML one.
            BusinessLayerConfig.LoadAttributesFromNode(this, Node);
            _Parent = Parent;
        }

        public WhereConstraint(BindOperator Parent)
        {
            _Parent = Parent;
        }

        private String _Operator;
        private BindOperator _Parent;
        private String _DynSqlDefinition;

        public String GetLabel()
        {
            return (this.SqlExpression);
        }

        public String Operator
        {
            get { return _Operator; }
            set { _Operator = value; }
        }

        public String ToStoreProcSql()
        {
            StringBuilder SB = new StringBuilder();
            // Only the AvailableWhereConstraint constructor sets _DynSqlDefinition. When it is
            // null, Append adds nothing and the result starts with a space.
            SB.Append(_DynSqlDefinition);
            SB.Append(" " + Operator + " ");
            SB.Append(SqlExpression);
            return (SB.ToString());
        }
    }
}
