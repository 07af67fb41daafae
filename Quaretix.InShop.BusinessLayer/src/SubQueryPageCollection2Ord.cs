using System;
using System.Collections;
using System.Reflection;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer {
  /// <summary>
  /// 1:2 reference with ordered joined collection
  /// </summary>
  public class SubQueryPageCollection2Ord : SubQueryPageCollection {
    /// <summary>
    /// Name from collection for sort 
    /// </summary>
    private string _SubCollectionName;

    /// <summary>
    /// Constructor of subcollection
    /// </summary>
    /// <param name="inParentCollection">parent collection  (obsolete)</param>
    /// <param name="collType">collection type</param>
    /// <param name="PropertyName">property name (or Spc)</param>
    /// <param name="inSubCollectionName">subcollection name</param>
    public SubQueryPageCollection2Ord(BasicCollection inParentCollection
      , Type collType, string PropertyName, string inSubCollectionName)
      : base(inParentCollection, collType, PropertyName) {
      // Only the name is stored here; it is resolved by reflection on each parent item when keys
      // are gathered or items searched.
      _SubCollectionName = inSubCollectionName;
    }

    /// <summary>
    /// Explicitly change of pageindex
    /// </summary>
    public override int PageIndex {
      get {
        return _PageIndex;
      }
      // Changing the page drops the read flag and rebuilds the SQL key list, so the next read
      // loads only the subitems of the new page's parents. Setting the same value does nothing and
      // keeps the cached data.
      protected set {
        if (_PageIndex != value) {
          _IsRead = false;
          _PageIndex = value;
          _DynamicSql.InArgs = GetIndexes();
        }
      }
    }

    /// <summary>
    /// Name from collection for sort
    /// </summary>
    public string SubCollectionName {
      get {
        return _SubCollectionName;
      }
      set {
        _SubCollectionName = value;
      }
    }

    /// <summary>
    /// Read of all IDs (Primary keys) from subcollection of all items in parent collection
    /// </summary>
    /// <returns>list of IDs</returns>
    /// <remarks>If ParentCollection.PageSize > 0 then using indexing per pages</remarks>
    private int[] GetIndexes() {
      ArrayList _ll = new ArrayList();
      int _first;
      int _last;
      // With paging on, only the parents on the current page contribute keys. Without it, every
      // parent from 0 to Count - 1 does, and an empty parent gives an empty array.
      if (ParentCollection.PageSize > 0) {
        _first = ParentCollection.GetFirstIndexOnPage(PageIndex);
        _last = ParentCollection.GetLastIndexOnPage(PageIndex);
      } else {
        _first = 0;
        _last = ParentCollection.Count - 1;
      }
      PropertyInfo _SubCollectionInfo = null;
      for (int i = _first; i < _last + 1; i++) {
        object _BaseObject = ParentCollection[i];
        BasicCollection _subcollection;
        // The property is looked up and checked only on the first parent; later parents reuse it
        // and are assumed to be of the same type.
        if (_SubCollectionInfo == null) {
          _SubCollectionInfo = _BaseObject.GetType().GetProperty(_SubCollectionName,
                                             BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
          if (_SubCollectionInfo == null) throw new EInvalidPropertyName("Property " + _SubCollectionName
           + " not exists in object" + _BaseObject.GetType().ToString());
          // A property that exists but does not hold a BasicCollection is rejected here, before
          // any cast could fail.
          if (!(_SubCollectionInfo.GetValue(_BaseObject, null) is BasicCollection))
            throw new EInvalidPropertyName("Property " + _SubCollectionName
             + " is not collection at" + _BaseObject.GetType().ToString());
          _subcollection = (BasicCollection)_SubCollectionInfo.GetValue(_BaseObject, null);
        } else {
          _subcollection = (BasicCollection)_SubCollectionInfo.GetValue(_BaseObject, null);
        }
        // An empty _InPropertyIndex means subitems are matched on their primary keys; otherwise
        // the named property supplies the key values.
        if (_InPropertyIndex == String.Empty)
          _ll.AddRange(_subcollection.GetPrimaryKeys(1));
        else
          _ll.AddRange(_subcollection.GetKeys(1, _InPropertyIndex));
      }
      // Every collected key must be boxed as int, or the typed ToArray throws.
      return (int[])_ll.ToArray(typeof(int));
    }

    /// <summary>
    /// Find particular subitem in collection by ID
    /// </summary>
    /// <param name="Index">Owner ID</param>
    /// <param name="SubIndex">subitem index</param>
    /// <param name="SqlIndexColumn">base index name in SQL (for low-level opertion)</param>
    /// <returns>New collection</returns>
    public BasicCollection FindValuesByID(int Index, int SubIndex, string SqlIndexColumn) {
      return FindValuesByID(Index, SubIndex, SqlIndexColumn, null);
    }

    /// <summary>
    /// Find particular subitem in collection by ID
    /// </summary>
    /// <param name="Index">owner ID</param>
    /// <param name="SubIndex">subitem index</param>
    /// <param name="SqlIndexColumn">base index name in SQL (for low-level opertion)</param>
    /// <param name="SubItem">query subitem</param>
    /// <returns>New collection</returns>
    public BasicCollection FindValuesByID(int Index, int SubIndex, string SqlIndexColumn, BaseBusinessObject SubItem) {
      int _CompareProperty;
      // Index is the parent's position in ParentCollection, not a database ID; it also selects the
      // page to load below.
      BaseBusinessObject _OwnerBase = (BaseBusinessObject)ParentCollection[Index];

      PropertyInfo _SubCollectionInfo = _OwnerBase.GetType().GetProperty(_SubCollectionName,
                                         BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

      BasicCollection _SourceCollection = null;
      // When SubItem is passed in, the owner's subcollection is not read here, so _SourceCollection
      // stays null until it is needed below.
      if (SubItem == null) {
        if (_SubCollectionInfo == null) throw new EInvalidPropertyName("Property " + _SubCollectionName + " not exists in object" + _OwnerBase.GetType().ToString());
        object _Source = _SubCollectionInfo.GetValue(_OwnerBase, null);
        if (!(_Source is BasicCollection))
          throw new EInvalidPropertyName("Property " + _SubCollectionName + " is not collection at" + _OwnerBase.GetType().ToString());
        _SourceCollection = (BasicCollection)_Source;
        SubItem = (BaseBusinessObject)_SourceCollection[SubIndex];
      }

      // The compare value must come from the same property that built the SQL key list, or no
      // loaded row will match.
      if (_InPropertyIndex == String.Empty)
        _CompareProperty = SubItem.PrimaryKey;
      else
        _CompareProperty = (int)SubItem.GetValue(_InPropertyIndex);

      // Moving to the owner's page may clear the read flag, so the data is reread only when the
      // page actually changes.
      PageIndex = ParentCollection.GetPageIndex(Index);
      if (!_IsRead) ReadItems();
      // The result collection type comes from configuration and is built with the business core,
      // its type name and the subitem as owner.
      Assembly _Assembly = Assembly.Load(DynamicSql.CollConfig.Assembly);
      Type _Type = _Assembly.GetType(DynamicSql.CollConfig.ItemType);
      object[] _Arguments = new object[] { _BusinessCore, _Type.Name, SubItem };
      BasicCollection _ResultCollection = (BasicCollection)Activator.CreateInstance(_Type, _Arguments);
      // Marked as manually filled, since its items are added here instead of being loaded by its
      // own query.
      _ResultCollection.ManuallyFilled = true;
      Type _SubType = _Assembly.GetType(DynamicSql.CollConfig.SubItem);
      string _SearchColumn;
      if (_SqlColumn != String.Empty) {
        _SearchColumn = _SqlColumn.ToLower();
      } else {
        if (_PropertyName != String.Empty) {
          // This path reads _SourceCollection; when a SubItem was passed, it is taken from the
          // owner's subcollection property here.
          if (_SourceCollection == null)
            _SourceCollection = (BasicCollection)_SubCollectionInfo.GetValue(_OwnerBase, null);
          MappedColumn _Col = _SourceCollection.GetSubItemConfig().FindColumn(_PropertyName);
          _SearchColumn = _Col.LName;
        } else
          _SearchColumn = SqlIndexColumn.ToLower();
      }

      int index = -1;
      if (_ObjectDataList.ColumnMapping.Count > 0) index = (int)_ObjectDataList.ColumnMapping[_SearchColumn];
      int _CmpProperty;
      // Every loaded row whose search column equals the compare value becomes a new subitem; no
      // match gives an empty collection.
      for (int i = 0; i < Count; i++) {
        BaseData _Data = (BaseData)_ObjectDataList[i];
        _CmpProperty = Convert.ToInt32(_Data.Data[(int)_ObjectDataList.ColumnMapping[_SearchColumn]]);
        if (_CmpProperty == _CompareProperty) {
          // Table and column mappings are attached to the row so the constructed object can read
          // its fields.
          _Data.Data.Tables = _DynamicSql.SqlProcedure.Tables;
          _Data.Data.ColumnMapping = _ObjectDataList.ColumnMapping;
          _Arguments = new object[] { _BusinessCore, _Data.Data, "this" };
          BaseBusinessObject _Item = (BaseBusinessObject)Activator.CreateInstance(_SubType, _Arguments);
          _ResultCollection.Add(_Item);
        }
      }
      return _ResultCollection;
    }
  }
}
