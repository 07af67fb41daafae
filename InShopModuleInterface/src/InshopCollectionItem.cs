/*
 * Record for one entry of InshopCollectionTable: a unique key, the collection it refers to, an
 * Item string, three paging numbers and a Locked flag. InshopCollectionTable.GetCollectionIdentity
 * reads Item as a semicolon-separated list of tag names and skips records whose Locked is true.
 */
namespace Quaretix.InShop.Modules
{
   public class InshopCollectionItem 
   {
       private string _UniqueKey;
       private IInShopCollection _Collection;
       private string _Item;
       private int _PageSize;
       private int _PageCount;
       private int _PageIndex;
       /// <summary>
       /// Starts unlocked and the constructor leaves it that way; only the setter changes it, for
       /// example through InshopCollectionTable.LockOrUnlock.
       /// </summary>
       private bool _Locked = false;

       public string UniqueKey
       {
         get{ return _UniqueKey; }
         set { _UniqueKey = value; }
       }

       public bool Locked
       {
           get { return _Locked; }
           set { _Locked = value; }        
       }
       public IInShopCollection Collection
       {
           get { return _Collection; }
           set { _Collection = value; }
       }
       public string Item
       {
           get { return _Item; }
           set { _Item = value; }
       }
       public int PageSize
       {
           get { return _PageSize; }
           set { _PageSize = value; }
       }
       public int PageCount
       {
           get { return _PageCount; }
           set { _PageCount = value; }
       }
       public int PageIndex
       {
           get { return _PageIndex; }
           set { _PageIndex = value; }
       }

       /// <summary>
       /// Paging values are stored as given, without range checks.
       /// </summary>
       public InshopCollectionItem(string UK, IInShopCollection coll, string item, int pageSize, int pageCount, int pageIndex)
       {
           _UniqueKey = UK;
           _Collection = coll;
           _Item = item;          
           _PageSize = pageSize;
           _PageCount = pageCount;
           _PageIndex = pageIndex;
       }
 
   }
}
