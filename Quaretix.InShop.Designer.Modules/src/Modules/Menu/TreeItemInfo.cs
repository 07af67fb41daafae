/*
 * Describes one menu tree entry contributed by a module. It holds the module's Guid, the item's
 * id, the id of its parent item, a rank that orders it among its siblings, display text, tooltip,
 * image and optional keywords. TreeItems groups these by ParentItemID and sorts each group by
 * Rank. Every value except keywords is fixed at construction.
 */
using System;
using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.Menu
{
    public class TreeItemInfo
    {
        private Guid moduleID;
        private int itemID;
        private int rank;
        private int parentItemID;
        private string text;
        private string tooltip;
        private Image image;
        private string[] itemKeywords;

        /// <summary>
        /// Shortcut constructor that leaves keywords null.
        /// </summary>
        public TreeItemInfo(Guid moduleID, int itemID, int parentItemID, int rank, string text, string tooltip, Image image)
            : this(moduleID, itemID, parentItemID, rank, text, tooltip, null, image)
        {
        }

        public TreeItemInfo(Guid moduleID, int itemID, int parentItemID, int rank, string text, string tooltip, string[] keywords, Image image)
        {
            this.itemID = itemID;
            this.moduleID = moduleID;
            this.rank = rank;
            this.parentItemID = parentItemID;
            this.text = text;
            this.tooltip = tooltip;
            this.image = image;
            // Goes through the keywords property, which stores the array in itemKeywords. The
            // array is kept by reference, not copied.
            this.keywords = keywords;
        }

        public Guid ModuleID
        {
            get { return moduleID; }
        }

        public int ItemID
        {
            get { return itemID; }
        }

        public int Rank
        {
            get { return rank; }
        }

        public int ParentItemID
        {
            get { return parentItemID; }
        }

        public string Text
        {
            get { return text; }
        }

        public string Tooltip
        {
            get { return tooltip; }
        }

        public Image Image
        {
            get { return image; }
        }

        /// <summary>
        /// The only settable member, and it may hold null; readers must allow for a missing keyword
        /// list.
        /// </summary>
        public string[] keywords
        {
            get { return itemKeywords; }
            set { itemKeywords = value; }
        }
    }
}
