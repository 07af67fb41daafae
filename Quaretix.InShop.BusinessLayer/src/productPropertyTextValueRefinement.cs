/*
 * Links a product property refinement to one text value of a property, storing an extra charge, a
 * default flag and a picture. An instance can be loaded by primary key or by the pair of foreign
 * keys. It can also be created in memory for a pair that does not exist yet and is then saved as
 * INSERTED. A small cache maps a pair of foreign keys to the primary key for 20 minutes.
 */
using System;
using System.Reflection;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Products;

namespace Quaretix.InShop.BusinessLayer
{
	public partial class ProductPropertyTextValueRefinement : BaseBusinessObject
		
	{

		private  ProductPropertyTextValueRefinementAttributes _Attributes = new ProductPropertyTextValueRefinementAttributes();
		protected override BaseAttributes Attributes { get{ return _Attributes;} }
		/// <summary>
		/// Loading and saving for this type go through the product property refinement module.
		/// </summary>
		protected override BaseModule Get_Module() { return _BusinessCore.MicroCore.Catalogue.Products.ProductPropertyRefinement; }

		#region Constructors

		public ProductPropertyTextValueRefinement(BusinessCore inBusinessCore,int PrimaryKey) : base(inBusinessCore, PrimaryKey)
		{
		}

		public ProductPropertyTextValueRefinement(BusinessCore inBusinessCore,int IDProductPropertyRefinement, int IDPropertyTextValue) :
			base(inBusinessCore)
		{
			// Looks up the single row matching both foreign key columns.
			LoadByForeignKeys(new string[]{"intIDProductPropertyRefinement","intIDPropertyTextValue"},
				new object[]{IDProductPropertyRefinement, IDPropertyTextValue});
		}

		public ProductPropertyTextValueRefinement(BusinessCore inBusinessCore, ObjectData Data, string Property) : 
			base( inBusinessCore, Data, Property)
		{
		}

		public ProductPropertyTextValueRefinement(BusinessCore inBusinessCore) : base(inBusinessCore)
		{
		}

		internal ProductPropertyTextValueRefinement(BusinessCore inBusinessCore, ProductPropertyRefinement inProductPropertyRefinement, PropertyTextValue inPropertyTextValue, bool CreateNewIfNotExists): base(inBusinessCore)
		{
			// Both related objects are required, and a null in either raises ENullObject.
			if( inProductPropertyRefinement==null || inPropertyTextValue==null)
				throw new Misc.Exceptions.ENullObject();

			// A lookup is only possible when both objects already have primary keys.
			// Int32.MinValue marks an object that has not been stored yet.
			if (inProductPropertyRefinement.PrimaryKey != Int32.MinValue && inPropertyTextValue.PrimaryKey != Int32.MinValue)
			{
				try
				{
					this.LoadByForeignKeys(new string[]{"intIDProductPropertyRefinement","intIDPropertyTextValue"},
						new object[]{inProductPropertyRefinement.PrimaryKey , inPropertyTextValue.PrimaryKey});
				}
				catch( Misc.Exceptions.EdbItmNotExists exc)
				{
					// A missing row becomes a new in-memory link only when the caller allows it.
					// Otherwise the not-found exception reaches the caller.
					if (CreateNewIfNotExists)
						CreateNew( inProductPropertyRefinement , inPropertyTextValue);
					else
						throw exc;
				}
			}
			else
				if (CreateNewIfNotExists)
				CreateNew( inProductPropertyRefinement , inPropertyTextValue);
			else
				throw new Misc.Exceptions.EObjectNotInserted();
		}

		public ProductPropertyTextValueRefinement(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
			: base(inBusinessCore, propertyInfos, KeyObjects)
		{}

		public ProductPropertyTextValueRefinement(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
			: base(inBusinessCore, propertyInfos, KeyObjects)
		{}

		#endregion

		/// <summary>
		/// Keeps both objects and copies their current primary keys. For an unsaved side, the
		/// copied key is Int32.MinValue. Marking the object INSERTED makes the next save write a
		/// new row.
		/// </summary>
		void CreateNew(ProductPropertyRefinement inProductPropertyRefinement , PropertyTextValue inPropertyTextValue)
		{
			_PropertyTextValue = inPropertyTextValue;
			_ProductPropertyRefinement = inProductPropertyRefinement;

			_Attributes.IDPropertyTextValue = inPropertyTextValue.PrimaryKey;
			_Attributes.IDProductPropertyRefinement  =  inProductPropertyRefinement.PrimaryKey;

			_SaveState	 = EnumSaveState.INSERTED;
		}


		
		#region Properties

		/// <summary>
		/// Gets or sets Additional charge/discount. Basic value for variants without any variation 
		/// </summary>
		[ExchangeAttrs(true)]
		public double ExtraCharge
		{
			get { CheckAttributes("ExtraCharge"); return _Attributes.ExtraCharge; }
			set { _Attributes.ExtraCharge = SetAttrribute( _Attributes.ExtraCharge, value); }
		}

		/// <summary>
		/// Gets or sets true, if the value is default for variants without any variation 
		/// </summary>
		[ExchangeAttrs(true)]
		public bool IsDefault
		{
			get { CheckAttributes("IsDefault"); return _Attributes.IsDefault; }
			set { _Attributes.IsDefault = SetAttrribute( _Attributes.IsDefault, value); }
		}

		/// <summary>
		/// Gets or sets Variant default image. Basic value for variants without any variation 
		/// </summary>
		[ExchangeAttrs(true)]
		public String Picture
		{
			get { CheckAttributes("Picture"); return _Attributes.Picture; }
			set { _Attributes.Picture = SetAttrribute( _Attributes.Picture, value); }
		}

		/// <summary>
		/// Unlike the other getters, this one reads the attribute without calling CheckAttributes
		/// first.
		/// </summary>
		public int IDRow
		{
			get { return _Attributes.IDRow; }
		}


		/// <summary>
		/// Gets Foreign key of ProductPropertyRefinement.
		/// </summary>
		public int IDProductPropertyRefinement
		{
			get{ CheckAttributes("IDProductPropertyRefinement"); return this._Attributes.IDProductPropertyRefinement; } 
		}
	
		/// <summary>
		/// Gets Foreign key of PropertyTextValue.
		/// </summary>
		public int IDPropertyTextValue
		{
			get{ CheckAttributes("IDPropertyTextValue"); return this._Attributes.IDPropertyTextValue; } 
		}

		PropertyTextValue _PropertyTextValue = null;
		/// <summary>
		/// Gets or sets PropertyTextValue object.
		/// </summary>
		[ExchangeAttrs(true)]
		public PropertyTextValue PropertyTextValue
		{
			get{ return this._PropertyTextValue = (PropertyTextValue) this.GetPropertyValue ("PropertyTextValue" ,_PropertyTextValue , this.IDPropertyTextValue); } 
			// Setting the object also rewrites IDPropertyTextValue, using Int32.MinValue for null.
			internal set{ _PropertyTextValue = (PropertyTextValue) this.SetProperty(_PropertyTextValue , value, ref this._Attributes.IDPropertyTextValue , value!=null ? value.IDPropertyTextValue : Int32.MinValue); } 
		}

		ProductPropertyRefinement _ProductPropertyRefinement = null;
		/// <summary>
		/// Gets or sets ProductPropertyRefinement object.
		/// </summary>
		
		public ProductPropertyRefinement ProductPropertyRefinement
		{
			get{ return this._ProductPropertyRefinement = (ProductPropertyRefinement) this.GetPropertyValue ("ProductPropertyRefinement" ,_ProductPropertyRefinement , this.IDProductPropertyRefinement); } 
			internal set{ _ProductPropertyRefinement = (ProductPropertyRefinement) this.SetProperty(_ProductPropertyRefinement , value, ref this._Attributes.IDProductPropertyRefinement , value!=null ? value.IDProductPropertyRefinement : Int32.MinValue); } 
		}


		#endregion
		
		#region Microcache
		/// <summary>
		/// The cache key is built from the upper-cased runtime type name, and the sub-key joins
		/// both IDs, for example "7_42" for refinement 7 and text value 42. The entry expires 20
		/// minutes after it is stored.
		/// </summary>
		protected void SavePrimaryKeyForBindsToCache(int IDProductPropertyRefinement, int IDPropertyTextValue)
		{
			// build-up key
			string typeName = this.GetType().ToString().ToUpper();
			string key = string.Format("$$__{0}_ByBinds_&_", typeName);

			//save
			_BusinessCore.Cache.Add( key, IDProductPropertyRefinement.ToString() + "_" + IDPropertyTextValue.ToString(), this.Attributes.GetPrimaryKey(), 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20)); 
		}
		
		protected int LoadPrimaryKeyForBindsFromCache(int IDProductPropertyRefinement, int IDPropertyTextValue)
		{
			// build-up key
			string typeName = this.GetType().ToString().ToUpper();
			string key = string.Format("$$__{0}_ByBinds_&_", typeName);

			//load
			object item = _BusinessCore.Cache.Get(key,IDProductPropertyRefinement.ToString() + "_" + IDPropertyTextValue.ToString(), 0, 0, 0, 0, 0);

			// A missing entry, or one that is not an Int32, yields Int32.MinValue, the same value
			// used elsewhere for "no key".
			if( item != null && item is Int32 )
				return (Int32) item;
			else
				return Int32.MinValue;
		}
		#endregion

		protected override void SaveAttrs(bool CheckVersion)
		{
			base.SaveAttrs (CheckVersion);
		}

		public override void Refresh ()
		{
			// An object that has not been inserted yet has no row to reload from, so only the
			// cached related objects are dropped and will be loaded again on next access.
			if (_SaveState == EnumSaveState.INSERTED) {
				this._ProductPropertyRefinement = null;
				this._AdditionalPayment = null;
				this._PropertyTextValue = null;
			} else {
				base.Refresh ();
			}
		}

	}
}
