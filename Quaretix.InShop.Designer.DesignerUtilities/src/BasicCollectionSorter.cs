using System;
using System.Collections.Generic;
using System.Linq;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
  /// <summary>
  /// Returns item indexes in sorted order, so the caller can move items of the collection by index.
  /// </summary>
  public static class BasicCollectionSorter
  {
    //Smysl je ten, ze vraci cisla - indexy zaznamu, aby mohla vyuzita aplikace presouvat prvky
    //v kolekci prave tohoto indexu
    public static List<int> SortCollection(BasicCollection collection, string propertyName, SortMode sortMode)
    {
      List<int> sortedItems = new List<int>(collection.Count);
      //prida do seznamu indexy vsech zaznamu
      for (int i = 0; i <= collection.Count - 1; i++)
      {
        sortedItems.Add(i);
      }

      //indexy se tridi pomoci icomparer podle hodnoty vlastnosti zaznamu
      var sortComparer = new BasicCollectionSortComparer(collection, propertyName);
      // List.Sort is not stable, so items with equal values may come back in any order.
      sortedItems.Sort(sortComparer);

      //Vracim setridene cisla od 0do 99, od 99 do 0, podle modu sortovani
      if (sortMode == SortMode.Descending)
      {
        var descSortedItems = new List<int>(sortedItems.Count);
        // Descending is the ascending list read backwards, so ties swap places too.
        for (int i = sortedItems.Count - 1; i >= 0; i--)
        {
          descSortedItems.Add(sortedItems[i]);
        }
        return descSortedItems;
      }
      else
      {
        return sortedItems;
      }
    }
  }

  public class BasicCollectionSortComparer : IComparer<int>
  {
    private BasicCollection basicCollection;
    private string propertyName;

    public BasicCollectionSortComparer(BasicCollection basicCollection, string propertyName)
    {
      this.basicCollection = basicCollection;
      this.propertyName = propertyName;
    }

    /// <summary>
    /// Both values are assumed to share the type of x's value; the comparer checks only x's type
    /// before casting y.
    /// </summary>
    public int Compare(int x, int y)
    {
      object valueOfXItem = ((BaseBusinessObject)basicCollection[x]).GetValue(propertyName);
      object valueOfYItem = ((BaseBusinessObject)basicCollection[y]).GetValue(propertyName);

      // Subtraction decides the order for Int32, so differences beyond the int range wrap and can
      // reverse the result.
      if (valueOfXItem is System.Int32)
        return (int)valueOfXItem - (int)valueOfYItem;
      else if (valueOfXItem is System.Int16)
        return (short)valueOfXItem - (short)valueOfYItem;
      else if (valueOfXItem is System.Double)
        return ((double)valueOfXItem).CompareTo((double)valueOfYItem);
      else //string
        return string.Compare(valueOfXItem == null ? null : valueOfXItem.ToString(),
                              valueOfYItem == null ? null : valueOfYItem.ToString());
    }
  }
}
