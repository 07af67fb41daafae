using System;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer {

  /// <summary>
  /// Collection of multiple refinements of a single text value
  /// </summary>
  public class ProductPropertyTextValueRefinementCollection : BasicCollection {

    public ProductPropertyTextValueRefinementCollection(BusinessCore inpBussinessCore, string inpName,
      BaseBusinessObject Owner)
      : base(inpBussinessCore, inpName, Owner) {
    }

    /// <summary>
    /// Finds the text value by its ID
    /// </summary>
    /// <param name="IDTextValue">ID of the required item</param>
    /// <returns>Found item or null</returns>
    public ProductPropertyTextValueRefinement FindByTextValueID(int IDTextValue) {
      // Linear scan; the first match wins if IDs repeat.
      for (int i = 0; i < Count; ++i) {
        if (this[i].IDPropertyTextValue == IDTextValue) {
          return this[i];
        }
      }
      return null;
    }

    /// <summary>
    /// Looks for an item with given strign value
    /// </summary>
    /// <param name="Value">Value of the searched item</param>
    /// <returns>-1 if not found; index of the item otherwise</returns>
    public int FindByValue(string Value) {
      for (int i = 0; i < Count; ++i) {
        // The comparison ignores case, so "Red" and "red" match.
        if (String.Compare(this[i].PropertyTextValue.Value, Value, true) == 0) {
          return i;
        }
      }
      return -1;
    }

    /// <summary>
    /// Indexer that returns items without CheckExistence call
    /// </summary>
    public new ProductPropertyTextValueRefinement this[int index] {
      // Skips the existence check of the base indexer, so it returns items as they are held.
      get {
        return (ProductPropertyTextValueRefinement)GetObject(index);
      }
    }

#region defaultTextValue support
    /// <summary>
    /// Removes all but the passed out of the collection
    /// </summary>
    /// <param name="textRefinement">Item to keep</param>
    public void RemoveAllExceptDefault(ProductPropertyTextValueRefinement textRefinement) {
      // The loop runs backwards so that removing an item does not shift the indexes still to be
      // visited. The items are compared by reference; passing null removes everything.
      for (int i = base.Count - 1; i >= 0; --i) {
        if (textRefinement != this[i]) {
          Remove(i);
        }
      }
    }
#endregion

  }
}
