/*
 * Keeps collection records in an ArrayList and looks them up by unique key, by collection type, by
 * tag name or as the most recently added record. Every search runs from the end of the list toward
 * the start, so when keys repeat, the newest matching record wins.
 */
using System;
using System.Collections;

namespace Quaretix.InShop.Modules
{
  public  class InshopCollectionTable : ArrayList
    {
      /// <summary>
      /// Builds the record, appends it through ArrayList.Add and returns it so the caller can
      /// adjust fields such as Locked.
      /// </summary>
      public InshopCollectionItem Add(string  UK, IInShopCollection coll, string item, int pageSize, int pageCount, int pageIndex)
      {
          InshopCollectionItem ics = new InshopCollectionItem(UK, coll, item, pageSize, pageCount, pageIndex);
          this.Add(ics);
          return ics;
      }
      public void Remove(string UK)
      {
          // Removes only the newest record with this key and leaves older duplicates in place; the
          // key comparison is case-sensitive.
          for (int i = this.Count - 1; i >= 0; i--)
          {
              if (((InshopCollectionItem)this[i]).UniqueKey == UK)
              {
                  this.RemoveAt(i);
                  break;
              }
          }
      }
      public IInShopCollection GetCollection(string UK)
      {
          IInShopCollection retColl = null;

          for (int i = this.Count - 1; i >= 0; i--)
          {
              if (((InshopCollectionItem)this[i]).UniqueKey == UK)
              {
                  retColl = ((InshopCollectionItem)this[i]).Collection;
                  break;
              }
          }
          return retColl;
      }

      public void LockOrUnlock(string UK, bool Lock)
      {
          for (int i = this.Count - 1; i >= 0; i--)
          {
              if (((InshopCollectionItem)this[i]).UniqueKey == UK)
              {
                  ((InshopCollectionItem)this[i]).Locked = Lock;
                  return;
              }
            }
          
      }

      public IInShopCollection GetCollectionByType(Type type)
      {
          IInShopCollection retColl = null;

          for (int i = this.Count - 1; i >= 0; i--)
          {
              // Exact type match, so a collection whose type derives from the given type is not
              // returned.
              if (((InshopCollectionItem)this[i]).Collection.GetType() == type)
              {
                  retColl = ((InshopCollectionItem)this[i]).Collection;
                  break;
              }
          }
          return retColl;
      }

      /// <summary>
      /// Skips locked records and records with an empty Item, then splits Item on ';' and matches
      /// ignoring case. Example: Item "list;Detail" with tagName "detail" returns that record's
      /// key; with no match, the result is an empty string.
      /// </summary>
      public string GetCollectionIdentity(string tagName)
      {
          for (int i = this.Count - 1; i >= 0; i--)
          {
              if (!((InshopCollectionItem)this[i]).Locked && !string.IsNullOrEmpty(((InshopCollectionItem)this[i]).Item))
              {
                  foreach (string s in ((InshopCollectionItem)this[i]).Item.Split(';'))
                  {
                      if (s.Equals(tagName, StringComparison.OrdinalIgnoreCase))
                          return ((InshopCollectionItem)this[i]).UniqueKey;
                  }
              }
          }
          return string.Empty;
      }

      /// <summary>
      /// Returns the newest record's key, or an empty string when the table is empty.
      /// </summary>
      public string GetCollectionIdentity()
      {
          string retStr = string.Empty;
          if (this.Count > 0)
              retStr = ((InshopCollectionItem)this[this.Count - 1]).UniqueKey;
          return retStr;
      }

      public IInShopCollection GetLastCollection()
        {
          IInShopCollection retColl = null;

          if (this.Count > 0)
              retColl = ((InshopCollectionItem)this[this.Count - 1]).Collection;
          
          return retColl;
      }

      public InshopCollectionItem GetLastRecord()
      {
          // Expects at least one record: on an empty table the index is -1 and ArrayList throws
          // ArgumentOutOfRangeException.
          return (InshopCollectionItem)this[this.Count-1];
      }
    }
}
