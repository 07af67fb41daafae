using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Orders.OrderProducts;
using Quaretix.InShop.MicroCore.Catalogue;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// DecidedProductProperty - Zvolene vlastnosti produktu
    /// <para>ChosenDateValue = Setup:ChosenDateValue : datetime</para>
    /// <para>ChosenFloatValue = Setup:ChosenFloatValue : float</para>
    /// <para>ChosenBoolValue = Setup:ChosenBoolValue : bool</para>
    /// <para>Charge = Setup:Charge : float</para>
    /// <para>ChargeWithVAT = Setup:ChargeWithVAT : float</para>
    /// <para>Type = Setup:Type : short</para>
    /// <para>ChosenStringValueForCust = Setup:ChosenStringValueForCust : varchar</para>
    /// <para>ChosenStringValueForMerch = Setup:ChosenStringValueForMerch : varchar</para>
    /// <para>PropertyNameForMerch = Setup:PropertyNameForMerch : varchar</para>
    /// </summary>
    public class DecidedProductProperty : ISObjectBase
    {
        #region Definice vnitřních proměnných

        /// <summary>
        /// Each attribute starts from its default in the attributes class until the record is
        /// loaded or set.
        /// </summary>
        DecidedProductPropertyAttributes _Attributes = new DecidedProductPropertyAttributes();

        // Odkazy na ostatní objekty - přiřadí se při načítání při požadavku na získání původních dat
        Property _Property = null;
        OrderedProductBase _OrderedProductBase = null;
        DecidedProductPropertyLangAttrsCollection _DecidedProductPropertyLangAttrss = null;
        PropertyTextValue _ChosenTextValue = null;

        #endregion // Definice vnitřních proměnných

        #region Standardní properties

        /// <summary>
        /// IDDecidedProductProperty - IDDecidedProductProperty
        /// </summary>
        public int IDDecidedProductProperty
        {
            get { return _Attributes.IDDecidedProductProperty; }
        }

        /// <summary>
        /// ChosenDateValue - ChosenDateValue :  datetime
        /// </summary>
        public DateTime ChosenDateValue
        {
            get
            {
                CheckAttributes("ChosenDateValue");
                return _Attributes.ChosenDateValue;
            }
            set
            {
                _Attributes.ChosenDateValue = SetAttrribute(_Attributes.ChosenDateValue, value);
            }
        }

        /// <summary>
        /// ChosenFloatValue - ChosenFloatValue :  float
        /// </summary>
        public double ChosenFloatValue
        {
            get
            {
                CheckAttributes("ChosenFloatValue");
                return _Attributes.ChosenFloatValue;
            }
            set
            {
                _Attributes.ChosenFloatValue = SetAttrribute(_Attributes.ChosenFloatValue, value);
            }
        }

        /// <summary>
        /// ChosenBoolValue - ChosenBoolValue :  bool
        /// </summary>
        public bool ChosenBoolValue
        {
            get
            {
                CheckAttributes("ChosenBoolValue");
                return _Attributes.ChosenBoolValue;
            }
            set
            {
                _Attributes.ChosenBoolValue = SetAttrribute(_Attributes.ChosenBoolValue, value);
            }
        }

        /// <summary>
        /// Charge - Charge :  float
        /// </summary>
        public double Charge
        {
            get
            {
                CheckAttributes("Charge");
                return _Attributes.Charge;
            }
            set
            {
                _Attributes.Charge = SetAttrribute(_Attributes.Charge, value);
            }
        }

        /// <summary>
        /// ChargeWithVAT - ChargeWithVAT :  float
        /// </summary>
        public double ChargeWithVAT
        {
            get
            {
                CheckAttributes("ChargeWithVAT");
                return _Attributes.ChargeWithVat;
            }
            set
            {
                _Attributes.ChargeWithVat = SetAttrribute(_Attributes.ChargeWithVat, value);
            }
        }

        /// <summary>
        /// Type - Type :  short
        /// </summary>
        public short Type
        {
            get
            {
                CheckAttributes("Type");
                return _Attributes.Type;
            }
            set
            {
                _Attributes.Type = SetAttrribute(_Attributes.Type, value);
            }
        }

        /// <summary>
        /// ChosenStringValueForCust - ChosenStringValueForCust :  varchar
        /// </summary>
        public string ChosenStringValueForCust
        {
            get
            {
                CheckAttributes("ChosenStringValueForCust");
                return _Attributes.ChosenStringValueForCust;
            }
            set
            {
                _Attributes.ChosenStringValueForCust = SetAttrribute(_Attributes.ChosenStringValueForCust, value);
            }
        }

        /// <summary>
        /// ChosenStringValueForMerch - ChosenStringValueForMerch :  varchar
        /// </summary>
        public string ChosenStringValueForMerch
        {
            get
            {
                CheckAttributes("ChosenStringValueForMerch");
                return _Attributes.ChosenStringValueForMerch;
            }
            set
            {
                _Attributes.ChosenStringValueForMerch = SetAttrribute(_Attributes.ChosenStringValueForMerch, value);
            }
        }

        /// <summary>
        /// PropertyNameForMerch - PropertyNameForMerch :  varchar
        /// </summary>
        public string PropertyNameForMerch
        {
            get
            {
                CheckAttributes("PropertyNameForMerch");
                return _Attributes.PropertyNameForMerch;
            }
            set
            {
                _Attributes.PropertyNameForMerch = SetAttrribute(_Attributes.PropertyNameForMerch, value);
            }
        }

        /// <summary>
        /// PropertyNameForCust - PropertyNameForCust :  varchar
        /// </summary>
        public string PropertyNameForCust
        {
            get
            {
                CheckAttributes("PropertyNameForCust");
                return _Attributes.PropertyNameForCust;
            }
            set
            {
                _Attributes.PropertyNameForCust = SetAttrribute(_Attributes.PropertyNameForCust, value);
            }
        }

        /// <summary>
        /// IDChosenTextValue - IDChosenTextValue
        /// </summary>
        public int IDChosenTextValue
        {
            get
            {
                CheckAttributes("IDChosenTextValue");
                return _Attributes.IDChosenTextValue;
            }
        }

        /// <summary>
        /// IDOrderedProductBase - IDOrderedProductBase
        /// </summary>
        public int IDOrderedProductBase
        {
            get
            {
                CheckAttributes("IDOrderedProductBase");
                return _Attributes.IDOrderedProductBase;
            }
        }

        /// <summary>
        /// IDProperty - Odkaz na cval nakupenou vlastnost
        /// </summary>
        public int IDProperty
        {
            get
            {
                CheckAttributes("IDProperty");
                return _Attributes.IDProperty;
            }
        }

        /// <summary>
        /// Same mapping as Value, but text types return the merchant-facing string instead of the
        /// customer one.
        /// </summary>
        public object ValueForMerch
        {
            get
            {
                // Type holds an EnumPropertyType value stored as a short; the enum is cast
                // to int so it can be compared.
                switch (Type)
                {
                    // Both date type codes return the same DateTime field.
                    case (int)EnumPropertyType.DATETIME: return ChosenDateValue;
                    case (int)EnumPropertyType.DATETIMEINTERVAL: return ChosenDateValue;
                    case (int)EnumPropertyType.LOGICAL: return ChosenBoolValue;
                    case (int)EnumPropertyType.NUMERIC: return ChosenFloatValue;
                    case (int)EnumPropertyType.NUMERICINTERVAL: return ChosenFloatValue;
                    case (int)EnumPropertyType.STRING: return ChosenStringValueForMerch;
                    case (int)EnumPropertyType.VALUELIST: return ChosenStringValueForMerch;
                    // An unknown or unset type returns an empty string, not null, so callers
                    // always get an object.
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Vraci hodnotu dle typu vlastnosti
        /// </summary>
        public object Value
        {
            get
            {
                // Customer-facing value: text types return ChosenStringValueForCust, and every
                // other type returns the same field as ValueForMerch.
                switch (Type)
                {
                    case (int)EnumPropertyType.DATETIME: return ChosenDateValue;
                    case (int)EnumPropertyType.DATETIMEINTERVAL: return ChosenDateValue;
                    case (int)EnumPropertyType.LOGICAL: return ChosenBoolValue;
                    case (int)EnumPropertyType.NUMERIC: return ChosenFloatValue;
                    case (int)EnumPropertyType.NUMERICINTERVAL: return ChosenFloatValue;
                    case (int)EnumPropertyType.STRING: return ChosenStringValueForCust;
                    case (int)EnumPropertyType.VALUELIST: return ChosenStringValueForCust;
                    default:
                        return string.Empty;
                }
            }
        }

        #endregion // Standardní properties

        #region Odpovídající remote objekty

        /// <summary>
        /// Property - Odkaz na cval nakupenou vlastnost
        /// Odkaz na objekt Property
        /// </summary>
        public Property Property
        {
            // Lazily loads the Property by IDProperty and caches it; assigning null resets the key
            // to int.MinValue.
            get { return _Property = (Property)GetPropertyValue("Property", _Property, IDProperty); }
            set { _Property = (Property)SetProperty(_Property, value, ref _Attributes.IDProperty, value != null ? value.IDProperty : int.MinValue); }
        }

        /// <summary>
        /// OrderedProductBase - 
        /// Odkaz na objekt OrderedProductBase
        /// </summary>
        public OrderedProductBase OrderedProductBase
        {
            get { return _OrderedProductBase = (OrderedProductBase)GetPropertyValue("OrderedProductBase", _OrderedProductBase, IDOrderedProductBase); }
            // Only this assembly can reassign the owning ordered product, which also sets
            // IDOrderedProductBase.
            internal set { _OrderedProductBase = (OrderedProductBase)SetProperty(_OrderedProductBase, value, ref _Attributes.IDOrderedProductBase, value != null ? value.IDOrderedProductBase : int.MinValue); }
        }

        /// <summary>
        /// Kolekce z DecidedProductPropertyLangAttrs
        /// </summary>
        public DecidedProductPropertyLangAttrsCollection related_DecidedProductPropertyLangAttrss
        {
            // Nothing in this class assigns this collection, so it returns null unless something
            // outside fills the field.
            get { return _DecidedProductPropertyLangAttrss; }
        }
    

        /// <summary>
        /// ChosenTextValue - Hodnota v PropertyTextValue, ktera byla prohlizeci nakoupena. Pouzije se pokud byla hodnota pro XML zarizeni plna HTML znacek
        /// Odkaz na objekt PropertyTextValue
        /// </summary>
        public PropertyTextValue ChosenTextValue
        {
            // The property is read-only: IDChosenTextValue has no setter here, so the link comes
            // only from loaded data.
            get { return _ChosenTextValue = (PropertyTextValue)GetPropertyValue("ChosenTextValue", _ChosenTextValue, IDChosenTextValue); }
        }
    
        #endregion // Odpovídající remote objekty

#region Konstruktory
        
        /// <summary>
        /// DecidedProductProperty standard constructor
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="PrimaryKey">ID Decided Product Property</param>
        public DecidedProductProperty(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        /// <summary>
        /// DecidedProductProperty constructor
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="inExternalID"></param>
        /// <param name="NestID"></param>
        /// <param name="InvokeErrorOnMissing"></param>
        public DecidedProductProperty(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base((int)ISObjectTypeEnum.DECIDEDPROPERTY, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }

        /// <summary>
        /// DecidedProductProperty standard constructor
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="Data">Remote data for object</param>
        /// <param name="Property">Property where data object change will send MsgEvent</param>
        public DecidedProductProperty(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        internal DecidedProductProperty(BusinessCore inBusinessCore) : base((int)ISObjectTypeEnum.DECIDEDPROPERTY, inBusinessCore) { }

        /// <summary>
        /// Creates a new property that is already bound to its ordered product, so the foreign key
        /// is set before the first save.
        /// </summary>
        internal DecidedProductProperty(BusinessCore inBusinessCore, BusinessLayer.OrderedProductBase productBase) : this(inBusinessCore)
        {
            OrderedProductBase = productBase;
        }

#endregion // Konstruktory

        #region Implementace atributů BaseBusinessObject

        /// <summary>
        /// Atributy objektu
        /// </summary>
        protected override BaseAttributes Attributes { get { return _Attributes; } }

        #endregion // Implementace atributů BaseBusinessObject

        #region ISObjectBase members
        /// <summary>
        /// Adds nothing beyond the base save.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
        }
#endregion ISObjectBase members
    }    
}
