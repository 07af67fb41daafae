using System;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Per-core store of values computed once and reused while the core lives. Plain entries are
    /// kept under a text key the caller builds (VAT rates of products, full level names); typed
    /// entries are kept under a key, a sub-key and the data type, so the same key can hold one
    /// value per kind (e.g. "12", "ADDRESS_..." for a formatted address of object 12).
    /// </summary>
    internal class BusinessCoreContainer : Dictionary<string, object>
    {
        private Dictionary<string, object> _TypedObjects = new Dictionary<string, object>();

        private static string TypedKey(string key, string SubKey, Type DataType)
        {
            return key + "\u0001" + SubKey + "\u0001" + (DataType == null ? string.Empty : DataType.FullName);
        }

        public void AddObject(string key, string SubKey, Type DataType, object Data)
        {
            _TypedObjects[TypedKey(key, SubKey, DataType)] = Data;
        }

        /// <summary>
        /// Returns null when nothing is stored under the key, sub-key and type.
        /// </summary>
        public object GetObject(string key, string SubKey, Type DataType)
        {
            object o;
            if (_TypedObjects.TryGetValue(TypedKey(key, SubKey, DataType), out o))
                return o;
            return null;
        }

        public void Remove(string key, string SubKey, Type DataType)
        {
            _TypedObjects.Remove(TypedKey(key, SubKey, DataType));
        }

        /// <summary>
        /// Removes the typed entries of the key and type under every sub-key.
        /// </summary>
        public void RemoveByKeys(string key, Type DataType)
        {
            string prefix = key + "\u0001";
            string suffix = "\u0001" + (DataType == null ? string.Empty : DataType.FullName);
            List<string> keys = new List<string>();
            foreach (string typedKey in _TypedObjects.Keys)
                if (typedKey.StartsWith(prefix) && typedKey.EndsWith(suffix))
                    keys.Add(typedKey);
            foreach (string typedKey in keys)
                _TypedObjects.Remove(typedKey);
        }

        public new void Clear()
        {
            base.Clear();
            _TypedObjects.Clear();
        }
    }
}
