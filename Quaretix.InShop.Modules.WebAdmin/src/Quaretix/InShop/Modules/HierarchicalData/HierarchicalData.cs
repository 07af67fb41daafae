/*
 * Presents the rows of one DataTable as a tree for ASP.NET hierarchical data-bound controls,
 * linked by an id column and a parent-id column. GetHierarchicalView hands out a View whose Select
 * returns the root Nodes. Each Node wraps one DataRow and goes back to the owner for its children
 * and its parent. Nothing is cached: every child, parent or HasChildren query scans the table's
 * rows again, so it sees the table as it is at that call.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI;


namespace Quaretix.InShop.Modules.HierarchicalData
{
    /// <summary>
    /// Hierarchical data source over the first table of a DataSet. Each row is linked to its parent
    /// by the two named columns; rows whose parent is empty or not in the table are the roots.
    /// </summary>
    public class HierarchicalData : IHierarchicalDataSource
    {
        private DataTable _table;
        private string _idColumnName;
        private string _parentIdColumnName;

        public HierarchicalData(DataSet dataSet, string idColumnName, string parentIdColumnName)
        {
            // Only the first table is read; a DataSet without tables makes this indexer throw.
            _table = dataSet.Tables[0];
            _idColumnName = idColumnName;
            _parentIdColumnName = parentIdColumnName;
        }

        public event EventHandler DataSourceChanged;

        public HierarchicalDataSourceView GetHierarchicalView(string viewPath)
        {
            // The view path is ignored, so every view starts at the roots.
            return new View(this);
        }

        /// <summary>
        /// Rows whose parent column holds the given id (roots when parentRow is null).
        /// </summary>
        private IHierarchicalEnumerable GetChildren(DataRow parentRow)
        {
            Enumerable children = new Enumerable();
            foreach (DataRow row in _table.Rows)
            {
                // A row is a root when its parent cell is DBNull or names an id that no row has.
                // With rows (1, null), (2, 1) and (3, 9), the roots are 1 and 3, and the only
                // child of 1 is 2.
                object parentId = row[_parentIdColumnName];
                bool isChild;
                if (parentRow == null)
                    isChild = parentId == DBNull.Value || FindRow(parentId) == null;
                else
                    isChild = parentId != DBNull.Value && parentId.Equals(parentRow[_idColumnName]);
                if (isChild)
                    children.Add(new Node(this, row));
            }
            return children;
        }

        /// <summary>
        /// Linear scan that returns the first match, so with duplicate ids the earliest row wins.
        /// </summary>
        private DataRow FindRow(object id)
        {
            foreach (DataRow row in _table.Rows)
                if (row[_idColumnName].Equals(id))
                    return row;
            return null;
        }

        private class View : HierarchicalDataSourceView
        {
            private HierarchicalData _owner;

            public View(HierarchicalData owner)
            {
                _owner = owner;
            }

            public override IHierarchicalEnumerable Select()
            {
                return _owner.GetChildren(null);
            }
        }

        private class Enumerable : ArrayList, IHierarchicalEnumerable
        {
            public IHierarchyData GetHierarchyData(object enumeratedItem)
            {
                // Every item this class adds to the list is a Node, so the cast holds for the
                // items it produced.
                return (IHierarchyData)enumeratedItem;
            }
        }

        private class Node : IHierarchyData
        {
            private HierarchicalData _owner;
            private DataRow _row;

            public Node(HierarchicalData owner, DataRow row)
            {
                _owner = owner;
                _row = row;
            }

            public bool HasChildren
            {
                // Builds the full child list only to count it, which costs one table scan per
                // call.
                get { return ((ICollection)_owner.GetChildren(_row)).Count > 0; }
            }

            public string Path
            {
                // The id as text serves as the node path; a DBNull id gives an empty string.
                get { return Convert.ToString(_row[_owner._idColumnName]); }
            }

            public object Item
            {
                get { return _row; }
            }

            public string Type
            {
                get { return "DataRow"; }
            }

            public IHierarchicalEnumerable GetChildren()
            {
                return _owner.GetChildren(_row);
            }

            public IHierarchyData GetParent()
            {
                object parentId = _row[_owner._parentIdColumnName];
                // Returns null for orphans too, matching the root rule in GetChildren; each call
                // builds a new Node instance.
                DataRow parent = parentId == DBNull.Value ? null : _owner.FindRow(parentId);
                return parent == null ? null : new Node(_owner, parent);
            }

            public override string ToString()
            {
                return Path;
            }
        }
    }
}
