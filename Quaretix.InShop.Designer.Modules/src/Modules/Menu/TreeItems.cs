/*
 * Keeps a module menu's tree entries in a list and can reorder them so that siblings sit together.
 * SortItemsByRank first collects parent ids in the order they first appear, then appends each
 * parent's children sorted by Rank. The result replaces the list instance that Items returns.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules.Menu
{
    public class TreeItems
    {
        private List<TreeItemInfo> treeItems;

        public TreeItems()
        {
            treeItems = new List<TreeItemInfo>();
        }

        public List<TreeItemInfo> Items
        {
            get { return treeItems; }
        }

        /// <summary>
        /// groups items by their parent and orders each group by rank
        /// </summary>
        public void SortItemsByRank()
        {
            // Example: the items (parent 0, rank 2), (parent 5, rank 1), (parent 0, rank 1) become
            // (0,1), (0,2), (5,1). Groups follow the first appearance of each parent id, not
            // numeric order. An empty list stays empty.
            List<TreeItemInfo> sortedItems = new List<TreeItemInfo>();
            List<int> parentItemIDs = new List<int>();

            foreach (TreeItemInfo item in treeItems)
            {
                if (!parentItemIDs.Contains(item.ParentItemID))
                    parentItemIDs.Add(item.ParentItemID);
            }

            // One list is reused for every group; AddRange copies its contents into sortedItems
            // before the next Clear, so the reuse loses nothing.
            List<TreeItemInfo> siblings = new List<TreeItemInfo>();
            foreach (int parentItemID in parentItemIDs)
            {
                siblings.Clear();
                foreach (TreeItemInfo item in treeItems)
                {
                    if (item.ParentItemID == parentItemID)
                        siblings.Add(item);
                }
                // List.Sort is not stable, so items with equal rank under the same parent may swap
                // relative order.
                siblings.Sort(new TreeItemInfoRankComparer());
                sortedItems.AddRange(siblings);
            }

            // A new list replaces the old one, so a reference taken earlier from Items still holds
            // the unsorted items.
            treeItems = sortedItems;
        }

        private class TreeItemInfoRankComparer : IComparer<TreeItemInfo>
        {
            /// <summary>
            /// Orders by ascending Rank only. A null item would throw here.
            /// </summary>
            public int Compare(TreeItemInfo x, TreeItemInfo y)
            {
                if (x.Rank == y.Rank)
                    return 0;
                if (x.Rank > y.Rank)
                    return 1;
                return -1;
            }
        }
    }
}
