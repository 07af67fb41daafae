/*
 * Represents one node of the catalogue sales hierarchy (root, department, categorization or
 * category) as a business object. Scalar attributes live in one LevelAttributes record, and
 * per-language texts live in LevelLangAttrs records. Related collections (child levels, ancestors,
 * products, discounts, parameters) are built on first access and bound to this level. Text getters
 * read the active-language record and fall back to the default-language one, and setters create
 * the active-language record on demand. Saving writes the base attributes, then the language
 * collection, then the selected-language record. Hierarchy helpers walk ParentLevels to build
 * names, paths and ancestor lookups, caching partial results in the business core's Container.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Levels;
using Quaretix.InShop.Misc.Exceptions;
using System.IO;
using System.Collections.Specialized;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.BusinessLayer
{
    //! Informace o třídě prodavatelného zboží.
    /*! Prodavatelné zboží je klasifikováno do různých prodejních skupin. Každá skupina má definované vlastní dodatečné atributy.
     */ 
	public class Level: ISObjectBase, ILanguageDependant
	{
		/// <summary>
		/// These lowercase names are compared with Property.ToLower() in GetPictureGuid,
		/// SetPictureGuid and GetPictureType, so they must stay lowercase. The "Pictures", "Thumbs"
		/// and "Banners-&lt;code&gt;" names produced by GetPictureInfos lower-case to these values.
		/// BANNERS_PROPERTY also forms the "banners-&lt;language code&gt;" folder name in
		/// BannerPath.
		/// </summary>
		private const string PICTURES_PROPERTY = "pictures";
		private const string THUMBS_PROPERTY = "thumbs";
		private const string BANNERS_PROPERTY = "banners";

		/// <summary>
		/// Collection of sublevels.
		/// </summary>
		private LevelCollection _ChildLevels;
		/// <summary>
		/// Backing fields for collections that the matching property getters create on first access
		/// and then return unchanged on every later access.
		/// </summary>
		private SearchingPropertyForLevelCollection _SearchingPropertyForLevels;
		private LevelLangAttrsCollection _LevelLangAttrs;
		/// <summary>
		/// Record for the active language. SetLangAttrs replaces it whenever its IDLanguage differs
		/// from the active language. The text setters also assign it directly through
		/// AddNewLanguageAttrs.
		/// </summary>
		private LevelLangAttrs _SelectedLevelLangAttrs;
		/// <summary>
		/// Not created lazily: stays null unless something assigns it through the private
		/// LevelPropertyRefinements setter.
		/// </summary>
		private LevelPropertyRefinementCollection _LevelPropertyRefinements;
		private SearchProductCollection _SearchProducts;
		private SearchSelectedProductCollection _SearchSelectedProducts;
		private LevelParentCollection _ParentLevelCollection;
		/// <summary>
		/// Cache the ancestors found by Department and Categorization. Null means none found yet,
		/// so the next access searches ParentLevels again.
		/// </summary>
		private Level _Department;
		private Level _Categorization;
		private ParamCollectionInLevel _ParamsInLevel;

        /// <summary>
        /// Item's level attributes.
        /// </summary>
        private LevelAttributes _Attributes = new LevelAttributes();

        #region inPrimaryKey
        /// <summary>
        /// Object's Primarky key.
        /// </summary>
        public int IDLevel
		{
			// Unlike the other attribute getters, this one reads the key without calling
			// CheckAttributes.
			get{ return _Attributes.IDLevel;}
		}
		#endregion
		#region inType
        /// <summary>
        /// Group type.
        /// </summary>
        [ExchangeAttrs(true)]
		public short Type
		{
			// Each attribute getter calls CheckAttributes with its own property name before
			// reading the field. Each setter passes the old and new value to SetAttrribute and
			// stores whatever that call returns.
			get{ CheckAttributes("Type"); return _Attributes.Type;}
			set{ _Attributes.Type = SetAttrribute(_Attributes.Type, value);}
		}
		#endregion
		#region inOrdering
        /// <summary>
        /// Ordering number used for sorting.
        /// </summary>
        [ExchangeAttrs(true)]
		public int Ordering
		{
			get{ CheckAttributes("Ordering"); return _Attributes.Ordering;}
			set{ _Attributes.Ordering = SetAttrribute(_Attributes.Ordering, value);}
		}
		#endregion
		#region inThumbnail
        /// <summary>
        /// On filesystem placed Thumbnail path.
        /// </summary>
        [ExchangeAttrs(true)]
		public string Thumbnail
		{
			get{ CheckAttributes("Thumbnail"); return _Attributes.Thumbnail;}
			set{ _Attributes.Thumbnail = SetAttrribute(_Attributes.Thumbnail, value);}
		}
		#endregion
		#region inIDThumbnail
        /// <summary>
        /// File ID of the Thumbnail.
        /// </summary>
		public string IDThumbnail
		{
			get{ CheckAttributes("IDThumbnail"); return _Attributes.IDThumbnail;}
			set{ _Attributes.IDThumbnail = SetAttrribute(_Attributes.IDThumbnail, value);}
		}
		#endregion
		#region inPicture
        /// <summary>
        /// On filesystem placed Picture path.
        /// </summary>
        [ExchangeAttrs(true)]
		public string Picture
		{
			get{ CheckAttributes("Picture"); return _Attributes.Picture;}
			set{ _Attributes.Picture = SetAttrribute(_Attributes.Picture, value);}
		}
		#endregion
		#region inIDPicture
        /// <summary>
        /// File ID of the Picture.
        /// </summary>
		public string IDPicture
		{
			get{ CheckAttributes("IDPicture"); return _Attributes.IDPicture;}
			set{ _Attributes.IDPicture = SetAttrribute(_Attributes.IDPicture, value);}
		}
		#endregion
		#region inShowLeafProducts
        /// <summary>
        /// If true, then the products are listed on this level.
        /// </summary>
        [ExchangeAttrs(true)]
		public bool ShowLeafProducts
		{
			get{ CheckAttributes("ShowLeafProducts"); return _Attributes.ShowLeafProducts;}
			set{ _Attributes.ShowLeafProducts = SetAttrribute(_Attributes.ShowLeafProducts, value);}
		}
		#endregion
		#region inHidden
        /// <summary>
        /// If is true, then it Level is not visible at the frontend.
        /// </summary>
        [ExchangeAttrs(true)]
		public bool Hidden
		{
			get{ CheckAttributes("Hidden"); return _Attributes.Hidden;}
			set{ _Attributes.Hidden = SetAttrribute(_Attributes.Hidden, value);}
		}
		#endregion
        #region inSaleForbidden
        /// <summary>
        /// True, if selling products from this level is forbidden.
        /// </summary>
        [ExchangeAttrs(true)]
        public bool SaleForbidden
        {
            get { CheckAttributes("SaleForbidden"); return _Attributes.SaleForbidden; }
            set { _Attributes.SaleForbidden = SetAttrribute(_Attributes.SaleForbidden, value); }
        }
        #endregion
		#region inIDParentLevel
        /// <summary>
        /// ID of the higher sale level.
        /// </summary>
		public int IDParentLevel
		{
			// There is no setter. The parent key changes only through the ParentLevel setter or
			// the parent-level constructor, and both keep the cached _ParentLevel object in step
			// with it.
			get{ CheckAttributes("IDParentLevel"); return _Attributes.IDParentLevel;}
		}
		#endregion
		#region inIDPropertyGroup
        /// <summary>
        /// PropertyGroup ID, selects what attributes (that is dynamic additional product properties) are going to be investigated on the product placed on this level.
        /// </summary>
		public int IDPropertyGroup
		{
			// Read-only here. The key is changed through the PropertyGroup setter, which updates
			// the key and the cached object together.
			get{ CheckAttributes("IDPropertyGroup"); return _Attributes.IDPropertyGroup;}
		}
		#endregion
		#region inDate1
        /// <summary>
        /// Date1.
        /// </summary>
        [ExchangeAttrs(true)]
		public System.DateTime Date1
		{
			get{ CheckAttributes("Date1"); return _Attributes.Date1;}
			set{ _Attributes.Date1 = SetAttrribute(_Attributes.Date1, value);}
		}
		#endregion
		#region inDate2
        /// <summary>
        /// Date2.
        /// </summary>
        [ExchangeAttrs(true)]
		public System.DateTime Date2
		{
			get{ CheckAttributes("Date2"); return _Attributes.Date2;}
			set{ _Attributes.Date2 = SetAttrribute(_Attributes.Date2, value);}
		}
		#endregion
		#region inDate3
        /// <summary>
        /// Date3.
        /// </summary>
        [ExchangeAttrs(true)]
		public System.DateTime Date3
		{
			get{ CheckAttributes("Date3"); return _Attributes.Date3;}
			set{ _Attributes.Date3 = SetAttrribute(_Attributes.Date3, value);}
		}
		#endregion
		#region inNumber1
        /// <summary>
        /// Number1.
        /// </summary>
        [ExchangeAttrs(true)]
		public double Number1
		{
			get{ CheckAttributes("Number1"); return _Attributes.Number1;}
			set{ _Attributes.Number1 = SetAttrribute(_Attributes.Number1, value);}
		}
		#endregion
		#region inNumber2
        /// <summary>
        /// Number2.
        /// </summary>
        [ExchangeAttrs(true)]
		public double Number2
		{
			get{ CheckAttributes("Number2"); return _Attributes.Number2;}
			set{ _Attributes.Number2 = SetAttrribute(_Attributes.Number2, value);}
		}
		#endregion
		#region inNumber3
        /// <summary>
        /// Number3.
        /// </summary>
        [ExchangeAttrs(true)]
		public double Number3
		{
			get{ CheckAttributes("Number3"); return _Attributes.Number3;}
			set{ _Attributes.Number3 = SetAttrribute(_Attributes.Number3, value);}
		}
		#endregion
		#region ExPropertyGroup
        /// <summary>
        /// Returns reference to the PropertyGroup object.
        /// </summary>
        /// <returns>PropertyGroup object.</returns>
        public PropertyGroup PropertyGroup
		{
			get
			{
				// Passes the cached object and the current foreign key to GetPropertyValue and
				// caches whatever comes back, so the next read starts from that object.
				return _PropertyGroup = (PropertyGroup)GetPropertyValue("PropertyGroup", _PropertyGroup, IDPropertyGroup);
			}
			set
			{
				// The key field is passed by reference so SetProperty can update it together with
				// the object. A null group supplies int.MinValue as the new key value.
				_PropertyGroup = (PropertyGroup)SetProperty(_PropertyGroup, value, ref _Attributes.IDPropertyGroup,
					value != null ? value.IDPropertyGroup : int.MinValue);
			}
		}
		#endregion
        #region ExParentLevel
        /// <summary>
        /// Parent level.
        /// </summary>
        [ExchangeAttrs(true)]
		public Level ParentLevel
		{
			get
			{ return _ParentLevel = (Level)GetPropertyValue("ParentLevel", _ParentLevel, IDParentLevel);}
			set
			{ _ParentLevel = (Level)SetProperty(_ParentLevel, value, ref _Attributes.IDParentLevel, 
				  value != null ? value.IDLevel : int.MinValue);}
		}

        /// <summary>
        /// Parent level.
        /// </summary>
        private Level _ParentLevel;
        #endregion
        #region ExSubLevels
        /// <summary>
        /// Collection of sublevels.
        /// </summary>
        /// <returns>Collection of sublevels.</returns>
        public LevelCollection ChildLevels
		{
			get
			{
				if(_ChildLevels == null)
				{
					// Built once under the collection name "SubLevels" with this level as owner.
					// CreateSubLevel adds new children into this same instance, so they are
					// visible before they are saved.
					_ChildLevels = new LevelCollection(_BusinessCore, "SubLevels", this);
				}
				return _ChildLevels;
			}
		}

        #endregion
        #region ExSearchingPropertiesForLevel
        /// <summary>
        /// Collection of searching properties of this level.
        /// </summary>
        /// <returns>Collection of searching properties of this level.</returns>
        public SearchingPropertyForLevelCollection SearchingPropertiesForLevel
		{
			get
			{
				// Same lazy pattern; the collection is named "SearchingPropertyForLevel".
				if(_SearchingPropertyForLevels == null) _SearchingPropertyForLevels = new SearchingPropertyForLevelCollection(_BusinessCore, "SearchingPropertyForLevel", this);
				return _SearchingPropertyForLevels;
			}
		}

        #endregion

        /// <summary>
        /// Collection of language dependent level attributes.
        /// </summary>
        /// <returns>Collection of language dependent level attributes.</returns>
        [ExchangeAttrs(true, "Level")]
		public LevelLangAttrsCollection LevelLangAttrs
		{
			get
			{
				if(_LevelLangAttrs == null)
				{
					_LevelLangAttrs = new LevelLangAttrsCollection(_BusinessCore, "LangAttrsForLevel", this);
					// The filter is added only when the collection is first built, restricting it
					// to rows whose SELECTEDLEVELID constraint equals IDLevel as it is at that
					// moment.
					WhereFilterValue LevelID = _LevelLangAttrs.DynamicSql.FilterRoot.AddFilterValue((ConstraintDef)_BusinessCore.Config.Constraints["SELECTEDLEVELID"]);
					LevelID.Value = IDLevel;
					LevelID.CompareOperator = EnumCompareOperator.ISEQUAL;
				}
				return _LevelLangAttrs;
			}
		}

        /// <summary>
        /// Collection of property refinements of this level.
        /// </summary>
        /// <returns>Collection of property refinements of this level.</returns>
        private LevelPropertyRefinementCollection LevelPropertyRefinements
		{
			// Plain field access with no lazy creation, unlike the public collections.
			get{ return _LevelPropertyRefinements;}
			set{ _LevelPropertyRefinements = value;}
		}

		/// <summary>
		/// Collection of discounts of this level.
		/// </summary>
		/// <returns>Collection of discounts of this level.</returns>
		public LevelDiscountCollection Discounts
		{
			get
			{
				// Lazily created discount collection named "LevelDiscounts", owned by this level.
				if(_LevelDiscounts == null)
					_LevelDiscounts = new LevelDiscountCollection(_BusinessCore, "LevelDiscounts", this);
				return _LevelDiscounts;
			}
		}
		public InlevelsCollection Inlevels
		{
			get
			{
				// Inlevels and InlevelsAll share the declared type InlevelsCollection. They are
				// built from different subclasses with different collection names, so each keeps
				// its own cached instance.
				if (_Inlevels == null) 
					_Inlevels = new InlevelsCollectionForLevel(_BusinessCore, "InlevelsForLevel", this);
				return _Inlevels;
			}
		}
		public InlevelsCollection InlevelsAll
		{
			get
			{
				if (_InlevelsAll == null)
					_InlevelsAll = new InlevelsCollectionForLevelAll(_BusinessCore, "InlevelsForLevelAll", this);
				return _InlevelsAll;
			}
		}
		#region ExName
		/// <summary>
		/// The getter tries the active-language record first, then the default-language record,
		/// else returns null. The same fallback is used by every language-dependent text property
		/// below.
		/// </summary>
		public string Name
		{
			get
			{
				// The fallback is decided per record, not per value. If an active-language record
				// exists, its Name is returned even when null or empty, and the default language
				// is not consulted.
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.Name;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.Name;
				else return null;
			}
			set
			{
				// When no active-language record loads, one is created and added to LevelLangAttrs
				// by AddNewLanguageAttrs, so assigning a text can add a new language row to be
				// saved.
				if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
				SelectedLevelLangAttrs.Name = value;
			}
		}
		#endregion

		/// <summary>
		/// Resolves the name from state that is already loaded, without building language objects
		/// where possible. A loaded active record with a non-empty name wins. Otherwise the raw row
		/// column is read directly from _ObjectData.
		/// </summary>
		public string ReadName()
		{
			if (_SelectedLevelLangAttrs != null)
			{
				if (!string.IsNullOrEmpty(_SelectedLevelLangAttrs.Name)) return _SelectedLevelLangAttrs.Name;
				else return Name;
			}
			else
			{
				// readLangAttr returns null when the column is unavailable, so control falls back
				// to the Name property. It returns an empty string for a database null, which
				// leads to the default-language column.
				string aName = readLangAttr("levellangattrs_strname");
				if (aName == null)
					return Name;
				else
				{
					// Example: the active column holds DBNull and the default column holds
					// "Shoes", so "Shoes" is returned. If both hold DBNull, the empty string is
					// returned and Name is not consulted.
					if (aName == string.Empty)
					{
						aName = readLangAttr("defaultlevellangattrs_strname");
						if (aName == null)
							return Name;
					}
					return aName;
				}
			}
		}

		/// <summary>
		/// Three possible results: null when there is no row data, no mapping for fieldName, or a
		/// value that is neither a string nor DBNull; an empty string for DBNull; otherwise the
		/// stored string. ColumnMapping supplies the column index as an int.
		/// </summary>
		private string readLangAttr(string fieldName)
		{
			if (_ObjectData != null && _ObjectData.ColumnMapping != null && _ObjectData.ColumnMapping.Count > 0)
			{
				object aMapValue = _ObjectData.ColumnMapping[fieldName];
				if (aMapValue != null && aMapValue is int)
				{
					int aMap = (int)aMapValue;
					object aValue = _ObjectData[aMap];
					if (aValue != null)
					{
						if (aValue is string)
							return (string)aValue;
						else if (aValue == DBNull.Value)
							return string.Empty;
					}
				}
			}
			return null;
		}

		public string Name_PlainText
		{
			// Converts only when SafeHtml.IsHtml detects markup, so plain names pass through
			// unchanged. MetaTitle, by contrast, always converts.
			get { return SafeHtml.IsHtml(Name) ? SafeHtml.HTMLToPlainText(Name) : Name; }
		}

		public string Description_PlainText
		{
			get { return SafeHtml.IsHtml(Description) ? SafeHtml.HTMLToPlainText(Description) : Description; }
		}

		#region ExPageDescription
		/// <summary>
		/// Same active-then-default fallback and on-demand creation as Name.
		/// </summary>
		public string PageDescription
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.PageDescription;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.PageDescription;
				else return null;
			}
			set
			{
				if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
				SelectedLevelLangAttrs.PageDescription = value;
			}
		}
		#endregion

		#region ExTitle
		public string Title
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.Title;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.Title;
				else return null;
			}
			set
			{
				if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
				SelectedLevelLangAttrs.Title = value;
			}
		}
		#endregion


		#region ExText1
		public string Text1
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.Text1;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.Text1;
				else return null;
			}
			set
			{
				if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
				SelectedLevelLangAttrs.Text1 = value;
			}
		}
		#endregion
		#region ExText2
		public string Text2
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.Text2;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.Text2;
				else return null;
			}
			set
			{
				if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
				SelectedLevelLangAttrs.Text2 = value;
			}
		}
		#endregion
		#region ExText3
		public string Text3
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.Text3;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.Text3;
				else return null;
			}
			set
			{
				if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
				SelectedLevelLangAttrs.Text3 = value;
			}
		}
		#endregion
		#region ExText4
		public string Text4
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.Text4;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.Text4;
				else return null;
			}
			set
			{
				if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
				SelectedLevelLangAttrs.Text4 = value;
			}
		}
		#endregion
		#region ExText5
		public string Text5
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.Text5;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.Text5;
				else return null;
			}
			set
			{
				if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
				SelectedLevelLangAttrs.Text5 = value;
			}
		}
		#endregion
		#region ExFriendlyName
		public string FriendlyName
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.FriendlyName;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.FriendlyName;
				else return null;
			}
			set
			{
				if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
				SelectedLevelLangAttrs.FriendlyName = value;
			}
		}
		#endregion
		#region ExAutoFriendlyName
		public string AutoFriendlyName
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.AutoFriendlyName;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.AutoFriendlyName;
				else return null;
			}
		}
		#endregion
		#region ExKeywords
		public string Keywords
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.Keywords;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.Keywords;
				else return null;
			}
			set
			{
				if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
				SelectedLevelLangAttrs.Keywords = value;
			}
		}
		#endregion
		#region ExBanner
		public string Banner
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.Banner;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.Banner;
				else return null;
			}
			set
			{
				if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
				SelectedLevelLangAttrs.Banner = value;
			}
		}
		#endregion
		public string BannerPath
		{
			get
			{
				if (SelectedLevelLangAttrs != null && !string.IsNullOrEmpty(SelectedLevelLangAttrs.Banner))
				{
					if (!SelectedLevelLangAttrs.Banner.ToString().StartsWith("http://") &&
						!SelectedLevelLangAttrs.Banner.ToString().StartsWith("https://"))
					{
						// The folder uses the active language's Code here, whereas the
						// default-language branch below uses the default language's Code, so each
						// banner is looked up in the folder of the language it came from.
						return UrlPath.Combine("~/catalogue", "levels", string.Format("{0}-{1}", BANNERS_PROPERTY, _BusinessCore.ActiveLanguage.Code), SelectedLevelLangAttrs.Banner);
					}
					else
						return SelectedLevelLangAttrs.Banner;
				}
				else if (DefaultLevelLangAttrs != null && !string.IsNullOrEmpty(DefaultLevelLangAttrs.Banner))
					if (!DefaultLevelLangAttrs.Banner.ToString().StartsWith("http://") &&
						!DefaultLevelLangAttrs.Banner.ToString().StartsWith("https://"))
						return UrlPath.Combine("~/catalogue", "levels", string.Format("{0}-{1}", BANNERS_PROPERTY, _BusinessCore.GetDefaultLanguage().Code), DefaultLevelLangAttrs.Banner);
					else
						return DefaultLevelLangAttrs.Banner;
				else return null;
			}
		}
		#region ExDescription
		public string Description
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.Description;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.Description;
				else return null;
			}
			set
			{
				if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
				SelectedLevelLangAttrs.Description = value;
			}
		}
		#endregion
		#region ExEnhancedDescription
		public string EnhancedDescription
		{
			get
			{
				if (SelectedLevelLangAttrs != null) return SelectedLevelLangAttrs.EnhancedDescription;
				else if (DefaultLevelLangAttrs != null) return DefaultLevelLangAttrs.EnhancedDescription;
				else return null;
			}
			set
			{
                if (SelectedLevelLangAttrs == null) _SelectedLevelLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(_BusinessCore.ActiveLanguage);
                SelectedLevelLangAttrs.EnhancedDescription = value;
			}
		}
		#endregion

		/// <summary>
		/// Returns LevelLangAttrs for selected page language. 
		/// </summary>
		/// <exception cref="EActiveLanguageNotSet"></exception> 
		/// <returns>Language depended attributes</returns>
		public LevelLangAttrs SelectedLevelLangAttrs
		{
			get
			{
				// Reloads whenever the cached record's language differs from the active language,
				// so changing ActiveLanguage swaps texts on the next read. If nothing loads, the
				// field stays null and each later access tries loading again.
				if (_SelectedLevelLangAttrs == null || _SelectedLevelLangAttrs.IDLanguage != _BusinessCore.ActiveLanguage.IDLanguage)
					SetLangAttrs(_BusinessCore.ActiveLanguage);

				return _SelectedLevelLangAttrs;
			}
		}
		#region ExDefaultLevelLangAttrs
		/// <summary>
		/// Returns Level language attributes in site default language.
		/// </summary>
		public LevelLangAttrs DefaultLevelLangAttrs
		{
			get
			{
				// Loaded only while the field is null and never rechecked against the language
				// afterwards. A null result is retried on every access.
				if (_DefaultLevelLangAttrs == null)	SetDefaultLangAttrs(_BusinessCore.GetDefaultLanguage());
				return _DefaultLevelLangAttrs;
			}
		}
		#endregion

		/// <summary>
		/// Set language depend attributes for language version
		/// </summary>
		/// <exception cref="EActiveLanguageNotSet"></exception> 
		/// <param name="language">Language specifies language of actual page cotent</param>
		private void SetLangAttrs(Language language)
		{
            // This is a two-stage load. First it tries the row data this level was read with,
            // under a property path. Then, if that gives nothing or a different language, it loads
            // directly by level and language.
            if (_BusinessCore.ActiveLanguage != null)
            {
                if (_SelectedLevelLangAttrs == null || _SelectedLevelLangAttrs.IDLanguage != language.IDLanguage)
                {
                    string aThisName = GetThisPropertyName();
                    // Example: if GetThisPropertyName returns "X", the path becomes
                    // "X.SelectedLevelLangAttrs". An empty name gives just
                    // "SelectedLevelLangAttrs".
                    aThisName = aThisName == string.Empty ? "SelectedLevelLangAttrs" : aThisName + ".SelectedLevelLangAttrs";
                    if (IsExistsPropertyObjectData(aThisName))
                    {
                        try
                        {
                            _SelectedLevelLangAttrs = new LevelLangAttrs(_BusinessCore, _ObjectData, aThisName);
                        }
                        catch (EPrimaryKeyIsNull)
                        {
                            // EPrimaryKeyIsNull means the row carried no language columns for this
                            // path. That case is treated as "not present" so the direct load below
                            // still runs.
                            _SelectedLevelLangAttrs = null;
                        }
                        catch (Exception error)
                        {
                            // Any other failure is rethrown with IDLevel and IDLanguage in the
                            // message, keeping the original exception as the inner exception.
                            throw new Exception("Chyba při načítání jazykových atributů kategorie: " + error.Message + ", IDLevel=" + IDLevel + ", IDLanguage=" + language.IDLanguage, error);
                        }
                    }
                    if (_SelectedLevelLangAttrs == null || _SelectedLevelLangAttrs.IDLanguage != language.IDLanguage)
                    {
                        try
                        {
                            // Constructed with false, whereas AddNewLanguageAttrs passes true when
                            // it creates a record. EObjectNotInserted and EdbItmNotExists leave
                            // the field null instead of failing the caller.
                            _SelectedLevelLangAttrs = new LevelLangAttrs(_BusinessCore, this, language, false);
                        }
                        catch (EObjectNotInserted)
                        {
                            _SelectedLevelLangAttrs = null;
                        }
                        catch (EdbItmNotExists)
                        {
                            _SelectedLevelLangAttrs = null;
                        }
                    }
                }
            }
            else
                throw new EActiveLanguageNotSet();
		}

		/// <summary>
		/// Set language depend attributes for default version
		/// </summary>
		/// <exception cref="EActiveLanguageNotSet"></exception> 
		/// <param name="language">Language specifies language of actual page cotent</param>
		private void SetDefaultLangAttrs(Language language)
		{
			// Requires an active language even though it loads the default one. Unlike
			// SetLangAttrs, it uses either the row data or a direct load, never both. Exceptions
			// other than the listed ones propagate unwrapped.
			if (_BusinessCore.ActiveLanguage != null)
			{
				if (_DefaultLevelLangAttrs == null || _DefaultLevelLangAttrs.IDLanguage != language.IDLanguage)
				{
					string aThisName = GetThisPropertyName();
					aThisName = aThisName == string.Empty ? "DefaultLevelLangAttrs" : aThisName + ".DefaultLevelLangAttrs";
                    if (IsExistsPropertyObjectData(aThisName))
					{
						try
						{
							_DefaultLevelLangAttrs = new LevelLangAttrs(_BusinessCore, _ObjectData, aThisName);
						}
						catch (EPrimaryKeyIsNull)
						{
							_DefaultLevelLangAttrs = null;
						}
					}
					else
					{
						try
						{
							_DefaultLevelLangAttrs = new LevelLangAttrs(_BusinessCore, this, language, false);
						}
						catch (EObjectNotInserted)
						{
							_DefaultLevelLangAttrs = null;
						}
						catch (EdbItmNotExists)
						{
							_DefaultLevelLangAttrs = null;
						}
					}
				}
			}
			else
				throw new EActiveLanguageNotSet();
		}

		/// <summary>
		/// _Url starts as an empty string, which the Url getter treats as "not computed yet".
		/// </summary>
		private LevelDiscountCollection _LevelDiscounts = null;
		private InlevelsCollection _Inlevels = null;
		private InlevelsCollection _InlevelsAll = null;
		private PropertyGroup _PropertyGroup = null;
		private LevelLangAttrs _DefaultLevelLangAttrs = null;
		private ProductCollectionInLevel _ProductsInLevel = null;
		private string _Url = string.Empty;
		private TopSaleSelectedProductCollection _TopSaleSelectedProducts = null;

		#region Overriden property from ItemAttributes collection
		/// <summary>
		/// Returns the level attributes object.
		/// </summary>
		/// <returns>Level attributes object.</returns>
		protected override BaseAttributes Attributes
		{
			get
			{
				// Exposes the record created by the field initializer, which is why
				// CreateAttributes below has nothing to build.
				return _Attributes;
			}
		}

		protected override void CreateAttributes()	{}
        #endregion

        protected override BaseModule Get_Module()
		{
			// The level module from MicroCore serves as this object's module. LoadRootLevel also
			// uses it to read the root row.
			return _BusinessCore.MicroCore.Catalogue.Levels.Level;
		}


		#region Constructors

		/// <summary>
		/// Pass-through constructors that load by primary key, read from shared row data under a
		/// property path, or wrap existing object attributes.
		/// </summary>
		public Level(BusinessCore inBusinessCore, int PrimaryKey)
			: base(inBusinessCore, PrimaryKey){}
		public Level(BusinessCore inBusinessCore, ObjectData Data, string Property)
			: base(inBusinessCore, Data, Property){}

		public Level(BusinessCore inBusinessCore, ObjectAttributes objAttrs)
			: base(inBusinessCore, objAttrs) { }

        #endregion		

		/// <summary>
		/// Inits new object with given LevelType.
		/// </summary>
		/// <param name="inBusinessCore">Link to the business core.</param>
		internal Level(BusinessCore inBusinessCore, short LevelType) : base((int)ISObjectTypeEnum.LEVEL, inBusinessCore)
		{
			// Only the level type is preset; all other attributes keep their LevelAttributes
			// defaults.
			_Attributes.Type = LevelType;
		}


        internal Level(BusinessCore inBusinessCore, bool IsRoot)
        {
            // This overload passes no arguments to the base constructor, so it assigns the core
            // itself before LoadRootLevel uses it for cache and database access.
            _BusinessCore = inBusinessCore;
            LoadRootLevel();
        }
        /// <summary>
		/// Inits new object.
		/// </summary>
		/// <param name="inBusinessCore">Link to the business core.</param>
		public Level(BusinessCore inBusinessCore): base((int)ISObjectTypeEnum.LEVEL, inBusinessCore)	{ }

        /// <summary>
        /// Loads the root level, from the cache when possible.
        /// </summary>
        private void LoadRootLevel()
        {
            // On a cache miss (int.MinValue), runs the "RootLevel" procedure with the active
            // language ID (0 when there is none) and the default language ID. It then maps the
            // tables, sets the prefix and primary key, and caches both the key and the row data.
            // Any result other than FINISHED is converted to an exception.
            int aRootLevelPrimaryKey = SaveRootLevelPrimaryKeyFromCache();
            if (aRootLevelPrimaryKey == int.MinValue)
            {
                BaseData aData = AssignDataToMicroCore();
                LevelModule aModule = _BusinessCore.MicroCore.Catalogue.Levels.Level;
                SimpleProcedure aProc = GetProcedure("RootLevel");
                int aIDLanguage = _BusinessCore.ActiveLanguage != null ? _BusinessCore.ActiveLanguage.IDLanguage : 0;
                RESULT_STATE aResult = aModule.ReadRootLevel(aIDLanguage, ref aData, aProc.SqlName, _BusinessCore.GetDefaultLanguageID());
                if (aResult == RESULT_STATE.FINISHED)
                {
                    aData.Data.Tables = aProc.MappedTables;
                    _Prefix = GetDataPrefix(aData);
                    // The primary key must be set before SaveRootLevelPrimaryKeyToCache, which
                    // stores Attributes.GetPrimaryKey().
                    SetPrimaryKey(aData.Data);
                    SaveRootLevelPrimaryKeyToCache();
                    SaveDataToCache(aData.Data);
                }
                else
                    throw _BusinessCore.GetExceptionByResult(aResult);
            }
            else
                LoadByPrimaryKey(aRootLevelPrimaryKey);
        }

        /// <summary>
        /// Returns the depth (hierarchy) of the current level. The root level has zero depth.
        /// </summary>
        public int LevelDeep
        {
            get
            {
                // Depth is the number of rows in ParentLevels, so the first call also triggers
                // that collection's first load.
                return ParentLevels.Count;
            }
        }

        /// <summary>
        /// Save PrimaryKey value of RootLevel object to the cache server.
        /// </summary>
        protected void SaveRootLevelPrimaryKeyToCache()
        {
            // The key is built from the upper-cased runtime type name, so a subclass gets its own
            // entry. It is stored in group "RootLevel" and expires 20 minutes after being written.
            string aTypeName = this.GetType().ToString().ToUpper();
            string aKey = string.Format("$$__{0}_RootLevel_&_", aTypeName);
            _BusinessCore.Cache.Add(aKey, "RootLevel", Attributes.GetPrimaryKey(), 0, 0, 0, 0, 0, OBJECTPRIORITY, DateTime.Now.AddMinutes(20));
        }

        /// <summary>
        /// Load and set PrimaryKey value of RootLevel object from the cache.
        /// </summary>
        /// <returns>PrimaryKey value of RootLevel object when is possible to load from cache, othwerwise return int.MinValue.</returns>
        protected int SaveRootLevelPrimaryKeyFromCache()
        {
            // Must build exactly the same key as SaveRootLevelPrimaryKeyToCache. Any cached value
            // that is not an int counts as a miss.
            string aTypeName = this.GetType().ToString().ToUpper();
            string aKey = string.Format("$$__{0}_RootLevel_&_", aTypeName);
            
            object aObject = _BusinessCore.Cache.Get(aKey, "RootLevel", 0, 0, 0, 0, 0);
            if (aObject != null && aObject is int) return (int)aObject;
            else return int.MinValue;
        }

        /// <summary>
		/// Inits new level as a child object of the parent level.
		/// </summary>
		/// <param name="inBusinessCore">Link to the business core.</param>
		/// <param name="ParentLevel">Parent level.</param>
		internal Level(BusinessCore inBusinessCore, Level ParentLevel) : base((int)ISObjectTypeEnum.LEVEL, inBusinessCore)
		{
			// Refuses a parent whose SaveState is still INSERTED, because the child copies
			// ParentLevel.IDLevel as its own foreign key.
			if(ParentLevel.SaveState == EnumSaveState.INSERTED) throw new EObjectNotInserted("Parent Level not saved!");

			_ParentLevel = ParentLevel;
			_Attributes.IDParentLevel = ParentLevel.IDLevel;
            // ROOT gives DEPARTMENT, DEPARTMENT gives CATEGORIZATION, and CATEGORIZATION or
            // CATEGORY gives CATEGORY; any other type is copied. CreateSubLevel then assigns Type
            // again with its own mapping, in which every other parent type yields CATEGORY.
            switch (ParentLevel.Type)
            {
                case (short)EnumLevelType.ROOT:
                    _Attributes.Type = (short)EnumLevelType.DEPARTMENT;
                    break;
                case (short)EnumLevelType.DEPARTMENT:
                    _Attributes.Type = (short)EnumLevelType.CATEGORIZATION;
                    break;
                case (short)EnumLevelType.CATEGORIZATION:
                    _Attributes.Type = (short)EnumLevelType.CATEGORY;
                    break;
                case (short)EnumLevelType.CATEGORY:
                    _Attributes.Type = (short)EnumLevelType.CATEGORY;
                    break;
                default:
                    _Attributes.Type = ParentLevel.Type;
                    break;
            }
		}

        internal Level(BusinessCore inBusinessCore, int PrimaryKey, Language Language)
			: base(inBusinessCore, PrimaryKey, Language)	{}
        /// <summary>
        /// Looks the level up by external ID within NestID. InvokeErrorOnMissing is handed to the
        /// base class unchanged.
        /// </summary>
        public Level(BusinessCore inBusinessCore, string inExternalID, Int32 NestID, bool InvokeErrorOnMissing)
			: base((int)ISObjectTypeEnum.LEVEL, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)	{}

		#region Saving

		protected override void SaveAttrs(bool CheckVersion)
		{
			// Base attributes are saved first, then the language collection, then the selected
			// record.
			base.SaveAttrs(CheckVersion);
			if(_LevelLangAttrs != null)
			{
				_LevelLangAttrs.SaveCollection(CheckVersion);
			}
			// The selected record is saved separately because SetLangAttrs builds it outside the
			// LevelLangAttrs collection. It is saved only when its total state shows a change.
			if(_SelectedLevelLangAttrs != null && _SelectedLevelLangAttrs.GetTotalSaveState() != EnumSaveState.UNCHANGED) _SelectedLevelLangAttrs.Save(CheckVersion);
		}

        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState aState = base.GetPropertiesState();

            // Any change reported for the language collection lifts the result to UPDATED,
            // whatever the base state was.
            aState = WriteCollectionToSaveInfos(_LevelLangAttrs, "LevelLangAttrs") == EnumSaveState.UNCHANGED ? aState : EnumSaveState.UPDATED;

            //Jsou naplněny atributy vybraného jazyka?
            if (_SelectedLevelLangAttrs != null && aState == EnumSaveState.UNCHANGED)
            {
                // Only when everything else is unchanged does the selected record's own state
                // become the result, so a new language record can make the level report INSERTED
                // or UPDATED.
                EnumSaveState aCategoryPLangState = _SelectedLevelLangAttrs.GetTotalSaveState();
                aState = aCategoryPLangState;
            }
            
            return aState;
        }
		#endregion	

		#region Products

		/// <summary>
		/// Collection of products, which is placed on this level. Is possible to use this collection for product insertion.
		/// </summary>
		/// <returns></returns>
		public ProductCollectionInLevel ProductsInLevel
		{
			get
			{ 
				// Lazily created product collection named "ProductsInLevel". CloneItem reads it
				// when copying product assignments.
				if (_ProductsInLevel == null) _ProductsInLevel = new ProductCollectionInLevel(_BusinessCore, "ProductsInLevel", this); 
				return _ProductsInLevel;
			}
		}

		/// <summary>
		/// Collection for serching of products
		/// </summary>
		/// <returns></returns>
		public SearchProductCollection SearchProducts
		{
			get
			{ 
				// Uses the same collection name "ProductsInLevel" as ProductsInLevel but a
				// different collection type, and keeps its own cached instance.
				if (_SearchProducts == null) _SearchProducts = new SearchProductCollection(_BusinessCore, "ProductsInLevel", this); 
				return _SearchProducts;
			}

		}
		#endregion

		#region ExUrl
		/// <summary>
        /// Address of the level as url for http format.
		/// </summary>
        public string Url
		{
			get
			{
			    // Computed once and cached. The friendly URL manager is tried first, and if it is
			    // absent or returns false, a shop.aspx link carrying the primary key is built on
			    // WebAppDomain, or on DomainForSEO when WebAppDomain is empty. A successful empty
			    // result is recomputed on the next read.
			    if (_Url==string.Empty)
			    {
					if (_BusinessCore.FriendlyUrlManager == null || !_BusinessCore.FriendlyUrlManager.CreateFriendlyURLForObject(this, true, null, null, null, false, _BusinessCore.DomainForSEO,false, out _Url))
					{
						if(!String.IsNullOrEmpty(_BusinessCore.WebAppDomain))
						{
							_Url = "http://" + _BusinessCore.WebAppDomain+"/scripts/shop.aspx?action=dochangelevel&level="+PrimaryKey;
						}
						else
						{
							_Url = "http://" + _BusinessCore.DomainForSEO + "/scripts/shop.aspx?action=dochangelevel&level=" + PrimaryKey;
						}
					}
			    }
                return _Url;
			}
		}
		#endregion

        #region ExRuntimeLangGet
        /// <summary>
		/// Returns, if there is loaded info concerning actual language.
		/// </summary>
		public bool IsActiveLang
		{
			// Checks only the field, without loading anything, so it is false until something has
			// loaded or created the active-language record. It does not check whether that record
			// still matches the active language.
			get { return _SelectedLevelLangAttrs != null; }
		}
        #endregion

        #region Cloning

        /// <summary>
        /// Clones a file stored in the database and returns the ID of the copy.
        /// </summary>
        private string CloneSimplePicture(string oldGuid)
        {
            // oldGuid must be a valid GUID string, because the Guid constructor throws otherwise.
            // Returns null when the procedure returns no value.
            string aNewGuid = null;
            List<SqlParameter> aParams = new List<SqlParameter>();
            aParams.Add(new SqlParameter("@guidID", new Guid(oldGuid)));
            object aValue = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.StoredProcedure, "[DSG_SQLFS_File_Clone_ByGuid]", aParams.ToArray());
            if (aValue != null) aNewGuid = aValue.ToString();
            return aNewGuid;
        }

        /// <summary>
        /// Creates the stored procedure for cloning of a single file, when it does not exist yet.
        /// </summary>
        private void CreateCloneProcedureForSingleImage()
        {
            // The CREATE PROCEDURE is wrapped in EXEC because T-SQL requires it to start its own
            // batch. IF NOT EXISTS makes repeated runs harmless. The procedure copies one
            // DSG_SQLFS_File row under a new guid and selects that guid back.
            string aScript = "\r\n\r\n\r\n/****** Object:  StoredProcedure [dbo].[DSG_SQLFS_File_Clone]    Script Date: 04/07/2011 14:01:17 ******/\r\n" +
                "IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[DSG_SQLFS_File_Clone_ByGuid]') AND type in (N'P', N'PC'))\r\n" +
                "EXEC\r\n(\r\n" +
                "'CREATE PROCEDURE [dbo].[DSG_SQLFS_File_Clone_ByGuid]\r\n\r\n" +
                "    \t@guidID uniqueidentifier\r\n" +
                "WITH EXECUTE AS CALLER\r\nAS\r\n\r\n" +
                "Declare @newguidID uniqueidentifier;\r\n" +
                "SET @newguidID = newid();\r\n\r\n" +
                "INSERT INTO  [DSG_SQLFS_File] \r\n(\r\n" +
                "\tguidID,\r\n\tintLevelID,\r\n\tintSubLevelID,\r\n\tstrOriginalfileName, \r\n\tstrOriginalExtension,\r\n\tstrOriginalPath,\r\n" +
                "\tintSize,\r\n\tintDataWidth,\r\n\tintDataHeight,\r\n\tintType,\r\n\tblobThumbnail,\r\n\tblobData\r\n)\r\n" +
                "select\r\n" +
                "\t@newguidID,\r\n\tintLevelID,\r\n\tintSubLevelID,\r\n\tstrOriginalfileName,\r\n\tstrOriginalExtension,\r\n\tstrOriginalPath,\r\n" +
                "\tintSize,\r\n\tintDataWidth,\r\n\tintDataHeight,\r\n\tintType,\r\n\tblobThumbnail,\r\n\tblobData\r\n\t\r\n" +
                "FROM\r\nDSG_SQLFS_File\r\nWHERE guidID = @guidID \r\n\r\n\r\n" +
                "SELECT @newguidID AS guidID\r\n'\r\n\r\n)\r\n\r\n\r\n";
            _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, aScript);
        }

        /// <summary>
        /// Creates a copy of this level under the given parent level, optionally with its products and sublevels.
        /// </summary>
        /// <param name="ParentLevel">Parent level of the copy.</param>
        /// <param name="withproducts">If true, products of this level are placed into the copy as well.</param>
        /// <param name="withsublevels">If true, sublevels are copied as well.</param>
        /// <returns>The new level.</returns>
        public Level CloneItem(Level ParentLevel, bool withproducts, bool withsublevels)
        {
            // CreateSubLevel already adds the copy to ParentLevel's children and sets its ordering
            // and type. ParentLevel is assigned after the attribute copy so the link ends up
            // pointing at ParentLevel.
            Level aLevel = ParentLevel.CreateSubLevel();
            CloneItem((BaseBusinessObject)aLevel);
            aLevel.ParentLevel = ParentLevel;
            // The clone procedure must exist before CloneSimplePicture calls it.
            CreateCloneProcedureForSingleImage();
            // The picture and thumbnail files are duplicated, so the copy never shares stored
            // files with the source.
            if (!string.IsNullOrEmpty(IDPicture)) aLevel.IDPicture = CloneSimplePicture(IDPicture);
            if (!string.IsNullOrEmpty(IDThumbnail)) aLevel.IDThumbnail = CloneSimplePicture(IDThumbnail);
            // Each language record is copied into a record obtained through AddNewLanguageAttrs
            // for the same language, so the copy gets exactly one record per language.
            for (int i = 0; i < LevelLangAttrs.Count; i++)
            {
                LevelLangAttrs aLangAttrs = aLevel.AddNewLanguageAttrs(LevelLangAttrs[i].Language) as LevelLangAttrs;
                LevelLangAttrs[i].CloneItem(aLangAttrs);
            }
            // The copy is saved before products and sublevels, which reference it.
            aLevel.Save();
            if (withproducts)
            {
                // Each product gets the new level added and is saved on its own. Products stay
                // assigned to this level as well.
                for (int i = 0; i < ProductsInLevel.Count; i++)
                {
                    Product aProduct = ProductsInLevel[i] as Product;
                    aProduct.AddNewLevel(aLevel);
                    aProduct.Save();
                }
            }
            if (withsublevels)
            {
                // Recurses with the same flags and the new copy as parent, so the whole subtree is
                // reproduced under it.
                for (int i = 0; i < ChildLevels.Count; i++)
                {
                    (ChildLevels[i] as Level).CloneItem(aLevel, withproducts, withsublevels);
                }
            }
            return aLevel;
        }
        #endregion

        #region SearchingProducts

        /// <summary>
		/// Collection for serching of products
		/// </summary>
		/// <returns></returns>
		public SearchSelectedProductCollection SearchSelectedProducts
		{
			get
			{ 
				if (_SearchSelectedProducts == null) _SearchSelectedProducts = new SearchSelectedProductCollection(_BusinessCore, "SearchSelectedProducts", this); 
				return _SearchSelectedProducts;
			}

		}

        /// <summary>
		/// Collection for serching of products
		/// </summary>
		/// <returns></returns>
		public TopSaleSelectedProductCollection TopSaleSelectedProducts
		{
			get
			{ 
				// Uses the collection name "SearchSelectedProducts", the same name as
				// SearchSelectedProducts, but a different collection type.
				if (_TopSaleSelectedProducts == null) _TopSaleSelectedProducts = new TopSaleSelectedProductCollection(_BusinessCore, "SearchSelectedProducts", this); 
				return _TopSaleSelectedProducts;
			}

		}
        #endregion

		#region inlevels
		public StringCollection ParentLevelsNames
		{
			get
			{
				// Names are listed in ParentLevels order, using each ancestor's Name with its
				// language fallback.
				StringCollection aList = new StringCollection();
				for (int i = 0; i < ParentLevels.Count; i++)
				{
					aList.Add((ParentLevels[i] as Level).Name);
				}
				return aList;
			}
		}

		public string GetFullName(string separator, bool withRoot)
		{
			// Uses the Name property, IFMORE for both department and categorization, and the fixed
			// cache prefix "FULLLEVELNAME_".
			return GetFullName("Name", separator, XmlFeedSettings.EnumLevelInclude.IFMORE, XmlFeedSettings.EnumLevelInclude.IFMORE, withRoot, "FULLLEVELNAME_");
		}

		private bool IncludeLevel(XmlFeedSettings.EnumLevelInclude include, bool MoreLevels)
		{
			// ALWAYS and unknown values include the level, NEVER excludes it, and IFMORE includes
			// it only when the caller reports more than one sibling.
			switch (include)
			{
				case XmlFeedSettings.EnumLevelInclude.ALWAYS:
					return true;
				case XmlFeedSettings.EnumLevelInclude.NEVER:
					return false;
				case XmlFeedSettings.EnumLevelInclude.IFMORE:
					return MoreLevels;
				default:
					return true;
			}

		}

		/// <summary>
		/// Builds a separator-joined name from the top of the hierarchy down to this level. Every
		/// partial result is cached in the Container under prefix plus level ID. Because the key
		/// ignores property, separator, flags and withRoot, calls with different settings must use
		/// different prefixes, or they will read each other's strings.
		/// </summary>
		public string GetFullName(string property, string separator, XmlFeedSettings.EnumLevelInclude IncludeDepartment, XmlFeedSettings.EnumLevelInclude IncludeCategorization, bool withRoot, string prefix)
		{
			// property must name a string-valued property of Level, since each value is cast to
			// string. Unknown or empty names fall back to Name, and an empty separator becomes
			// "|".
			if(string.IsNullOrEmpty(property) || GetPropertyInfoEx(typeof(Level), property) == null) property = "Name";
			if (string.IsNullOrEmpty(separator)) separator = "|";

			string res;

			StringBuilder fullname = new StringBuilder();
			// When this level is already cached, its string is returned as it is. An empty cached
			// entry counts as not cached, so the name is rebuilt.
			string LevelKey = prefix + IDLevel;
			int skipLevelTo = 0;
			if (_BusinessCore.Container.ContainsKey(LevelKey))
			{
				fullname.Append(_BusinessCore.Container[LevelKey] as string);
			}

			if (fullname.Length == 0)
			{
				// The scan treats index 0 as the nearest ancestor. It stops at the nearest one
				// with a cached string, which already covers everything above it. Only the levels
				// below it are appended, and skipLevelTo stays at Count when none is cached.
				skipLevelTo = ParentLevels.Count;
				for (int i = 0; i < ParentLevels.Count; i++)
				{
					Level levelKey = ParentLevels[i] as Level;
					string aKey = prefix + levelKey.IDLevel;
					if (_BusinessCore.Container.ContainsKey(aKey))
					{
						string aString = _BusinessCore.Container[aKey] as string;
						if (aString != null)
						{
							fullname.Append(aString);
							skipLevelTo = i;
							break;
						}
					}

				}
				// Appends ancestors from the top down. For example, with ParentLevels [C, D, R],
				// nothing cached, withRoot false, a single department, and C having two sibling
				// categorizations: R caches "", D caches "", C caches "C", and this category X
				// then yields "C|X".
				for (int i = skipLevelTo - 1; i >= 0; i--)
				{
					Level level = ParentLevels[i] as Level;
					switch (level.Type)
					{
						case (short)EnumLevelType.ROOT:
							if (withRoot)
							{
								if (fullname.Length > 0) fullname.Append(separator);
								res = (string)level.GetValue(property);
								if (string.IsNullOrEmpty(res)) res = level.Name;
								fullname.Append(res);
								// Every visited ancestor caches the string as it stands after its
								// own step, so later calls for its descendants can start from it.
								_BusinessCore.Container[prefix + level.IDLevel] = fullname.ToString();
							}
							else
								_BusinessCore.Container[prefix + level.IDLevel] = string.Empty;
							break;
						case (short)EnumLevelType.DEPARTMENT:
							// DepartmentNameIncluded and CategorizationNameIncluded are evaluated
							// for this level's own department, not for the ancestor being
							// appended.
							if (IncludeLevel(IncludeDepartment, DepartmentNameIncluded()))
							{
								if (fullname.Length > 0) fullname.Append(separator);
								res = (string)level.GetValue(property);
								if (string.IsNullOrEmpty(res)) res = level.Name;
								fullname.Append(res);
								_BusinessCore.Container[prefix + level.IDLevel] = fullname.ToString();
							}
							else
								_BusinessCore.Container[prefix + level.IDLevel] = fullname.ToString();
							break;
						case (short)EnumLevelType.CATEGORIZATION:
							if (IncludeLevel(IncludeCategorization, CategorizationNameIncluded()))
							{
								if (fullname.Length > 0) fullname.Append(separator);
								res = (string)level.GetValue(property);
								if (string.IsNullOrEmpty(res)) res = level.Name;
								fullname.Append(res);
								_BusinessCore.Container[prefix + level.IDLevel] = fullname.ToString();
							}
							else
								_BusinessCore.Container[prefix + level.IDLevel] = fullname.ToString();

							break;
						default:
							if (fullname.Length > 0) fullname.Append(separator);
							res = (string)level.GetValue(property);
							if (string.IsNullOrEmpty(res)) res = level.Name;
							fullname.Append(res);
							_BusinessCore.Container[prefix + level.IDLevel] = fullname.ToString();
							break;
					}
				}

				// This level's own name is skipped for a root without withRoot, a department when
				// there is only one department, or a categorization without a sibling
				// categorization. In those cases an empty string is cached for it.
				bool addflag = true;
				switch (Type)
				{
					case (short)EnumLevelType.ROOT:
						if (!withRoot) addflag = false;
						break;
					case (short)EnumLevelType.DEPARTMENT:
						if (!DepartmentNameIncluded()) addflag = false;
						break;
					case (short)EnumLevelType.CATEGORIZATION:
						if (!CategorizationNameIncluded()) addflag = false;
						break;
				}

				if (addflag)
				{
					if (fullname.Length > 0) fullname.Append(separator);
					res = (string)GetValue(property);
					// An empty value of the chosen property falls back to Name, for this level
					// just as for the ancestors.
					if (string.IsNullOrEmpty(res)) res = Name;

					fullname.Append(res);
					_BusinessCore.Container[prefix + IDLevel] = fullname.ToString();
				}
				else
				{
					_BusinessCore.Container[prefix + IDLevel] = string.Empty;
				}
			}
			return fullname.ToString();
		}	
		#endregion

        #region ExParentLevels
        /// <summary>
        /// Return parent levels . getparents_level.
        /// </summary>
        /// <returns>Collection of parent levels.</returns>
		public LevelParentCollection ParentLevels
		{
			get
			{
				if (_ParentLevelCollection == null)
				{
					_ParentLevelCollection = new LevelParentCollection(_BusinessCore, "ParentLevels", this);
					// The ancestor collection is restricted to the current language, so the names
					// read from it follow the active language.
					_ParentLevelCollection.DynamicSql.ForCurrentLang = true;
				}
				return _ParentLevelCollection;
			}
		}
        #endregion
		/// <summary>
		/// Each ancestor is prepended, so with ParentLevels [C, D, R] and this level X the result
		/// is "R/D/C/X".
		/// </summary>
		public string GetLevelPath()
		{
			string res = Name;
			for (int i = 0; i < ParentLevels.Count; i++)
			{
				res = (ParentLevels[i] as Level).Name + "/" + res;
			}
			return res;            
		}
        #region LevelPath
        public string LevelPath
        {
            get
            {
                return GetLevelPath();
            }
        }
        #endregion
		#region FirstLevel
		public Level FirstLevel
		{
			get
			{
				// Scans from the root end towards the nearest ancestor and returns the topmost
				// CATEGORY ancestor. When there is none, it returns this level whatever its type.
				for (int i = ParentLevels.Count-1; i >=0; i--)
				{
					if ((ParentLevels[i] as Level).Type == (short) EnumLevelType.CATEGORY)
					{
						return ParentLevels[i] as Level;
					}
				}
				return this;
			}
		}
		#endregion
		#region Department
		public Level Department
		{
			get
			{
				// Only categorizations and categories search for a department, so roots and
				// departments themselves get null. A null result is searched for again on every
				// access.
				if (_Department == null)
				{
					if (Type == (short)EnumLevelType.CATEGORIZATION ||
						Type == (short)EnumLevelType.CATEGORY)
					{
						for (int i = 0; i < ParentLevels.Count; i++)
						{
							Level level = (Level)ParentLevels[i];
							if (level.Type == (short)EnumLevelType.DEPARTMENT)
							{
								_Department = level;
								break;
							}
						}
					}
				}
				return _Department;
			}
		}
		#endregion

		/// <summary>
		/// A categorization name is included only when this level's department has more than one
		/// child. The count is cached in the Container under "CATEGORIZATIONCOUNT_" plus the
		/// department ID. Levels without a department return false.
		/// </summary>
		private bool CategorizationNameIncluded()
		{ 
			if (Department != null)
			{
				string key = "CATEGORIZATIONCOUNT_" + Department.IDLevel;
				if (_BusinessCore.Container.ContainsKey(key) && _BusinessCore.Container[key] is int) return ((int)_BusinessCore.Container[key]) > 1;
				else
				{
					int count = Department.ChildLevels.Count;
					_BusinessCore.Container[key] = count;
					return count > 1;
				}
			}
			else return false;
		}

		/// <summary>
		/// The number of departments is taken from the root's children and cached under the single
		/// key "DEPARTMENTCOUNT", so every level shares it for the Container's lifetime.
		/// </summary>
		private bool DepartmentNameIncluded()
		{ 
			string key = "DEPARTMENTCOUNT";
			if (_BusinessCore.Container.ContainsKey(key) && _BusinessCore.Container[key] is int) return ((int)_BusinessCore.Container[key]) > 1;
			else
			{
				int count = _BusinessCore.GetLevelRoot().ChildLevels.Count;
				_BusinessCore.Container[key] = count;
				return count > 1;
			}
		}

		#region Categorization
		public Level Categorization
		{
			get
			{
				if (_Categorization == null)
				{
					// Only categories search; other types return null. A category with no
					// categorization among its ancestors throws ELevelHasNotCategorization rather
					// than returning null.
					if (Type == (short)EnumLevelType.CATEGORY)
					{
						for (int i = 0; i < ParentLevels.Count; i++)
						{
							Level level = (Level)ParentLevels[i];
							if (level.Type == (short)EnumLevelType.CATEGORIZATION)
							{
								_Categorization = level;
								break;
							}
						}
						if (_Categorization == null) throw new ELevelHasNotCategorization();
					}
				}
				return _Categorization;
			}
		}
		#endregion


		#region Language

		/// <summary>
		/// Adds new LevelLangAttrs to the collection of LevelLangAttrs.
		/// </summary>
		/// <param name="inLanguage">Language object of the new LevelLangAttrs.</param>
		/// <returns>New LevelLangAttrs object.</returns>
		public BaseBusinessObject AddNewLanguageAttrs(Language inLanguage)
		{
			// Returns the existing record when one matches both the language and this level, so
			// each language keeps at most one record. Otherwise it creates a record (passing true)
			// and adds it to LevelLangAttrs, which is loaded on first use.
			LevelLangAttrs aCategoryLangAttrs = null;
			for (int i = 0; i < LevelLangAttrs.Count; i++)
			{
				if (LevelLangAttrs[i].Language.Compare(inLanguage) && LevelLangAttrs[i].Level.Compare(this)) 
				{
					aCategoryLangAttrs = LevelLangAttrs[i];
					break;
				}
			}
			if (aCategoryLangAttrs == null)
			{
				aCategoryLangAttrs = new LevelLangAttrs(_BusinessCore, this, inLanguage, true);
				LevelLangAttrs.Add(aCategoryLangAttrs);
			}
			return aCategoryLangAttrs;
		}
        #region GetLevelLangAttrsExt
        /// <summary>
		/// Vrátí jazykovou verzi podle zadaného jazyka. Pokud záznam nenajde, pak zkusí vrátit verzi defaultní.
		/// </summary>
		/// <param name="lang"></param>
		/// <returns></returns>
		public LevelLangAttrs GetLevelLangAttrs(Language lang)
		{
			// Falls back to the default language's record when the requested language has none.
			// The result can still be null.
			LevelLangAttrs res = LevelLangAttrs.FindValueByLanguage(lang.IDLanguage);

			if (res == null) res = LevelLangAttrs.FindValueByLanguage(_BusinessCore.GetDefaultLanguageID());
			return res;
		}
        #endregion
        #region GetLevelLangAttrs
        /// <summary>
		/// Vrátí jazykovou verzi podle zadaného jazyka.
		/// </summary>
		/// <param name="IDLanguage"></param>
		/// <returns></returns>
		public LevelLangAttrs GetLevelLangAttrs(int IDLanguage)
		{
			// When this level belongs to a LevelCollection, the language texts of the whole
			// collection are fetched once per language and cached on that collection. They are
			// fetched again only when a different language is asked for. There is no
			// default-language fallback here.
			if (ParentCollection is LevelCollection)
			{
				SubQueryPageCollection aCollection = ((LevelCollection)ParentCollection).QueryCollectionLang;
				int aSelectedLanguage = ((LevelCollection)ParentCollection).IDQueryLanguage;
				if (aCollection == null || IDLanguage != aSelectedLanguage)
				{
					aCollection = ((LevelCollection)ParentCollection).GetLevelLangs(IDLanguage);
					((LevelCollection)ParentCollection).IDQueryLanguage = IDLanguage;
				}
				// The lookup uses this level's position in its parent collection, not its primary
				// key.
				object aResult = aCollection.FindValueByID(CollectionIndex, string.Empty);
				if (aResult != null && aResult is LevelLangAttrs) 
				{
					return (LevelLangAttrs)aResult;

				}
				else
					return null;
			}
			else
				return LevelLangAttrs.FindValueByLanguage(IDLanguage);
		}
        #endregion
        #region LanguageAttrs
        /// <summary>
		/// Reference na kolekci izyků.
		/// </summary>
		public BasicCollection LanguageAttrs
		{
			// Returns the same LevelLangAttrs collection typed as BasicCollection; GetPictureInfos
			// and the picture GUID methods use it in this form.
			get { return LevelLangAttrs;}
		}
        #endregion
		#endregion

		#region Sublevels

		/// <summary>
		/// Adds new sublevel.
		/// </summary>
		/// <returns>New sublevel.</returns>
		public Level CreateSubLevel()
		{
			// The constructor throws EObjectNotInserted when this level is not yet saved.
			Level aLevel = new Level(_BusinessCore, this);
            int ordering = 0;
            // The new Ordering is the largest child Ordering plus 1000, counting from 0. For
            // example, children at 1000 and 3000 give 4000, and no children or only negative
            // values give 1000.
            for (int index = 0; index < ChildLevels.Count; index++)
            {
                if ((ChildLevels[index] as Level).Ordering > ordering)
                    ordering = (ChildLevels[index] as Level).Ordering;
            }
		    aLevel.Ordering = ordering + 1000;
			ChildLevels.Add(aLevel);
			// Overrides the constructor's type. ROOT gives DEPARTMENT, DEPARTMENT gives
			// CATEGORIZATION, and any other parent type gives CATEGORY.
			switch (Type)
			{
				case (short)EnumLevelType.ROOT:
					aLevel.Type = (short)EnumLevelType.DEPARTMENT;
					break;
				case (short)EnumLevelType.DEPARTMENT:
					aLevel.Type = (short)EnumLevelType.CATEGORIZATION;
					break;
				default:
					aLevel.Type = (short) EnumLevelType.CATEGORY;
					break;
			}
			return aLevel;
		}
        #endregion

        #region GetAccountsWithSpecialDiscount
        /// <summary>
		/// Vrací kolekci účtů se zvláštní slevou na tuto kategorii.
		/// </summary>
		/// <returns>kolekce účtů se zvláštní slevou</returns>
		public AccountCollection GetAccountsWithSpecialDiscount()
		{
			AccountCollection aList = new AccountCollection(_BusinessCore, "AccountsWithSpecialDiscount");
			// A level not yet in the database cannot have discount rows, so an empty manually
			// filled collection is returned without querying.
			if (_SaveState == EnumSaveState.INSERTED)
			{
				aList.ManuallyFilled = true;
			}
			else
			{
				// Selects accounts with a non-null discount, on this level's primary key, and of
				// the SPECIAL discount type. The returned collection is the filtered view, not
				// aList itself.
				WhereFilterValue isDiscount = aList.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IsDiscount"));
				isDiscount.CompareOperator = EnumCompareOperator.ISNOTNULL;
				WhereFilterValue Id = aList.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDLevel"));
				Id.CompareOperator = EnumCompareOperator.ISEQUAL;
				Id.Value = PrimaryKey;
				WhereFilterValue dType = aList.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("DiscountType"));
				dType.CompareOperator = EnumCompareOperator.ISEQUAL;
				dType.Value = (short)EnumDiscountType.SPECIAL;
				aList = aList.GetView() as AccountCollection;
			}
			return aList;
		}
        #endregion


        #region GetAccondGrousWithSpecialDiscount
        /// <summary>
		/// Vrací kolekci skupin uživatelů se zvláštní slevou na tuto kategorii.
		/// </summary>
		/// <returns>kolekce skupin uživatelů</returns>
		public AccountGroupCollection GetAccountGroupsWithSpecialDiscount()
		{
			// Same rules as GetAccountsWithSpecialDiscount, applied to account groups.
			AccountGroupCollection aList = new AccountGroupCollection(_BusinessCore, "AccountGroupsWithSpecialDiscount");
			if (_SaveState == EnumSaveState.INSERTED)
			{
				aList.ManuallyFilled = true;
			}
			else
			{
				WhereFilterValue isDiscount = aList.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IsDiscount"));
				isDiscount.CompareOperator = EnumCompareOperator.ISNOTNULL;
				WhereFilterValue Id = aList.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDLevel"));
				Id.CompareOperator = EnumCompareOperator.ISEQUAL;
				Id.Value = PrimaryKey;
				WhereFilterValue dType = aList.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("DiscountType"));
				dType.CompareOperator = EnumCompareOperator.ISEQUAL;
				dType.Value = (short)EnumDiscountType.SPECIAL;
				aList = aList.GetView() as AccountGroupCollection;
			}
			return aList;
		}
        #endregion

        #region FileSystem


        public override PictureInfo[] GetPictureInfos()
        {
            // The result lists the main picture and thumbnail first, then the base class entries,
            // then one banner entry per language record.
            var aRes = new List<PictureInfo>();
            var baseRes = base.GetPictureInfos();
            var mainPictureRes = new[] 
            {
                new PictureInfo
                   {
                       Path = Picture,
                       PictureID = IDPicture,
                       Property = "Pictures",
                       ObjectDef = @"Catalogue\Levels",
                       ExternalID = this.ISObject.ExternalID,
                       IDISObjectType = this.ISObject.IDISObjectType
                   }, 
                new PictureInfo { 
                    Path = Thumbnail, 
                    PictureID = IDThumbnail, 
                    Property = "Thumbs",
                    ObjectDef = @"Catalogue\Levels",
                    ExternalID = this.ISObject.ExternalID,
                    IDISObjectType = this.ISObject.IDISObjectType
                } 
            };

            var bannerRes = new List<PictureInfo>();
            for (int i = 0; i < LanguageAttrs.Count; i++)
            {
                LevelLangAttrs attrs = LanguageAttrs[i] as LevelLangAttrs;
                var id = new PictureInfo();
                id.Path = attrs.Banner;
                id.PictureID = attrs.IDBanner;
                // The property "Banners-<code>" lower-cases to a value that starts with
                // BANNERS_PROPERTY. GetPictureGuid splits it on "-" to find the language record
                // again.
                id.Property = string.Format("Banners-{0}", attrs.GetLangCode());
                id.ObjectDef = @"Catalogue\Levels";
                id.ExternalID = this.ISObject.ExternalID;
                id.IDISObjectType = this.ISObject.IDISObjectType;
                bannerRes.Add(id);
            }

            aRes.AddRange(mainPictureRes);
            aRes.AddRange(baseRes);
            aRes.AddRange(bannerRes.ToArray());
            return aRes.ToArray();
        }

        private bool IsOwnPage(string url)
        {
            // The comparison ignores case. WELCOME and CATALOGUE are treated as shared pages and
            // returned as they are, without a per-level folder.
            return url.ToUpper() != "WELCOME" && url.ToUpper() != "CATALOGUE";
        }

        public string DefaultPage
        {
            get
            {
                // A language-independent own page is combined under ReferID. A language-dependent
                // one is combined under ReferID followed by "_" and the active language's
                // UniqueID. Path.Combine uses the platform directory separator. Without a default
                // page, or without attributes for the active language, the result is "CATALOGUE".
                URLReference aRef = ISObject.GetDefaultPage();
                if (aRef != null)
                {
                    if (aRef.LangInDependent)
                        if (IsOwnPage(aRef.URLAddress))
                            return Path.Combine(ReferID, aRef.URLAddress);
                        else
                            return aRef.URLAddress;
                    else
                    {
                        URLReferenceLangAttrs langAttrs = aRef.URLReferenceLangAttrs.FindAttrsByLang(_BusinessCore.ActiveLanguage);
                        if (langAttrs != null)
                        {
                            if (IsOwnPage(langAttrs.URLAddress))
                                return Path.Combine(ReferID + "_" + _BusinessCore.ActiveLanguage.UniqueID, langAttrs.URLAddress);
                            else
                                return langAttrs.URLAddress;
                        }
                        else
                            return "CATALOGUE";
                    }
                }
                else
                    return "CATALOGUE";
            }
        }

        public override void ReUpdateFilePaths(string AbsolutePath)
        {
            //Update picture paths
            if (!string.IsNullOrEmpty(Picture))
                Picture = ReUpdatePath(Picture, AbsolutePath);

            if (!string.IsNullOrEmpty(Thumbnail))
                Thumbnail = ReUpdatePath(Thumbnail, AbsolutePath);

            // Saves even when neither path changed.
            Save();
        }

        
        /// <summary>
        /// Absolute URLs are kept. Rooted paths are cut to the file name. A relative path is cut to
        /// its file name only if the file exists under AbsolutePath; for example, "img/a.jpg"
        /// becomes "a.jpg" when that file exists, and stays "img/a.jpg" otherwise.
        /// </summary>
        public static string ReUpdatePath(string OldPath, string AbsolutePath)
        {

            if (OldPath.ToLower().StartsWith("http://") ||
                OldPath.ToLower().StartsWith("https://"))
                return OldPath;
            else
                if (Path.IsPathRooted(OldPath))
                {
                    return Path.GetFileName(OldPath);
                }
                else
                {
                    if (File.Exists(Path.Combine(AbsolutePath, OldPath)))
                    {
                        return Path.GetFileName(OldPath);
                    }
                    else
                        return OldPath;
                }
        }
        #region PictureExists
        /// <summary>
		/// Vrací informaci o tom, že pro tuto kategorii existuje soubor se zadaným jménem a typem
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="PictureType"></param>
		/// <returns></returns>
		public bool PictureExists(string Name, short PictureType)
		{
			SqlParameter[] aParams = new SqlParameter[]{
															new SqlParameter("@intIDLevel", PrimaryKey),
															new SqlParameter("@strPictureName", Name),
															new SqlParameter("@strPictureType", PictureType)
							   };
			object aValue = _BusinessCore.DBEngineMod.ExecuteScalar("sp_levelpicture_exists", aParams);
			// Convert.ToInt32 turns a null result into 0, so an empty answer reads as "not found".
			int aCount = Convert.ToInt32(aValue);
			return aCount > 0;
		}
        #endregion

        #region Picture Methods
        public override string GetPictureGuid(string Property)
        {
            // Properties recognised by IsFilesProp are handled by the base class. Only the level's
            // own picture, thumbnail and banner properties are resolved here.
            if (IsFilesProp(Property)) return base.GetPictureGuid(Property);
            else
            {
                switch (Property.ToLower())
                {
                    case PICTURES_PROPERTY: return IDPicture;
                    case THUMBS_PROPERTY: return IDThumbnail;
                }
                //Banners-CS
                if (Property.ToLower().StartsWith(BANNERS_PROPERTY))
                {
                    // For example, "Banners-CS" splits into "Banners" and "CS", and "CS" selects
                    // the language record whose IDBanner is returned. A missing code or record
                    // gives an empty string.
                    string[] res = Property.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                    if (res.Length > 1)
                    {
                        string langCode = res[1];
                        LevelLangAttrs attr = (this.LanguageAttrs as LevelLangAttrsCollection).FindByLangCode(langCode);
                        if (attr != null) return attr.IDBanner;
                    }
                }

                return string.Empty;
            }
        }
        /// <summary>
        /// Mirrors GetPictureGuid. Unknown properties and banner codes without a language record
        /// are ignored without error.
        /// </summary>
        public override void SetPictureGuid(string Property, string guid)
        {
            if (IsFilesProp(Property)) base.SetPictureGuid(Property, guid);
            else
            {
                switch (Property.ToLower())
                {
                    case PICTURES_PROPERTY: IDPicture = guid; return;
                    case THUMBS_PROPERTY: IDThumbnail = guid; return;
                }

                if (Property.ToLower().StartsWith(BANNERS_PROPERTY))
                {
                    string[] res = Property.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                    if (res.Length > 1)
                    {
                        string langCode = res[1];
                        LevelLangAttrs attr = (this.LanguageAttrs as LevelLangAttrsCollection).FindByLangCode(langCode);
                        if (attr != null) attr.IDBanner = guid;
                    }
                }
            }
        }
        public override int GetPictureType(string Property)
        {
            if (IsFilesProp(Property)) return base.GetPictureType(Property);
            else
            {
                switch (Property.ToLower())
                {
                    case PICTURES_PROPERTY: return (int)PictureType.Picture;
                    case THUMBS_PROPERTY: return (int)PictureType.Thumbnail;
                }
                if (Property.ToLower().StartsWith(BANNERS_PROPERTY)) return (int)PictureType.Banner;

                // -1 marks a property this level does not recognise.
                return -1;
            }
        }
        #endregion

        #region LevelPages
        /// <summary>
		/// Collection of level urls.
		///  </summary>
		[ExchangeAttrs(true, "Level", "ISObject")]
		public URLReferenceCollection LevelPages
		{
			// Level pages are the base object's OtherUrlReferences.
			get { return OtherUrlReferences; }
		}
        #endregion

        #region FileSystemEntries

        public override int GetPictureLevel(string Property)
        {
            // Own pictures are filed under the Category picture level. GetPictureSubLevel uses the
            // primary key, so each level's files are kept apart.
            if (IsFilesProp(Property)) return base.GetPictureLevel(Property);
            else return (int)PictureLevel.Category;
        }

        public override bool ThumbIsDisabled(string property)
        {
            // Thumbnails are disabled only for properties recognised by IsFilesProp. The level's
            // own pictures keep them.
            if (IsFilesProp(property)) return true;
            else return false;
        }
        public override int GetPictureSubLevel(string Property)
        {
            if (IsFilesProp(Property)) return base.GetPictureSubLevel(Property);
            else return PrimaryKey;
        }

        #endregion
        #region DefaultNameCS
        /// <summary>
        /// Returns name of the level in Czech, or sets it when no Czech version exists yet.
        /// </summary>
        public string DefaultNameCS
        {
            get
            {
                // Looks up the language by external ID "CS". Returns null when that language or
                // its record is missing.
                Language cs = _BusinessCore.GetLanguageByExtID("CS");
                if (cs != null)
                {
                    LevelLangAttrs aCategoryLangAttrs = LevelLangAttrs.FindValueByLanguage(cs.IDLanguage);
                    if (aCategoryLangAttrs != null)
                        return aCategoryLangAttrs.Name;
                    else
                        return null;
                }
                else
                    return null;
            }
            set
            {
                // Writes only when no Czech record exists yet. An existing name is never
                // overwritten, and nothing happens when the language itself is missing.
                Language cs = _BusinessCore.GetLanguageByExtID("CS");
                if (cs != null)
                {
                    LevelLangAttrs aCategoryLangAttrs = LevelLangAttrs.FindValueByLanguage(cs.IDLanguage);
                    if (aCategoryLangAttrs == null)
                    {
                        aCategoryLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(cs);
                        aCategoryLangAttrs.Name = value;
                    }
                }
            }
        }
        #endregion

        #region DefaultNameEN
        /// <summary>
        /// Returns name of the level in English, or sets it when no English version exists yet.
        /// </summary>
        public string DefaultNameEN
        {
            get
            {
                // Same read and write-once rule as DefaultNameCS, for external ID "EN".
                Language en = _BusinessCore.GetLanguageByExtID("EN");
                if (en != null)
                {
                    LevelLangAttrs aCategoryLangAttrs = LevelLangAttrs.FindValueByLanguage(en.IDLanguage);
                    if (aCategoryLangAttrs != null)
                        return aCategoryLangAttrs.Name;
                    else
                        return null;
                }
                else
                    return null;
            }
            set
            {
                Language en = _BusinessCore.GetLanguageByExtID("EN");
                if (en != null)
                {
                    LevelLangAttrs aCategoryLangAttrs = LevelLangAttrs.FindValueByLanguage(en.IDLanguage);
                    if (aCategoryLangAttrs == null)
                    {
                        aCategoryLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(en);
                        aCategoryLangAttrs.Name = value;
                    }
                }
            }
        }
        #endregion

        #region DefaultNameSK
        /// <summary>
        /// Returns name of the level in Slovak, or sets it when no Slovak version exists yet.
        /// </summary>
        public string DefaultNameSK
        {
            get
            {
                // Same read and write-once rule as DefaultNameCS, for external ID "SK".
                Language sk = _BusinessCore.GetLanguageByExtID("SK");
                if (sk != null)
                {
                    LevelLangAttrs aCategoryLangAttrs = LevelLangAttrs.FindValueByLanguage(sk.IDLanguage);
                    if (aCategoryLangAttrs != null)
                        return aCategoryLangAttrs.Name;
                    else
                        return null;
                }
                else
                    return null;
            }
            set
            {
                Language sk = _BusinessCore.GetLanguageByExtID("SK");
                if (sk != null)
                {
                    LevelLangAttrs aCategoryLangAttrs = LevelLangAttrs.FindValueByLanguage(sk.IDLanguage);
                    if (aCategoryLangAttrs == null)
                    {
                        aCategoryLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(sk);
                        aCategoryLangAttrs.Name = value;
                    }
                }
            }
        }
        #endregion
        #region DefaultNameDE
        /// <summary>
        /// Returns name of the level in German, or sets it when no German version exists yet.
        /// </summary>
        public string DefaultNameDE
        {
            get
            {
                // Same read and write-once rule as DefaultNameCS, for external ID "DE".
                Language de = _BusinessCore.GetLanguageByExtID("DE");
                if (de != null)
                {
                    LevelLangAttrs aCategoryLangAttrs = LevelLangAttrs.FindValueByLanguage(de.IDLanguage);
                    if (aCategoryLangAttrs != null)
                        return aCategoryLangAttrs.Name;
                    else
                        return null;
                }
                else
                    return null;
            }
            set
            {
                Language de = _BusinessCore.GetLanguageByExtID("DE");
                if (de != null)
                {
                    LevelLangAttrs aCategoryLangAttrs = LevelLangAttrs.FindValueByLanguage(de.IDLanguage);
                    if (aCategoryLangAttrs == null)
                    {
                        aCategoryLangAttrs = (LevelLangAttrs)AddNewLanguageAttrs(de);
                        aCategoryLangAttrs.Name = value;
                    }
                }
            }
        }
        #endregion

        #region MetaDescription
        public string MetaDescription
        {
            get
            {
                // Uses PageDescription when it is non-empty, otherwise Description. The chosen
                // value always goes through HTMLToPlainText, unlike Description_PlainText, which
                // checks IsHtml first.
                return string.IsNullOrEmpty(PageDescription) ? SafeHtml.HTMLToPlainText(Description) : SafeHtml.HTMLToPlainText(PageDescription);
            }
        }
        #endregion

        #region MetaTitle
        public string MetaTitle
        {
            get
            {
                // Title wins when non-empty, otherwise Name, and the result is always converted to
                // plain text.
                return string.IsNullOrEmpty(Title) ? SafeHtml.HTMLToPlainText(Name) : SafeHtml.HTMLToPlainText(Title);
            }
        }
        #endregion

        #endregion

        #region Languages

        #region CopyLangTexts
        //! Zkopíruje lokální texty z defaultního jazyka do aktuální verze jazyka. Skutečně se kopírují texty pouze z aktulního webu podle aktivního jazyka..
        public override void CopyLangTexts(Language lang)
        {
            // Nothing is copied when the default language has no record.
            LevelLangAttrs aDefAttrs = LevelLangAttrs.FindValueByLanguage(_BusinessCore.GetDefaultLanguage().IDLanguage);
            if (aDefAttrs != null)
            {
                LevelLangAttrs aLangAttrs = AddNewLanguageAttrs(lang) as LevelLangAttrs;
                aDefAttrs.CloneItem(aLangAttrs);
                // The target language is assigned after cloning, so the copy keeps lang rather
                // than whatever CloneItem carried over.
                aLangAttrs.Language = lang;
            }
        }
        #endregion
        #region ExistLangTexts
        //! Indikuje, zda pro danou kategorii existují texty pro daný jazyk.
        public override bool ExistLangTexts(Language lang)
        {
            BaseBusinessObject aRes = LevelLangAttrs.FindValueByLanguage(lang.IDLanguage);
            // A record that was only created in memory and is still INSERTED counts as no texts.
            return (aRes != null) && !((aRes.SaveState == EnumSaveState.INSERTED));
        }
        #endregion

        #endregion

        #region Parent Parse

        public bool CheckLevelParent()
        {
            bool depCheck = false;
            bool catCheck = false;
            bool rootCheck = false;
            // Each flag is set by a non-hidden ancestor of the matching type. Hidden ancestors do
            // not count.
            for (int i = 0; i < ParentLevels.Count; i++)
            {
                Level level = ParentLevels[i] as Level;
                if (level.Type == (short)EnumLevelType.CATEGORIZATION && !level.Hidden)
                {
                    catCheck = true;
                }
                if (level.Type == (short)EnumLevelType.DEPARTMENT && !level.Hidden)
                {
                    depCheck = true;
                }
                if (level.Type == (short)EnumLevelType.ROOT && !level.Hidden)
                {
                    rootCheck = true;
                }
            }
            // The level's own type also satisfies flags: a root satisfies all three, a department
            // satisfies department and categorization, and a categorization satisfies its own. For
            // example, a category under a hidden categorization returns false.
            switch (Type)
            {
                case (short)EnumLevelType.ROOT:
                    depCheck = true;
                    catCheck = true;
                    rootCheck = true;
                    break;
                case (short)EnumLevelType.CATEGORIZATION:
                    catCheck = true;
                    break;
                case (short)EnumLevelType.DEPARTMENT:
                    depCheck = true;
                    catCheck = true;
                    break;
            }
            return depCheck && rootCheck != false && catCheck;

        }
        #endregion
        #region Parametrization

        public ParamCollectionInLevel ParamsInLevel
        {
            get
            {
                if (_ParamsInLevel == null) _ParamsInLevel = new ParamCollectionInLevel(_BusinessCore, "ParamsInLevel", this);
                return _ParamsInLevel;
            }
        }


        /// <summary>
        /// Vrací true, pokud je kategorie zařazena pod předanou kategorii.
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public bool getIsInLevel(Level parent)
		{
			// Matches by IDLevel, not by reference, so separately loaded instances of the same
			// level still match.
			for (int i = 0; i < ParentLevels.Count; i++)
			{
				Level level = ParentLevels[i] as Level;
				if (level.IDLevel == parent.IDLevel) return true;
			}
			return false;
		}
		#endregion


        static object _initLock = new object();
        /// <summary>
        /// The full list holds every public field of LevelAttributes. The short list keeps only the
        /// named key, type, ordering, flag and foreign-key fields.
        /// </summary>
        static BaseBusinessObject.EnhFieldInfo[] _attributeFields = initAttrFieldInfos(false);
        static BaseBusinessObject.EnhFieldInfo[] _shortAttributeFields = initAttrFieldInfos(true);
        private static BusinessObjectConfig _config;

        private static BaseBusinessObject.EnhFieldInfo[] initAttrFieldInfos(bool onlyShortData)
        {
            if (_initLock == null) _initLock = new Object();
            lock (_initLock)
            {

                List<BaseBusinessObject.EnhFieldInfo> aResult = new List<BaseBusinessObject.EnhFieldInfo>();
                Type aType = typeof(LevelAttributes);
                FieldInfo[] aFields = aType.GetFields();
                foreach (FieldInfo aField in aFields)
                {
                    // Fields are matched by name string, so renaming a LevelAttributes field drops
                    // it from the short set without any compile error.
                    if (!onlyShortData || aField.Name == "IDLevel" || 
                        aField.Name == "Type" || 
                        aField.Name == "Ordering" || 
                        aField.Name == "Hidden" || 
                        aField.Name == "ShowLeafProducts" || 
                        aField.Name == "SaleForbidden" ||
                        aField.Name == "IDParentLevel" || 
                        aField.Name == "IDPropertyGroup"
                        )
                    {
                        BaseBusinessObject.EnhFieldInfo aAttribute = new BaseBusinessObject.EnhFieldInfo(aField);
                        aResult.Add(aAttribute);
                    }
                }
                return aResult.ToArray();
            }
        }

        protected override IEnumerable<System.Reflection.FieldInfo> GetAttributeFields()
        {
            // Row data flagged OnlyShortData carries only the short field set, so only those
            // fields are mapped.
            if (_ObjectData != null && _ObjectData.OnlyShortData)
                return _shortAttributeFields;
            else
                return _attributeFields;
        }

        public override BusinessObjectConfig GetConfig()
        {
            //avoid 'IntilizeFields' to called too much times, since it is quite expesive.
            if (_config == null)
            { 
                // The first instance's base.GetConfig result is stored in a static field and
                // shared by every Level from then on.
                lock (_initLock)
                    _config = base.GetConfig();
            }
            return _config;
        }
    }
}
