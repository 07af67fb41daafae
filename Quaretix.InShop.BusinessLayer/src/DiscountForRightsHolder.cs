/*
 * A business object that links one rights holder to one discount through a row holding both
 * foreign keys. The internal constructor either loads that row by the key pair or, when allowed,
 * prepares a new link with CreateNew. The Discount and RightsHolder properties read their related
 * objects through GetPropertyValue using the stored IDs. When they are assigned, the setters keep
 * those IDs in step. SaveAttrs copies the keys again just before an insert, so a link built while
 * either side was unsaved gets their final keys.
 */
using System;
using System.Reflection;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.BusinessLayer
{
   public class DiscountForRightsHolder : BaseBusinessObject
   {
     #region Protected columns
     /// <summary>
     /// Holds IDRow, IDRightsHolder and IDDiscount. The properties below read and write these
     /// fields.
     /// </summary>
     private DiscountForRightsHolderAttributes _Attributes = new DiscountForRightsHolderAttributes();
     protected override BaseAttributes Attributes {
       get {
         return _Attributes;
       }
     }

     #endregion
     #region Attributes properties
       public Int32 IDRow {
         get {
           return _Attributes.IDRow;
         }
       }
       public Int32 IDRightsHolder {
         get {
           CheckAttributes("IDRightsHolder");
           return _Attributes.IDRightsHolder;
         }
       }
       public Int32 IDDiscount {
         get {
           CheckAttributes("IDDiscount");
           return _Attributes.IDDiscount;
         }
       }
     #endregion
     #region Properties
       Discount _Discount = null;

       public Discount Discount {
         get {
           // Uses IDDiscount as the key and stores the result back in _Discount, so later reads
           // can reuse it.
           return _Discount = (Discount)GetPropertyValue("Discount", _Discount, IDDiscount);
         }
         internal set {
           // A null value stores Int32.MinValue as the key, which leaves the link without a
           // discount key. A non-null discount gets PrepareForUpdate after it is linked.
           _Discount = (Discount)SetProperty(_Discount, value, ref _Attributes.IDDiscount, value != null ? value.IDDiscount : Int32.MinValue);
           if (_Discount != null) _Discount.PrepareForUpdate();
         }
       }

       RightsHolder _RightsHolder = null;
       public RightsHolder RightsHolder {
         get {
           return _RightsHolder = (RightsHolder)GetPropertyValue("RightsHolder", _RightsHolder, IDRightsHolder);
         }
         internal set {
           // Int32.MinValue is the key stored when the rights holder is set to null.
           _RightsHolder = (RightsHolder)SetProperty(_RightsHolder, value, ref _Attributes.IDRightsHolder, value != null ? value.IDRightsHolder : Int32.MinValue);
         }
       }

     #endregion
     #region Constructor registration
     public DiscountForRightsHolder(BusinessCore inBusinessCore, Int32 PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
     public DiscountForRightsHolder(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
     public DiscountForRightsHolder(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }
     public DiscountForRightsHolder(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, Object[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }

     /// <summary>
     /// Loads the existing link by the pair of foreign keys. If either side has no key yet, or no
     /// row exists, it prepares an insert only when CreateNewIfNotExists is set. If the row is
     /// missing and CreateNewIfNotExists is false, the not-found error is rethrown.
     /// </summary>
     internal DiscountForRightsHolder(BusinessCore inBusinessCore, RightsHolder inRightsHolder, Discount inDiscount, bool CreateNewIfNotExists) : base(inBusinessCore) {
       // Both sides must be given, even when only a lookup is intended.
       if (inRightsHolder == null || inDiscount == null)
         throw new ENullObject();
       // Int32.MinValue marks an object without a primary key. Looking up the row only makes sense
       // when both sides already have one.
       if (inRightsHolder.PrimaryKey != Int32.MinValue && inDiscount.PrimaryKey != Int32.MinValue) {
         try {
           // The column names are listed as discount first, then rights holder, and the values
           // follow the same order.
           LoadByForeignKeys(new string[2] { "intIDDiscount", "intIDRightsHolder" }, new Object[2] { inDiscount.PrimaryKey, inRightsHolder.PrimaryKey });
         } catch (EdbItmNotExists) {
           if (CreateNewIfNotExists)
             CreateNew(inRightsHolder, inDiscount);
           else
             throw;
         }
       } else if (CreateNewIfNotExists)
         CreateNew(inRightsHolder, inDiscount);
       else
         throw new EObjectNotInserted();
     }

     /// <summary>
     /// Keys are copied now, but they may still be Int32.MinValue for unsaved objects. SaveAttrs
     /// refreshes them before the insert.
     /// </summary>
     void CreateNew(RightsHolder inRightsHolder, Discount inDiscount) {
       this._Discount = inDiscount;
       _RightsHolder = inRightsHolder;
       _Attributes.IDDiscount = inDiscount.PrimaryKey;
       _Attributes.IDRightsHolder = inRightsHolder.PrimaryKey;
       // INSERTED makes the next save write a new row.
       _SaveState = EnumSaveState.INSERTED;
     }
     #endregion

     /// <summary>
     /// A new link takes the keys of its rights holder and discount, which RightsHolder.SaveAttrs
     /// inserts before it saves its links.
     /// </summary>
     protected override void SaveAttrs(bool CheckVersion) {
       // Only new rows take keys from the referenced objects. An existing row keeps the keys it
       // was loaded with.
       if (_SaveState == EnumSaveState.INSERTED) {
         if (_RightsHolder != null)
           _Attributes.IDRightsHolder = _RightsHolder.IDRightsHolder;
         if (_Discount != null)
           _Attributes.IDDiscount = _Discount.IDDiscount;
       }
       base.SaveAttrs(CheckVersion);
     }

     #region Other methods
     /// <summary>
     /// Reads the _Discount field rather than the Discount property, so it returns false when the
     /// discount has never been loaded. It never triggers a load.
     /// </summary>
     public bool IsNewDiscount() {
       if (_Discount == null)
         return false;
       return (_Discount.SaveState == EnumSaveState.INSERTED);
     }

     /// <summary>
     /// Counts any state other than UNCHANGED or UNREAD as changed, which includes INSERTED. Like
     /// IsNewDiscount, it returns false when no discount is held.
     /// </summary>
     public bool IsChangedDiscount() {
       if (_Discount == null)
         return false;
       return (_Discount.SaveState != EnumSaveState.UNCHANGED && _Discount.SaveState != EnumSaveState.UNREAD);
     }

    #endregion
  }
}
