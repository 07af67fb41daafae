/*
 * Business object for the link between a product and a product component group, whose only
 * attribute of its own is the IsDefault flag. Column values live in _Attributes, and scalar
 * getters call CheckAttributes before reading them. Product and ComponentGroupForProduct resolve
 * and cache objects from the stored IDs through GetPropertyValue, and their setters keep object
 * and ID together through SetProperty. The internal constructors either load the row by the
 * (component group ID, product ID) pair or, with CreateNewIfNotExists, fill the attributes in
 * memory and mark the object INSERTED. ComponentOfProduct comes from shared object data when
 * present, or else from the assembly's component list by product ID.
 */
using System;
using System.Reflection;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Products.Components;

namespace Quaretix.InShop.BusinessLayer {
    /// <summary>
    /// Propagate all attributes and connected object from callection ComponentOfProduct
    /// Own atributes is Default Flag
    /// </summary>
    public class DefaultComponentForCompGroup : BaseBusinessObject {
        /// <summary>
        /// The base class reaches these values through the Attributes override at the end of the
        /// class.
        /// </summary>
        private DefaultComponentForCompGroupAttributes _Attributes = new DefaultComponentForCompGroupAttributes();
        private Product _Product = null;
        private ComponentGroupForProduct _ComponentGroupForProduct = null;
        /// <summary>
        /// Protected so the derived class's constructor can set it; the component constructors set
        /// it, and otherwise the ComponentOfProduct getter fills it.
        /// </summary>
        protected ComponentOfProduct _ComponentOfProduct = null;
        #region properties
        public int IDProduct {
            get {
                CheckAttributes("IDProduct");
                return _Attributes.IDProduct;
            }
        }
        public int IDComponentGroupForProduct {
            get {
                CheckAttributes("IDComponentGroupForProduct");

                return _Attributes.IDComponentGroupForProduct;
            }
        }
        [ExchangeAttrs(true)]
        public bool IsDefault {
            get {
                CheckAttributes("IsDefault");

                return _Attributes.IsDefault;
            }
            set {
                // The stored value is whatever SetAttrribute returns for the old and new value.
                _Attributes.IsDefault = SetAttrribute(_Attributes.IsDefault, value);
            }
        }
        [ExchangeAttrs(true)]
        public Product Product {
            get {
                // Reading IDProduct runs CheckAttributes first, and the resolved object is cached
                // in _Product for later calls.
                return _Product = (Product)GetPropertyValue("Product", _Product, IDProduct);
            }
            internal set {
                _Product =
                    (Product)
                    SetProperty(_Product, value, ref _Attributes.IDProduct, value == null ? Int32.MinValue : value.IDProduct);
            }
        }
        public ComponentGroupForProduct ComponentGroupForProduct {
            get {
                // An item reached through a group's collection reuses that owning group instance
                // when the owner is a ComponentGroupForProduct, instead of resolving it by ID.
                if (_ComponentGroupForProduct == null && ParentCollection != null &&
                    ParentCollection.ParentObject != null) {
                    if (ParentCollection.ParentObject is ComponentGroupForProduct) {
                        _ComponentGroupForProduct = (ComponentGroupForProduct)ParentCollection.ParentObject;
                    }
                }
                return
                    _ComponentGroupForProduct = (ComponentGroupForProduct)
                                                GetPropertyValue("ComponentGroupForProduct", _ComponentGroupForProduct,
                                                                 IDComponentGroupForProduct);
            }
            internal set {
                _ComponentGroupForProduct =
                    (ComponentGroupForProduct)
                    SetProperty(_ComponentGroupForProduct, value, ref _Attributes.IDComponentGroupForProduct,
                                value == null ? Int32.MinValue : value.IDComponentGroupForProduct);
            }
        }
        public ComponentOfProduct ComponentOfProduct {
            get {
                if (_ComponentOfProduct == null) {
                    // The data path is this object's property name plus a dot, then
                    // "ComponentOfProduct", e.g. "Item.ComponentOfProduct"; with an empty name it
                    // is just "ComponentOfProduct".
                    string propName = "ComponentOfProduct";
                    string thisPrpName = GetThisPropertyName();
                    if (thisPrpName != string.Empty) thisPrpName = thisPrpName + ".";
                    if (IsExistsPropertyObjectData(thisPrpName + propName)) {
                        // Reflection gives the declared type of this property, and the instance is
                        // built through its (BusinessCore, ObjectData, string) constructor,
                        // sharing this object's _ObjectData.
                        PropertyInfo pInf = GetType().GetProperty(
                            propName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public
                            );
                        if (pInf == null)
                            throw new EPropertyMissing(string.Format("Property {0} not exist at object {1}", propName,
                                                                     GetType().ToString()));
                        else {
                            _ComponentOfProduct =
                                (ComponentOfProduct)
                                Activator.CreateInstance(pInf.PropertyType, _BusinessCore, _ObjectData,
                                                         thisPrpName + propName);
                        }
                    } else {
                        // This fallback is not stored in _ComponentOfProduct, so every call
                        // repeats the lookup through ComponentGroupForProduct.ProductAssembly.
                        return
                            ComponentGroupForProduct.ProductAssembly.ComponentOfProducts.GetComponentByProductID(IDProduct);
                    }
                }
                return _ComponentOfProduct;
            }
        }
        #endregion

        #region constructors
        public DefaultComponentForCompGroup(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects) {
        }
        public DefaultComponentForCompGroup(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        public DefaultComponentForCompGroup(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property) {
        }
        public DefaultComponentForCompGroup(BusinessCore inBusinessCore, ObjectAttributes objAttrs)
            : base(inBusinessCore, objAttrs) {

        }
        public DefaultComponentForCompGroup(BusinessCore inBusinessCore,
            PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects) {
        }
        internal DefaultComponentForCompGroup(BusinessCore inBusinessCore, ComponentOfProduct Component,
            ComponentGroupForProduct inComponentGroup,
            Product inProductAssembly, bool CreateNewIfNotExists)
            : this(inBusinessCore, Component.Product, inComponentGroup, inProductAssembly, CreateNewIfNotExists) {
            _ComponentOfProduct = Component;
        }
        internal DefaultComponentForCompGroup(BusinessCore inBusinessCore, Product inProduct, ComponentGroupForProduct inComponentGroup,
            Product inProductAssembly, bool CreateNewIfNotExists)
            : base(inBusinessCore) {
            // All three arguments are required; inProductAssembly is checked here but takes no
            // part in the lookup.
            if (inProduct == null || inComponentGroup == null || inProductAssembly == null) throw new ENullObject();
            string[] attrs;
            object[] objs;
            // A row can exist only if all three objects carry real IDs; e.g. a group not yet saved
            // has ID Int32.MinValue and goes to the else branch.
            if (inProduct.IDProduct != Int32.MinValue && inComponentGroup.IDComponentGroupForProduct != Int32.MinValue &&
                inProductAssembly.IDProduct != Int32.MinValue) {
                // Column names and values pair by position: group ID first, then product ID.
                attrs = new string[] { "intIDComponentGroupForProduct", "intIDProduct" };
                objs = new Object[] { inComponentGroup.IDComponentGroupForProduct, inProduct.IDProduct };
                try {
                    LoadByForeignKeys(attrs, objs);
                } catch (EdbItmNotExists) {
                    if (CreateNewIfNotExists) CreateNew(inProduct, inComponentGroup);
                    else throw;
                }
            } else {
                // With unsaved parents nothing can be loaded, so the object is either created in
                // memory or EObjectNotInserted is thrown.
                if (CreateNewIfNotExists) CreateNew(inProduct, inComponentGroup);
                else throw new EObjectNotInserted();
            }
        }
        #endregion
        /// <summary>
        /// Sets the cached objects and their IDs and marks the state INSERTED; nothing is written
        /// to storage here, and the IDs may still be Int32.MinValue if the parents are unsaved.
        /// </summary>
        private void CreateNew(Product inProduct, ComponentGroupForProduct inComponentGroup) {
            this._ComponentGroupForProduct = inComponentGroup;
            this._Product = inProduct;

            this._Attributes.IDComponentGroupForProduct = inComponentGroup.IDComponentGroupForProduct;
            this._Attributes.IDProduct = this._Product.IDProduct;
            this._SaveState = EnumSaveState.INSERTED;
        }
        protected override MicroCore.BaseAttributes Attributes {
            get {
                return _Attributes;
            }
        }
    }
}
