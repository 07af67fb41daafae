/*
 * Holds one sort key of a dataset: a constraint definition plus a direction. Changing IsDesc
 * raises OnChangedAttrs, which lets a containing set react. Matching against the configured
 * order-by constraints compares names case-insensitively. ToDynSql turns the key into an ORDER BY
 * fragment built from the SQL expressions of the matching entries.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    /// <summary>
    /// trida reprezentuje nastaveni sorted by datasetu
    /// </summary>
    public class Ordering
    {
        #region Events
        public delegate void ChangeAttrs(EventArgs Args);
        private ChangeAttrs _OnChangedAttrs;
        public event ChangeAttrs OnChangedAttrs
        {
            // The event has explicit accessors over a private delegate field, so the class can
            // check the field for null and invoke it directly.
            add { _OnChangedAttrs = (ChangeAttrs)Delegate.Combine(_OnChangedAttrs, value); }
            remove { _OnChangedAttrs = (ChangeAttrs)Delegate.Remove(_OnChangedAttrs, value); }
        }
        #endregion Events

        #region Variables
        private ConstraintDef _ConstraintConfig;
        private bool _IsDesc;
        #endregion Variables
        #region Properties
        public ConstraintDef Constraint
        {
            get
            {
                return _ConstraintConfig;
            }
        }
        #endregion Properties

        public Ordering(ConstraintDef constrConfig)
        {
            _ConstraintConfig = constrConfig;
        }
        public bool IsDesc
        {
            get
            {
                return _IsDesc;
            }
            set
            {
                _IsDesc = value;
                // The event is raised on every assignment, even when the new value equals the old
                // one.
                if (_OnChangedAttrs != null)
                    _OnChangedAttrs(new EventArgs());
            }
        }

        /// <summary>
        /// True only when the names match without regard to case and the directions are equal; for
        /// example "Price" descending matches "price" descending but not "price" ascending.
        /// </summary>
        public bool CompareToOrdering(OrderByConstraint orderByConstraint)
        {
            return ((orderByConstraint.Constraint.ToLower() == this.Constraint.Name.ToLower()) && (orderByConstraint.IsDesc == this.IsDesc));
        }

        /// <summary>
        /// Every matching available entry adds its expression, joined by commas, and each gets "
        /// DESC" when descending. For example, matches "a.Price" and "b.Price" with IsDesc give
        /// "a.Price DESC,b.Price DESC". No match gives an empty string.
        /// </summary>
        public string ToDynSql(List<AvalaibleOrderByConstraint> availOrdering)
        {
            StringBuilder SqlText = new StringBuilder();

            foreach (AvalaibleOrderByConstraint Avail in availOrdering)
            {
                if (Avail.Constraint.ToLower() == this._ConstraintConfig.Name.ToLower())
                {
                    if (SqlText.Length > 0)
                        SqlText.Append(",");
                    SqlText.Append(Avail.SqlExpression);
                    if (this.IsDesc)
                        SqlText.Append(" DESC");
                }
            }
            return SqlText.ToString();
        }

        /// <summary>
        /// Returns the first available entry whose name matches without regard to case, or null
        /// when there is none.
        /// </summary>
        public AvalaibleOrderByConstraint CompareToAvailOrdering(List<AvalaibleOrderByConstraint> availOrdering)
        {
            foreach (AvalaibleOrderByConstraint Avail in availOrdering)
            {
                if (Avail.Constraint.ToLower() == this._ConstraintConfig.Name.ToLower())
                {
                    return Avail;
                }
            }
            return null;
        }

    }
}
