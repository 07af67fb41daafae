/*
 * Models a record linking one product to one catalogue level, with the flags Inherited, Hidden and
 * SaleForbidden stored in InLevelsAttributes. The internal constructor looks the record up by its
 * level and product foreign keys, or builds a new INSERTED one when asked to.
 * CreateInheritedInLevels then walks up the ParentLevel chain and gives each ancestor level a
 * record for the same product. SaveAttrs saves this record first and then the parent's record,
 * which in turn saves its own parent, so the whole chain is written.
 */
using System;
using System.Reflection;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Levels;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    [Serializable]
    public class InLevelsAttributes : MicroCore.BaseAttributes
    {
        /// <summary>
        /// The base class sees IDRow as the primary key through this pair of overrides.
        /// </summary>
        public override void SetPrimaryKey(int Value)
        {
            this.IDRow = Value;
        }
        public override int GetPrimaryKey()
        {
            return this.IDRow;
        }
        /// <summary>
        /// int.MinValue marks an ID with no value yet; the constructor and the Product setter test
        /// against it.
        /// </summary>
        public int IDRow = int.MinValue;
        public int IDLevel = int.MinValue;
        public int IDProduct = int.MinValue;
        public bool Inherited = false;
        public bool Hidden = false;
        public bool SaleForbidden = false;
    }	

    /// <summary>
    /// Provides a strong-typed wrapper for the database table [InLevels]
    /// </summary>
    public class Inlevels : BaseBusinessObject
    {
        #region Priv Constructors

        public Inlevels(BusinessCore inBusinessCore, Int32 PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public Inlevels(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

        public Inlevels(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        public Inlevels(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        public Inlevels(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectAttributes objAttrs)
            : base(inBusinessCore, objAttrs)
        {
        }

        public Inlevels(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos,
                        BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }
        
        /// <summary>
        /// When both objects have real IDs, the existing row is loaded by foreign keys; a missing
        /// row becomes a new INSERTED record if CreateNewIfNotExists is true. If either ID is still
        /// MinValue, no lookup happens: the record is created, or EObjectNotInserted is thrown when
        /// creation is not allowed.
        /// </summary>
        internal Inlevels(BusinessCore inBusinessCore, Product inProduct, Level inLevel, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            if (inProduct == null || inLevel == null)
                throw new Misc.Exceptions.ENullObject();

            if (inProduct.IDProduct != Int32.MinValue && inLevel.IDLevel != Int32.MinValue)
            {
                // The name and value arrays are matched by position, so the level ID pairs with
                // intIDLevel and the product ID with intIDProduct.
                string[] fkNames = new string[] {"intIDLevel", "intIDProduct"};
                object[] fKeyValues = new object[] {inLevel.IDLevel, inProduct.IDProduct};
                try
                {
                    LoadByForeignKeys(fkNames, fKeyValues);
                }
                catch (EdbItmNotExists)
                {
                    if (CreateNewIfNotExists)
                        CreateNew(inProduct, inLevel);
                }
            }
            else
                if (CreateNewIfNotExists)
                    CreateNew(inProduct, inLevel);
                else
                    throw new EObjectNotInserted();
        }

        /// <summary>
        /// Assigns the cached objects and attribute IDs directly rather than through the Level and
        /// Product setters, then sets INSERTED. CreateInheritedInLevels checks that state to tell a
        /// new record from a loaded one.
        /// </summary>
        private void CreateNew(Product inProduct, Level inLevel)
        {
            _Level = inLevel;
            _Product = inProduct;

            _Attributes.IDLevel = inLevel.IDLevel;
            _Attributes.IDProduct = _Product.IDProduct;

            _SaveState = EnumSaveState.INSERTED;
        }

        #endregion

        protected override MicroCore.BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        private InLevelsAttributes _Attributes = new InLevelsAttributes();
        /// <summary>
        /// Record for the parent level. CreateInheritedInLevels sets it, and SaveAttrs saves it
        /// after this record.
        /// </summary>
        private Inlevels _InheritedInLevel = null;

        #region Public Properties

        public int IDRow
        {
            get { return _Attributes.IDRow; }
        }

        public int IDLevel
        {
            get
            {
                CheckAttributes("IDLevel");
                return _Attributes.IDLevel;
            }
        }

        public int IDProduct
        {
            get
            {
                CheckAttributes("IDProduct");
                return _Attributes.IDProduct;
            }
            internal set { _Attributes.IDProduct = SetAttrribute(_Attributes.IDProduct, value); }
        }

        public bool Inherited
        {
            get
            {
                CheckAttributes("Inherited");
                return _Attributes.Inherited;
            }
            set { _Attributes.Inherited = SetAttrribute(_Attributes.Inherited, value); }
        }

        public bool SaleForbidden
        {
            get
            {
                CheckAttributes("SaleForbidden");
                return _Attributes.SaleForbidden;
            }
            set { _Attributes.SaleForbidden = SetAttrribute(_Attributes.SaleForbidden, value); }
        }

        public bool Hidden
        {
            get
            {
                CheckAttributes("Hidden");
                return _Attributes.Hidden;
            }
            set { _Attributes.Hidden = SetAttrribute(_Attributes.Hidden, value); }
        }

        #endregion

        private Level _Level = null;
        public Level Level
        {
            get
            {
                // Passes the cached object and the current IDLevel to GetPropertyValue and keeps
                // whatever comes back as the new cache.
                _Level = (Level)this.GetPropertyValue("Level", _Level, IDLevel);
                return _Level;
            }
            internal set
            {
                _Level = (Level)this.SetProperty(_Level, value, ref this._Attributes.IDLevel,
                  (value == null ? Int32.MinValue : value.IDLevel));
            }
        }

        private Product _Product = null;
        public Product Product
        {
            get
            {
                _Product = (Product)this.GetPropertyValue("Product", _Product, IDProduct);
                return _Product;
            }
            set
            {
                // The setter takes effect only while no product ID is set. Once IDProduct holds a
                // real value, for example 42, any later assignment is silently ignored.
                if (_Attributes.IDProduct == Int32.MinValue)
                {
                    _Product = (Product)this.SetProperty(_Product, value, ref this._Attributes.IDProduct,
                      (value == null ? Int32.MinValue : value.IDProduct));
                }
            }
        }

        /// <summary>
        /// Vytvari zdedene zaznamy v databazi pro produkt a level v konstruktoru (z root levelu 1)
        /// </summary>
        internal void CreateInheritedInLevels()
        {
            // Example: for a record on level 3, whose parent is 2, whose parent is root level 1,
            // the call loads or creates records for 2 and then 1, and stops at level 1 because it
            // has no parent. Records that already existed keep their stored Inherited flag; only
            // newly created ones are set to true.
            if (this.Level.ParentLevel != null)
            {
                _InheritedInLevel = new Inlevels(_BusinessCore, this.Product, this.Level.ParentLevel, true);
                if (_InheritedInLevel.SaveState==EnumSaveState.INSERTED)
                    _InheritedInLevel.Inherited = true;

                _InheritedInLevel.CreateInheritedInLevels();
            }
        }

        protected override void SaveAttrs(bool CheckVersion)
        {
            // The base save runs before the parent record's save, and the recursion makes each
            // level save the next one up.
            base.SaveAttrs(CheckVersion);

            if(_InheritedInLevel != null)
            {
                _InheritedInLevel.Save(CheckVersion);
            }
        }
    }
}
