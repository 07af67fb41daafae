/*
 * Keeps an ordered list of Ordering sort keys, at most one per constraint name. It relays every
 * change, whether from its own Add, Insert, RemoveAt or Clear or from a member's IsDesc, through
 * one OnChangedAttrs event. When an ordering is added or inserted, the set subscribes ServeChanges
 * to it, so a member's change reaches the set's listeners. ToDynSql joins the members' ORDER BY
 * fragments, and ToText builds a compact text form of names and directions.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    public class OrderingSet
    {
        #region Events
        public delegate void ChangeAttrs(EventArgs Args);
        private ChangeAttrs _OnChangedAttrs;
        public event ChangeAttrs OnChangedAttrs
        {
            add { _OnChangedAttrs = (ChangeAttrs)Delegate.Combine(_OnChangedAttrs, value); }
            remove { _OnChangedAttrs = (ChangeAttrs)Delegate.Remove(_OnChangedAttrs, value); }
        }
        #endregion Events

        #region variables
        /// <summary>
        /// List order is the priority of the sort keys in the generated SQL and text.
        /// </summary>
        List<Ordering> _Orderings = new List<Ordering>();
        #endregion variables

        #region Properties
        public Ordering this[int index]
        {
            get
            {
                return _Orderings[index];
            }
        }
        #endregion Properties
        #region methods
        /// <summary>
        /// Makes new Ordering objects that share the same ConstraintDef instances. Listeners of
        /// this set are not carried over, but Add subscribes the copy to each new ordering.
        /// </summary>
        public OrderingSet Copy()
        {
            OrderingSet Original = new OrderingSet();
            Ordering Ordering;
            foreach (Ordering Order in _Orderings)
            {
                Ordering = new Ordering(Order.Constraint);
                Ordering.IsDesc = Order.IsDesc;
                Original.Add(Ordering);
            }
            return Original;
        }
        /// <summary>
        /// A null argument, or one whose constraint name is already present, is ignored without an
        /// event. The name test here uses exact, case-sensitive string equality, unlike the
        /// case-insensitive matching in Ordering.
        /// </summary>
        public void Add(Ordering newOrdering)
        {
            if (newOrdering != null)
            {
                for (int i = 0; i < _Orderings.Count; i++)
                {
                    if (_Orderings[i].Constraint.Name == newOrdering.Constraint.Name)
                        return;
                }
                _Orderings.Add(newOrdering);
                newOrdering.OnChangedAttrs += new Ordering.ChangeAttrs(ServeChanges);
                if (_OnChangedAttrs != null)
                    _OnChangedAttrs(new EventArgs());
            }
        }
        /// <summary>
        /// The same null and duplicate rules as Add apply. An index outside 0..Count makes
        /// List.Insert throw, but only after the duplicate check passes.
        /// </summary>
        public void Insert(Ordering newOrdering, int index)
        {
            if (newOrdering != null)
            {
                for (int i = 0; i < _Orderings.Count; i++)
                {
                    if (_Orderings[i].Constraint.Name == newOrdering.Constraint.Name)
                        return;
                }
                _Orderings.Insert(index, newOrdering);
                newOrdering.OnChangedAttrs += new Ordering.ChangeAttrs(ServeChanges);
                if (_OnChangedAttrs != null)
                    _OnChangedAttrs(new EventArgs());
            }
        }
        public int Count
        {
            get
            {
                return _Orderings.Count;
            }
        }

        /// <summary>
        /// Removes one entry; the set stops following it and tells its listeners as Add does.
        /// </summary>
        public void RemoveAt(int index)
        {
            // Unsubscribing with a new delegate works because delegates for the same method on the
            // same target compare equal.
            _Orderings[index].OnChangedAttrs -= new Ordering.ChangeAttrs(ServeChanges);
            _Orderings.RemoveAt(index);
            if (_OnChangedAttrs != null)
                _OnChangedAttrs(new EventArgs());
        }

        public void Clear()
        {
            _Orderings.Clear();
            // One event is raised for the whole clear, even when the list was already empty.
            if (_OnChangedAttrs != null)
                _OnChangedAttrs(new EventArgs());
        }

        /// <summary>
        /// Returns false as soon as one ordering has no available match. An empty set returns true.
        /// </summary>
        public bool CompareToAvalaibleOrdering(List<AvalaibleOrderByConstraint> availConstrs)
        {
            foreach (Ordering Order in _Orderings)
                if (Order.CompareToAvailOrdering(availConstrs) == null)
                    return false;
            return true;
        }

        public string ToDynSql(List<AvalaibleOrderByConstraint> availConstrs)
        {
            return ToDynSql(availConstrs, true);
        }

        /// <summary>
        /// When searchRankEnabled is false, an ordering named SEARCHRANK in any letter case is left
        /// out; other orderings keep their relative order.
        /// </summary>
        public string ToDynSql(List<AvalaibleOrderByConstraint> availConstrs, bool searchRankEnabled)
        {
            StringBuilder Result = new StringBuilder();

            foreach (Ordering OrderingItem in _Orderings)
            {
                if ((searchRankEnabled) || (!OrderingItem.Constraint.Name.ToUpper().Equals("SEARCHRANK")))
                {
                    if (Result.Length > 0)
                        Result.Append(",");
                    Result.Append(OrderingItem.ToDynSql(availConstrs));
                }
            }
            return Result.ToString();
        }

        /// <summary>
        /// Names are joined by commas with DESC appended directly, without a space. For example,
        /// Price descending then Name gives "PriceDESC,Name".
        /// </summary>
        public String ToText() {
           StringBuilder Result = new StringBuilder();

           foreach (Ordering OrderingItem in _Orderings) {
              if (Result.Length > 0)
                 Result.Append(",");
              Result.Append(OrderingItem.Constraint.Name);
              if (OrderingItem.IsDesc)
                 Result.Append("DESC");
           }

           return Result.ToString();
        }

        //Eventy

        public void ServeChanges(EventArgs Args)
        {
            // The incoming args are discarded, and listeners receive a fresh EventArgs.
            if (_OnChangedAttrs != null)
                _OnChangedAttrs(new EventArgs());
        }
        #endregion
    }
}
