/*
 * Links one language to one currency as a stored row. The attribute class holds the row, language
 * and currency IDs, each starting at int.MinValue to mean "not set". The business object reads
 * these IDs through base checks, loads the Language and Currency objects only when first asked for
 * them, and keeps each object and its ID in step when either is assigned. The internal constructor
 * either finds the row for a given currency and language pair or prepares a new row in the
 * INSERTED save state.
 */
namespace Quaretix.InShop.BusinessLayer
{
    using System;

    using Quaretix.InShop.BusinessLayer.BusinessConfig;
    using Quaretix.InShop.BusinessLayer.DynSql;
    using Quaretix.InShop.MicroCore;
    using Quaretix.InShop.Misc.Exceptions;
    using Quaretix.InShop.Misc.General;

    /// <summary>
    /// Атрибуты валюты для языка
    /// </summary>
    [Serializable]
    public class CurrenciesForLanguageAttribute : BaseAttributes
    {
        /// <summary>
        /// The row ID alone is the primary key, so the language and currency pair is found only
        /// through the foreign-key lookup in the constructor.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return this.IDRow;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDRow = Value;
        }

        /// <summary>
        /// int.MinValue marks an ID that has not been assigned; the constructor and the property
        /// setters test for this value.
        /// </summary>
        public int IDRow = int.MinValue;
        public int IDLanguage = int.MinValue;
        public int IDCurrency = int.MinValue;
    }

    public class CurrenciesForLanguage : BaseBusinessObject
    {
        #region properties

        /// <summary>
        /// Holds the stored values of this object; the Attributes override at the end of the class
        /// hands this same instance to the base class.
        /// </summary>
        private CurrenciesForLanguageAttribute _Attributes = new CurrenciesForLanguageAttribute();

        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public int IDRow { get { return _Attributes.IDRow; } }

        /// <summary>
        /// Идентификатор валюты
        /// </summary>
        public int IDCurrency
        {
            // CheckAttributes runs in the base class before the value is returned, so a read of
            // the ID goes through its checks.
            get { CheckAttributes("IDCurrency"); return _Attributes.IDCurrency; }
        }

        /// <summary>
        /// Идентификатор языка
        /// </summary>
        public int IDLanguage
        {
            get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
        }

        private Language _Language = null;
        public Language Language
        {
            get
            {
                // The cached object and the language ID go to the base class, and its result is
                // cached again, so later reads can reuse the loaded Language.
                return _Language = (Language) GetPropertyValue("Language", _Language, IDLanguage);
            }
            set
            {
                // Assigning null stores int.MinValue as the language ID, so the object and its ID
                // always change together.
                _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : int.MinValue);
            }
        }

        private Currency _Currency = null;
        public Currency Currency
        {
            get
            {
                return
                    _Currency =
                    (Currency)GetPropertyValue("Currency", _Currency, IDCurrency);
            }
            set
            {
                _Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, value != null ? value.IDCurrency : int.MinValue);
            }
        }

        #endregion

        public CurrenciesForLanguage(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public CurrenciesForLanguage(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        public CurrenciesForLanguage(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        public CurrenciesForLanguage(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        /// <summary>
        /// With currency 5 and language 2, the row is looked up by both foreign keys. If either ID
        /// is int.MinValue, a new row is prepared when CreateNewIfNotExists is true, and
        /// EObjectNotInserted is thrown otherwise.
        /// </summary>
        internal CurrenciesForLanguage(BusinessCore inBusinessCore, Currency inCurrency, Language inLanguage, Boolean CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            if (inCurrency == null || inLanguage == null)
                throw new ENullObject();
            if (inCurrency.IDCurrency != int.MinValue && inLanguage.IDLanguage != int.MinValue)
            {
                string[] arKeys = new string[] { "intIDCurrency", "intIDLanguage" };
                object[] arKeysValues = new object[] { inCurrency.IDCurrency, inLanguage.IDLanguage };

                try
                {
                    // When no row matches and CreateNewIfNotExists is false, the exception is
                    // swallowed and the constructor returns with nothing loaded.
                    LoadByForeignKeys(arKeys, arKeysValues);
                }
                catch (EdbItmNotExists)
                {
                    if (CreateNewIfNotExists)
                        CreateNew(inCurrency, inLanguage);
                }
            }
            else if (CreateNewIfNotExists)
                CreateNew(inCurrency, inLanguage);
            else
                throw new EObjectNotInserted();
        }

        /// <summary>
        /// Sets the cached objects together with their IDs, so the property getters do not load
        /// them again, and marks the object INSERTED.
        /// </summary>
        private void CreateNew(Currency inCurrency, Language inLanguage)
        {
            _Currency = inCurrency;
            _Language = inLanguage;
            _Attributes.IDCurrency = _Currency.IDCurrency;
            _Attributes.IDLanguage = _Language.IDLanguage;
            _SaveState = EnumSaveState.INSERTED;
        }

        protected override BaseAttributes Attributes
        {
            get { return this._Attributes; }
        }
    }
}
