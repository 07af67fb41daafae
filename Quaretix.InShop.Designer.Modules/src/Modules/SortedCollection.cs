/*
 * Presents a BasicCollection in sorted order without reordering the collection itself; the indexer
 * maps each position through a list of collection indexes sorted by one column's value. Sorting is
 * lazy. Changing SortingEnabled, SortedColumn, IsDescSorting or BasicCollection, or calling
 * Refresh, clears dataPrepared, and the next indexer read rebuilds and sorts the list. DoSort
 * picks a typed comparer from the column's type, and every comparer reads values through
 * BaseBusinessObject.GetValue. While sorting is disabled, positions pass straight through to the
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.BusinessLayer.DynSql;
using System.Windows.Forms;
using System.Reflection;

namespace Quaretix.InShop.Designer.Modules
{
    public class SortedCollection
    {
        #region private fields
        private Quaretix.InShop.BusinessLayer.BasicCollection basicCollection;
        /// <summary>
        /// indexes[i] is the collection index shown at position i. It is meaningful only while
        /// dataPrepared is true.
        /// </summary>
        private List<int> indexes;
        /// <summary>
        /// Optional. When set, DoSort shows a status message through it while sorting.
        /// </summary>
        private Designer.Modules.DesignerInfrastructure infrastructure;
        #endregion

        #region constructors
        public SortedCollection()
        {
        }
        public SortedCollection(Quaretix.InShop.BusinessLayer.BasicCollection basicCollection)
        {
            // Assigned through the property so that dataPrepared is reset as well.
            this.BasicCollection = basicCollection;
        }
        #endregion

        #region public properties
        /**
         * 
         * basic collection to be dynamicly sorted
         * 
         **/
        public Quaretix.InShop.BusinessLayer.BasicCollection BasicCollection {
            get { return this.basicCollection; }
            set { this.basicCollection = value; this.dataPrepared = false; }
        }

        /**
         * 
         * infrastructure
         * 
         **/
        public Designer.Modules.DesignerInfrastructure Infrastructure {
            get { return this.infrastructure; }
            set { this.infrastructure = value; }
        }
        /**
         * 
         * dynamic sql command
         * 
         **/
        public DynSql DynamicSql {
            // Needs BasicCollection to be set; otherwise it throws NullReferenceException.
            get { return basicCollection.DynamicSql; }
        }

        /**
         * 
         * basic collection item accessor property
         * 
         **/
        public object this[int index] {
            get {
                // Example: column values [30, 10, 20] sorted ascending give indexes [1, 2, 0], so
                // this[0] returns the item holding 10.
                if (!dataPrepared) this.PrepareSortData();
                // PrepareSortData returns early without setting dataPrepared while sorting is
                // disabled. This branch then returns the unsorted item, and preparation is tried
                // again on every read.
                if (!dataPrepared) return this.basicCollection[index];
                else
                    return this.basicCollection[indexes[index]];
            }
        }

        /**
         * 
         * basic collection item count accessor property
         * 
         **/
        public int Count {
            // Read from the collection directly. If items are added or removed without Refresh or
            // another reset, the prepared index list no longer matches, and this[index] can go out
            // of range or skip items.
            get { return this.basicCollection.Count; }
        }
        #endregion
        #region public methods
        public void Refresh() {
            this.basicCollection.Refresh();
            // The order is rebuilt on the next indexer read, because the reload may change both
            // the values and the number of items.
            this.dataPrepared = false;
        }
        public void SaveCollection() {
            // Saving leaves the prepared order in place.
            this.basicCollection.SaveCollection();
        }
        public void SaveCollection(bool checkVersion) {
            this.basicCollection.SaveCollection(checkVersion);
        }
        public bool CompareTo(SortedCollection collection) {
            // Compares the underlying collections only; sort settings take no part. A null
            // argument throws.
            return this.basicCollection.CompareTo(collection.basicCollection);
        }
        #endregion
        #region non-public members
        bool dataPrepared = false;
        private void PrepareSortData() {
            if (!this.sortingEnabled) return;
            this.indexes = new List<int>();
            // Starts from the identity map 0..Count-1. An empty collection gives an empty list and
            // still marks the data as prepared.
            for (int index = 0; index <= this.basicCollection.Count - 1; index++)
                this.indexes.Add(index);
            this.DoSort();
            this.dataPrepared = true;
        }
        private void DoSort() {
            // Zero or one item needs no sorting. This early return also stops an empty collection
            // from reaching basicCollection[0] below.
            if (this.basicCollection.Count <= 1) return;
            // The wait cursor is put back in finally, even when a comparer throws, for example on
            // an invalid cast.
            Cursor oldCursor = Cursor.Current;
            try {
                Cursor.Current = Cursors.WaitCursor;                
                BasicCollectionComparer comparer;
                if (infrastructure != null) {
                    // Asks the module with this fixed Guid to show language string 1720 through
                    // UpdateStatusLabelInfo. InterModuleMethodInvoker must be set whenever
                    // infrastructure is.
                    infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"), "UpdateStatusLabelInfo", new object[] { infrastructure.LanguageManager.GetString(1720) });                    
                }

                Type propertyType;
                // The type is taken from the first item only, using a case-insensitive public
                // instance property lookup. Without such a property, the runtime type of the first
                // item's value is used, and a null value falls back to string, which selects the
                // text comparer.
                PropertyInfo property = this.basicCollection[0].GetType().GetProperty(this.sortedColumn, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property != null)
                    propertyType = property.PropertyType;
                else {
                    object value = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.basicCollection[0]).GetValue(this.sortedColumn);
                    if (value != null) propertyType = value.GetType();
                    else propertyType = typeof(string);
                }
                // For example, a Nullable<int> column becomes Int32 and gets the Int32 comparer.
                propertyType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
                // Matched on the bare type name, nullable types by their underlying type; any
                // other type gets the text comparer.
                switch (propertyType.Name) {
                    case "Int16":
                        comparer = new Int16CollectionComparer();
                        break;
                    case "Int32":
                        comparer = new Int32CollectionComparer();
                        break;
                    case "Int64":
                        comparer = new Int64CollectionComparer();
                        break;
                    case "Single":
                        comparer = new SingleCollectionComparer();
                        break;
                    case "Double":
                        comparer = new DoubleCollectionComparer();
                        break;
                    case "Decimal":
                        comparer = new DecimalCollectionComparer();
                        break;
                    case "Boolean":
                        comparer = new BooleanCollectionComparer();
                        break;
                    case "DateTime":
                        comparer = new DateTimeCollectionComparer();
                        break;
                    default:
                        comparer = new BasicCollectionComparer();
                        break;
                }
                // Compare receives the collection indexes held in the list, not positions, so it
                // can read items directly by those values.
                comparer.Init(basicCollection, sortedColumn, isDescSorting, indexes);
                // List.Sort is not stable, so items whose column values are equal may come out in
                // any order.
                this.indexes.Sort(comparer);
            }
            finally {
                Cursor.Current = oldCursor;
            }
        }
        #endregion
        #region private declaration
        #region BasicCollectionComparer
        /// <summary>
        /// Base comparer, also used for any unmatched type. It compares values as trimmed strings
        /// with the culture-sensitive String.Compare. In this and every subclass, null sorts before
        /// any value in both directions, because the null checks run before the direction is
        /// applied.
        /// </summary>
        private class BasicCollectionComparer : IComparer<int>
        {
            #region private fields
            private Quaretix.InShop.BusinessLayer.BasicCollection basicCollection;
            private string sortedColumn;
            private bool isDescSorting;
            private List<int> indexes;            
            #endregion
            #region constructors
            public BasicCollectionComparer() {

            }
            #endregion
            /// <summary>
            /// Must run before Compare; the subclasses read the same state through the read-only
            /// properties.
            /// </summary>
            public void Init(Quaretix.InShop.BusinessLayer.BasicCollection basicCollection, string sortedColumn, bool isDescSorting, List<int> indexes) {
                this.basicCollection = basicCollection;
                this.sortedColumn = sortedColumn;
                this.isDescSorting = isDescSorting;
                this.indexes = indexes;
            }
            #region public properies
            public Quaretix.InShop.BusinessLayer.BasicCollection BasicCollection {
                get { return this.basicCollection; }
            }
            public bool IsDescSorting {
                get { return this.isDescSorting; }
            }
            public string SortedColumn {
                get { return this.sortedColumn; }
            }
            #endregion

            #region IComparer<int> Members
            public virtual int Compare(int x, int y) {
                object valueX = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.basicCollection[x]).GetValue(this.sortedColumn);
                object valueY = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.basicCollection[y]).GetValue(this.sortedColumn);
                if (valueX == null && valueY == null) return 0;
                if (valueX == null) return -1;
                if (valueY == null) return 1;

                // Because values are compared as text, numbers that reach this comparer order by
                // their characters: "10" sorts before "9".
                string stringX = valueX.ToString().Trim();
                string stringY = valueY.ToString().Trim();

                // Descending order is made by swapping the arguments, not by negating the result.
                if (!this.isDescSorting)
                    return String.Compare(stringX, stringY);
                else
                    return String.Compare(stringY, stringX);
            }
            #endregion
        }
        #endregion
        #region Int32CollectionComparer
        private class Int32CollectionComparer : Designer.Modules.SortedCollection.BasicCollectionComparer
        {
            #region constructors
            public Int32CollectionComparer() : base()
            { 
            }
            #endregion
            #region IComparer<int> Members
            public override int Compare(int x, int y) {
                object valueX = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[x]).GetValue(this.SortedColumn);
                object valueY = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[y]).GetValue(this.SortedColumn);
                if (valueX == null && valueY == null) return 0;
                if (valueX == null) return -1;
                if (valueY == null) return 1;
                // Unboxing needs a boxed Int32 exactly. Any other boxed type throws
                // InvalidCastException, which leaves DoSort through its finally.
                int intX = (int)valueX;
                int intY = (int)valueY;
                int result = intX - intY;
                if (!this.IsDescSorting)
                    return result;
                else
                    return result * -1;
            }
            #endregion
        }
        #endregion
        #region Int16CollectionComparer
        private class Int16CollectionComparer : Designer.Modules.SortedCollection.BasicCollectionComparer
        {
            #region constructors
            public Int16CollectionComparer()
                : base() {
            }
            #endregion
            #region IComparer<int> Members
            public override int Compare(int x, int y) {
                object valueX = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[x]).GetValue(this.SortedColumn);
                object valueY = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[y]).GetValue(this.SortedColumn);
                if (valueX == null && valueY == null) return 0;
                if (valueX == null) return -1;
                if (valueY == null) return 1;
                // The difference of two shorts always fits in int (at most 65535 in size), so no
                // overflow is possible here.
                short intX = (short)valueX;
                short intY = (short)valueY;
                int result = intX - intY;
                if (!this.IsDescSorting)
                    return result;
                else
                    return result * -1;
            }
            #endregion
        }
        #endregion
        #region Int64CollectionComparer
        private class Int64CollectionComparer : Designer.Modules.SortedCollection.BasicCollectionComparer
        {
            #region constructors
            public Int64CollectionComparer()
                : base() {
            }
            #endregion
            #region IComparer<int> Members
            public override int Compare(int x, int y) {
                object valueX = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[x]).GetValue(this.SortedColumn);
                object valueY = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[y]).GetValue(this.SortedColumn);
                if (valueX == null && valueY == null) return 0;
                if (valueX == null) return -1;
                if (valueY == null) return 1;
                long intX = (long)valueX;
                long intY = (long)valueY;
                int result = 0;
                // The long difference is reduced to its sign, because an int result could not hold
                // it.
                long compare = intX - intY;
                if (compare > 0)
                    result = 1;
                else
                    if (compare < 0)
                        result = -1;
                if (!this.IsDescSorting)
                    return result;
                else
                    return result * -1;
            }
            #endregion
        }
        #endregion
        #region SingleCollectionComparer
        private class SingleCollectionComparer : Designer.Modules.SortedCollection.BasicCollectionComparer
        {
            #region constructors
            public SingleCollectionComparer() : base()
            {
            }
            #endregion
            #region IComparer<int> Members

            public override int Compare(int x, int y) {
                object valueX = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[x]).GetValue(this.SortedColumn);
                object valueY = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[y]).GetValue(this.SortedColumn);
                if (valueX == null && valueY == null) return 0;
                if (valueX == null) return -1;
                if (valueY == null) return 1;
                float floatX = (float)valueX;
                float floatY = (float)valueY;
                // A NaN on either side makes diff NaN, which is neither above nor below 0, so it
                // compares equal to everything.
                float diff = floatX - floatY;
                int result = 0;
                if (diff > 0)
                    result = 1;
                else
                    if (diff < 0)
                        result = -1;
                if (!this.IsDescSorting)
                    return result;
                else
                    return result * -1;
            }
            #endregion
        }
        #endregion
        #region DoubleCollectionComparer
        private class DoubleCollectionComparer : Designer.Modules.SortedCollection.BasicCollectionComparer
        {
            #region constructors
            public DoubleCollectionComparer()
                : base() {
            }
            #endregion
            #region IComparer<int> Members

            public override int Compare(int x, int y) {
                object valueX = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[x]).GetValue(this.SortedColumn);
                object valueY = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[y]).GetValue(this.SortedColumn);
                if (valueX == null && valueY == null) return 0;
                if (valueX == null) return -1;
                if (valueY == null) return 1;
                double doubleX = (double)valueX;
                double doubleY = (double)valueY;
                double diff = doubleX - doubleY;
                // Differences beyond the int range return the extreme int directly, with the sign
                // flipped for descending. For example, 5e9 minus 0 gives Int32.MaxValue in
                // ascending order. Smaller differences are reduced to their sign below.
                if (diff > Int32.MaxValue)
                {
                    if (!this.IsDescSorting)
                        return Int32.MaxValue;
                    else
                        return Int32.MinValue;
                }
                if (diff < Int32.MinValue)
                {
                    if (!this.IsDescSorting)
                        return Int32.MinValue;
                    else
                        return Int32.MaxValue;
                }
                int result = 0;
                if (diff > 0)
                    result = 1;
                else
                    if (diff < 0)
                        result = -1;
                if (!this.IsDescSorting)
                    return result;
                else
                    return result*-1;
            }
            #endregion
        }
        #endregion
        #region DecimalCollectionComparer
        private class DecimalCollectionComparer : Designer.Modules.SortedCollection.BasicCollectionComparer
        {
            #region constructors
            public DecimalCollectionComparer()
                : base() {
            }
            #endregion
            #region IComparer<int> Members
            public override int Compare(int x, int y) {
                object valueX = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[x]).GetValue(this.SortedColumn);
                object valueY = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[y]).GetValue(this.SortedColumn);
                if (valueX == null && valueY == null) return 0;
                if (valueX == null) return -1;
                if (valueY == null) return 1;
                // Decimal.Compare already returns -1, 0 or 1, so negating it is enough for
                // descending order.
                int result = Decimal.Compare((decimal)valueX, (decimal)valueY);
                if (!this.IsDescSorting)
                    return result;
                else
                    return result * -1;
            }
            #endregion
        }
        #endregion
        #region BooleanCollectionComparer
        private class BooleanCollectionComparer : Designer.Modules.SortedCollection.BasicCollectionComparer
        {
            #region constructors
            public BooleanCollectionComparer() : base()
            {
            }
            #endregion
            #region IComparer<int> Members

            public override int Compare(int x, int y) {
                object valueX = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[x]).GetValue(this.SortedColumn);
                object valueY = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[y]).GetValue(this.SortedColumn);
                if (valueX == null && valueY == null) return 0;
                if (valueX == null) return -1;
                if (valueY == null) return 1;
                bool boolX = (bool)valueX;
                bool boolY = (bool)valueY;
                int result;
                // In ascending order false comes before true.
                if (boolX == boolY)
                    result = 0;
                else
                    result = boolX ? 1 : -1;
                if (!this.IsDescSorting)
                    return result;
                else
                    return result * -1;
            }
            #endregion
        }
        #endregion
        #region DateTimeCollectionComparer
        private class DateTimeCollectionComparer : Designer.Modules.SortedCollection.BasicCollectionComparer
        {
            #region constructors
            public DateTimeCollectionComparer()
                : base() {
            }
            #endregion
            #region IComparer<int> Members
            public override int Compare(int x, int y) {
                object valueX = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[x]).GetValue(this.SortedColumn);
                object valueY = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)this.BasicCollection[y]).GetValue(this.SortedColumn);
                if (valueX == null && valueY == null) return 0;
                if (valueX == null) return -1;
                if (valueY == null) return 1;
                DateTime dateX = (DateTime)valueX;
                DateTime dateY = (DateTime)valueY;
                // Compares raw tick counts, so DateTimeKind is ignored. For descending order the
                // result is negated before it is reduced to its sign.
                long result = Convert.ToInt64(dateX.Ticks - dateY.Ticks);
                if (this.IsDescSorting) result = result * -1;
                if (result == 0) return 0;
                if (result > 0) return 1;
                return -1;
               }
            #endregion
        }
        #endregion

        #endregion
        #region private fields
        /// <summary>
        /// Sorting is off by default, so a new instance shows the collection in its own order until
        /// SortingEnabled is set.
        /// </summary>
        private bool sortingEnabled = false;
        private string sortedColumn = String.Empty;
        private bool isDescSorting = false;
        #endregion

        #region public properties
        /**
         * 
         * sorting feature eneble/disable flag
         * 
         **/
        public bool SortingEnabled {
            get { return this.sortingEnabled; }
            set { 
                // dataPrepared is reset only on a real change, so setting the same value again
                // keeps the current order.
                if (this.sortingEnabled != value) {
                    this.sortingEnabled = value;
                    this.dataPrepared = false;
                }
            }
        }
        /**
         * 
         * the name of the sorted column
         * 
         **/
        public string SortedColumn {
            get { return this.sortedColumn; }
            set { 
                if (this.sortedColumn != value) {
                    this.sortedColumn = value;
                    this.dataPrepared = false;
                }
            }
        }
        /**
         * 
         * the order direction flag - sets ascending/descending order
         **/
        public bool IsDescSorting {
            get { return this.isDescSorting; }
            // Unlike the other settings, this one clears dataPrepared on every assignment, so even
            // assigning the same value forces a re-sort on the next read.
            set { this.isDescSorting = value; this.dataPrepared = false; }
        }
        #endregion
        #region public methods

        public void RefreshCollectionItem(int index)
        {
            // Takes a raw collection index, not a sorted position. An out-of-range index or an
            // empty collection is ignored without error. dataPrepared is not reset, so the item
            // keeps its place even if the refreshed value would sort it elsewhere.
            if (this.basicCollection.Count > 0 && index >= 0 && index < this.basicCollection.Count)
                this.basicCollection.RefreshCollectionItem(index);
        }

        #endregion
    }
}
