using System;
using System.Reflection;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Row of a product bookmarked by an account; IDRow is the primary key.
    /// </summary>
    [Serializable]
    public class BookmarkedProductAttributes : BaseAttributes
    {
        public int IDRow = int.MinValue;
        public int IDAccount = int.MinValue;
        public int IDProduct = int.MinValue;

        public override int GetPrimaryKey()
        {
            return IDRow;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDRow = Value;
        }
    }

    /// <summary>
    /// Product bookmarked by an account.
    /// </summary>
    public class BookmarkedProduct : BaseBusinessObject
    {
        #region Access Methods

        public int IDRow
        {
            get { return _Attributes.IDRow; }
        }

        public int IDAccount
        {
            get
            {
                CheckAttributes("IDAccount");
                return _Attributes.IDAccount;
            }
        }

        public int IDProduct
        {
            get
            {
                CheckAttributes("IDProduct");
                return _Attributes.IDProduct;
            }
        }

        public Account Account
        {
            get { return _Account = (Account)GetPropertyValue("Account", _Account, IDAccount); }
            set { _Account = (Account)SetProperty(_Account, value, ref _Attributes.IDAccount, value != null ? value.IDAccount : int.MinValue); }
        }

        [ExchangeAttrs(true)]
        public Product Product
        {
            get { return _Product = (Product)GetPropertyValue("Product", _Product, IDProduct); }
            set { _Product = (Product)SetProperty(_Product, value, ref _Attributes.IDProduct, value != null ? value.IDProduct : int.MinValue); }
        }

        #endregion

        private BookmarkedProductAttributes _Attributes = new BookmarkedProductAttributes();

        private Account _Account = null;
        private Product _Product = null;

        #region Constructors

        public BookmarkedProduct(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        public BookmarkedProduct(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        public BookmarkedProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        public BookmarkedProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        /// <summary>
        /// Loads the bookmark of the product by the account when both are saved; a missing row is
        /// created only when CreateNewIfNotExists is true, otherwise EdbItmNotExists is thrown.
        /// With an unsaved side a new bookmark is created, or EObjectNotInserted is thrown.
        /// </summary>
        internal BookmarkedProduct(BusinessCore inBusinessCore, Product inProduct, Account inAccount, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            if (inProduct == null || inAccount == null)
                throw new ENullObject();

            if (inProduct.IDProduct != int.MinValue && inAccount.IDAccount != int.MinValue)
            {
                try
                {
                    LoadByForeignKeys(new string[] { "intIDAccount", "intIDProduct" },
                        new object[] { inAccount.IDAccount, inProduct.IDProduct });
                }
                catch (EdbItmNotExists)
                {
                    if (CreateNewIfNotExists)
                        CreateNew(inProduct, inAccount);
                    else
                        throw;
                }
            }
            else if (CreateNewIfNotExists)
                CreateNew(inProduct, inAccount);
            else
                throw new EObjectNotInserted();
        }

        private void CreateNew(Product inProduct, Account inAccount)
        {
            _Product = inProduct;
            _Account = inAccount;

            _Attributes.IDProduct = inProduct.IDProduct;
            _Attributes.IDAccount = inAccount.IDAccount;

            _SaveState = EnumSaveState.INSERTED;
        }

        #endregion

        #region Overridden methods for handling attributes

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        #endregion
    }

    /// <summary>
    /// Bookmarks of products.
    /// </summary>
    public class BookmarkedProductCollection : BasicCollection
    {
        public BookmarkedProductCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public BookmarkedProductCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        public BookmarkedProduct this[int index]
        {
            get { return (BookmarkedProduct)GetObject(index); }
        }
    }

    /// <summary>
    /// Bookmarks of one account; a product is bookmarked at most once.
    /// </summary>
    public class BookmarkedProductCollectionForAccount : BookmarkedProductCollection
    {
        public BookmarkedProductCollectionForAccount(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public BookmarkedProductCollectionForAccount(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        /// <summary>
        /// Bookmark of the product; null when the product is not bookmarked.
        /// </summary>
        public BookmarkedProduct FindBookmark(int IDProduct)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].IDProduct == IDProduct)
                    return this[i];
            return null;
        }

        /// <summary>
        /// Marks the bookmark of the product deleted, so the account's next save removes it, and
        /// takes it out of the collection. Nothing happens when the product is not bookmarked.
        /// </summary>
        public void RemoveBookmark(int IDProduct)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].IDProduct == IDProduct)
                {
                    Remove(i);
                    return;
                }
            }
        }
    }
}
