/*
 * Stores the per-language text of a property text value as one row, identified by the pair
 * intIDPropertyTextValue and intIDLanguage, with the text in Value. The key-based constructors
 * load the row with LoadByForeignKeys. One of them, when the row is missing and creation is
 * allowed, builds a new record marked INSERTED and links both parent objects. PropertyTextValue
 * and Language are reached through cached references that keep their ID attributes in step. Value
 * and Language carry ExchangeAttrs(true).
 */
using System;
using System.Reflection;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Properties;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Provides a strong-typed wrapper for database table [PropertyTextValueLang]
    /// </summary>
    public class PropertyTextValueLangAttrs : BaseBusinessObject
    {
        #region Constructors

        public PropertyTextValueLangAttrs(BusinessCore inBusinessCore, Int32 PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public PropertyTextValueLangAttrs(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        internal PropertyTextValueLangAttrs(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

        public PropertyTextValueLangAttrs(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos,
                                          BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        /// <summary>
        /// No fallback here: if no row matches the pair, the exception from LoadByForeignKeys
        /// reaches the caller. Both arguments must be non-null because their PrimaryKey is read.
        /// </summary>
        public PropertyTextValueLangAttrs(BusinessCore inBusinessCore, PropertyTextValue inPropertyTextValue, Language inLanguage)
            : base(inBusinessCore)
        {
            // The value and name arrays are matched by position: the text value key goes with
            // intIDPropertyTextValue and the language key with intIDLanguage.
            object[] fKeyValues = new Object[] {inPropertyTextValue.PrimaryKey, inLanguage.PrimaryKey};
            String[] fkNames = new String[] {"intIDPropertyTextValue", "intIDLanguage"};

            LoadByForeignKeys(fkNames, fKeyValues);
        }

        /// <summary>
        /// Creates a value of the PropertyTextValueLang for given PropertyTextValue, and Language. If: 
        /// the value not exists and CreateNewIfNotExists is true, than new instanceof PropertyTextValueLang is created and can be Saved to database
        /// the value not exists and CreateNewIfNotExists is false, than EdbItmNotExist is fired.
        /// </summary>
        /// <param name="inBusinessCore">BusinessCore owner</param>
        /// <param name="inPropertyTextValue">Dependant PropertyTextValue</param>
        /// <param name="inLanguage">Dependant Language</param>
        /// <param name="CreateNewIfNotExists">Create an Item if not exists</param>
        public PropertyTextValueLangAttrs(
            BusinessCore inBusinessCore, PropertyTextValue inPropertyTextValue,
            Language inLanguage, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            object[] fKeyValues = new Object[] {inPropertyTextValue.PrimaryKey, inLanguage.PrimaryKey};
            String[] fkNames = new String[] {"intIDPropertyTextValue", "intIDLanguage"};
            try
            {
                LoadByForeignKeys(fkNames, fKeyValues);
            }
            catch (EdbItmNotExists exc)
            {
                // With creation allowed, both links are set through their setters, the IDs are
                // written into the attributes, and the record is marked INSERTED. Otherwise the
                // EdbItmNotExists is rethrown to the caller.
                if (CreateNewIfNotExists)
                {
                    PropertyTextValue = inPropertyTextValue;
                    Language = inLanguage;
                    this._Attributes.IDLanguage = inLanguage.IDLanguage;
                    this._Attributes.IDPropertyTextValue = inPropertyTextValue.PrimaryKey;
                    _SaveState = EnumSaveState.INSERTED;
                }
                else
                    throw exc;
            }
        }

        public PropertyTextValueLangAttrs(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos,
                                          object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        #endregion

        #region Interferina

        protected override MicroCore.BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        private PropertyTextValueLangAttributes _Attributes = new PropertyTextValueLangAttributes();

        protected override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Properties.PropertyTextValue;
        }

        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
        }

        #endregion

        #region class properties

        #region Value

        [ExchangeAttrs(true)]
        public String Value
        {
            get
            {
                CheckAttributes("Value");
                return _Attributes.Value;
            }
            set
            {
                _Attributes.Value = SetAttrribute(_Attributes.Value, value);
            }
        }

        #endregion

        #region IDLanguage

        /// <summary>
        /// Read-only; it changes through the Language setter, which writes the ID by ref and stores
        /// Int32.MinValue for null.
        /// </summary>
        public Int32 IDLanguage
        {
            get
            {
                CheckAttributes("IDLanguage");
                return _Attributes.IDLanguage;
            }
        }

        #endregion

        #region IDPropertyTextValue

        public Int32 IDPropertyTextValue
        {
            get
            {
                CheckAttributes("IDPropertyTextValue");
                return _Attributes.IDPropertyTextValue;
            }
        }

        #endregion

        #region IDRow

        /// <summary>
        /// Read without CheckAttributes, like the other row keys in this document.
        /// </summary>
        public Int32 IDRow
        {
            get { return _Attributes.IDRow; }
        }

        #endregion

        private PropertyTextValue _PropertyTextValue = null;

        public PropertyTextValue PropertyTextValue
        {
            get
            {
                _PropertyTextValue = (PropertyTextValue)this.GetPropertyValue("PropertyTextValue", _PropertyTextValue, IDPropertyTextValue);
                return _PropertyTextValue;
            }
            set
            {
                // A null value stores Int32.MinValue as IDPropertyTextValue, the same unset marker
                // the other ID attributes use.
                _PropertyTextValue = (PropertyTextValue)this.SetProperty(_PropertyTextValue, value, ref this._Attributes.IDPropertyTextValue,
                  (value == null ? Int32.MinValue : value.IDPropertyTextValue));
            }
        }

        private Language _Language = null;

        [ExchangeAttrs(true)]
        public Language Language
        {
            get
            {
                _Language = (Language)this.GetPropertyValue("Language", _Language, IDLanguage);
                return _Language;
            }
            set
            {
                _Language = (Language)this.SetProperty(_Language, value, ref this._Attributes.IDLanguage,
                  (value == null ? Int32.MinValue : value.IDLanguage));
            }
        }

        #endregion
    }
}
