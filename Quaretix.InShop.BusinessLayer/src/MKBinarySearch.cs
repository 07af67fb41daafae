/*
 * Stores a collection together with a property name and a value to look for. It also keeps a
 * nullable flag about whether the collection is ordered, which starts unset as null.
 */
using System;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
    internal class MKBinarySearch
    {
        BasicCollection SearchColl;

        public object SearchValue;
        public String SearchProperty;
        public Nullable<Boolean> CollOrdered = null;

        public MKBinarySearch(BasicCollection collection, String Property, object Value)
        {
            this.SearchProperty = Property;
            this.SearchValue = Value;
            this.SearchColl = collection;
        }
        public BaseBusinessObject[] GetObjects()
        {
            return null;
        }
    }
}
