/*
 * An ordered component keeps a small record of its own keys, Guid and group names, and hands every
 * price, VAT, quantity, naming and code field to a separate OrderedProductBase that it creates or
 * loads. Linked objects are cached in private fields: each getter resolves its object from the
 * stored ID through GetPropertyValue, and each setter writes the object's key back through
 * SetProperty. Saving runs in a fixed order, the OrderedProductBase first and this row second, and
 * GetPropertiesState adds the base's change state to this object's own. The extra-charge
 * properties read the base's ExtraPayXml list, giving totals per type from its Sum_ properties and
 * unit values by scanning for the first entry of a given type.
 */
using System;
using Quaretix.InShop.MicroCore.Users.Accounts;
namespace Quaretix.InShop.BusinessLayer
{
   /// <summary>
   /// An ordered component keeps its own IDs and group names in _Attributes. Price, VAT, quantity,
   /// names and codes are read from and written to its OrderedProductBase.
   /// </summary>
   public class ComponentOfOrderedProduct : BaseBusinessObject
    {
       /// <summary>
       /// The Attributes override hands this record to the base class. Each attribute getter here
       /// calls CheckAttributes with the property name before reading it, and each setter stores
       /// whatever SetAttrribute returns when given the old and new values.
       /// </summary>
       private Quaretix.InShop.MicroCore.Orders.OrderProducts.ComponentOfOrderedProductAttributes _Attributes = new Quaretix.InShop.MicroCore.Orders.OrderProducts.ComponentOfOrderedProductAttributes();
       
       /// <summary>
       /// Cache for the OrderedProduct getter, kept in step with _Attributes.IDOrderedProduct by
       /// the setter.
       /// </summary>
       private OrderedProduct _OrderedProduct = null;
       
       /// <summary>
       /// Loaded lazily through IDOrderedProductBase. The constructors that create a new object
       /// fill it straight away, so a new component has a base before its first save.
       /// </summary>
       private OrderedProductBase _OrderedProductBase;
       
       /// <summary>
       /// These three fields are caches of the same kind, filled by their getters from
       /// IDComponentOfProduct, IDComponentGroup and IDProduct.
       /// </summary>
       private ComponentOfProduct _ComponentOfProduct = null;
       
       private ComponentGroup _ComponentGroup = null;
       
       private Product _Product = null;
       
       
       /// <summary>
       /// Read without CheckAttributes and has no setter, so outside code cannot assign the primary
       /// key.
       /// </summary>
       public int IDComponentOfOrderedProduct
       {
           get
           {
               return this._Attributes.IDComponentOfOrderedProduct;
           }
       }
       
       /// <summary>
       /// Set only at construction for new objects, to a fresh System.Guid string.
       /// </summary>
       [ExchangeAttrs(true)]
       public string Guid
       {
           get
           {
               this.CheckAttributes("Guid");
               return this._Attributes.Guid;
           }
           set
           {
               this._Attributes.Guid = this.SetAttrribute(this._Attributes.Guid, value);
           }
       }
       
       /// <summary>
       /// Stored in this object's own attributes, unlike NameForMerch, which is stored on the base.
       /// </summary>
       public string ComponentGroupNameForMerch
       {
           get
           {
               this.CheckAttributes("ComponentGroupNameForMerch");
               return this._Attributes.ComponentGroupNameForMerch;
           }
           set
           {
               this._Attributes.ComponentGroupNameForMerch = this.SetAttrribute(this._Attributes.ComponentGroupNameForMerch, value);
           }
       }
       
       /// <summary>
       /// Every price and product field below is passed straight to OrderedProductBase. Reading any
       /// of them can therefore load the base object if it is not already loaded.
       /// </summary>
       public double VatRateValue
       {
           get
           {
               return this.OrderedProductBase.VATRateValue;
           }
           set
           {
               this.OrderedProductBase.VATRateValue = value;
           }
       }
       
       /// <summary>
       /// This class does not derive PiecePrice, AllPiecesPrice or the VAT variants from Pieces or
       /// from one another. Each value is stored on the base exactly as it is assigned, and any
       /// link between them lies in OrderedProductBase.
       /// </summary>
       public double Pieces
       {
           get
           {
               return this.OrderedProductBase.Pieces;
           }
           set
           {
               this.OrderedProductBase.Pieces = value;
           }
       }
       
       public double PiecePrice
       {
           get
           {
               return this.OrderedProductBase.PiecePrice;
           }
           set
           {
               this.OrderedProductBase.PiecePrice = value;
           }
       }
       
       public double PiecePriceWithVAT
       {
           get
           {
               return this.OrderedProductBase.PiecePriceWithVAT;
           }
           set
           {
               this.OrderedProductBase.PiecePriceWithVAT = value;
           }
       }
       
       public double AllPiecesPrice
       {
           get
           {
               return this.OrderedProductBase.AllPiecesPrice;
           }
           set
           {
               this.OrderedProductBase.AllPiecesPrice = value;
           }
       }
       
       public double AllPiecesPriceWithVAT
       {
           get
           {
               return this.OrderedProductBase.AllPiecesPriceWithVAT;
           }
           set
           {
               this.OrderedProductBase.AllPiecesPriceWithVAT = value;
           }
       }
       
       public string CatalogueNumber
       {
           get
           {
               return this.OrderedProductBase.CatalogueNumber;
           }
           set
           {
               this.OrderedProductBase.CatalogueNumber = value;
           }
       }
       
       /// <summary>
       /// Marked ExchangeAttrs(true) like Guid, as are ProductNo and UserField1 to UserField3. The
       /// other pass-through fields carry no such mark.
       /// </summary>
       [ExchangeAttrs(true)]
        public string EAN
       {
           get
           {
               return this.OrderedProductBase.EAN;
           }
           set
           {
               this.OrderedProductBase.EAN = value;
           }
       }
       
       [ExchangeAttrs(true)]
        public string ProductNo
       {
           get
           {
               return this.OrderedProductBase.ProductNo;
           }
           set
           {
               this.OrderedProductBase.ProductNo = value;
           }
       }

       [ExchangeAttrs(true)]
       public string UserField1
       {
           get
           {
               return this.OrderedProductBase.UserField1;
           }
           set
           {
               this.OrderedProductBase.UserField1 = value;
           }
       }

       [ExchangeAttrs(true)]
       public string UserField2
       {
           get
           {
               return this.OrderedProductBase.UserField2;
           }
           set
           {
               this.OrderedProductBase.UserField2 = value;
           }
       }

       [ExchangeAttrs(true)]
       public string UserField3
       {
           get
           {
               return this.OrderedProductBase.UserField3;
           }
           set
           {
               this.OrderedProductBase.UserField3 = value;
           }
       }

       public string IDES
       {
           get
           {
               return this.OrderedProductBase.IDES;
           }
           set
           {
               this.OrderedProductBase.IDES = value;
           }
       }
       
       /// <summary>
       /// Maps to the base's ProductNameForMerch, not to a field named NameForMerch.
       /// </summary>
       public string NameForMerch
       {
           get
           {
               return this.OrderedProductBase.ProductNameForMerch;
           }
           set
           {
               this.OrderedProductBase.ProductNameForMerch = value;
           }
       }
       
       /// <summary>
       /// VatRate and VatRateValue map to two separate base fields, VATRate and VATRateValue.
       /// Setting one here does not set the other.
       /// </summary>
       public VATRate VatRate
       {
           get
           {
               return this.OrderedProductBase.VATRate;
           }
           set
           {
               this.OrderedProductBase.VATRate = value;
           }
       }
       
       /// <summary>
       /// Name maps to the base's ProductNameForCust.
       /// </summary>
       public string Name
       {
           get
           {
               return this.OrderedProductBase.ProductNameForCust;
           }
           set
           {
               this.OrderedProductBase.ProductNameForCust = value;
           }
       }
       
       public string MeasurementUnit
       {
           get
           {
               return this.OrderedProductBase.MeasurementUnit;
           }
           set
           {
               this.OrderedProductBase.MeasurementUnit = value;
           }
       }
       
       /// <summary>
       /// Same storage as ComponentGroupNameForCust, so setting either one changes both.
       /// </summary>
       public string ComponentGroupName
       {
           get
           {
               this.CheckAttributes("ComponentGroupNameForCust");
               return this._Attributes.ComponentGroupNameForCust;
           }
           set
           {
               this._Attributes.ComponentGroupNameForCust = this.SetAttrribute(this._Attributes.ComponentGroupNameForCust, value);
           }
       }
       
       public string ComponentGroupNameForCust
       {
           get
           {
               this.CheckAttributes("ComponentGroupNameForCust");
               return this._Attributes.ComponentGroupNameForCust;
           }
           set
           {
               this._Attributes.ComponentGroupNameForCust = this.SetAttrribute(this._Attributes.ComponentGroupNameForCust, value);
           }
       }
       
       /// <summary>
       /// This setter and the OrderedProductBase setter both write
       /// _Attributes.IDOrderedProductBase, so either one changes which base the getter resolves.
       /// </summary>
       public int IDOrderedProductBase
       {
           get
           {
               this.CheckAttributes("IDOrderedProductBase");
               return this._Attributes.IDOrderedProductBase;
           }
           set
           {
               this._Attributes.IDOrderedProductBase = this.SetAttrribute(this._Attributes.IDOrderedProductBase, value);
           }
       }
       
       public int IDOrderedProduct
       {
           get
           {
               this.CheckAttributes("IDOrderedProduct");
               return this._Attributes.IDOrderedProduct;
           }
           set
           {
               this._Attributes.IDOrderedProduct = this.SetAttrribute(this._Attributes.IDOrderedProduct, value);
           }
       }
       
       /// <summary>
       /// IDComponentGroup and IDComponentOfProduct have public setters, like their object
       /// properties. The OrderedProduct, OrderedProductBase and Product links can be set only from
       /// inside the assembly.
       /// </summary>
       public int IDComponentGroup
       {
           get
           {
               this.CheckAttributes("IDComponentGroup");
               return this._Attributes.IDComponentGroup;
           }
           set
           {
               this._Attributes.IDComponentGroup = this.SetAttrribute(this._Attributes.IDComponentGroup, value);
           }
       }
       
       public int IDComponentOfProduct
       {
           get
           {
               this.CheckAttributes("IDComponentOfProduct");
               return this._Attributes.IDComponentOfProduct;
           }
           set
           {
               this._Attributes.IDComponentOfProduct = this.SetAttrribute(this._Attributes.IDComponentOfProduct, value);
           }
       }
       
       public int IDProduct
       {
           get
           {
               this.CheckAttributes("IDProduct");
               return this._Attributes.IDProduct;
           }
           // Internal setter; outside code changes it only by assigning Product.
           internal set
           {
               this._Attributes.IDProduct = this.SetAttrribute(this._Attributes.IDProduct, value);
           }
       }
       
       public OrderedProduct OrderedProduct
       {
           get
           {
               // The getter resolves the object from IDOrderedProduct and caches it in the field.
               // A later change to the ID is picked up through GetPropertyValue.
               return this._OrderedProduct = ((OrderedProduct)(this.GetPropertyValue("OrderedProduct", this._OrderedProduct, this.IDOrderedProduct)));
           }
           internal set
           {
               // Assigning the object also writes its key into _Attributes.IDOrderedProduct. Null
               // writes int.MinValue, which is the "no reference" value used throughout.
               this._OrderedProduct = ((OrderedProduct)(this.SetProperty(this._OrderedProduct, value, ref this._Attributes.IDOrderedProduct, ((Object)(value)) != null ? value.IDOrderedProduct : int.MinValue)));
           }
       }
       
       public OrderedProductBase OrderedProductBase
       {
           get
           {
               // A new component's constructor fills _OrderedProductBase before its
               // IDOrderedProductBase exists, so the getter is handed that object as the cache.
               return this._OrderedProductBase = ((OrderedProductBase)(this.GetPropertyValue("OrderedProductBase", this._OrderedProductBase, this.IDOrderedProductBase)));
           }
           internal set
           {
               // Keeps _Attributes.IDOrderedProductBase in step with the object; null stores
               // int.MinValue.
               this._OrderedProductBase = ((OrderedProductBase)(this.SetProperty(this._OrderedProductBase, value, ref this._Attributes.IDOrderedProductBase, ((Object)(value)) != null ? value.IDOrderedProductBase : int.MinValue)));
           }
       }
       
       public ComponentOfProduct ComponentOfProduct
       {
           get
           {
               return this._ComponentOfProduct = ((ComponentOfProduct)(this.GetPropertyValue("ComponentOfProduct", this._ComponentOfProduct, this.IDComponentOfProduct)));
           }
           set
           {
               // Null stores int.MinValue in IDComponentOfProduct, the same "no reference" value
               // the other links use.
               this._ComponentOfProduct = ((ComponentOfProduct)(this.SetProperty(this._ComponentOfProduct, value, ref this._Attributes.IDComponentOfProduct, ((Object)(value)) != null ? value.IDComponentOfProduct : int.MinValue)));
           }
       }
       
       public ComponentGroup ComponentGroup
       {
           get
           {
               return this._ComponentGroup = ((ComponentGroup)(this.GetPropertyValue("ComponentGroup", this._ComponentGroup, this.IDComponentGroup)));
           }
           set
           {
               this._ComponentGroup = ((ComponentGroup)(this.SetProperty(this._ComponentGroup, value, ref this._Attributes.IDComponentGroup, ((Object)(value)) != null ? value.IDComponentGroup : int.MinValue)));
           }
       }
       
       public Product Product
       {
           get
           {
               return this._Product = ((Product)(this.GetPropertyValue("Product", this._Product, this.IDProduct)));
           }
           internal set
           {
               this._Product = ((Product)(this.SetProperty(this._Product, value, ref this._Attributes.IDProduct, ((Object)(value)) != null ? value.IDProduct : int.MinValue)));
           }
       }
       
       
       /// <summary>
       /// Loads an existing row by primary key. No base or Guid is created here, so both come from
       /// the stored data.
       /// </summary>
       public ComponentOfOrderedProduct(BusinessCore inBusinessCore, int PrimaryKey) : 
               base(inBusinessCore, PrimaryKey)
       {
           
       }
       
       /// <summary>
       /// Builds the object from preloaded ObjectData found under the given property path.
       /// </summary>
       public ComponentOfOrderedProduct(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) : 
               base(inBusinessCore, Data, Property)
       {
           
       }
       
       /// <summary>
       /// The base constructor decides SaveState. Only a newly inserted object gets a fresh base
       /// and Guid; loaded ones keep the stored values.
       /// </summary>
       public ComponentOfOrderedProduct(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : 
               base(inBusinessCore, propertyInfos, KeyObjects)
       {
           // Without this check, loading an existing component through this constructor would
           // replace its stored base and Guid.
           if ((this.SaveState == EnumSaveState.INSERTED))
           {
               this._OrderedProductBase = new OrderedProductBase(inBusinessCore);
               this._Attributes.Guid = System.Guid.NewGuid().ToString();
           }
       }
       
       /// <summary>
       /// The same as the previous constructor, but with the key values passed as plain objects.
       /// Its two assignments do not depend on each other, so their order does not matter.
       /// </summary>
       public ComponentOfOrderedProduct(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects) : 
               base(inBusinessCore, propertyInfos, KeyObjects)
       {
           if ((this.SaveState == EnumSaveState.INSERTED))
           {
               this._Attributes.Guid = System.Guid.NewGuid().ToString();
               this._OrderedProductBase = new OrderedProductBase(inBusinessCore);
           }
       }
       
       /// <summary>
       /// A brand-new component always gets its own empty OrderedProductBase and a new Guid.
       /// </summary>
       public ComponentOfOrderedProduct(BusinessCore inBusinessCore) : 
               base(inBusinessCore)
       {
           // The base is created before anything reads a pass-through property, so setting a price
           // on a fresh component does not go through the ID lookup.
           this._OrderedProductBase = new OrderedProductBase(inBusinessCore);
           this._Attributes.Guid = System.Guid.NewGuid().ToString();
       }
       
       /// <summary>
       /// Chains to the plain constructor first, so the base and Guid exist before the parent
       /// product is linked.
       /// </summary>
       public ComponentOfOrderedProduct(BusinessCore inBusinessCore, OrderedProduct orderedProduct) : 
               this(inBusinessCore)
       {
           // The internal OrderedProduct setter also writes the parent's IDOrderedProduct into
           // this component's attributes.
           this.OrderedProduct = orderedProduct;
       }


       #region Base Interface

       /// <summary>
       /// The base class reads and writes this component's own columns through this record.
       /// </summary>
       protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes
       {
           get
           {
               return this._Attributes;
           }
       }

       /// <summary>
       /// The base object is saved before this object's own attributes. A newly inserted base then
       /// has its key in IDOrderedProductBase when this row is written.
       /// </summary>
       protected override void SaveAttrs(bool CheckVersion)
       {
           // This goes through the property, not the field, so saving a loaded component whose
           // base was never read loads the base here before saving it.
           this.OrderedProductBase.Save(CheckVersion);
           // The base class writes this object's own attributes only after the base has been
           // saved.
           base.SaveAttrs(CheckVersion);
       }

       /// <summary>
       /// A changed OrderedProductBase marks this object MODIFIED_ATTRS, even when none of its own
       /// attributes changed.
       /// </summary>
       protected override EnumSaveState GetPropertiesState()
       {
           // Starts from the state of this object's own attributes.
           EnumSaveState result = base.GetPropertiesState();
           // This reads the field, so a base that was never loaded is not loaded here. Example: if
           // own attributes are UNCHANGED and the base reports any other state, the result is
           // UPDATED; if the base is UNCHANGED, the earlier result is kept.
           result = ((this.WriteSinglePropertyToSaveInfos(this._OrderedProductBase, "OrderedProductBase") == EnumSaveState.UNCHANGED) ? result : EnumSaveState.UPDATED);
           return result;
       }

       /// <summary>
       /// Extra charges are kept in ExtraPayXml and told apart by IDExtraPayType: 101 settling, 102
       /// author, 103 to 105 user charges 1 to 3. The Sum_ properties give the totals per type.
       /// </summary>
       public virtual double SettlingExtraPay
       {
           get
           {
               // Total over every ExtraPayXml entry of type 101, without VAT.
               // SettlingExtraPayWithVat gives the same total with VAT.
               return this.OrderedProductBase.ExtraPayXml.Sum_101;
           }
       }

       public virtual double SettlingExtraPayWithVat
       {
           get
           {
               return this.OrderedProductBase.ExtraPayXml.SumWithVat_101;
           }
       }

       /// <summary>
       /// Returns the first matching entry's unit Value, or 0 if there is no entry of type 101. Any
       /// later entries of the same type are ignored here, but they are still counted in the
       /// Sum_101 total.
       /// </summary>
       public virtual double UnitSettlingExtraPay
       {
           get
           {
               // A linear scan in list order, and it loads the base if needed. Example: with
               // entries of types 103, 101 (Value 2) and 101 (Value 3), this returns 2.
               for (Int32 i = 0; i < this.OrderedProductBase.ExtraPayXml.Count; i++)
               {
                   if (
                       this.OrderedProductBase.ExtraPayXml[i].IDExtraPayType
                       == 101
                   )
                       return this.OrderedProductBase.ExtraPayXml[i].Value;
               }
               // Also the result when ExtraPayXml is empty, so 0 cannot tell "no entry" apart from
               // an entry whose Value is 0.
               return 0;
           }
       }

       public virtual double UnitSettlingExtraPayWithVat
       {
           get
           {
               // Same scan as UnitSettlingExtraPay, but it returns ValueWithVat of the first
               // type-101 entry.
               for (Int32 i = 0; i < this.OrderedProductBase.ExtraPayXml.Count; i++)
               {
                   if (
                       this.OrderedProductBase.ExtraPayXml[i].IDExtraPayType
                       == 101
                   )
                       return this.OrderedProductBase.ExtraPayXml[i].ValueWithVat;
               }
               return 0;
           }
       }

       public virtual double AuthorExtraPay
       {
           get
           {
               // Type 102 totals. The two Unit properties below return the first type-102 entry's
               // Value or ValueWithVat, or 0.
               return this.OrderedProductBase.ExtraPayXml.Sum_102;
           }
       }

       public virtual double AuthorExtraPayWithVat
       {
           get
           {
               return this.OrderedProductBase.ExtraPayXml.SumWithVat_102;
           }
       }

       public virtual double UnitAuthorExtraPay
       {
           get
           {
               for (Int32 i = 0; i < this.OrderedProductBase.ExtraPayXml.Count; i++)
               {
                   if (
                       this.OrderedProductBase.ExtraPayXml[i].IDExtraPayType
                       == 102
                   )
                       return this.OrderedProductBase.ExtraPayXml[i].Value;
               }
               return 0;
           }
       }

       public virtual double UnitAuthorExtraPayWithVat
       {
           get
           {
               for (Int32 i = 0; i < this.OrderedProductBase.ExtraPayXml.Count; i++)
               {
                   if (
                       this.OrderedProductBase.ExtraPayXml[i].IDExtraPayType
                       == 102
                   )
                       return this.OrderedProductBase.ExtraPayXml[i].ValueWithVat;
               }
               return 0;
           }
       }

       /// <summary>
       /// Type 103 totals. UnitExtraPay1 and UnitExtraPayWithVat1 give its first entry's unit
       /// values.
       /// </summary>
       public virtual double UserExtraPay1
       {
           get
           {
               return this.OrderedProductBase.ExtraPayXml.Sum_103;
           }
       }

       public virtual double UserExtraPayWithVat1
       {
           get
           {
               return this.OrderedProductBase.ExtraPayXml.SumWithVat_103;
           }
       }

       /// <summary>
       /// The Unit properties for user charges are named UnitExtraPay1 to 3, while their totals are
       /// UserExtraPay1 to 3. Both use the type codes 103 to 105 in the same order.
       /// </summary>
       public virtual double UnitExtraPay1
       {
           get
           {
               for (Int32 i = 0; i < this.OrderedProductBase.ExtraPayXml.Count; i++)
               {
                   if (
                       this.OrderedProductBase.ExtraPayXml[i].IDExtraPayType
                       == 103
                   )
                       return this.OrderedProductBase.ExtraPayXml[i].Value;
               }
               return 0;
           }
       }

       public virtual double UnitExtraPayWithVat1
       {
           get
           {
               for (Int32 i = 0; i < this.OrderedProductBase.ExtraPayXml.Count; i++)
               {
                   if (
                       this.OrderedProductBase.ExtraPayXml[i].IDExtraPayType
                       == 103
                   )
                       return this.OrderedProductBase.ExtraPayXml[i].ValueWithVat;
               }
               return 0;
           }
       }

       /// <summary>
       /// Type 104 is user charge 2. Its totals are UserExtraPay2 and UserExtraPayWithVat2 further
       /// down.
       /// </summary>
       public virtual double UnitExtraPay2
       {
           get
           {
               for (Int32 i = 0; i < this.OrderedProductBase.ExtraPayXml.Count; i++)
               {
                   if (
                       this.OrderedProductBase.ExtraPayXml[i].IDExtraPayType
                       == 104
                   )
                       return this.OrderedProductBase.ExtraPayXml[i].Value;
               }
               return 0;
           }
       }

       public virtual double UnitExtraPayWithVat2
       {
           get
           {
               for (Int32 i = 0; i < this.OrderedProductBase.ExtraPayXml.Count; i++)
               {
                   if (
                       this.OrderedProductBase.ExtraPayXml[i].IDExtraPayType
                       == 104
                   )
                       return this.OrderedProductBase.ExtraPayXml[i].ValueWithVat;
               }
               return 0;
           }
       }

       /// <summary>
       /// Type 105 is user charge 3. Its totals are UserExtraPay3 and UserExtraPayWithVat3.
       /// </summary>
       public virtual double UnitExtraPay3
       {
           get
           {
               for (Int32 i = 0; i < this.OrderedProductBase.ExtraPayXml.Count; i++)
               {
                   if (
                       this.OrderedProductBase.ExtraPayXml[i].IDExtraPayType
                       == 105
                   )
                       return this.OrderedProductBase.ExtraPayXml[i].Value;
               }
               return 0;
           }
       }

       public virtual double UnitExtraPayWithVat3
       {
           get
           {
               for (Int32 i = 0; i < this.OrderedProductBase.ExtraPayXml.Count; i++)
               {
                   if (
                       this.OrderedProductBase.ExtraPayXml[i].IDExtraPayType
                       == 105
                   )
                       return this.OrderedProductBase.ExtraPayXml[i].ValueWithVat;
               }
               return 0;
           }
       }

       /// <summary>
       /// Sum over type 104 entries. The property order here does not follow the type codes, so 104
       /// and 105 totals come after all the Unit properties.
       /// </summary>
       public virtual double UserExtraPay2
       {
           get
           {
               return this.OrderedProductBase.ExtraPayXml.Sum_104;
           }
       }

       public virtual double UserExtraPayWithVat2
       {
           get
           {
               return this.OrderedProductBase.ExtraPayXml.SumWithVat_104;
           }
       }

       /// <summary>
       /// Sum over type 105 entries.
       /// </summary>
       public virtual double UserExtraPay3
       {
           get
           {
               return this.OrderedProductBase.ExtraPayXml.Sum_105;
           }
       }

       public virtual double UserExtraPayWithVat3
       {
           get
           {
               return this.OrderedProductBase.ExtraPayXml.SumWithVat_105;
           }
       }

       /// <summary>
       /// Total over all extra-charge entries, whatever their type.
       /// </summary>
       public virtual double TotalExtraPay
       {
           get
           {
               // Unlike the per-type sums, this includes entries of any IDExtraPayType, including
               // codes outside 101 to 105.
               return this.OrderedProductBase.ExtraPayXml.Sum;
           }
       }

       public virtual double TotalExtraPayWithVat
       {
           get
           {
               // The VAT-inclusive counterpart of TotalExtraPay, taken from
               // ExtraPayXml.SumWithVat.
               return this.OrderedProductBase.ExtraPayXml.SumWithVat;
           }
       }

       #endregion
   }
}
