/*
 * Business objects for catalogue products and per-country postage prices, plus product collections
 * that turn search settings into dynamic SQL filters. ProductBase reads and writes its stored
 * values through a ProductBaseAttributes holder and loads language data lazily: a collection of
 * all language rows, one row for the active language that is reloaded when the active language
 * changes, and one row for the default language. Saving runs the base save, then the
 * active-language row, then the language collection. The ProductCollection filter setters keep
 * matching filters in ViewFilter and DynamicSql. PostageIntervalLumpPriceToCountry is found by its
 * interval and country keys or created as new.
 */
namespace Quaretix.InShop.BusinessLayer
{
    using System;
	public class ProductBase : BaseBusinessObject
	{
		/// <summary>
		/// Created on first read of ProductBaseLangAttrs; while it stays null, SaveAttrs and
		/// GetLangAttrsState leave the language collection out entirely.
		/// </summary>
		private ProductBaseLangAttrsCollection _ProductBaseLangAttrs = null;
		/// <summary>
		/// Holds the language row for one language only; SelectedProductLangAttrs replaces it
		/// whenever its IDLanguage differs from the active language.
		/// </summary>
		private ProductBaseLangAttrs _SelectedProductLangAttrs = null;

		/// <summary>
		/// Backing store for the scalar properties below; the Attributes override hands this same
		/// holder to the base class.
		/// </summary>
		private MicroCore.Catalogue.Products.ProductBaseAttributes _Attributes = new Quaretix.InShop.MicroCore.Catalogue.Products.ProductBaseAttributes();
		/// <summary>
		/// Loaded on first read of DefaultProductLangAttrs; while it is non-null, it is not checked
		/// against the default language again.
		/// </summary>
		private ProductBaseLangAttrs _DefaultProductLangAttrs = null;

		//RO
		public int IDProductBase
		{
			get
			{
				return _Attributes.IDProductBase;
			}
		}

		public String CatalogueNumber
		{
			get
			{
				CheckAttributes("CatalogueNumber");
				return _Attributes.CatalogueNumber;
			}
			set
			{
				CheckAttributes();
				_Attributes.CatalogueNumber = SetAttrribute(_Attributes.CatalogueNumber, value);
			}
		}

		public short Type
		{
			get
			{
				CheckAttributes("Type");
				return _Attributes.Type;
			}
			set
			{
				_Attributes.Type = SetAttrribute(_Attributes.Type, value); ;
			}

		}

		public short Kind
		{
			get
			{
				CheckAttributes("Kind");
				return _Attributes.Kind;
			}
			set
			{
				_Attributes.Kind = SetAttrribute(_Attributes.Kind, value); ;
			}

		}

		public Double Guarantee
		{
			get
			{
				CheckAttributes("Guarantee");
				return _Attributes.Guarantee;
			}
			set
			{
				_Attributes.Guarantee = SetAttrribute(_Attributes.Guarantee, value); ;
			}

		}

		public Double DeliveryTime
		{
			get
			{
				CheckAttributes("DeliveryTime");
				return _Attributes.DeliveryTime;
			}
			set
			{
				_Attributes.DeliveryTime = SetAttrribute(_Attributes.DeliveryTime, value); ;
			}

		}

		public Double PiecesInPackage
		{
			get
			{
				CheckAttributes("PiecesInPackage");
				return _Attributes.PiecesInPackage;
			}
			set
			{
				_Attributes.PiecesInPackage = SetAttrribute(_Attributes.PiecesInPackage, value); ;
			}

		}

		public Boolean AlwaysSeparatePack
		{
			get
			{
				CheckAttributes("AlwaysSeparatePack");
				return _Attributes.AlwaysSeparatePack;
			}
			set
			{
				_Attributes.AlwaysSeparatePack = SetAttrribute(_Attributes.AlwaysSeparatePack, value); ;
			}

		}

		public Boolean AllInOnePack
		{
			get
			{
				CheckAttributes("AllInOnePack");
				return _Attributes.AllInOnePack;
			}
			set
			{
				_Attributes.AllInOnePack = SetAttrribute(_Attributes.AllInOnePack, value); ;
			}

		}

		/// <summary>
		/// Date1 to Date3 and Number1 to Number5 carry ExchangeAttrs(true), unlike the product
		/// properties above them.
		/// </summary>
		[ExchangeAttrs(true)]
		public DateTime Date1
		{
			get
			{
				CheckAttributes("Date1");
				return _Attributes.Date1;
			}
			set
			{
				_Attributes.Date1 = SetAttrribute(_Attributes.Date1, value);
			}
		}

		[ExchangeAttrs(true)]
		public DateTime Date2
		{
			get
			{
				CheckAttributes("Date2");
				return _Attributes.Date2;
			}
			set
			{
				_Attributes.Date2 =SetAttrribute(_Attributes.Date2, value);
			}
		}
		[ExchangeAttrs(true)]
		public DateTime Date3
		{
			get
			{
				CheckAttributes("Date3");
				return _Attributes.Date3;
			}
			set
			{
				_Attributes.Date3 = SetAttrribute(_Attributes.Date3, value);
			}
		}
		[ExchangeAttrs(true)]
		public Double Number1
		{
			get
			{
				CheckAttributes("Number1");
				return _Attributes.Number1;
			}
			set
			{
				_Attributes.Number1 = SetAttrribute(_Attributes.Number1, value);
			}
		}
		[ExchangeAttrs(true)]
		public Double Number2
		{
			get
			{
				CheckAttributes("Number2");
				return _Attributes.Number2;
			}
			set
			{
				_Attributes.Number2 = SetAttrribute(_Attributes.Number2, value);
			}
		}
		[ExchangeAttrs(true)]
		public Double Number3
		{
			get
			{
				CheckAttributes("Number3");
				return _Attributes.Number3;
			}
			set
			{
				_Attributes.Number3 = SetAttrribute(_Attributes.Number3, value);
			}
		}
		[ExchangeAttrs(true)]
		public Double Number4
		{
			get
			{
				CheckAttributes("Number4");
				return _Attributes.Number4;
			}
			set
			{
				_Attributes.Number4 = SetAttrribute(_Attributes.Number4, value);
			}
		}
		[ExchangeAttrs(true)]
		public Double Number5
		{
			get
			{
				CheckAttributes("Number5");
				return _Attributes.Number5;
			}
			set
			{
				_Attributes.Number5 = SetAttrribute(_Attributes.Number5, value);
			}
		}
		public ProductBaseLangAttrsCollection ProductBaseLangAttrs
		{
			get
			{
				// Built lazily under the name "ProductBaseLangAttrs", the same name
				// GetPropertiesState uses for the collection's save infos; later reads return the
				// same instance.
				if (_ProductBaseLangAttrs == null)
					_ProductBaseLangAttrs = new ProductBaseLangAttrsCollectionForProductBase(_BusinessCore, "ProductBaseLangAttrs", this);
				return _ProductBaseLangAttrs;
			}
		}

		/// <summary>
		/// Order matters: the product's own attributes are saved first, then the active-language
		/// row, then the whole language collection. Only children that are already loaded are
		/// touched, because the fields are tested rather than the lazy properties.
		/// </summary>
		protected override void SaveAttrs(Boolean CheckVersion)
		{
			base.SaveAttrs(CheckVersion);

			if (_SelectedProductLangAttrs != null)
				_SelectedProductLangAttrs.Save(CheckVersion);

			if (_ProductBaseLangAttrs != null)
			{
				// When an import with a PreserveLanguages list is active, force-deleted language
				// rows are restored before SaveCollection runs, so that the save does not delete
				// them.
				if (_BusinessCore.SpecialProductImport != null && _BusinessCore.SpecialProductImport.PreserveLanguages != null)
				{
					this.importPreserveLanguages();
				}	
				this.ProductBaseLangAttrs.SaveCollection();
			}
		}

		/// <summary>
		/// Restores force-deleted language rows whose language UniqueID appears in the import's
		/// PreserveLanguages list. Nothing happens for a newly inserted product or for one being
		/// deleted or force-deleted. For example, with PreserveLanguages {"A"} and force-deleted
		/// rows for languages A and B, only the A row gets ResetDeleted and the B row stays marked.
		/// Rows without a Language and rows in any other save state are left as they are.
		/// </summary>
		private void importPreserveLanguages()
		{
			if (SaveState == EnumSaveState.INSERTED)
				return;
			if (SaveState != EnumSaveState.DELETED && SaveState != EnumSaveState.FORCEDELETED) 
			{
				foreach (ProductBaseLangAttrs item in this._ProductBaseLangAttrs)
				{
					bool preserveLang = false;
					if (item.SaveState == EnumSaveState.FORCEDELETED && item.Language != null) 
					{
						// Linear scan over the configured strings; the break stops at the first
						// match, so duplicates in the list change nothing.
						foreach (string PreserveLang in _BusinessCore.SpecialProductImport.PreserveLanguages)
						{
							if (item.Language.UniqueID == PreserveLang) 
							{
								preserveLang = true;
								break;
							}
						}
					}
					if (preserveLang) 
					{
						item.ResetDeleted();
					}
				}
			}
		}

		/// <summary>
		/// Starts from the base state and sets UPDATED if the active-language row or the language
		/// collection reports anything other than UNCHANGED, so a change in a child marks the
		/// product as changed. For example, an unchanged product whose collection holds one edited
		/// row returns UPDATED.
		/// </summary>
		protected override EnumSaveState GetPropertiesState()
		{
			EnumSaveState state = base.GetPropertiesState();

			if (WriteSinglePropertyToSaveInfos(_SelectedProductLangAttrs, "SelectedProductLangAttrs") != EnumSaveState.UNCHANGED)
				state = EnumSaveState.UPDATED;

			if (WriteCollectionToSaveInfos(_ProductBaseLangAttrs, "ProductBaseLangAttrs") != EnumSaveState.UNCHANGED)
				state = EnumSaveState.UPDATED;

			return state;
		}

		public ProductBaseLangAttrs SelectedProductLangAttrs
		{
			get
			{
				// With no active language there is nothing to select, so null is returned here
				// before SetLangAttrs could throw EActiveLanguageNotSet.
				if (_BusinessCore.ActiveLanguage == null)
					return null;
				else
				{
					//Pokud podle selectedCategoryLangAttrs zjistim, ze se jedna o jiny jazyk nez je aktivni v businesscore
					// zavolam SetLangAttrs pro zobrazeni spravnych hodnot pro dany jazyk
					if (_SelectedProductLangAttrs == null || _SelectedProductLangAttrs.IDLanguage != _BusinessCore.ActiveLanguage.IDLanguage)
					{
						SetLangAttrs(_BusinessCore.ActiveLanguage);
					}
					// Null means no row could be loaded for the active language; each later read
					// tries the load again, because the null check above fires again.
					return _SelectedProductLangAttrs;
				}
			}
			// Code in this assembly can inject a row directly. The getter repeats the language
			// check on the next read and reloads if the languages differ.
			internal set
			{
				_SelectedProductLangAttrs = value;
			}
		}

		public ProductBaseLangAttrs DefaultProductLangAttrs
		{
			get
			{
				// A failed load leaves the field null, so the next read calls SetDefaultLangAttrs
				// again.
				if (_DefaultProductLangAttrs == null)
					SetDefaultLangAttrs(_BusinessCore.GetDefaultLanguage());
				return _DefaultProductLangAttrs;
			}
			internal set
			{
				_DefaultProductLangAttrs = value;
			}
		}

		/// <summary>
		/// Pro dany jazyk vrati objekt ProductBaseLangAttrs, v pripade kdy je jazyk neplatny, 
		/// vrati jazyk defaultni.
		/// </summary>
		/// <param name="idlanguage">ID pozadovaneho jazyka.</param>
		public ProductBaseLangAttrs GetLangAttrs(int idlanguage)
		{
			// Reading the ProductBaseLangAttrs property creates the collection if needed. When
			// neither the requested language nor the default language has a row, the result is
			// null.
			ProductBaseLangAttrs plgattrs = this.ProductBaseLangAttrs.FindValueByLanguage(idlanguage);
			if (plgattrs == null)
			{
				// Fallback example: asking for language 7 on a product that has rows only for the
				// default language returns the default row.
				plgattrs = this.ProductBaseLangAttrs.FindValueByLanguage(_BusinessCore.GetDefaultLanguageID());
			}
			return plgattrs;
		}

				/// <summary>
		/// Vraci stav nactene SWC LangAttrs. Pokud je tento objekt NULL pak je vracen stav EnumSaveState.UNCHANGED.
		/// </summary>
		public EnumSaveState GetLangAttrsState()
		{
			if (_ProductBaseLangAttrs == null)
				return EnumSaveState.UNCHANGED;
			else
				return _ProductBaseLangAttrs.GetTotalSaveState();
		}

		/// <summary>
		/// Loads the row for the given language in two steps. It first tries object data already
		/// loaded with the product under a property path. If that gave nothing for this language,
		/// it then loads from the database by this product and language. Load exceptions leave the
		/// field null instead of propagating.
		/// </summary>
		private void SetLangAttrs(Language language)
		{
			if (_BusinessCore.ActiveLanguage != null)
			{
				if (_SelectedProductLangAttrs == null || _SelectedProductLangAttrs.IDLanguage != language.IDLanguage)
				{
					// Builds the property path. An empty path gives "SelectedProductLangAttrs"; a
					// path "Item" gives "Item.SelectedProductLangAttrs".
					String thisPName = GetThisPropertyName();
					thisPName = thisPName == String.Empty
						? "SelectedProductLangAttrs"
						: thisPName + ".SelectedProductLangAttrs";
					if (IsExistsPropertyObjectData(thisPName))
					{
						try
						{
							_SelectedProductLangAttrs = new ProductBaseLangAttrs(_BusinessCore, _ObjectData, thisPName);
						}
						catch (Misc.Exceptions.EPrimaryKeyIsNull)
						{
							// A null primary key means the preloaded data has no row. If that data
							// was loaded for the requested language (a match on _ObjectDataLang or
							// on _ObjectData.IDLanguage, where -1 never matches), the method
							// returns null and skips the database lookup.
							_SelectedProductLangAttrs = null;
							if ((_ObjectDataLang != -1 && _ObjectDataLang == language.IDLanguage) ||
								(_ObjectData.IDLanguage != -1 && _ObjectData.IDLanguage == language.IDLanguage))
								return;
						}
					}
					// Reached when there was no preloaded data, when it yielded a row for another
					// language, or when its language did not match the request.
					if (_SelectedProductLangAttrs == null || _SelectedProductLangAttrs.IDLanguage != language.IDLanguage)
					{
						try
						{
							// Missing-row and not-inserted exceptions become a null result, so
							// readers of SelectedProductLangAttrs get null rather than an
							// exception.
							_SelectedProductLangAttrs = new ProductBaseLangAttrs(_BusinessCore, this, language, false);
						}
						catch (Misc.Exceptions.EObjectNotInserted) { _SelectedProductLangAttrs = null; }
						catch (Misc.Exceptions.EdbItmNotExists) { _SelectedProductLangAttrs = null; }
					}
				}
			}
			else
				throw new Misc.Exceptions.EActiveLanguageNotSet();
		}

		/// <summary>
		/// Uses the same two sources as SetLangAttrs for the default language, under the name
		/// "DefaultProductBaseLangAttrs" (for example "Item.DefaultProductBaseLangAttrs"). Unlike
		/// SetLangAttrs, it queries the database only when the preloaded data lacks that property;
		/// a null key in preloaded data leaves the field null with no database fallback. It throws
		/// EActiveLanguageNotSet when the core has no default language.
		/// </summary>
		private void SetDefaultLangAttrs(Language language)
		{
			if (_BusinessCore.GetDefaultLanguage() != null)
			{
				if (_DefaultProductLangAttrs == null || _DefaultProductLangAttrs.IDLanguage != language.IDLanguage)
				{
					String thisPName = GetThisPropertyName();
					thisPName = thisPName == String.Empty
						? "DefaultProductBaseLangAttrs"
						: thisPName + ".DefaultProductBaseLangAttrs";
					if (IsExistsPropertyObjectData(thisPName))
					{
						try
						{
							_DefaultProductLangAttrs = new ProductBaseLangAttrs(_BusinessCore, _ObjectData, thisPName);
						}
						catch (Misc.Exceptions.EPrimaryKeyIsNull)
						{
							_DefaultProductLangAttrs = null;
						}
					}
					else
					{
						try
						{
							_DefaultProductLangAttrs = new ProductBaseLangAttrs(_BusinessCore, this, language, false);
						}
						catch (Misc.Exceptions.EObjectNotInserted) { _DefaultProductLangAttrs = null; }
						catch (Misc.Exceptions.EdbItmNotExists) { _DefaultProductLangAttrs = null; }
					}
				}
			}
			else
				throw new Misc.Exceptions.EActiveLanguageNotSet();
		}

		/// <summary>
		/// Base-class code that uses Attributes works on the same holder the property accessors
		/// read and write.
		/// </summary>
		protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes
		{
			get
			{
				return _Attributes;
			}
		}

		/// <summary>
		/// Loads by primary key. The other public constructors build the object from preloaded
		/// object data under a property path or from an ObjectAttributes instance; all of them
		/// delegate to the base class.
		/// </summary>
		public ProductBase(BusinessCore inBusinessCore, int PrimaryKey)
			: base(inBusinessCore, PrimaryKey) 
		{ }

		public ProductBase(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property)
			: base(inBusinessCore, Data, Property) 
		{ }

		public ProductBase(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectAttributes objAttrs)
			: base(inBusinessCore, objAttrs) 
		{ }
		// Pouzit pokud objekt vznika novy. Nenacita z databaze zadny objekt
		// Jedine kde bych mohl pouzit toto konstr je pokud budu delat nejakej import kategorii.
		// Jinak by se mel vzdycky objekt nacitat z databaze
		internal ProductBase(BusinessCore inBusinessCore)
			: base(inBusinessCore) { }


		/// <summary>
		/// Names the MicroCore module that backs this object type.
		/// </summary>
		protected override Quaretix.InShop.MicroCore.BaseModule Get_Module()
		{
			return _BusinessCore.MicroCore.Catalogue.Products.ProductBase;
		}

	}
}
namespace Quaretix.InShop.BusinessLayer {
	using System;
	using BDyn = Quaretix.InShop.BusinessLayer.DynSql;

    /// <summary>
    /// Product list whose filter properties each keep one constraint in both ViewFilter and
    /// DynamicSql and remember the last value assigned; the sub-query helpers return page
    /// collections linked by product or level ID.
    /// </summary>
    public class ProductCollection: BasicCollection {
		private SubQueryPageCollection queryCollectionLang = null;
		private int _IDQueryLanguage = int.MinValue;

		public ProductCollection(BusinessCore inpBussinessCore, String Name) : base(inpBussinessCore, Name) { }
		public ProductCollection(BusinessCore inpBussinessCore, String Name, BaseBusinessObject Owner) : base(inpBussinessCore, Name, Owner) { }
		public ProductCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
		private void ReadProductProperties(int PageID) {
		}

		private BDyn.DynSql GetDynamicSql(Type CollectionType, String Name, int[] PrimaryKeys) {
			return new BDyn.DynSql(_BusinessCore.Config, CollectionType.Name, _BusinessCore.UserSession.IDAccount, int.MinValue, _BusinessCore.ActiveLanguage==null ? 0 : _BusinessCore.ActiveLanguage.IDLanguage);
		}

		/// <summary>
		/// Each call creates a new sub-query collection over ProductPropertyRefinementCollection
		/// linked by "idproduct"; unlike QueryCollectionLang, the result is not cached.
		/// </summary>
		public SubQueryPageCollection GetProperties() {
			return new SubQueryPageCollection(this, typeof(ProductPropertyRefinementCollection), "idproduct");
		}

		public SubQueryPageCollection GetComponents() {
			return new SubQueryPageCollection(this, typeof(SelectedComponentCollection), "idproduct");
		}

		public int IDQueryLanguage {
			get { return _IDQueryLanguage; }
			set { _IDQueryLanguage = value; }
		}

		public SubQueryPageCollection QueryCollectionLang {
			get {
				// Created on first read and reused after that.
				if (queryCollectionLang == null)
					queryCollectionLang = new SubQueryPageCollection(this, typeof(LevelLangAttrsCollection), "IDLevel");
				return queryCollectionLang;
			}
		}

		private int ProductLangID = int.MinValue;
		private SubQueryPageCollection _ProductLangAttrs = null;
		public SubQueryPageCollection GetProductLangs(int IDProduct)
		{
			if ((_ProductLangAttrs != null) && (ProductLangID == IDProduct))
				return _ProductLangAttrs;
			else
			{
				_ProductLangAttrs = new SubQueryPageCollection(this, typeof(LevelLangAttrsCollection) , "IDLevel");
				BDyn.WhereFilterValue WFVal = _ProductLangAttrs.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDLanguage"));
				WFVal.Value = IDProduct;
				WFVal.CompareOperator = BDyn.EnumCompareOperator.ISEQUAL;

				return _ProductLangAttrs;
			}
		}

		private String _StartsWith = String.Empty;

		public String StartsWith {
			get {
				return _StartsWith;
			}
			// A non-empty value becomes a LIKE prefix pattern: "drill" becomes "drill%".
			// IsAppliedConstr first looks for an existing LIKE filter on ProductName, so setting
			// the property twice rewrites one filter instead of stacking two. Null or empty
			// removes the filter from both filter roots. The stored value keeps no % sign.
			set {
				BDyn.WhereFilterValue tfv;
				if (value != String.Empty && value != null)
				{
					// URCENO JEN PRO FULLTEXTOVE HLEDANI VE VIEWERU! ostatni se chova viz. dot. pozn.
					if ((tfv = this.ViewFilter.FilterRoot.IsAppliedConstr("ProductName", BDyn.EnumCompareOperator.LIKE)) == null)
						tfv = this.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("ProductName"));
					tfv.CompareOperator = BDyn.EnumCompareOperator.LIKE;
					tfv.Value = value + "%";

					//POZOR: pokud bude prochazet view kolekce rest view pres sestaveni DM (kdy se vola metoda generedatamodel pro kolekci, tak se budou provadet filtry pro 
					//viewy zadane jen do DynSql objektu ViewFilter!!! bez duplikace do hlavniho DM objektu. Toto ma za nasledek, kdyz se bude volat view Collection.Add, tak u behu 
					//GenereteDataModel se dojde k tomu, ze objekt se bude vkladat s ne natazenymi techto hodnotami
					if ((tfv = this.DynamicSql.FilterRoot.IsAppliedConstr("ProductName",BDyn.EnumCompareOperator.LIKE)) == null)
						tfv = this.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("ProductName"));
					tfv.CompareOperator = BDyn.EnumCompareOperator.LIKE;
					tfv.Value = value + "%";
				}
				else
				{
					if ((tfv = this.ViewFilter.FilterRoot.IsAppliedConstr("ProductName",BDyn.EnumCompareOperator.LIKE)) != null)
						this.ViewFilter.FilterRoot.RemoveFilterValue(tfv);
					if ((tfv = this.DynamicSql.FilterRoot.IsAppliedConstr("ProductName",BDyn.EnumCompareOperator.LIKE)) != null)
						this.DynamicSql.FilterRoot.RemoveFilterValue(tfv);
				}
				_StartsWith = value;
			}
		}
		private String _CatNumStartsWith = String.Empty;
		public String CatalogueNumberStartsWith {
			get {
				return _CatNumStartsWith;
			}
			// Works like StartsWith, but on the ProductCatalogueNumber constraint; for example
			// "AB-1" filters on "AB-1%".
			set {
				BDyn.WhereFilterValue tfv;
				if (value != String.Empty && value != null)
				{
					// URCENO JEN PRO FULLTEXTOVE HLEDANI VE VIEWERU! ostatni se chova viz. dot. pozn.
					if ((tfv = this.ViewFilter.FilterRoot.IsAppliedConstr("ProductCatalogueNumber",BDyn.EnumCompareOperator.LIKE)) == null)
						tfv = this.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("ProductCatalogueNumber"));
					tfv.CompareOperator = BDyn.EnumCompareOperator.LIKE;
					tfv.Value = value + "%";

					if ((tfv = this.DynamicSql.FilterRoot.IsAppliedConstr("ProductCatalogueNumber", BDyn.EnumCompareOperator.LIKE)) == null)
						tfv = this.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("ProductCatalogueNumber"));
					tfv.CompareOperator = BDyn.EnumCompareOperator.LIKE;
					tfv.Value = value + "%";
				}
				else
				{
					if ((tfv = this.ViewFilter.FilterRoot.IsAppliedConstr("ProductCatalogueNumber",BDyn.EnumCompareOperator.LIKE)) != null)
						this.ViewFilter.FilterRoot.RemoveFilterValue(tfv);
					if ((tfv = this.DynamicSql.FilterRoot.IsAppliedConstr("ProductCatalogueNumber",BDyn.EnumCompareOperator.LIKE)) != null)
						this.DynamicSql.FilterRoot.RemoveFilterValue(tfv);
				}
				_CatNumStartsWith = value;
			}
		}

		private bool _ShowUnSorted = false;
		public bool ShowUnSorted {
			get {
				return _ShowUnSorted;
			}
			// True adds a NOTDEFINED UnSorted constraint with an empty value to both filter roots,
			// reusing any filter already applied; false removes it from both.
			set {
				BDyn.WhereFilterValue tfv;
				if (value) // constraint se v sql pri generovani prevede na spravnou podminku
				{
					if ((tfv = this.ViewFilter.FilterRoot.IsAppliedConstr("UnSorted",BDyn.EnumCompareOperator.NOTDEFINED)) == null)
						tfv = this.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("UnSorted"));
					tfv.CompareOperator = BDyn.EnumCompareOperator.NOTDEFINED;
					tfv.Value = string.Empty;

					if ((tfv = this.DynamicSql.FilterRoot.IsAppliedConstr("UnSorted", BDyn.EnumCompareOperator.NOTDEFINED)) == null)
						tfv = this.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("UnSorted"));
					tfv.CompareOperator = BDyn.EnumCompareOperator.NOTDEFINED;
					tfv.Value = string.Empty;
				}
				else
				{
					if ((tfv = this.ViewFilter.FilterRoot.IsAppliedConstr("UnSorted",BDyn.EnumCompareOperator.NOTDEFINED)) != null)
						this.ViewFilter.FilterRoot.RemoveFilterValue(tfv);
					if ((tfv = this.DynamicSql.FilterRoot.IsAppliedConstr("UnSorted",BDyn.EnumCompareOperator.NOTDEFINED)) != null)
						this.DynamicSql.FilterRoot.RemoveFilterValue(tfv);
				}
				_ShowUnSorted = value;
			}
		}

		private bool _ShowChangedAndNotSent = false;
		public bool ShowChangedAndNotSent {
			get {
				return _ShowChangedAndNotSent;
			}
			// True adds a NONEQUAL-to-1 filter on the ChangedAndNotSend constraint to both filter
			// roots, reusing an existing filter when true is set again; false removes it from
			// both.
			set {
				BDyn.WhereFilterValue tfv;
				if (value)
				{
					if ((tfv = this.ViewFilter.FilterRoot.IsAppliedConstr("ChangedAndNotSend", BDyn.EnumCompareOperator.NONEQUAL)) == null)
						tfv = this.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("ChangedAndNotSend"));
					tfv.CompareOperator = BDyn.EnumCompareOperator.NONEQUAL;
					tfv.Value = 1;

					if ((tfv = this.DynamicSql.FilterRoot.IsAppliedConstr("ChangedAndNotSend", BDyn.EnumCompareOperator.NONEQUAL)) == null)
						tfv = this.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("ChangedAndNotSend"));
					tfv.CompareOperator = BDyn.EnumCompareOperator.NONEQUAL;
					tfv.Value = 1;
				}
				else
				{
					if ((tfv = this.ViewFilter.FilterRoot.IsAppliedConstr("ChangedAndNotSend", BDyn.EnumCompareOperator.NONEQUAL)) != null)
						this.ViewFilter.FilterRoot.RemoveFilterValue(tfv);
					if ((tfv = this.DynamicSql.FilterRoot.IsAppliedConstr("ChangedAndNotSend", BDyn.EnumCompareOperator.NONEQUAL)) != null)
						this.DynamicSql.FilterRoot.RemoveFilterValue(tfv);
				}
				_ShowChangedAndNotSent = value;
			}
		}

    }

	/// <summary>
	/// Adds no members; it is a separate collection type with the same constructors as
	/// ProductCollection.
	/// </summary>
	public class SearchProductCollection : ProductCollection
	{
		public SearchProductCollection(BusinessCore inpBussinessCore, String Name) : base(inpBussinessCore, Name) { }
		public SearchProductCollection(BusinessCore inpBussinessCore, String Name, BaseBusinessObject Owner) : base(inpBussinessCore, Name, Owner) { }
		public SearchProductCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

	}

	/// <summary>
	/// Products of one owner object, with an end-price lookup per currency and a refresh that also
	/// clears related cached collections.
	/// </summary>
	public class ProductCollectionInLevel : ProductCollection
	{
		private PriceCollection _EndPrices = null;
		private int IDCurrencyForEndPrice = int.MinValue;

		public ProductCollectionInLevel(BusinessCore inpBussinessCore, String Name, BaseBusinessObject Owner) : base(inpBussinessCore, Name, Owner) { }
		public ProductCollectionInLevel(BasicCollection ParentCollection) : base(ParentCollection) { }
		/// <summary>
		/// Builds a ProductPricesForLevel collection for this collection's parent object. It is
		/// filtered to the given currency by IDSelectedCurrency equality and narrowed further by
		/// the OnlyEndPrices constraint.
		/// </summary>
		public PriceCollection GetEndPrices(int IDCurrency)
		{
			if (_EndPrices == null || IDCurrency != IDCurrencyForEndPrice) 
			{
				_EndPrices = new ProductPricesForLevel(_BusinessCore, "ProductPricesForLevel", this.ParentObject);
				BDyn.WhereFilterValue WFV = _EndPrices.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDSelectedCurrency"));
				WFV.CompareOperator = BDyn.EnumCompareOperator.ISEQUAL;
				WFV.Value = IDCurrency;
				WFV = _EndPrices.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("OnlyEndPrices"));
			}
			return _EndPrices;
		}

		/// <summary>
		/// Evicts cached collections that hold VATRate, CountryVATRate, Price, Inlevels or
		/// ProductBaseLangAttrs items, matched by each type's full name from ToString, and then
		/// runs the base refresh.
		/// </summary>
		public override void Refresh()
		{
			BasicCollection.RemoveFromCacheBySubitemType(typeof(VATRate).ToString(), _BusinessCore);
			BasicCollection.RemoveFromCacheBySubitemType(typeof(CountryVATRate).ToString(), _BusinessCore);
			BasicCollection.RemoveFromCacheBySubitemType(typeof(Price).ToString(), _BusinessCore);
			BasicCollection.RemoveFromCacheBySubitemType(typeof(Inlevels).ToString(), _BusinessCore);
			BasicCollection.RemoveFromCacheBySubitemType(typeof(ProductBaseLangAttrs).ToString(), _BusinessCore);
			base.Refresh();
		}
	}


}
namespace Quaretix.InShop.BusinessLayer {
    using System;
    using System.Reflection;

    using Quaretix.InShop.Misc.Exceptions;


	/// <summary>
	/// Attribute holder for one lump postage price per postage interval and country, with IDRow as
	/// the primary key. All five fields start at int.MinValue; the two doubles hold it converted,
	/// -2147483648.0.
	/// </summary>
	public class PostageIntervalLumpPriceToCountryAttributes : Quaretix.InShop.MicroCore.BaseAttributes {
		public override int GetPrimaryKey() {
			return IDRow;
		}
		public override void SetPrimaryKey(int Value) {
			IDRow = Value;
		}
		// Attributy
		public int IDRow = int.MinValue;
		public Double Price = int.MinValue;
		public Double PriceWithVAT = int.MinValue;
		public int IDCountry = int.MinValue;
		public int IDPostageInterval = int.MinValue;
	}
	/// <summary>
	/// Business object for that price row. The country and interval IDs have no public setters;
	/// they change only through the internal navigation setters or CreateNew.
	/// </summary>
	public class PostageIntervalLumpPriceToCountry : BaseBusinessObject {

		private PostageIntervalLumpPriceToCountryAttributes _Attributes = new PostageIntervalLumpPriceToCountryAttributes();
		private PostageInterval _PostageInterval = null;
		private Country _Country = null;
		// atributy
		public int IDRow {
			get {
				return _Attributes.IDRow;
			}
		}
		[ExchangeAttrs(true)]
		public Double Price {
			get {
				CheckAttributes("Price");
				return _Attributes.Price;
			}
			set {
				_Attributes.Price = SetAttrribute(_Attributes.Price, value);
			}
		}
		[ExchangeAttrs(true)]
		public Double PriceWithVAT {
			get {
				CheckAttributes("PriceWithVAT");
				return _Attributes.PriceWithVAT;
			}
			set {
				_Attributes.PriceWithVAT = SetAttrribute(_Attributes.PriceWithVAT, value);
			}
		}
		public int IDCountry {
			get {
				CheckAttributes("IDCountry");
				return _Attributes.IDCountry;
			}
		}
		public int IDPostageInterval {
			get {
				CheckAttributes("IDPostageInterval");
				return _Attributes.IDPostageInterval;
			}
		}
		public PostageInterval PostageInterval {
			get {
				// Resolves the interval through GetPropertyValue from the cached object and
				// IDPostageInterval, and stores the result back so later reads can reuse it.
				return _PostageInterval = (PostageInterval) GetPropertyValue("PostageInterval", _PostageInterval, IDPostageInterval);
			}
			internal set {
				// SetProperty updates both the object and, through the ref, the stored foreign
				// key; a null value writes int.MinValue as the key.
				_PostageInterval = (PostageInterval) SetProperty(_PostageInterval, value, ref _Attributes.IDPostageInterval, value == null ? int.MinValue : value.IDPostageInterval);
			}
		}
		[ExchangeAttrs(true)]
		public Country Country {
			get {
				return _Country = (Country) GetPropertyValue("Country", _Country, IDCountry);
			}
			internal set {
				// Same pattern as PostageInterval, writing the country key into IDCountry.
				_Country = (Country) SetProperty(_Country, value, ref _Attributes.IDCountry, value == null ? int.MinValue : value.IDCountry);
			}
		}

		public PostageIntervalLumpPriceToCountry(BusinessCore inBusinessCore, int PrimaryKey): base(inBusinessCore, PrimaryKey) {}

		/// <summary>
		/// Loads the single row that matches both foreign key columns, intIDPostageInterval and
		/// intIDCountry.
		/// </summary>
		public PostageIntervalLumpPriceToCountry(BusinessCore inBusinessCore, int IDPostageInterval, int IDCountry): base(inBusinessCore) {
			LoadByForeignKeys(new String [] { "intIDPostageInterval", "intIDCountry" }, new object[] { IDPostageInterval, IDCountry });
		}

		public PostageIntervalLumpPriceToCountry(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property)
			: base(inBusinessCore, Data, Property) 
		{ }
		// Pouzit pokud objekt vznika novy. Nenacita z databaze zadny objekt
		// Jedine kde bych mohl pouzit toto konstr je pokud budu delat nejakej import kategorii.
		// Jinak by se mel vzdycky objekt nacitat z databaze
		internal PostageIntervalLumpPriceToCountry(BusinessCore inBusinessCore)
			: base(inBusinessCore) { }
		/// <summary>
		/// Finds the row for an interval and a country, or prepares a new one. Null arguments throw
		/// ENullObject. When both parents have keys, a missing row either becomes a new object or
		/// rethrows EdbItmNotExists, depending on CreateNewIfNotExists. When either parent key is
		/// int.MinValue, no lookup is made: for example, a saved interval with key 5 and an unsaved
		/// country give a new object, or EObjectNotInserted if creation is not allowed.
		/// </summary>
		internal PostageIntervalLumpPriceToCountry(BusinessCore inBusinessCore, PostageInterval inPostageInterval,
			Country inCountry, bool CreateNewIfNotExists)
			: base(inBusinessCore)
		{
			if (inPostageInterval == null || inCountry == null)
				throw new Misc.Exceptions.ENullObject();

			if (inPostageInterval.PrimaryKey != int.MinValue && inCountry.PrimaryKey != int.MinValue)
			{
				
				try
				{
					LoadByForeignKeys(new String[] { "intIDPostageInterval", "intIDCountry" },
						new object[] { inPostageInterval.PrimaryKey, inCountry.PrimaryKey });
				}
				catch (Misc.Exceptions.EdbItmNotExists myException)
				{
					if (CreateNewIfNotExists)
						CreateNew(inPostageInterval, inCountry);
					else
						throw myException;
				}
			}
			else if (CreateNewIfNotExists)
				CreateNew(inPostageInterval, inCountry);
			else
				throw new Misc.Exceptions.EObjectNotInserted();

		}
		public PostageIntervalLumpPriceToCountry(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }

		/// <summary>
		/// Links both parents, copies their keys into the attributes (int.MinValue for an unsaved
		/// parent) and sets the save state to INSERTED.
		/// </summary>
		private void CreateNew(PostageInterval inPostageInterval, Country inCountry)
		{
			_Country = inCountry;
			_PostageInterval = inPostageInterval;
			_Attributes.IDCountry = inCountry.PrimaryKey;
			_Attributes.IDPostageInterval = inPostageInterval.PrimaryKey;
			_SaveState = EnumSaveState.INSERTED;
		}
		protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes {
			get {
				return _Attributes;
			}
		}
	}
}
