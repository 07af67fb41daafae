using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer
    {
    /// <summary>
    /// Represents a link you could place into your webpage.
    /// </summary>
    public class URLReference: BaseBusinessObject
        {
    /// <summary>
    /// Provides &lt;link rel="" /&gt; support for search engines
    /// </summary>
    public enum EnumUrlReferenceType
        {
        /// <summary>
        /// Link is part of keyword chain and leads to (sub) category
        /// </summary>
        DEFAULTPAGE = 1,

        /// <summary>
        /// Link leads to a webresource (default link)
        /// </summary>
        LINK = 2,

        /// <summary>
        /// Link leads to a searchpage
        /// </summary>
        SEARCHPAGE = 3,

        /// <summary>
        /// resource is 'associated', search engines might consider this a weaker link than 'prev' or 'next'
        /// </summary>
        ASSOCIATED = 4,

        /// <summary>
        /// Link leads to a leftpage
        /// </summary>
        LEFTPAGE = ASSOCIATED,

        /// <summary>
        /// Link leads to a toppage
        /// </summary>
        TOPPAGE,

        /// <summary>
        /// Link leads to a rightpage
        /// </summary>
        RIGHTPAGE,

        /// <summary>
        /// Link leads to a bottompage
        /// </summary>
        BOTTOMPAGE,

        /// <summary>
        /// Link leads to an outside webresource
        /// </summary>
        REMOTELINK,

        /// <summary>
        /// Link leads to a product's describing files
        /// </summary>
        DESCRIPTIONFILES,

        /// <summary>
        /// Link leads to a product's enhanced describing files
        /// </summary>
        ENHDESCRIPTIONFILES
        }

    /// <summary>
    /// Determines the icon's and links' position
    /// </summary>
    public enum EnumLinkDisplayType
        {
        /// <summary>
        /// Icon is to the left of the text
        /// </summary>
        ICONLEFT = 1,

        /// <summary>
        /// Icon is above of the text
        /// </summary>
        ICONABOVE,

        /// <summary>
        /// Icon is below the text
        /// </summary>
        ICONUNDER,

        /// <summary>
        /// Icon is to the right of the text
        /// </summary>
        ICONRIGHT,

        /// <summary>
        /// Only icon is displayed
        /// </summary>
        ONLYICON,

        /// <summary>
        /// Only text is displayed
        /// </summary>
        ONLYTEXT,

        /// <summary>
        /// Default url
        /// </summary>
        DEFAULT
        }

    /// <summary>
    /// Defines in what window should the link be opened
    /// </summary>
    public enum EnumUrlWindowPosition
        {
        /// <summary>
        /// Opens the link in the default mainframe
        /// </summary>
        MAINFRAME = 1,

        /// <summary>
        /// Opens the link without frames
        /// </summary>
        ALONEWINDOW,

        /// <summary>
        /// Opens the link in a new browser window
        /// </summary>
        NEWWINDOW
        }

        /// <summary>
        /// Name of the default main page
        /// </summary>
        public const string STANDARDSTARTPAGE = "WELCOME";

        /// <summary>
        /// Name of the default the catalogue page
        /// </summary>
        public const string CATALOGUESTARTPAGE = "CATALOGUE";

        #region Attributes


        /// <summary>
        /// Concrete attribute store; the Attributes override returns this same instance, so
        /// base-class loading and saving work on these fields.
        /// </summary>
        private UrlReferenceAttributes _Attributes=new UrlReferenceAttributes();

        /// <summary>
        /// Returns attributes 
        /// </summary>
        protected override BaseAttributes Attributes
            {
            get
                {
                return _Attributes;
                }
            }

        /// <summary>
        /// Indetificator of the URLReference
        /// </summary>
        public int IDURLReference{
            get{ 
                // Comes from the attribute store rather than a stored field, so it follows
                // whatever key the base class sets when it loads or inserts the record.
                return Attributes.GetPrimaryKey();
                }
            }
				
		/// <summary>
		/// Icon's path
		/// </summary>
		public string Icon{
			get{
				 CheckAttributes("Icon");
				return _Attributes.Icon;
				 }
			set{_Attributes.Icon=SetAttrribute (_Attributes.Icon,value);}
			}

		/// <summary>
		/// Type of the link
		/// </summary>
		public short ReferenceType{
			get{
				 CheckAttributes("ReferenceType");
				return _Attributes.ReferenceType;
				 }
			set{_Attributes.ReferenceType=SetAttrribute (_Attributes.ReferenceType,value);}
			}

		/// <summary>
		/// List of the file paths the link will lead to
		/// </summary>
		public string FileList{
			get{
				 // The name passed here is "Filelist", unlike the property and field name
				 // FileList; CheckAttributes receives that spelling as it stands.
				 CheckAttributes("Filelist");
				return _Attributes.FileList;
				 }
			set{_Attributes.FileList=SetAttrribute (_Attributes.FileList,value);}
			}

		/// <summary>
		/// Position of the icon and text
		/// </summary>
		public short DisplayText{
			get{
				 CheckAttributes("DisplayText");
				return _Attributes.DisplayText;
				 }
			set{_Attributes.DisplayText=SetAttrribute (_Attributes.DisplayText,value);}
			}

        /// <summary>
        /// Identificator of the object this reference is placed on
        /// </summary>
        public int IDISobject
			{
			get {
				 CheckAttributes("IDISObject");
				return _Attributes.IDISObject;
				 }
			// Only code in this assembly can move a reference to another object; the ISObject
			// setter below writes this same field.
			internal set {_Attributes.IDISObject=SetAttrribute (_Attributes.IDISObject,value);}
			}

		/// <summary>
		/// Icon's Guid
		/// </summary>
		public string IconGuid{
			get{
				 CheckAttributes("IconGuid");
				return _Attributes.IconGuid;
				 }
			set{_Attributes.IconGuid=SetAttrribute (_Attributes.IconGuid,value);}
			}

		/// <summary>
		/// Target window type
		/// </summary>
		public short WindowType{
			get{
				 CheckAttributes("WindowType");
				return _Attributes.WindowType;
				 }
			set{_Attributes.WindowType=SetAttrribute (_Attributes.WindowType,value);}
			}

		/// <summary>
		/// Reference's Guid
		/// </summary>
		public string Guid{
			get{
				 CheckAttributes("Guid");
				return _Attributes.Guid;
				 }
			set{_Attributes.Guid=SetAttrribute (_Attributes.Guid,value);}
			}

		/// <summary>
		/// Tels whether the reference is independent of the user's current language
		/// </summary>
		public bool LangInDependent{
			get{
				 CheckAttributes("LangInDependent");
				return _Attributes.LangInDependent;
				 }
			set{_Attributes.LangInDependent=SetAttrribute (_Attributes.LangInDependent,value);}
			}

		/// <summary>
		/// Position in the order
		/// </summary>
		public int Ordering{
			get{
				 CheckAttributes("Ordering");
				return _Attributes.Ordering;
				 }
			set{_Attributes.Ordering=SetAttrribute (_Attributes.Ordering,value);}
			}

		/// <summary>
		/// The link
		/// </summary>
		public string URLAddress{
			get{
				 CheckAttributes("URLAddress");
				return _Attributes.URLAddress;
				 }
			set{_Attributes.URLAddress=SetAttrribute (_Attributes.URLAddress,value);}
			}

		#region LangDependent attributes

		/// <summary>
		/// Displayed text
		/// </summary>
		public string LangDescription{
			
			get 	{
                // Alias of Description: both read and write the same attribute, so a change
                // through either one is seen through the other.
                return Description;
            	}
			set {
                Description= value;
            	}
			}

        /// <summary>
        /// Displayed text
        /// </summary>
        public string Description
            {
            get
                {
                CheckAttributes("Description");
                return _Attributes.Description;
                }
            set { _Attributes.Description = SetAttrribute(_Attributes.Description, value); }
            }

		#endregion


		/// <summary>
		/// Object this reference is placed on
		/// </summary>
		public ISObject ISObject{
			get{
				 	// Resolves the related object from IDISobject and keeps the result in
				 	// _ISObject, so later reads can reuse it.
				 	return _ISObject=(ISObject)GetPropertyValue ("ISObject", (BaseBusinessObject)_ISObject, this.IDISobject);
            		}
			// Keeps IDISObject in step with the object; assigning null stores int.MinValue as the
			// id.
			internal set{	_ISObject=(ISObject)SetProperty (_ISObject,value,ref _Attributes.IDISObject, value != null ? value.IDISObject: int.MinValue);}
			}

		/// <summary>
		/// Language dependent attributes
		/// </summary>
		[ExchangeAttrs(true,"URLReference")]
		public URLReferenceLangAttrsCollection URLReferenceLangAttrs
			{
				get
					{
					// Created on first access only. Save uses the backing field, so a collection
					// that was never touched is not saved.
					if(this._URLReferenceLangAttrs==null)
						this._URLReferenceLangAttrs=new URLReferenceLangAttrsCollection(_BusinessCore, "UrlLangAttrs",(BaseBusinessObject)this);
					return _URLReferenceLangAttrs;
					}
			}

		/// <summary>
		/// Adds language dependent attributes
		/// </summary>
		/// <param name="Language">Language to be added</param>
		/// <returns>Newly created attributes</returns>
		public URLReferenceLangAttrs AddURLReferenceLangAttrs(Language Language)
        	{
			// At most one entry per language: an existing entry is returned unchanged, and a new
			// one is made only when the language is missing.
			URLReferenceLangAttrs Result= this.URLReferenceLangAttrs.FindAttrsByLang(Language);
			if (Result==null)
				{
				Result=new URLReferenceLangAttrs(_BusinessCore);
				Result.Language=Language;
				// Links the new entry back to this reference before adding it to the collection.
				Result.URLReference=this;
				this.URLReferenceLangAttrs.Add(Result);
				}
			return Result;
			}

		#endregion


		#region Private Fields


		private ISObject _ISObject = null;
        private URLReferenceLangAttrsCollection _URLReferenceLangAttrs = null;

		#endregion
		#region Constructors

		/// <summary>
		/// Loads an instance with the specified primary key.
		/// </summary>
		/// <param name="inBusinessCore">The core the instance belongs to.</param>
		/// <param name="PrimaryKey">The primary key specifying the instance.</param>
		public URLReference(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
            {
            }


		/// <summary>
		/// Loads an instance through data to be fetched from database
		/// </summary>
		/// <param name="inBusinessCore">The core the instance belongs to.</param>
		/// <param name="Data">Data to be fetched</param>
		/// <param name="Property">Instance's property</param>
		public URLReference(BusinessCore inBusinessCore, ObjectData Data, string Property)
			: base(inBusinessCore, Data, Property)
            {
            }
        
        
        /// <summary>
        /// Creates instance without loading of anything.
        /// That can be done after setting the attributes or calling functions that loads the instance
        /// </summary>
        /// <param name="inBusinessCore">The core the instance belongs to</param>
        internal URLReference(BusinessCore inBusinessCore)
            : base(inBusinessCore)
            {
			 
			 }       
	       
		/// <summary>
		/// Creates an instance from the specified array of primary keys
		/// </summary>
		/// <param name="inBusinessCore">The core the instance belongs to</param>
		/// <param name="propertyInfos">Defines what primary keys compose the primary key</param>
		/// <param name="KeyObjects">Primary key array</param>
		public URLReference(BusinessCore inBusinessCore,PropertyInfo[] propertyInfos,BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
            {
			
        	}
        
		/// <summary>
		/// Creates an instance from the specified array of primary keys
		/// </summary>
		/// <param name="inBusinessCore">The core the instance belongs to</param>
		/// <param name="propertyInfos">Defines what primary keys compose the primary key</param>
		/// <param name="KeyObjects">Primary key array</param>
		public URLReference(BusinessCore inBusinessCore,PropertyInfo[] propertyInfos,object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
            {
			
            }
        

		/// <summary>
		/// Saves the instance and all its dependent objects to database
		/// </summary>
		/// <param name="CheckVersion">Check that the attributes are not outdated.</param>
		public override void Save(bool CheckVersion)
            {
			// The reference itself is saved first, so its key exists before the dependent language
			// entries are written.
			base.Save (CheckVersion);
			// Checks the backing field so that saving does not create, and possibly load, a
			// collection that was never used.
			if(_URLReferenceLangAttrs!=null) URLReferenceLangAttrs.SaveCollection (CheckVersion);			
			}
		#endregion

        /// <summary>
        /// Returns the save state of the dependent collections
        /// </summary>
        /// <returns>UNCHANGED when no dependent collection needs saving</returns>
        protected override EnumSaveState GetPropertiesState()
            {
            EnumSaveState result = EnumSaveState.UNCHANGED;
            if (WriteCollectionToSaveInfos(_URLReferenceLangAttrs, "URLReferenceLangAttrs") != EnumSaveState.UNCHANGED)
                result = EnumSaveState.UPDATED;
            return result;
            }

        /// <summary>
        /// Shortcut property for url:forward(id) eg.:
        /// <para>url:forward(main)</para>
        /// <para>url:forward(catalogue)</para>
        /// </summary>
        public string SimpleLink
        {
            get
            {
                return this.URLAddress;
            }
            set
            {
                // Null or empty clears URLAddress and FileList but leaves ReferenceType and
                // LangInDependent as they were.
                if (!String.IsNullOrEmpty(value))
                {
                    if (value.ToLower().StartsWith("http://") ||
                        value.ToLower().StartsWith("https://"))
                    {
                        this.ReferenceType = (short)EnumUrlReferenceType.REMOTELINK;
                        this.URLAddress = value;
                        this.LangInDependent = true;
                        // A remote link points to nothing local, so its file list is emptied.
                        this.FileList = String.Empty;
                    }
                    else
                    {
                        this.ReferenceType = (short)EnumUrlReferenceType.LINK;
                        this.URLAddress = value;
                        this.LangInDependent = true;
                        // A local link uses its own address as its only file entry, e.g.
                        // "pages/about.htm" gives FileList "pages/about.htm".
                        this.FileList = this.URLAddress;
                    }
                }
                else
                {
                    this.URLAddress = null;
                    this.FileList = null;
                }
            }
        }

        public override void ReUpdateFilePaths(String AbsolutePath)
        {
            if (!String.IsNullOrEmpty(this.Icon))
            {
                this.Icon= Product.ReUpdatePath(this.Icon, AbsolutePath);                
            }
            if (!String.IsNullOrEmpty(this.URLAddress))
            {
                this.URLAddress = Product.ReUpdatePath(this.URLAddress, AbsolutePath);
            }
            if (!String.IsNullOrEmpty(this.FileList))
            {
                // FileList is ';'-separated. Empty entries are dropped, so "a;;b;" is rebuilt as
                // "a;b".
                String[] files = this.FileList.Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                List<String> newFiles= new List<string>();
                foreach (String file in files)
                {
                    newFiles.Add(Product.ReUpdatePath(file, AbsolutePath));
                }
                
                this.FileList = String.Join(";", newFiles.ToArray());
            }
            // Persists straight away; each call writes to the database even when no path changed.
            this.Save();
        }

        }
    }
