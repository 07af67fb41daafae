/*
 * Represents a shop language with a name, a default flag, a linked currency and a collection of
 * currencies enabled for it. AddEnabledCurrency adds a currency only when FindByCurrency does not
 * already find it, and RemoveEnabledCurrency removes it by its found index. The collection is
 * created on first use and saved after the language's own attributes. Saving and setting IsDefault
 * also reset values cached on the shared BusinessCore: the default language and the
 * default-language id kept for a disabled cache.
 */
using System;
using System.Data.SqlClient;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.BusinessLayer
{
	public class Language : ISObjectBase
	{
		private LanguageAttributes _Attributes = new LanguageAttributes();
		
		public int IDLanguage { get { return _Attributes.IDLanguage; } }

		[ExchangeAttrs(true)]
		public String Name
		{
			get
			{
				CheckAttributes();
				return _Attributes.Name;
			}
			set { _Attributes.Name = SetAttrribute(_Attributes.Name, value); }
		}

		[ExchangeAttrs(true)]
		public bool IsDefault
		{
			get
			{
				CheckAttributes("IsDefault");
				return _Attributes.IsDefault;
			}
			// Every assignment to IsDefault resets DefaultLangIDForCacheDisabled to 0 on the
			// shared BusinessCore, whichever value is set.
			set { _Attributes.IsDefault = SetAttrribute(_Attributes.IsDefault, value);
			_BusinessCore.DefaultLangIDForCacheDisabled = 0;
			}
		}

		public int IDCurrency{ get { CheckAttributes("IDCurrency"); return _Attributes.IDCurrency; } }
		/// <summary>
		/// The code is the object's UniqueID, not a separate attribute.
		/// </summary>
		public string Code { get { return this.UniqueID; } }

		private Currency _Currency;
		public Currency Currency
		{
			get
			{
				return (_Currency = (Currency)GetPropertyValue("Currency", 
					_Currency,IDCurrency));
			}
			set
			{
				_Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, 
					value != null ?value.IDCurrency:Int32.MinValue);
			}
		}

		private PropertyTextValueLangAttrsCollection _related_PropertyTextValueLangAttrss=null;
		private PropertyTextValueLangAttrsCollection related_PropertyTextValueLangAttrss
		{
			get { return _related_PropertyTextValueLangAttrss; }
			set { _related_PropertyTextValueLangAttrss = value; }
		}
		private URLReferenceLangAttrsCollection _related_URLReferenceLangAttrss=null;
		private URLReferenceLangAttrsCollection related_URLReferenceLangAttrss
		{
			get { return _related_URLReferenceLangAttrss; }
			set { _related_URLReferenceLangAttrss = value; }
		}
		private LanguageAttrsCollection _related_LanguageAttrss=null;
		private LanguageAttrsCollection related_LanguageAttrss
		{
			get { return _related_LanguageAttrss; }
			set { _related_LanguageAttrss = value; }
		}
		private LevelLangAttrsCollection _related_LevelLangAttrss=null;
		private LevelLangAttrsCollection related_LevelLangAttrss
		{
			get { return _related_LevelLangAttrss; }
			set { _related_LevelLangAttrss = value; }
		}
		private ProductBaseLangAttrsCollection _related_ProductBaseLangAttrss=null;
		private ProductBaseLangAttrsCollection related_ProductBaseLangAttrss
		{
			get { return _related_ProductBaseLangAttrss; }
			set { _related_ProductBaseLangAttrss = value; }
		}
		private AccountCollection _related_Accounts=null;
		private AccountCollection related_Accounts
		{
			get { return _related_Accounts; }
			set { _related_Accounts = value; }
		}
		private DecidedProductPropertyLangAttrsCollection _related_DecidedProductPropertyLangAttrss=null;
		private DecidedProductPropertyLangAttrsCollection related_DecidedProductPropertyLangAttrss
		{
			get { return _related_DecidedProductPropertyLangAttrss; }
			set { _related_DecidedProductPropertyLangAttrss = value; }
		}

		private CurrenciesForLanguageCollection _EnabledCurrencies = null;

		[ExchangeAttrs(true, "Language")]
		public CurrenciesForLanguageCollection EnabledCurrencies
		{
			// Created on first read with this language as owner; until then _EnabledCurrencies
			// stays null, and SaveAttrs skips saving currencies that were never touched.
			get {
				if (_EnabledCurrencies == null)
					_EnabledCurrencies = new CurrenciesForLanguageCollection(_BusinessCore, "EnabledCurrencies", this);

				return _EnabledCurrencies; 
			}
		}

		public bool RemoveEnabledCurrency(Currency currency)
		{
				// FindByCurrency returns -1 when the currency is not present, so the method
				// returns true only when a link was found and removed.
				int indexOfRefileteRole = EnabledCurrencies.FindByCurrency(currency);
				if (indexOfRefileteRole > -1)
				{
					EnabledCurrencies.Remove(indexOfRefileteRole);
					return true;
				}
			
			return false;
		}

		public void AddEnabledCurrency(Currency inpCurrency)
		{
			// Adding a currency that is already enabled does nothing; otherwise a new
			// CurrenciesForLanguage link between the currency and this language is appended.
			if (EnabledCurrencies.FindByCurrency(inpCurrency)==-1)
			EnabledCurrencies.Add(new CurrenciesForLanguage(_BusinessCore, inpCurrency, this, true));
		}


		public Language(BusinessCore inBusinessCore, int PrimaryKey)
			: base(inBusinessCore, PrimaryKey)
		{
		}

		public Language(BusinessCore inBusinessCore)
			: base((int)ISObjectTypeEnum.LANGUAGE, inBusinessCore)
		{
		}

		public Language(BusinessCore inBusinessCore,ObjectData Data,String Property)
			: base(inBusinessCore,Data,Property)
		{
		}

		public Language(BusinessCore inBusinessCore, String inExternalID, int NestID, Boolean InvokeErrorOnMissing)
			: base((int)ISObjectTypeEnum.LANGUAGE, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
		{
		}

		protected override BaseAttributes Attributes
		{
			get { return _Attributes; }
		}

		protected override void CreateAttributes()
		{
			if ((Object)_Attributes == null)
				_Attributes = new LanguageAttributes();
		}
		protected override BaseModule Get_Module()
		{
			return _BusinessCore.MicroCore.Language;
		}

		protected override void SaveAttrs(Boolean CheckVersion)  
		{
			// The language row is saved first, then the currency links; afterwards the cached
			// default language on BusinessCore is cleared, so the old cached object is not served
			// after the save.
			base.SaveAttrs(CheckVersion); 
			
			if (_EnabledCurrencies != null)
				EnabledCurrencies.SaveCollection(CheckVersion);

			_BusinessCore._DefaultLanguage = null;
		}


		protected override EnumSaveState GetPropertiesState()
		{
			EnumSaveState retState = base.GetPropertiesState();

			// A change in the enabled currencies raises the state to UPDATED even when the
			// language's own fields are unchanged; otherwise the base state is kept.
			retState = (WriteCollectionToSaveInfos(_EnabledCurrencies, "EnabledCurrencies") == EnumSaveState.UNCHANGED)?retState:EnumSaveState.UPDATED;

			return retState;
		}
	}
}
