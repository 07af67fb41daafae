/*
 * Groups two constraint trees and an ordering list, all created empty by the constructor, so none
 * is null afterwards unless replaced through a setter. The Has properties test only the top level:
 * a tree counts as non-empty when its root has at least one child.
 */
using System.Collections;

namespace Quaretix.InShop.Modules
{
    public class LayoutFilters
    {
        private InshopTreeContainer constraints;
        private InshopTreeContainer paramsConstraints;
        private ArrayList ordering;

        public InshopTreeContainer Constraints
        {
            get { return constraints; }
            set { constraints = value; }
        }
        public InshopTreeContainer ParamsConstraints
        {
            get { return paramsConstraints; }
            set { paramsConstraints = value; }
        }
        public ArrayList Ordering
        {
            get { return ordering; }
            set { ordering = value; }
        }

        /// <summary>
        /// (Konstruktor LayoutFilters())
        /// </summary>
        public LayoutFilters()
        {
            paramsConstraints = new InshopTreeContainer();
            constraints = new InshopTreeContainer();
            ordering = new ArrayList();
        }

        public bool HasConstraints
        {
            get
            {
                return constraints.Nodes.Count > 0;
            }
        }

        public bool HasParamsConstraints
        {
            get
            {
                return paramsConstraints.Nodes.Count > 0;
            }
        }

        public bool HasOrdering
        {
            get
            {
                return ordering.Count > 0;
            }
        }

        public void Clear()
        {
            constraints.Nodes.Clear();
            paramsConstraints.Nodes.Clear();
            // The trees are emptied in place and keep their container objects, but ordering gets a
            // new list, so a reference to the old Ordering list still holds its items.
            ordering = new ArrayList();
        }
    }
}
