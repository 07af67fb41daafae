using System;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.MicroCore.Catalogue.Properties;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// One value of a list property (ISObject type PROPERTYTEXTVALUE). Its text is kept per
    /// language in PropertyTextValueLangAttrss; Value reads and writes the text of the active
    /// language.
    /// </summary>
    public class PropertyTextValue : ISObjectBase
    {
        #region Fields

        private PropertyTextValueAttributes _Attributes = new PropertyTextValueAttributes();
        private Property _Property = null;
        private PropertyTextValueLangAttrsCollection _PropertyTextValueLangAttrss = null;

        #endregion

        #region Constructors

        public PropertyTextValue(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public PropertyTextValue(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        public PropertyTextValue(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base((int)ISObjectTypeEnum.PROPERTYTEXTVALUE, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {
        }

        public PropertyTextValue(BusinessCore inBusinessCore)
            : base((int)ISObjectTypeEnum.PROPERTYTEXTVALUE, inBusinessCore)
        {
        }

        /// <summary>
        /// New value of the given property; it is saved with the property's value collection.
        /// </summary>
        public PropertyTextValue(BusinessCore inBusinessCore, Property inProperty)
            : this(inBusinessCore)
        {
            Property = inProperty;
        }

        #endregion

        #region Attributes

        public int IDPropertyTextValue
        {
            get { return _Attributes.IDPropertyTextValue; }
        }

        public int IDProperty
        {
            get
            {
                CheckAttributes("IDProperty");
                return _Attributes.IDProperty;
            }
        }

        [ExchangeAttrs(true)]
        public Int16 ValueType
        {
            get
            {
                CheckAttributes("ValueType");
                return _Attributes.ValueType;
            }
            set { _Attributes.ValueType = SetAttrribute(_Attributes.ValueType, value); }
        }

        public Property Property
        {
            get { return _Property = (Property)GetPropertyValue("Property", _Property, IDProperty); }
            set { _Property = (Property)SetProperty(_Property, value, ref _Attributes.IDProperty, value != null ? value.IDProperty : int.MinValue); }
        }

        /// <summary>
        /// Texts of this value, one per language.
        /// </summary>
        [ExchangeAttrs(true, "PropertyTextValue")]
        public PropertyTextValueLangAttrsCollection PropertyTextValueLangAttrss
        {
            get
            {
                if (_PropertyTextValueLangAttrss == null)
                    _PropertyTextValueLangAttrss = new PropertyTextValueLangAttrsCollection(_BusinessCore, "PropertyTextValueLangAttrss", this);
                return _PropertyTextValueLangAttrss;
            }
        }

        /// <summary>
        /// Text in the active language; null when there is none. Setting it adds the text of the
        /// active language when it is missing.
        /// </summary>
        public string Value
        {
            get
            {
                PropertyTextValueLangAttrs attrs = PropertyTextValueLangAttrss.FindValueByLanguage(_BusinessCore.ActiveLanguage);
                return attrs == null ? null : attrs.Value;
            }
            set
            {
                if (_BusinessCore.ActiveLanguage == null)
                    throw new EActiveLanguageNotSet();
                AddNewLangTextValue(_BusinessCore.ActiveLanguage).Value = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Text in the given language; null when there is none.
        /// </summary>
        public object GetValueForLang(int IDLanguage)
        {
            for (int i = 0; i < PropertyTextValueLangAttrss.Count; i++)
                if (PropertyTextValueLangAttrss[i].IDLanguage == IDLanguage)
                    return PropertyTextValueLangAttrss[i].Value;
            return null;
        }

        /// <summary>
        /// Returns the text of the language, adding an empty one when the value has none yet.
        /// </summary>
        public PropertyTextValueLangAttrs AddNewLangTextValue(Language inLanguage)
        {
            PropertyTextValueLangAttrs attrs = PropertyTextValueLangAttrss.FindValueByLanguage(inLanguage);
            if (attrs == null)
            {
                attrs = new PropertyTextValueLangAttrs(_BusinessCore, this, inLanguage, true);
                PropertyTextValueLangAttrss.Add(attrs);
            }
            return attrs;
        }

        /// <summary>
        /// A new value of the active language gets an empty text of that language.
        /// </summary>
        public override void PrefillValues()
        {
            if (_SaveState == EnumSaveState.INSERTED && _BusinessCore.ActiveLanguage != null)
                AddNewLangTextValue(_BusinessCore.ActiveLanguage);
        }

        /// <summary>
        /// Copies the attributes and the texts of every language to the target value.
        /// </summary>
        public override void CopyTo(BaseBusinessObject target)
        {
            base.CopyTo(target);
            PropertyTextValue targetValue = target as PropertyTextValue;
            if (targetValue != null)
            {
                for (int i = 0; i < PropertyTextValueLangAttrss.Count; i++)
                    targetValue.AddNewLangTextValue(PropertyTextValueLangAttrss[i].Language).Value = PropertyTextValueLangAttrss[i].Value;
            }
        }

        public override void Refresh()
        {
            _Property = null;
            _PropertyTextValueLangAttrss = null;
            base.Refresh();
        }

        #endregion

        #region Overridden methods for handling attributes

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Properties.PropertyTextValue;
        }

        /// <summary>
        /// The value row is written first, so a new value has its key before its texts are saved.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
            if (_PropertyTextValueLangAttrss != null)
                _PropertyTextValueLangAttrss.SaveCollection(CheckVersion);
        }

        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState result = base.GetPropertiesState();
            return (WriteCollectionToSaveInfos(_PropertyTextValueLangAttrss, "PropertyTextValueLangAttrss") == EnumSaveState.UNCHANGED) ? result : EnumSaveState.UPDATED;
        }

        #endregion
    }

    /// <summary>
    /// Hodnota Textové vlastnosti typu string (může být i prázdná
    /// </summary>
    public class PropertyTextValueCollection : BasicCollection
    {
        #region constructor

        protected PropertyTextValueCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {
        }

        public PropertyTextValueCollection(BusinessCore inpBussinessCore, string Name)
            : base(inpBussinessCore, Name)
        {
        }

        internal PropertyTextValueCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        #endregion

        #region DataCore

        public PropertyTextValue this[int index]
        {
            get
            {
                return (PropertyTextValue)GetObject(index);

            }

        }

       

       

        /// <summary>
        /// Returns the first value that matches case-insensitively, or null; with duplicates the
        /// earlier entry wins.
        /// </summary>
        public PropertyTextValue FindByTextValue(string Value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (string.Compare(Value, this[i].Value, true) == 0) return this[i];
            }
            return null;
        }

        /// <summary>
        /// The unique ID is compared case-insensitively, so IDs that differ only in case count as
        /// the same.
        /// </summary>
        public PropertyTextValue FindByUniqueID(string UniqueID)
        {
            for (int i = 0; i < Count; i++)
            {
                if (string.Compare(UniqueID, this[i].UniqueID, true) == 0) return this[i];
            }
            return null;
        }

        #endregion


    }

    public class PropertyTextValueForPropertyCollection : PropertyTextValueCollection
    {
        public PropertyTextValueForPropertyCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {
        }

        internal PropertyTextValueForPropertyCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }
    }
}
