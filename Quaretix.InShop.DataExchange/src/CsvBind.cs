/*
 * Binds an XmlNode to a list index, with MultiBind holding one index per collection and picking
 * one by collection index.
 */
using System;
using System.Xml;

namespace Quaretix.InShop.DataExchange
{
    public class Bind
    {
        public XmlNode Node;
        public CSVNode ParentNode;
        public String XmlName;
        public int ListIndex;
        public Boolean IsRefer = false;

        public Bind(XmlNode node, int index)
        {
            this.Node = node;
            this.ListIndex = index;
        }

        /// <summary>
        /// Returns the single stored index, whatever collection index is asked for; MultiBind
        /// overrides this.
        /// </summary>
        public virtual int getListIndex(int collectionIndex)
        {
            return this.ListIndex;
        }
    }

    public class MultiBind : Bind
    {
        public int[] ListIndexes;

        /// <summary>
        /// The base ListIndex is the first index, or -1 when the array is null or empty; for
        /// example, {4, 7} gives 4.
        /// </summary>
        public MultiBind(XmlNode node, int[] indexes)
            : base(node, (indexes == null || indexes.Length <= 0) ? -1 : indexes[0])
        {
            this.Node = node;
            this.ListIndexes = indexes;
        }

        public override int getListIndex(int collectionIndex)
        {
            if (collectionIndex >= 0 && collectionIndex < this.ListIndexes.Length)
            {
                return this.ListIndexes[collectionIndex];
            }
            else
                throw new IndexOutOfRangeException();
        }
    }
}
