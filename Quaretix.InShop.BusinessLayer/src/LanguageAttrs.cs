/*
 * Holds one language's texts (name, description and a disabled flag) for the object identified by
 * IDLanguageDependant, keyed by the pair of language id and language-dependent id. Instances are
 * loaded by primary key, by that foreign-key pair or from exchange data. The internal object-based
 * constructor can instead build an unsaved row marked INSERTED. Two helpers store and read the
 * primary key for an id pair in the BusinessCore cache. SaveAttrs refreshes the container id of
 * new rows before the base save.
 */
using System;
using System.Data.SqlClient;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using System.Reflection;

namespace Quaretix.InShop.BusinessLayer
{
    public class LanguageAttrs : BaseBusinessObject
    {
        public int IDRow
        {
            get { return _Attributes.IDRow; }
        }

        [ExchangeAttrs(true)]
        public String Name
        {
            get
            {
                CheckAttributes("Name");
                return _Attributes.Name;
            }
            set { _Attributes.Name = SetAttrribute(_Attributes.Name, value); }
        }

        [ExchangeAttrs(true)]
        public String Description
        {
            get
            {
                CheckAttributes("Description");
                return _Attributes.Description;
            }
            set { _Attributes.Description = SetAttrribute(_Attributes.Description, value); }
        }

        [ExchangeAttrs(true)]
        public Boolean Disabled
        {
            get
            {
                CheckAttributes("Disabled");
                return _Attributes.Disabled;
            }
            set { _Attributes.Disabled = SetAttrribute(_Attributes.Disabled, value); }
        }

        public int IDLanguage { get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; } }

        public int IDLanguageDependant { get { CheckAttributes("IDLanguageDependant"); return _Attributes.IDLanguageDependant; } }

		/// <summary>
		/// Created at declaration so its id fields can be passed by ref to SetProperty in the
		/// setters.
		/// </summary>
		private LanguageAttrsAttributes _Attributes = new LanguageAttrsAttributes();

		private Language _Language;
		[ExchangeAttrs(true)]
		public Language Language
		{
			get
			{
				// The resolved language is cached in _Language, which CreateNew also fills
				// directly.
				return (_Language = (Language)GetPropertyValue("Language", 
					_Language,IDLanguage));
			}
			internal set
			{
				_Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, 
					value != null ?value.IDLanguage:Int32.MinValue);
			}
		}
		private LanguageDependant _LanguageDependant;
		public LanguageDependant LanguageDependant
		{
			get
			{
				return (_LanguageDependant = (LanguageDependant)GetPropertyValue("LanguageDependant", 
					_LanguageDependant,IDLanguageDependant));
			}
			internal set
			{
				// Assigning null writes Int32.MinValue, which leaves the text row without a
				// container.
				_LanguageDependant = (LanguageDependant)SetProperty(_LanguageDependant, value, ref _Attributes.IDLanguageDependant, 
					value != null ?value.IDLanguageDependant:Int32.MinValue);
			}
		}

		public LanguageAttrs(BusinessCore inBusinessCore, int PrimaryKey)
			: base(inBusinessCore, PrimaryKey)
		{
		}

		public LanguageAttrs(BusinessCore inBusinessCore,int IDLanguage, int IDLanguageDependant)
			: base(inBusinessCore)
		{
			// Column names and values must line up position by position: the language id is
			// matched against intIDLanguage and the container id against intIDLanguageDependant.
			String[] mnFk = new String[] {"intIDLanguage", "intIDLanguageDependant"};
			Object[] mnFkVal = new Object[] { IDLanguage, IDLanguageDependant };
			
			LoadByForeignKeys(mnFk, mnFkVal);
		}


		public LanguageAttrs(BusinessCore inBusinessCore,ObjectData Data,String Property)
			: base(inBusinessCore,Data,Property)
		{
		}

		internal LanguageAttrs(BusinessCore inBusinessCore) : base(inBusinessCore)
		{
		}

		/// <summary>
		/// With both ids set, the row is looked up and is created only if EdbItmNotExists is thrown
		/// and creation is allowed. If either object has no id yet, no lookup is possible, so the
		/// row is created or EObjectNotInserted is thrown. Example: a new LanguageDependant with
		/// IDLanguageDependant Int32.MinValue and CreateNewIfNotExists true yields an INSERTED row
		/// whose container id SaveAttrs fills in later.
		/// </summary>
		internal LanguageAttrs(BusinessCore inBusinessCore,LanguageDependant inLanguageDependant,
			Language inLanguage, bool CreateNewIfNotExists)
			: base(inBusinessCore)
		{
			if (inLanguageDependant == null || inLanguage== null)
				throw new ENullObject();

			if (inLanguageDependant.IDLanguageDependant != Int32.MinValue  && inLanguage.IDLanguage != Int32.MinValue)
			{
				String[] mnFk = new String[] { "intIDLanguage", "intIDLanguageDependant" };
				Object[] mnFkVal = new Object[] { inLanguage.IDLanguage, inLanguageDependant.IDLanguageDependant };

				try
				{
					LoadByForeignKeys(mnFk, mnFkVal);
				}
				catch (EdbItmNotExists e)
				{
					if (CreateNewIfNotExists) 
						CreateNew(inLanguageDependant,inLanguage);
					else
						throw e;
				}
			}
			else
			{
				if (CreateNewIfNotExists)
					CreateNew(inLanguageDependant,inLanguage);
				else 
					throw new EObjectNotInserted();
			}
		}


	   public LanguageAttrs(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) 
			: base(inBusinessCore,propertyInfos,KeyObjects)
		{
		}

	   public LanguageAttrs(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
		   : base(inBusinessCore, propertyInfos, KeyObjects)
	    {
	    }

		/// <summary>
		/// Keeps both objects so SaveAttrs can later copy the container id, which may still be
		/// Int32.MinValue at this point.
		/// </summary>
		private void CreateNew(LanguageDependant inLanguageDependant,Language inLanguage)
		{	
			_Language = inLanguage;
			_LanguageDependant = inLanguageDependant;

			_Attributes.IDLanguage = inLanguage.IDLanguage;
			_Attributes.IDLanguageDependant = inLanguageDependant.IDLanguageDependant;
			_SaveState = EnumSaveState.INSERTED; 
		}

		protected void SavePrimaryKeyForBindsToCache(int IDLanguage, int IDLanguageDependant) {
			// The cache group is the upper-cased type name set in a fixed pattern, and the item
			// key is the two ids joined by an underscore, so ids 1 and 7 give "1_7". The entry
			// holds the current primary key and expires 20 minutes from now.
			String release_lock = GetType().ToString().ToUpper();
			release_lock = String.Format("$$__{0}_ByBinds_&_", release_lock);
			_BusinessCore.Cache.Add(release_lock, IDLanguage.ToString() + "_" + IDLanguageDependant.ToString(), Attributes.GetPrimaryKey(), 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
		}

		protected int LoadPrimaryKeyForBindsFromCache(int IDLanguage, int IDLanguageDependant) {
			String release_lock = GetType().ToString().ToUpper();
			release_lock = String.Format("$$__{0}_ByBinds_&_", release_lock);
			// Reads the entry written under the same group and item key; a missing entry or one
			// that is not an int gives Int32.MinValue.
			object resAsObj = _BusinessCore.Cache.Get(release_lock, IDLanguage.ToString() + "_" + IDLanguageDependant.ToString(), 0, 0, 0, 0, 0);
			if (resAsObj != null && resAsObj is int)
				return (int)resAsObj;
			else
				return Int32.MinValue;
		}

		protected override BaseAttributes Attributes
		{
			get { return _Attributes; }
		}

		protected override BaseModule Get_Module()
		{
			return _BusinessCore.MicroCore.LangDependant;
		}

		protected override void SaveAttrs(Boolean CheckVersion)  
		{
			// A row created for a new container takes the container's id once the container has
			// been inserted (LanguageDependant.SaveAttrs saves it before its texts).
			if (_SaveState == EnumSaveState.INSERTED && _LanguageDependant != null)
				_Attributes.IDLanguageDependant = _LanguageDependant.IDLanguageDependant;
			base.SaveAttrs(CheckVersion);
		}
	}
}
