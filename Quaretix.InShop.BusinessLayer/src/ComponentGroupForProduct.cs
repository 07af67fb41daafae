/*
 * Links one assembled product with one component group and holds the group's settings for that
 * product, the parts offered in the group and which part is the default. Scalar values live in one
 * attributes object: getters call CheckAttributes first and setters go through SetAttrribute. The
 * parts are ComponentForProductCompGroup links kept in a lazily created collection.
 * UIDComponentList and UIDDefaultComponent show that collection as product unique IDs, and their
 * setters add and remove links through AddNewComponent, which also makes each grouped product a
 * component of the assembly. Saving writes the object's own attributes and then the links, and any
 * change in the links marks the object as updated.
 */
using System;
using System.Reflection;
using System.Collections.Generic;


using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Products.Components;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Logging;

using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.BusinessLayer
{
	public class ComponentGroupForProduct : BaseBusinessObject
	{
		#region DeclIntPrimaryKey
		/// <summary>
		/// Holds every scalar value and both foreign keys. The properties below read and write it
		/// directly, and the Attributes override hands this same instance to the base class.
		/// </summary>
		private Quaretix.InShop.MicroCore.Catalogue.Products.Components.ComponentGroupForProductAttributes _Attributes = new Quaretix.InShop.MicroCore.Catalogue.Products.Components.ComponentGroupForProductAttributes();
		/// <summary>
		/// Unlike the other getters, this one skips CheckAttributes and returns the stored key as
		/// it is.
		/// </summary>
		public int IDComponentGroupForProduct { get { return _Attributes.IDComponentGroupForProduct; } }
		#endregion

		#region ExtendedIntAttrs

		#region ByDescription

		[ExchangeAttrs(true)]
		public int GroupOrdering
		{
			get
			{
				CheckAttributes("GroupOrdering");
				return _Attributes.GroupOrdering;
			}
			set { _Attributes.GroupOrdering = SetAttrribute(_Attributes.GroupOrdering, value); }
		}

		#endregion

		#endregion

		#region ExtendedByteAttrs

		#region ByDescription

		/// <summary>
		/// ChoosingMethod stores these values as plain numbers in a short, so callers cast between
		/// the enum and the property.
		/// </summary>
		public enum EnumChoosingMethod
		{
			COMBOBOX = 0,
			HORIZONTALLIST = 1,
			VERTICALBOX = 2
		}
		
		[ExchangeAttrs(true)]
		public short ChoosingMethod
		{
			get
			{
				CheckAttributes("ChoosingMethod");
				return _Attributes.ChoosingMethod;
			}
			set { _Attributes.ChoosingMethod = SetAttrribute(_Attributes.ChoosingMethod, value); }
		}

		#endregion

		#endregion

		#region ExtendedBoolAttrs

		#region ByDescription

		public bool Required
		{
			get
			{
				CheckAttributes("Required");
				return _Attributes.Required;
			}
			set { _Attributes.Required = SetAttrribute(_Attributes.Required, value); }
		}
		
		#endregion

		#endregion

		#region ExtendedDoubleAttrs

		#region ByDescription

		[ExchangeAttrs(true)]
		public double DefaultAmount
		{
			get
			{
				CheckAttributes("DefaultAmount");
				return _Attributes.DefaultAmount;
			}
			set { _Attributes.DefaultAmount = SetAttrribute(_Attributes.DefaultAmount, value); }
		}
		
		#endregion

		#endregion

		#region ExtendedBoolAttrs

		#region ByDescription

		[ExchangeAttrs(true)]
		public bool CanChooseDifferentAmountThanDefault
		{
			get
			{
				CheckAttributes("CanChooseDifferentAmountThanDefault");
				return _Attributes.CanChooseDifferentAmountThanDefault;
			}
			set { _Attributes.CanChooseDifferentAmountThanDefault = SetAttrribute(_Attributes.CanChooseDifferentAmountThanDefault, value); }
		}
		
		#endregion

		#region ByDescription

		[ExchangeAttrs(true)]
		public bool CanChooseMoreParts
		{
			get
			{
				CheckAttributes("CanChooseMoreParts");
				return _Attributes.CanChooseMoreParts;
			}
			set { _Attributes.CanChooseMoreParts = SetAttrribute(_Attributes.CanChooseMoreParts, value); }
		}

		#endregion

		#endregion

		#region ExtendedIntPrimaryKey

		#region ByDescription

		public int IDComponentGroup
		{
			get
			{
				CheckAttributes("IDComponentGroup");
				return _Attributes.IDComponentGroup;
			}
		}

		#endregion

		#region ByDescription

		public int IDProductAssembly
		{
			get
			{
				CheckAttributes("IDProductAssembly");
				return _Attributes.IDProductAssembly;
			}
		}
		#endregion

		#region ByDescription

		/// <summary>
		/// Cache of the linked products' unique IDs, in collection order. Null means not built yet,
		/// and both setters below reset it to null.
		/// </summary>
		private List<string> _uIDComponentList = null;
		public string UIDComponentList
		{
			get
			{
				// The list is built on first read and reused until one of the setters resets it.
				if (_uIDComponentList == null) SetUIDComponentList();
				return StaticFunctions.StringListToCommaString(_uIDComponentList);
			}

			set
			{
				// Null or empty clears the group. Links are removed from the last index down, so
				// the lower indices stay valid while the collection shrinks.
				if (string.IsNullOrEmpty(value))
				{
					int count = ComponentForProductCompGroups.Count;
					for (int i = count - 1; i >= 0; i--)
					{
						this.ComponentForProductCompGroups.Remove(i);
					}
				}
				else
				{
					if (_uIDComponentList == null) SetUIDComponentList();
					// Input is split on ';', the separator the getter joins with.
					string[] strs = value.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
					List<string> remainUids = new List<string>(strs.Length);
					// orgList is a working copy of the current IDs. Each requested ID found in it
					// is struck out, so whatever is left afterwards is a part that was not
					// requested.
					List<string> orgList = new List<string>(this.UIDComponentList.Length);
					orgList.AddRange(this._uIDComponentList);
					remainUids.AddRange(strs);

					int idx = 0;
					// Example: with current parts A and B and the input "b;C", b matches B
					// case-insensitively and is struck out, C is not found and is added, and A
					// stays in orgList, so its link is removed below.
					for (int i = 0; i < remainUids.Count; i++)
					{
						CompareUIDComponentsInner(orgList, remainUids[i]);
					}
					if (orgList.Count > 0)
					{
						for (int i = 0; i < orgList.Count; i++)
						{
							// FindByProductUID returns -1 when no link has that ID, and such
							// entries are skipped.
							idx = ComponentForProductCompGroups.FindByProductUID(orgList[i]);
							if (idx > -1) ComponentForProductCompGroups.Remove(idx);
						}
					}
				}
				// The caches are dropped because the part list and its default part may have changed.
				_uIDComponentList = null;
				_uIDDefaultComponent = null;
			}
		}

		/// <summary>
		/// Rebuilds the cache by taking the product unique ID of each link in the collection.
		/// </summary>
		private void SetUIDComponentList()
		{
			_uIDComponentList = new List<string>();
			for (int i = 0; i < ComponentForProductCompGroups.Count; i++)
			{
				_uIDComponentList.Add(ComponentForProductCompGroups[i].Product.UniqueID);
			}
		}

		/// <summary>
		/// Handles one requested ID. A case-insensitive match removes the ID from orgList, so the
		/// existing link is kept. Anything else, including any ID once orgList is empty, goes to
		/// AddNewComponent. A repeated ID finds nothing left the second time, but AddNewComponent
		/// then returns the existing link instead of adding another.
		/// </summary>
		private void CompareUIDComponentsInner(List<string> orgList, string dummy)
		{
			if (orgList.Count > 0)
			{
				int delidx = -1;
				for (int j = 0; j < orgList.Count; j++)
				{
					if (string.Compare(dummy, orgList[j], true) == 0)
					{
						delidx = j;
						break;
					}
				}
				if (delidx > -1) orgList.RemoveAt(delidx);
				else
				{
					AddNewComponent(this._BusinessCore.GetProductByUID(dummy));
				}
			}
			else
			{
				AddNewComponent(this._BusinessCore.GetProductByUID(dummy));
			}
		}

		#endregion

		#region ByDescription

		/// <summary>
		/// Uidove kody default komponent
		/// </summary>
		private string _uIDDefaultComponent = null;
		public string UIDDefaultComponent
		{
			get
			{
				if (_uIDDefaultComponent == null)
				{
					// Only the first link marked IsDefault is reported.
					for (int i = 0; i < ComponentForProductCompGroups.Count; i++)
					{
						if (ComponentForProductCompGroups[i].IsDefault)
						{
							_uIDDefaultComponent = ComponentForProductCompGroups[i].Product.UniqueID;
							break;
						}
					}
					// An empty string is cached when no link is the default, so the scan is not
					// repeated. Null still means not computed.
					if (_uIDDefaultComponent == null) _uIDDefaultComponent = string.Empty;
				}
				return _uIDDefaultComponent;
			}
			set
			{
				// The comparison ignores case, so setting the current default again in different
				// letter case does nothing.
				if (string.Compare(this.UIDDefaultComponent, value, true) == 0) return;
				bool foundDefault = false;
				// One pass marks the first link whose product ID matches and clears IsDefault on
				// every other link, which leaves at most one default. An empty value matches
				// nothing, so it only clears them all.
				for (int i = 0; i < ComponentForProductCompGroups.Count; i++)
				{
					if (value != string.Empty && !foundDefault && string.Compare(ComponentForProductCompGroups[i].Product.UniqueID, value, true) == 0)
					{
						ComponentForProductCompGroups[i].IsDefault = true;
						foundDefault = true;
					}
					else if (ComponentForProductCompGroups[i].IsDefault) ComponentForProductCompGroups[i].IsDefault = false;
				}
				// A product that is not yet in the group is added through AddNewComponent and
				// marked default. The ID cache is reset because the part list grew.
				if (!foundDefault && !string.IsNullOrEmpty(value))
				{
					ComponentForProductCompGroup tmpCompGroup = AddNewComponent(this._BusinessCore.GetProductByUID(value));
					tmpCompGroup.IsDefault = true;
					_uIDComponentList = null;
				}
				// Reset so the getter recomputes the default from the links on its next read.
				_uIDDefaultComponent = null;
			}
		}
		#endregion
		#endregion

		#region ExtendedForeignKeys

		private Product _ProductAssembly = null;
		public Product ProductAssembly
		{
			get
			{
				// For a link created inside a product's collection, the owning product is taken as
				// the assembly and passed to GetPropertyValue as the current value, together with
				// IDProductAssembly.
				if (_ProductAssembly == null) if (ParentCollection != null && ParentCollection.ParentObject != null && ParentCollection.ParentObject is Product) _ProductAssembly = (Product)ParentCollection.ParentObject;
				return _ProductAssembly = (Product)GetPropertyValue("ProductAssembly", _ProductAssembly, this.IDProductAssembly);
			}
			internal set
			{
				// The key field gets the product's IDProduct, or int.MinValue for null, which the
				// constructor below treats as no key.
				_ProductAssembly = (Product)SetProperty(_ProductAssembly, value, ref _Attributes.IDProductAssembly, value != null ? value.IDProduct : int.MinValue);
			}
		}

		private ComponentGroup _ComponentGroup = null;
		[ExchangeAttrs(true)]
		public ComponentGroup ComponentGroup
		{
			get
			{
				return _ComponentGroup = (ComponentGroup)GetPropertyValue("ComponentGroup", _ComponentGroup, this.IDComponentGroup);
			}
			internal set
			{
				_ComponentGroup = (ComponentGroup)SetProperty(_ComponentGroup, value, ref _Attributes.IDComponentGroup, value != null ? value.IDComponentGroup : int.MinValue);
			}
		}

		#endregion ExtendedForeignKeys

		#region Constructors

		public ComponentGroupForProduct(BusinessCore inBusinessCore, int PrimaryKey)
			: base(inBusinessCore, PrimaryKey)
		{}

		public ComponentGroupForProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
			: base(inBusinessCore, propertyInfos, KeyObjects)
		{}

		public ComponentGroupForProduct(BusinessCore inBusinessCore, ObjectData Data, string Property)
			: base(inBusinessCore, Data, Property)
		{}

        public ComponentGroupForProduct(BusinessCore inBusinessCore, ObjectAttributes objAttrs)
            : base(inBusinessCore, objAttrs)
        { }

		public ComponentGroupForProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
			: base(inBusinessCore, propertyInfos, KeyObjects)
		{}

        /// <summary>
        /// Pokus o LoadByForeignKeys - neexistuje-li dany zaznam, vytvori novy, do ktereho nastavi FK
        /// </summary>
        internal ComponentGroupForProduct(BusinessCore inBusinessCore, Product inProduct, ComponentGroup inComponentGroup,bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            // The row is looked up by both foreign keys only when both objects already have keys.
            // A missing row becomes a new link if CreateNewIfNotExists is set, and otherwise the
            // exception is rethrown. If either object still has int.MinValue as its key, no lookup
            // is tried: a new link is created or EObjectNotInserted is thrown.
            if (inProduct == null || inComponentGroup == null) throw new ENullObject();
            if (inProduct.IDProduct != int.MinValue && inComponentGroup.IDComponentGroup != int.MinValue)
            {
                // Column names and values are paired by position, with the group first and the
                // product second.
                string[] fkColNames = new[] { "intIDComponentGroup", "intIDProductAssembly" };
                object[] primKeyValues = new object[] { inComponentGroup.IDComponentGroup, inProduct.IDProduct };
                try
                {
                    this.LoadByForeignKeys(fkColNames, primKeyValues);
                }
                catch (EdbItmNotExists)
                {
                    if (CreateNewIfNotExists) CreateNew(inProduct, inComponentGroup);
                    else throw;
                }
            }
            else if (CreateNewIfNotExists) CreateNew(inProduct, inComponentGroup);
            else throw new EObjectNotInserted();
        }

        /// <summary>
        /// Sets both cached objects and their keys, which can still be int.MinValue for unsaved
        /// objects, and marks the link INSERTED.
        /// </summary>
        private void CreateNew(Product inProduct, ComponentGroup inComponentGroup)
        {
            _ComponentGroup = inComponentGroup;
            _ProductAssembly = inProduct;
            _Attributes.IDComponentGroup = inComponentGroup.IDComponentGroup;
            _Attributes.IDProductAssembly = _ProductAssembly.IDProduct;
            _SaveState = EnumSaveState.INSERTED;
        }
		#endregion

		#region CommonHandling
		protected override BaseAttributes Attributes
		{
			get { return _Attributes; }
		}

		protected override void SaveAttrs(bool CheckVersion)
		{
			base.SaveAttrs(CheckVersion);
			// Links are saved after the object's own attributes, and only if the collection was
			// ever created. A null field means the collection was never touched.
			if (_ComponentForProductCompGroups != null) _ComponentForProductCompGroups.SaveCollection(CheckVersion);
		}

		protected override EnumSaveState GetPropertiesState()
		{
			EnumSaveState eState = base.GetPropertiesState();
			// Any change in the link collection turns the result into UPDATED, even when the
			// object's own attributes are unchanged. Otherwise the base state is kept.
			eState = (EnumSaveState)(this.WriteCollectionToSaveInfos(_ComponentForProductCompGroups, "ComponentForProductCompGroups") == EnumSaveState.UNCHANGED ? (int)eState : (int)EnumSaveState.UPDATED);
			return eState;
		}
		#endregion CommonHandling

		#region Collections
		private DefaultComponentForCompGroupCollection _DefaultComponents = null;
		public DefaultComponentForCompGroupCollection DefaultComponents
		{
			get
			{
				if (_DefaultComponents == null) _DefaultComponents = new DefaultComponentForCompGroupCollection(this._BusinessCore, "DefaultComponents", this);
				return _DefaultComponents;
			}
		}

		/// <summary>
		/// Returns the existing link when the group already holds one with this product's
		/// IDProduct. Otherwise it wraps the assembly's existing ComponentOfProduct for that
		/// product, or creates one and adds it to the assembly's components first, so a part added
		/// here is also one of the assembly's components.
		/// </summary>
		public ComponentForProductCompGroup AddNewComponent(Product Product)
		{
			ComponentForProductCompGroup cfpCompGroup;
			for (int i = 0; i < ComponentForProductCompGroups.Count; i++)
			{
				if (ComponentForProductCompGroups[i].Product.IDProduct == Product.IDProduct) return ComponentForProductCompGroups[i];
			}
			for (int i = 0; i < this.ProductAssembly.ComponentOfProducts.Count; i++)
			{
				if (this.ProductAssembly.ComponentOfProducts[i].Product.IDProduct == Product.IDProduct)
				{
					cfpCompGroup = new ComponentForProductCompGroup(this._BusinessCore, this.ProductAssembly.ComponentOfProducts[i], this, true);
					ComponentForProductCompGroups.Add(cfpCompGroup);
					return cfpCompGroup;
				}
			}
			ComponentOfProduct cofp = new ComponentOfProduct(this._BusinessCore, Product, this.ProductAssembly, true);
			this.ProductAssembly.ComponentOfProducts.Add(cofp);
			cfpCompGroup = new ComponentForProductCompGroup(this._BusinessCore, cofp, this, true);
			ComponentForProductCompGroups.Add(cfpCompGroup);
			return cfpCompGroup;
		}

		private ComponentForProductCompGroupCollection _ComponentForProductCompGroups = null;
		[ExchangeAttrs(true, "ComponentGroupForProduct")]
		public ComponentForProductCompGroupCollection ComponentForProductCompGroups
		{
			get
			{
				if (_ComponentForProductCompGroups == null)
				{
					_ComponentForProductCompGroups = new ComponentForProductCompGroupCollection(this._BusinessCore, "ComponentForProductCompGroups", this);
				}
				return _ComponentForProductCompGroups;
			}
		}

		private ComponentOfProductCollection _Components = null;
		public ComponentOfProductCollection Components
		{
			get
			{
				// The field is typed as ComponentOfProductCollection but filled with a
				// ComponentInProductGroup bound to this group.
				if (_Components == null) _Components = new ComponentInProductGroup(this._BusinessCore, "Components", this);
				return _Components;
			}
		}

		#endregion Collections

		#region CheckPropertiesAndStates
		#endregion

		#region NamingCollections
		#endregion NamingCollections
	}
}
