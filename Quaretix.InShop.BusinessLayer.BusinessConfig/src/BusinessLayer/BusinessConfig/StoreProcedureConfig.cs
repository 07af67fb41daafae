/*
 * Builds the text of a CREATE PROCEDURE statement from a procedure body template by swapping
 * placeholder tags for a WHERE condition, an ORDER BY list, select fields and fixed parameter
 * names. The WHERE condition comes from a tree of BindOperator nodes. The same tree also supplies
 * the parameter declarations, each typed from the configuration's constraint definitions. Callers
 * fill the order-by and select-field lists and the operator tree first, then call
 * CreateStoreProcedure, which reads all of them in one pass.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class StoreProcedureConfig : SqlReadQueryConfig
    {

        /// <summary>
        /// CreateStoreProcedure writes these parameter names into the body in place of the base
        /// class tags. The page pair is declared as int only for page listings, and the user ID
        /// only when IsRightSupported is true.
        /// </summary>
        public const string TAG_PROC_CURRENTUSERID = "@intSessionAccountID";
        public const string TAG_PROC_PAGEINDEX = "@pageindex";
        public const string TAG_PROC_PAGESIZE = "@pagesize";
        public const string TAG_PROC_IDOWNER = "@intidowner";
        public const string TAG_PROC_IDCURRENTLANGUAGE = "@idlanguage";
        public const string TAG_PROC_IDDEFAULTLANGUAGE = "@iddefaultlanguage";
        public const string TAG_PROC_INOPERATOR = "@strInOperator";

        private string _SqlName;
        private string _SqlCountProcedureName;
        private string _SqlProcedureNameByPage;

        private bool _IsOwnerDepend = false;

        private List<OrderByConstraint> _OrderByConstraints = new List<OrderByConstraint>();
        // Kolekce omezeni ve WHERE ... AND ... AND ...
        private BindOperator _BindOperator = new BindOperator();
        // Polozky vraceny v SELECT
        private List<SelectField> _SelectFields = new List<SelectField>();

        public StoreProcedureConfig(BusinessLayerConfig Config)
            : base(Config)
        { }

        public StoreProcedureConfig(BusinessLayerConfig Config, XmlNode Node)
            : base(Config, Node)
        { }

        public bool IsOwnerDepend
        {
            get { return _IsOwnerDepend; }
            set { _IsOwnerDepend = value; }
        }

        public string SqlName
        {
            get { return _SqlName; }
            set { _SqlName = value; }
        }

        public string SqlCountProcedureName
        {
            get { return _SqlCountProcedureName; }
            set { _SqlCountProcedureName = value; }
        }

        public string SqlProcedureNameByPage
        {
            get { return _SqlProcedureNameByPage; }
            set { _SqlProcedureNameByPage = value; }
        }

        public List<OrderByConstraint> OrderByConstraints
        {
            get { return _OrderByConstraints; }
            set { _OrderByConstraints = value; }
        }

        public OrderByConstraint AddNewOrderByConstraint()
        {
            OrderByConstraint obc = new OrderByConstraint();
            _OrderByConstraints.Add(obc);
            return obc;
        }

        public OrderByConstraint AddNewOrderByConstraint(AvalaibleOrderByConstraint availConstraint)
        {
            OrderByConstraint obc = new OrderByConstraint(availConstraint);
            _OrderByConstraints.Add(obc);
            return obc;
        }

        /// <summary>
        /// Position must lie between 0 and the list count, or List.Insert throws
        /// ArgumentOutOfRangeException; list order is the order of the ORDER BY terms.
        /// </summary>
        public OrderByConstraint InsertNewOrderByConstraint(AvalaibleOrderByConstraint availConstraint, int Position)
        {
            OrderByConstraint obc = new OrderByConstraint(availConstraint);
            _OrderByConstraints.Insert(Position, obc);
            return obc;
        }

        /// <summary>
        /// Kolekce omezeni ve WHERE ... AND ... AND ...
        /// </summary>
        public BindOperator BindOperator
        {
            get { return _BindOperator; }
            set { _BindOperator = value; }
        }

        /// <summary>
        /// Replaces the whole WHERE tree with a new empty operator rather than adding to it, so
        /// constraints held by the previous operator no longer reach the generated SQL.
        /// </summary>
        public BindOperator AddNewBindOperator()
        {
            BindOperator bo = new BindOperator();
            _BindOperator = bo;
            return bo;
        }

        public string CreateStoreProcedure(string ProcedureBody, string ProcedureName, bool IsPageListing)
        {
            StringBuilder sb = new StringBuilder(ProcedureBody);
            string strWhere = _BindOperator.ToStoreProcSql();

            // Both WHERE forms get the same condition text, so a body can use either an extra AND
            // clause or a fresh WHERE clause.
            sb.Replace(SqlReadQueryConfig.TAG_ANDWHERE, "\nAND " + strWhere);
            sb.Replace(SqlReadQueryConfig.TAG_WHERE, "\nWHERE " + strWhere);
            sb.Replace(SqlReadQueryConfig.TAG_ORDERBY, "\nORDER BY " + this.GetOrderBySql());
            sb.Replace(SqlReadQueryConfig.TAG_CURRENTUSER, StoreProcedureConfig.TAG_PROC_CURRENTUSERID);
            // Page tags stay untouched unless IsPageListing is true, matching GetStoreProcAttrs,
            // which declares @pageindex and @pagesize only in that case.
            if (IsPageListing)
            {
                sb.Replace(SqlReadQueryConfig.TAG_PAGESIZE, StoreProcedureConfig.TAG_PROC_PAGESIZE);
                sb.Replace(SqlReadQueryConfig.TAG_PAGEINDEX, StoreProcedureConfig.TAG_PROC_PAGEINDEX);
            }
            sb.Replace(SqlReadQueryConfig.TAG_FIELDS, this.GenerateFields());
            // Each Insert goes to position 0, so the last one ends up first. For example, name
            // GetItems and one constraint "@id" of type int, with no paging and no rights support,
            // yields "CREATE PROCEDURE GetItems\n@id int\nAS\n" followed by the body.
            sb.Insert(0, this.GetStoreProcAttrs(IsPageListing) + "\nAS\n");
            sb.Insert(0, ProcedureName + "\n");
            sb.Insert(0, "CREATE PROCEDURE ");
            return sb.ToString();
        }

        private string GetStoreProcAttrs(bool IsPageListing)
        {
            // The table maps parameter name to SQL type. Hashtable enumeration does not follow
            // insertion order, so the declared parameter order can vary. Add throws
            // ArgumentException if a where constraint already used @pageindex or @pagesize.
            Hashtable htbl = new Hashtable();
            this.CreateStoreProcAttrs(this._BindOperator, htbl);
            if (IsPageListing)
            {
                htbl.Add(StoreProcedureConfig.TAG_PROC_PAGEINDEX, "int");
                htbl.Add(StoreProcedureConfig.TAG_PROC_PAGESIZE, "int");
            }

            StringBuilder sb = new StringBuilder();
            foreach (Object o in htbl.Keys)
            {
                if (sb.Length > 0) sb.Append(",\n");
                sb.Append(o + " " + htbl[o]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Walks the operator tree depth first and treats every non-operator node as a
        /// WhereConstraint. Its constraint name is upper-cased to find the definition that gives
        /// the parameter type. When a SqlExpression repeats, the first type found is kept.
        /// </summary>
        private void CreateStoreProcAttrs(BindOperator bOp, Hashtable htbl)
        {
            ConstraintDef cd;
            foreach (ITreeNode node in bOp.ChildItems)
            {
                if (node is BindOperator)
                    CreateStoreProcAttrs((BindOperator)node, htbl);
                else
                {
                    cd = (ConstraintDef)_Config.Constraints[((WhereConstraint)node).Constraint.ToUpper()];
                    if (!htbl.ContainsKey(((WhereConstraint)node).SqlExpression))
                        htbl.Add(((WhereConstraint)node).SqlExpression, cd.ConstraintType);
                }
            }
            // This runs at every recursion level, but the ContainsKey check keeps the user ID
            // declared only once.
            if (this.IsRightSupported && !htbl.ContainsKey(StoreProcedureConfig.TAG_PROC_CURRENTUSERID))
                htbl.Add(StoreProcedureConfig.TAG_PROC_CURRENTUSERID, "int");
        }

        /// <summary>
        /// Terms are joined with " ,"; with no constraints the result is an empty string.
        /// </summary>
        private string GetOrderBySql()
        {
            StringBuilder sb = new StringBuilder();
            foreach (OrderByConstraint obc in this.OrderByConstraints)
            {
                if (sb.Length > 0)
                    sb.Append(" ,");
                sb.Append(obc.ToStoreProcSql());
            }
            return sb.ToString();
        }

        // Polozky vraceny v SELECT
        public List<SelectField> SelectFields
        {
            get { return _SelectFields; }
        }

        public SelectField AddNewSelectField()
        {
            SelectField sf = new SelectField();
            _SelectFields.Add(sf);
            return sf;
        }

    }

    public class EConstraintMissing : Exception
    {
        public EConstraintMissing() : base() { }

        public EConstraintMissing(string Message) : base(Message) { }
    }
}
