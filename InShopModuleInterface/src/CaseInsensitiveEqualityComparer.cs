/*
 * Non-generic equality comparer for string keys that lowercases both sides before hashing or
 * comparing, so "Tag" and "tag" count as equal.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Quaretix.InShop.Modules
{
    public class CaseInsensitiveEqualityComparer : IEqualityComparer
    {
        public int GetHashCode(object obj)
        {
            return ((string)obj).ToLower().GetHashCode();
        }
        public bool Equals(object obj1, object obj2)
        {
            return ((string)obj1).ToLower().CompareTo(((string)obj2).ToLower()) == 0;
        }
    }
}
