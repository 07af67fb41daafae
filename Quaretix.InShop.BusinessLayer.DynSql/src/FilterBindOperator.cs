/*
 * Builds a tree of filter nodes in which each operator node holds value and operator children and
 * joins their SQL with its EnumOperator. Children are added through AddFilterValue and
 * AddFilterOperator, which subscribe this node's ServeChildChanges to the child's OnChangedAttrs,
 * so a change below is re-raised at every ancestor in turn. The tree is turned into a bracketed
 * WHERE fragment by ToDynSql, into join text by ToDynSqlJoin, into SqlParameter entries by
 * CreateParams and into plain text by ToText. CompareFilterOperator checks the tree against a
 * BindOperator tree of the same shape.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using System.Data.SqlClient;
using System.Text;
using System.Data;

namespace Quaretix.InShop.BusinessLayer.DynSql
{

    public class FilterBindOperator : BindOperator, IFilter
    {
        #region CustomEventHandler
        /// <summary>
        /// Raised with a new, empty EventArgs, so handlers cannot tell which node changed.
        /// </summary>
        public delegate void ChangeAttrs(EventArgs Args);
        public event ChangeAttrs OnChangedAttrs;
        #endregion

        #region Private members
        /// <summary>
        /// Set by FindOperator when this node matches an incoming BindOperator; CreateParams hands
        /// it to the nested call for each operator child.
        /// </summary>
        private  BindOperator _BindOperator;
        /// <summary>
        /// The order of this list is the order in which children appear in the generated SQL and
        /// text, and ParamSearchToDynSql reads it as consecutive pairs.
        /// </summary>
        private List<IFilter> _ChildItems = new List<IFilter>();
        /// <summary>
        /// The enum member's name is written between child fragments in ToDynSql, so AND renders as
        /// " AND ".
        /// </summary>
        private EnumBindOperator _EnumOperator = EnumBindOperator.AND;
        #endregion 
     
        #region Public properties
        public System.Collections.ArrayList Parametres = null;
        public List<string> WhereJoins = null;

        public List<IFilter> ChildItems
        {
            get { return _ChildItems; }
        }

        public BindOperator Bindoperator
        {
            get { return _BindOperator; }
            set { _BindOperator = value; }
        }
       
        public EnumBindOperator EnumOperator
        {
            get { return _EnumOperator; }
            // Raises the event on every assignment, even when the value does not change.
            set
            {
                _EnumOperator = value;
                if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
            }
        }
        #endregion

        #region Constructors
        
        /// <summary>
        /// Used by AddFilterOperator; the parent is kept in the inherited _Parent field, which
        /// Parent and FindRoot read.
        /// </summary>
        internal FilterBindOperator(FilterBindOperator Parent)
        {
            _Parent = Parent;
        }

        #endregion

        /// <summary>
        /// Follows Parent links recursively and returns the first node without one, so a node with
        /// no parent is its own root.
        /// </summary>
        internal FilterBindOperator FindRoot()
        {
            if (Parent == null) return this;
            else return Parent.FindRoot();
        }
        
        #region IFilter member
        public FilterBindOperator Parent
        {
            get { return (FilterBindOperator)_Parent; }
        }

        protected FilterBindOperator()
        {
            _Parent = Parent;
        }

        #endregion

        #region Public methods

        public WhereFilterValue AddFilterValue(ConstraintDef constraintConfig)
        {
            // The child is added before its event is wired, and this node then raises its own
            // event once so that ancestors see the addition.
            WhereFilterValue itm = new WhereFilterValue(constraintConfig, this);
            _ChildItems.Add(itm);
            itm.OnChangedAttrs += new WhereFilterValue.ChangeAttrs(ServeChildChanges);
            if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
            return itm;
        }

        public FilterBindOperator AddFilterOperator(EnumBindOperator bindOperator)
        {
            FilterBindOperator itm = null;
            // CONTAINSOPERATOR yields a FilterContainsBindOperator, which renders full-text
            // CONTAINS conditions instead of operator-joined children.
            if (bindOperator == EnumBindOperator.CONTAINSOPERATOR) itm = new FilterContainsBindOperator(this);
            else itm = new FilterBindOperator(this);

            // EnumOperator is set before this node subscribes, so the event it raises reaches no
            // handler; the single notification comes from this method's own event below.
            itm.EnumOperator = bindOperator;
            itm.OnChangedAttrs += new ChangeAttrs(ServeChildChanges);
            _ChildItems.Add(itm);

            if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
            return itm;
        }

        public WhereFilterValue FindWhereValue(WhereConstraint WhereConstr)
        {
            return FindWhereValue(WhereConstr, false);
        }



        /// <summary>
        /// Searches direct children only and returns the first value that CompareToWhereConstraint
        /// accepts, or null. On a hit it stores the argument as that value's WhereConstraint, so a
        /// successful comparison also rebinds the child.
        /// </summary>
        public WhereFilterValue FindWhereValue(WhereConstraint WhereConstr, bool WithAssign)
        {
            foreach (IFilter Itm in ChildItems)
            {
                if (Itm is WhereFilterValue)
                    if (((WhereFilterValue)Itm).CompareToWhereConstraint(WhereConstr))
                    {
                        ((WhereFilterValue)Itm).WhereConstraint = WhereConstr;
                        return (WhereFilterValue)Itm;
                    }
            }
            return null;
        }

        /// <summary>
        /// Does the same search over direct operator children, matched recursively through
        /// CompareFilterOperator; on a hit the child's Bindoperator becomes the incoming one.
        /// </summary>
        private FilterBindOperator FindOperator(BindOperator inpBindOperator, bool WithAssign)
        {
            foreach (IFilter Itm in ChildItems)
            {
                if (Itm is FilterBindOperator)
                    if (((FilterBindOperator)Itm).CompareFilterOperator(inpBindOperator))
                    {
                        ((FilterBindOperator)Itm).Bindoperator = inpBindOperator;
                        return (FilterBindOperator)Itm;
                    }
            }
            return null;
        }

        /// <summary>
        /// Recursively returns false as soon as any value in the subtree cannot resolve an
        /// available constraint, and true otherwise, including for a node with no children. Any
        /// child that is not a value is cast to FilterBindOperator.
        /// </summary>
        public bool CompareToAvalaibleConstraints(List<AvailableWhereConstraint> availConstraints)
        {
            foreach (IFilter Itm in ChildItems)
            {
                if (Itm is WhereFilterValue)
                {
                    if (((WhereFilterValue)Itm).GetAvailConstraint(availConstraints) == null) 
                        return false;
                }
                else
                {
                    if (!((FilterBindOperator)Itm).CompareToAvalaibleConstraints(availConstraints)) 
                        return false;
                }
            }
            return true;
        }

        public bool CompareFilterOperator(BindOperator inpBindOperator)
        {
            return CompareFilterOperator(inpBindOperator, false);
        }

        /// <summary>
        /// A match needs equal Operator text, equal child counts and, for each incoming child, a
        /// matching direct child. A match does not consume a child, so two equal incoming
        /// constraints can both pair with one local child. Example: an incoming AND over A and B
        /// against a local AND over values matching A and B gives true.
        /// </summary>
        public bool CompareFilterOperator(BindOperator inpBindOperator, bool WithAssign)
        {
            bool result;
            // Each assignment keeps the outcome of the test, so result is false from the first
            // failed test or true when both pass.
            if (result = (inpBindOperator.Operator.CompareTo(Operator) == 0))
            {
                if (result = (inpBindOperator.ChildItems.Count == ChildItems.Count))
                {
                    foreach (ITreeNode Itm in inpBindOperator.ChildItems)
                    {
                        if (Itm is WhereConstraint)
                        {
                            if (FindWhereValue((WhereConstraint)Itm, WithAssign) == null) return false;
                        }
                        else
                        {
                            if (FindOperator((BindOperator)Itm, WithAssign) == null) return false;
                        }
                    }
                }
            }
            return result;
        }


        //Nastaveni parametru pro Sql Query
        public void CreateParams(List<SqlParameter> Params, BindOperator bindOperator)
        {
            // Walks the subtree depth first and names each parameter after the value's
            // SqlExpression. A name already in Params is not added again, so the first value met
            // for an expression supplies the parameter. Each constraint must be a QueryConstraint,
            // or the cast throws.
            SqlParameter param = null;
            bool exists = false;

            foreach (IFilter Itm in ChildItems)
            {
                if (Itm is WhereFilterValue)
                {
                    exists = false;
                        foreach (SqlParameter c_param in Params)
                        {
                            if (c_param.ParameterName == ((QueryConstraint)((WhereFilterValue)Itm).WhereConstraint).SqlExpression)
                            {
                                exists = true;
                                break;
                            }
                        }
                        if (!exists)
                        {
                            // The value object is passed unchanged, and SqlParameter infers the
                            // database type from it.
                            param = new SqlParameter(((QueryConstraint)((WhereFilterValue)Itm).WhereConstraint).SqlExpression, ((WhereFilterValue)Itm).Value);
                            Params.Add(param);
                        }
                }
                else
                {
                    ((FilterBindOperator)Itm).CreateParams(Params, ((FilterBindOperator)Itm).Bindoperator);
                }
            }

        }

        //generovani where klauzule
        public virtual string ToDynSql(List<AvailableWhereConstraint> availConstrs)
        {
            return ToDynSql(availConstrs, true);
        }

        /// <summary>
        /// Children that render null or empty are skipped, and the opening bracket is written only
        /// with the first non-empty fragment, so a node whose children all render empty returns an
        /// empty string. Example: AND over "a=1", "" and "b=2" gives "(a=1 AND b=2)".
        /// </summary>
        public virtual string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool withFullText)
        {
            StringBuilder sb = new StringBuilder();
            if (ChildItems.Count > 0)
            {
                var result = string.Empty;

                foreach (IFilter Itm in ChildItems)
                {
                    result = Itm.ToDynSql(availConstrs, withFullText);
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (sb.Length == 0) sb.Append("(");
                        // The operator goes between fragments, and for NOT also before the first
                        // one: NOT over "x" gives "( NOT x)".
                        if (sb.Length > 1 && result.Length > 0
                            || EnumOperator == EnumBindOperator.NOT)
                            sb.Append(" " + EnumOperator + " ");
                        sb.Append(result);
                    }
                }
                
                if (sb.Length > 0) sb.Append(")");
            }
            return sb.ToString();
        }

        /// <summary>
        /// V podminenem vyrazu musi byt generovany JOINy nezavisle na zobrazovane skupine
        /// </summary>
        public virtual string ToDynSqlJoin(List<AvailableWhereConstraint> availConstrs)
        {
            StringBuilder sb = new StringBuilder();
            if (ChildItems.Count > 0)
            {
                var result = string.Empty;

                foreach (IFilter Itm in ChildItems)
                {
                    // Join texts of all children are concatenated with no separator; empty results
                    // add nothing.
                    result = Itm.ToDynSqlJoin(availConstrs);
                    if (!string.IsNullOrEmpty(result))
                        sb.Append(result);
                }
            }
            return sb.ToString();
        }

        public virtual string ToDynSql(List<AvailableWhereConstraint> availConstrs, int indexFrom, int indexTo)
        {
            StringBuilder sb = new StringBuilder();
            string result;
            IFilter node;
            // Renders children indexFrom to indexTo inclusive, and returns an empty string for an
            // invalid range. Brackets are always written here, so children that all render empty
            // give "()". Example: indexes 1 to 2 over a, b, c give "(b AND c)".
            if ((indexFrom <= indexTo) && (indexFrom >= 0) && (indexTo < ChildItems.Count))
            {
                sb.Append("(");
                for (int i = indexFrom; i <= indexTo; i++)
                {
                    node = ChildItems[i];
                    result = node.ToDynSql(availConstrs);
                    if (sb.Length > 1 && result.Length > 0) sb.Append(" " + EnumOperator + " ");
                    sb.Append(result);
                }
                sb.Append(")");
            }

            return sb.ToString();
        }

        public string ParamSearchToDynSql(List<AvailableWhereConstraint> availConstrs)
        {
            // Needs an available constraint named paramsearchexists in any case, and the
            // template's {PARAMCOND} marker receives each pair's expression.
            AvailableWhereConstraint found = availConstrs.Find(IsParamSearchExists);

            if (found == null) return string.Empty;

            string sqlTemplate = ((QueryConstraint)found).SqlExpression;
            string PARAMCOND = "{PARAMCOND}"; // parametr, kam se vlozi expression vstupniho filtru pro klaruzuli EXISTS v dotazu
            StringBuilder sb = new StringBuilder();

            // vstupni filtr krera se převede na klauzuli EXISTS
            // price = 22
            // menu = Vařiče
            // bude na klauzuli:
            // (price = 22 AND menu = Vařiče)

            if (ChildItems.Count > 0)
            {
                sb.Append("(");

                // (AND)
                // (PriceFrom100 AND PriceTo200)
                for (int i = 0; i < ChildItems.Count - 1; i += 2)
                {
                    // Children are read in pairs: the even-index operator supplies its first
                    // value, and the odd-index operator supplies its first value plus OR-ed
                    // alternatives. A trailing unpaired child is ignored, and a pair is skipped
                    // unless both first values exist. Example: "price=22" with "menu=A", "menu=B"
                    // gives "price=22 AND (menu=A OR menu=B)".
                    WhereFilterValue first = (ChildItems[i] as FilterBindOperator).ChildItems[0] as WhereFilterValue;
                    WhereFilterValue second = (ChildItems[i + 1] as FilterBindOperator).ChildItems.Count > 0 ? (ChildItems[i + 1] as FilterBindOperator).ChildItems[0] as WhereFilterValue : null;
                    if (first != null && second != null)
                    {
                        string paramsSearchExpr;
                        if ((ChildItems[i + 1] as FilterBindOperator).ChildItems.Count == 0)
                            paramsSearchExpr = string.Format("{0} AND {1}", first.ToDynSql(availConstrs), second.ToDynSql(availConstrs));
                        else
                        {
                            paramsSearchExpr = string.Format("{0} AND ({1}", first.ToDynSql(availConstrs), second.ToDynSql(availConstrs));

                            for (int j = 1; j < (ChildItems[i + 1] as FilterBindOperator).ChildItems.Count; j++)
                            {
                                paramsSearchExpr += " OR ";
                                paramsSearchExpr += (ChildItems[i + 1] as FilterBindOperator).ChildItems[j].ToDynSql(availConstrs);
                            }

                            paramsSearchExpr += ")";
                        }

                        string result = sqlTemplate.Replace(PARAMCOND, paramsSearchExpr);

                        if (sb.Length > 1) sb.Append(" " + EnumOperator + " ");
                        sb.Append(result);
                    }
                }

                // When no pair was rendered only "(" remains, so the builder is cleared and the
                // result is empty.
                if (sb.Length > 1) sb.Append(")");
                else sb.Length = 0;
            }

            return sb.ToString();
        }

        private static bool IsParamSearchExists(AvailableWhereConstraint constraint)
        {
            return ((QueryConstraint)constraint).Constraint.ToLower() == "paramsearchexists";
        }

        //generovani where klauzule v textovem formatu
        public virtual string ToText()
        {
            // Writes Operator, then the children's text with no separators, inside brackets.
            StringBuilder Res = new StringBuilder();
            Res.Append(Operator + "(");
            foreach (IFilter Itm in ChildItems)
            {
                Res.Append(Itm.ToText());
            }
            Res.Append(")");
            return Res.ToString();
        }

        #endregion


        /// <summary>
        /// Looks only at direct value children and returns the first with an equal CompareOperator
        /// and a case-insensitive name match, or null.
        /// </summary>
        public WhereFilterValue IsAppliedConstr(string Constraint, EnumCompareOperator Operator)
        {
            for (int i = 0; i < ChildItems.Count; i++)
            {
                if (ChildItems[i] is WhereFilterValue)
                {
                    if (((WhereFilterValue)ChildItems[i]).CompareOperator == Operator)
                        if (((WhereFilterValue)ChildItems[i]).ConstraintConfig.Name.ToLower().CompareTo(Constraint.ToLower()) == 0)
                            return (WhereFilterValue)ChildItems[i];
                }
            }
            return null;
        }

        public void RemoveFilterValue(WhereFilterValue filterValue)
        {
            for (int i = 0; i < ChildItems.Count; i++)
            {
                if (ChildItems[i] is WhereFilterValue)
                {
                    if ((WhereFilterValue)ChildItems[i] == filterValue)
                        _ChildItems.Remove(filterValue);
                }
            }
        }

        #region Private methods

        public void ServeChildChanges(EventArgs Args)
        {
            // Re-raises with a fresh EventArgs; because each parent subscribed to its children
            // when adding them, a change climbs one level per handler up to the root.
            if (OnChangedAttrs != null) OnChangedAttrs(new EventArgs());
        }

        #endregion

    }
}
