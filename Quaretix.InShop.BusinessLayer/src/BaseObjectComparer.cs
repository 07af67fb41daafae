using System;
using System.Collections;
using System.Reflection;

namespace Quaretix.InShop.BusinessLayer {
  /// <summary>
  /// Compares business objects by the value of a given property.
  /// </summary>
  internal class BaseObjectComparer : IComparer {
    /// <summary>
    /// Property whose values are compared.
    /// </summary>
    public PropertyInfo pInfo = null;

    public BaseObjectComparer() { }

    /// <summary>
    /// Compares two objects by value of the property.
    /// </summary>
    public int Compare(object x, object y) {
      // pInfo must be set before comparing; a null pInfo throws NullReferenceException.
      object valueX = pInfo.GetValue(x, null);
      object valueY = pInfo.GetValue(y, null);
      return CompareParams(valueX, valueY);
    }

    /// <summary>
    /// Compares value of the property of an object with given value.
    /// </summary>
    public int CompareToValue(object x, object value) {
      object valueX = pInfo.GetValue(x, null);
      return CompareParams(valueX, value);
    }

    /// <summary>
    /// Compares two values of the property type.
    /// </summary>
    public int CompareParams(object oX, object oY) {
      Type propType = pInfo.PropertyType;
      // Strings are compared ignoring case; types not listed compare as equal (0), which leaves
      // their order unchanged by this comparer.
      if (propType == typeof(string))
        return String.Compare((string)oX, (string)oY, true);
      else if (propType == typeof(DateTime))
        return DateTime.Compare((DateTime)oX, (DateTime)oY);
      else if (propType == typeof(int))
        return ((int)oX).CompareTo((int)oY);
      else if (propType == typeof(short))
        return (short)oX - (short)oY;
      else if (propType == typeof(double))
        return ((double)oX).CompareTo((double)oY);
      else if (propType == typeof(decimal))
        return ((decimal)oX).CompareTo((decimal)oY);
      else
        return 0;
    }
  }
}
