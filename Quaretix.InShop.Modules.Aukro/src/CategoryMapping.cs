/*
 * Maps an auction category to a shop Level through a business object whose raw ids live in
 * CategoryMappingAttributes. Each id starts as int.MinValue, meaning unset, and the mapping's own
 * id is the primary key, changed only through SetPrimaryKey. The two reference properties keep a
 * cached object beside each id and pass both through the base class helpers, so an object and its
 * id are read and written together.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.Modules.Aukro
{
    public class CategoryMappingAttributes : BaseAttributes
    {
        public int IDCategoryMapping = int.MinValue;
        public int IDAuctionCategory = int.MinValue;
        public int IDInShopCategory = int.MinValue;

        public override void SetPrimaryKey(int Value)
        {
            IDCategoryMapping = Value;
        }

        public override int GetPrimaryKey()
        {
            return IDCategoryMapping;
        }
    }

    public class CategoryMapping : BaseBusinessObject
    {
        CategoryMappingAttributes _Attributes = new CategoryMappingAttributes();
        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override void CreateAttributes()
        {
            // Creates the attribute holder only when it is missing, so values already held are
            // kept.
            if (_Attributes == null)  _Attributes = new CategoryMappingAttributes();
        }

        public int IDCategoryMapping
        {
            // Has no setter; only SetPrimaryKey changes this value.
            get { CheckAttributes("IDCategoryMapping"); return _Attributes.IDCategoryMapping; }
        }

        public int IDAuctionCategory
        {
            get { CheckAttributes("IDAuctionCategory"); return _Attributes.IDAuctionCategory; }
            set { _Attributes.IDAuctionCategory = SetAttrribute(_Attributes.IDAuctionCategory, value); }
        }

        public int IDInShopCategory
        {
            get { CheckAttributes("IDInShopCategory"); return _Attributes.IDInShopCategory; }
            set { _Attributes.IDInShopCategory = SetAttrribute(_Attributes.IDInShopCategory, value); }
        }

        AuctionCategory _AuctionCategory = null;
        public AuctionCategory AuctionCategory
        {
            get
            {
                // The cached object and the current id go to GetPropertyValue, and its result
                // replaces the cache on every read.
                return _AuctionCategory = (AuctionCategory)GetPropertyValue("AuctionCategory", _AuctionCategory, IDAuctionCategory);
            }
            set
            {
                // The id field is passed by ref so SetProperty can update it together with the
                // object; assigning null passes int.MinValue as the id.
                _AuctionCategory = (AuctionCategory)SetProperty(_AuctionCategory, value, ref _Attributes.IDAuctionCategory, value != null ? value.IDAuctionCategory : int.MinValue);
            }
        }

        Level _InShopCategory = null;
        public Level InShopCategory
        {
            get
            {
                return _InShopCategory = (Level)GetPropertyValue("InShopCategory", _InShopCategory, IDInShopCategory);
            }
            set
            {
                // Same pattern with a shop Level, whose IDLevel becomes the stored id.
                _InShopCategory = (Level)SetProperty(_InShopCategory, value, ref _Attributes.IDInShopCategory, value != null ? value.IDLevel : int.MinValue);
            }
        }

        /// <summary>
        /// The constructors only forward their arguments; this one hands the primary key to the
        /// base constructor.
        /// </summary>
        public CategoryMapping(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        public CategoryMapping(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }
        public CategoryMapping(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {

        }

        public CategoryMapping(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }
        public CategoryMapping(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

    }
}
