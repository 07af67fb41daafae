/*
 * Represents a category of auctions for one provider, arranged in a tree through IDParentCategory,
 * and can be loaded as the provider's root category. Stored fields sit in an
 * AuctionCategoryAttributes holder. The Provider and ParentCategory objects are fetched through
 * GetPropertyValue from their id fields and cached in private fields. The child categories,
 * auctions, parent chain and all attributes are collections built on first access and then reused.
 * CreateNewAuction starts an Auction wired to this category and its provider, and
 * IAuctionEditedItem reads and writes values as the DefaultValue of the matching AttributeColumn
 * in AllAttributes.
 */
using System;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

using System.Data.SqlClient;

namespace Quaretix.InShop.Modules.Aukro
{
    public class AuctionCategory : BaseBusinessObject, IAuctionEditedItem
	{
		protected override BaseAttributes Attributes { get { return _Attributes;}}

		protected override void CreateAttributes() 
		{
			if (_Attributes == null) _Attributes = new AuctionCategoryAttributes(); 
		}

        #region "-- public - attributes zapisujici se do databaze ---------------------------------------------"
        /// <summary>
        /// Like every stored property here, the getter calls CheckAttributes with the attribute's
        /// name before reading, and the setter stores what SetAttrribute returns.
        /// </summary>
        public int IDAuctionCategory
        {
            get
            {
                CheckAttributes("IDAuctionCategory");
                return _Attributes.IDAuctionCategory;
            }
            set { _Attributes.IDAuctionCategory = SetAttrribute(_Attributes.IDAuctionCategory, value); }
        }

        public int IDProvider
        {
            get
            {
                CheckAttributes("IDProvider");
                return _Attributes.IDProvider;
            }
            set { _Attributes.IDProvider = SetAttrribute(_Attributes.IDProvider, value); }
        }


        public int IDCategory_Aukro
        {
            get
            {
                CheckAttributes("IDCategory_Aukro");
                return _Attributes.IDCategory_Aukro;
            }
            set { _Attributes.IDCategory_Aukro = SetAttrribute(_Attributes.IDCategory_Aukro, value); }
        }

        public int IDParentCategory
        {
            get
            {
                CheckAttributes("IDParentCategory");
                return _Attributes.IDParentCategory;
            }
            set { _Attributes.IDParentCategory = SetAttrribute(_Attributes.IDParentCategory, value); }
        }

        public string Name
        {
            get
            {
                CheckAttributes("Name");
                return _Attributes.Name;
            }
            set { _Attributes.Name = SetAttrribute(_Attributes.Name, value); }
        }

        public int Position
        {
            get
            {
                CheckAttributes("Position");
                return _Attributes.Position;
            }
            set { _Attributes.Position = SetAttrribute(_Attributes.Position, value); }
        }

        #endregion
        /// <summary>
        /// Initialized here, and created again by CreateAttributes if the field is ever null. The
        /// ref arguments in the Provider and ParentCategory setters point into this holder.
        /// </summary>
        private AuctionCategoryAttributes _Attributes = new AuctionCategoryAttributes();

        /// <summary>
        /// Cache for the provider object; it stays null until the Provider getter or setter assigns
        /// it.
        /// </summary>
        private AuctionProvider _Provider = null;

        private AuctionCategory _ParentCategory = null;
            
        private ChildAuctionCategoryCollection _ChildCategories = null;

		private AuctionCollectionForCategory _Auctions = null;
		private ParentCollectionForAuctionCategory _ParentCategories = null;
		private AuctionAttributeCollectionForLevel _AllAttributes = null;

        public AuctionCategory(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }		
        public AuctionCategory(BusinessCore inBusinessCore) : base(inBusinessCore) { }
        public AuctionCategory(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
        public AuctionCategory(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }
        public AuctionCategory(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, Object[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }

        #region "--- Public Properties ---"


        public AuctionProvider Provider
        {
            get
            {
                // The cached object and the id are both handed to GetPropertyValue, and the result
                // is written back to _Provider, so later reads pass the cached instance in again.
                return _Provider = (AuctionProvider)GetPropertyValue("Provider", _Provider, IDProvider);
            }
            internal set
            {
                // The new id, or Int32.MinValue when value is null, goes to SetProperty along with
                // the IDProvider field passed by ref.
                _Provider = (AuctionProvider)SetProperty(_Provider, value, ref _Attributes.IDProvider, value != null ? value.IDProvider : Int32.MinValue);
            }
        }

        public AuctionCategory ParentCategory
        {
            get
            {
                return _ParentCategory = (AuctionCategory)GetPropertyValue("ParentCategory", _ParentCategory, IDParentCategory);
            }
            internal set
            {
                // Works the same way as Provider, but the id comes from the parent's
                // IDAuctionCategory and goes into IDParentCategory; a null parent passes
                // Int32.MinValue.
                _ParentCategory = (AuctionCategory)SetProperty(_ParentCategory, value, ref _Attributes.IDParentCategory, value != null ? value.IDAuctionCategory : Int32.MinValue);
            }
        }

		
        public AuctionCategoryCollection ChildCategories
        {
            get
            {
                // Created once with the name "ChildCategories" and this category as owner; later
                // calls return the same instance.
                if (_ChildCategories == null)
                {
                    _ChildCategories = new ChildAuctionCategoryCollection(_BusinessCore, "ChildCategories", this);
                }
                return _ChildCategories;
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// Provider must not be null, because its IDProvider is read at once. This constructor sets
        /// _BusinessCore itself before LoadRootCategory runs, since that method uses it.
        /// </summary>
        public AuctionCategory(BusinessCore inBusinessCore, AuctionProvider Provider)
        {
            _BusinessCore = inBusinessCore;
            LoadRootCategory(Provider.IDProvider);
        }


        /// <summary>
        /// Nacteni korenove kategorie poskytovatele.
        /// </summary>
        /// <param name="IDProvider">ID poskytovatele.</param>
        protected void LoadRootCategory(int IDProvider)
        {
            RESULT_STATE interresult;
            int MY_DEFAULT_PRIMARY_KEY = Int32.MinValue;

            if (MY_DEFAULT_PRIMARY_KEY == Int32.MinValue)
            {
                BaseData Data = base.AssignDataToMicroCore();
                BaseModule ModuleBase = _BusinessCore.MicroCore.Bases.BaseModule;
                // Both the SQL name and the table mapping come from the procedure configured under
                // ROOTCATEGORY, and the provider id is its only parameter.
                Quaretix.InShop.BusinessLayer.BusinessConfig.SimpleProcedure objectprocedure = GetProcedure("ROOTCATEGORY");
                SqlParameter[] SQLParams = new SqlParameter[1];

                SQLParams[0] = new SqlParameter("@intIDProvider", IDProvider);

                // ReadObjectByParams fills Data by ref. Only RESULT_STATE.FINISHED counts as
                // success; any other state becomes an exception through GetExceptionByResult,
                // using the module's LastException.
                interresult = ModuleBase.ReadObjectByParams(ref Data, objectprocedure.SqlName,  SQLParams);
                if (interresult == RESULT_STATE.FINISHED)
                {
                    _BusinessCore.DebugToDB("ReadAccountByUserName status=finished");
                    // The mapped tables are attached to the result first, then GetDataPrefix and
                    // SetPrimaryKey read it, and finally the data goes to SaveDataToCache.
                    Data.Data.Tables = objectprocedure.MappedTables;
                    _Prefix = BaseBusinessObject.GetDataPrefix(Data);
                    _BusinessCore.DebugToDB("GetDataPrefix completed");
                    SetPrimaryKey(Data.Data);
                    _BusinessCore.DebugToDB("SetPrimaryKey completed");
                    _BusinessCore.DebugToDB("SavePrimaryKeyForUserNameToCache completed");
                    SaveDataToCache(Data.Data);
                    _BusinessCore.DebugToDB("SaveDataToCache completed");
                }
                else
                    throw _BusinessCore.GetExceptionByResult(interresult, ModuleBase.LastException);
            }
            else
                LoadByPrimaryKey(MY_DEFAULT_PRIMARY_KEY);
        }
        #endregion
        #region "--- Public metody ---"

        /// <summary>
        /// Vraci kolekci aukci ve stejne kategorii jako tato kategorie.
        /// </summary>
        public AuctionCollectionForCategory Auctions
        {
            get
            {
                // Built on first use under the name "AuctionCollections" with this category as
                // owner, then reused.
                if (_Auctions == null)
                    _Auctions = new AuctionCollectionForCategory(_BusinessCore, "AuctionCollections", this);

                return _Auctions;
            }
        }

        /// <summary>
        /// Generuje novou aukci v teto kategorii pro dany produkt.
        /// </summary>
        /// <param name="product">Produkt, ktery se ma aukcnovat.</param>
        public Auction CreateNewAuction(Product product)
        {
            // Provider is read through its getter, so it may be resolved from IDProvider at this
            // point. PrefillValues runs last, after the provider, category and product have been
            // assigned.
            Auction auction = new Auction(_BusinessCore);
            auction.Provider = Provider;
            auction.AuctionCategory = this;
            auction.Product = product;
            (auction as Quaretix.InShop.BusinessLayer.BaseBusinessObject).PrefillValues();
            return auction;
        }
        #endregion

        #region "--- Public metody pro navigační vlastnosti ---"
        /// <summary>
        /// Vraci kolekci nadrazenych kategorii teto kategorie.
        /// </summary>
        public ParentCollectionForAuctionCategory ParentCategories
        {
            get
            {
                // Built once with the name "ParentCategories" and reused on later reads.
                if (_ParentCategories == null)
                    _ParentCategories = new ParentCollectionForAuctionCategory(_BusinessCore, "ParentCategories", this);

                return _ParentCategories;
            }
        }

        /// <summary>
        /// Vraci kolekci atributu tto kategorie vcetne atributu nadrazenych kategorii.
        /// </summary>
        public AuctionAttributeCollectionForLevel AllAttributes
        {
            get
            {
                // Built once under "AllAttributes"; both IAuctionEditedItem methods below search
                // this same instance.
                if (_AllAttributes == null)
                    _AllAttributes = new AuctionAttributeCollectionForLevel(_BusinessCore, "AllAttributes", this);

                return _AllAttributes;
            }
        }


        #endregion


        #region "--- IAuctionEditedItem members ---"

        /// <summary>
        /// Implemented explicitly, so it is reachable only through IAuctionEditedItem and stays
        /// apart from the base GetPropertyValue used by the Provider getter. An unknown id gives
        /// null, not an empty string.
        /// </summary>
        string IAuctionEditedItem.GetPropertyValue(int IDProviderAttribute)
        {
            AttributeColumn attr = AllAttributes.FindAttributeByID(IDProviderAttribute);
            if (attr != null)
            {
                return attr.DefaultValue;
            }
            else
                return null;
        }


        void IAuctionEditedItem.SetPropertyValue(int IDProviderAttribute, string value)
        {
            // An id that is not found in AllAttributes is ignored without error. Otherwise the
            // value becomes the attribute's DefaultValue, which is what the getter above returns.
            AttributeColumn attr = AllAttributes.FindAttributeByID(IDProviderAttribute);
            if (attr != null)
            {
                attr.DefaultValue = value;
            }
        }
        #endregion
    }
}
