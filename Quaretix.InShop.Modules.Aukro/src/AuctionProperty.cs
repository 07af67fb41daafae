/*
 * Holds string values attached to an auction, one per provider attribute, as business objects
 * whose stored fields live in AuctionPropertyAttributes. AuctionPropertyCollectionForAuction is
 * the usual entry point: SetPropertyValue finds a property by provider attribute ID and updates
 * it, or builds a new AuctionProperty, links it to the auction and adds it. Setting the provider
 * attribute ID on a property whose auction has a provider also looks up the matching attribute
 * column ID in the database, so the auction link must come first. Typed getters then read the
 * stored string as an integer, float, date or Base64 image.
 */
using System;
using System.Reflection;

namespace Quaretix.InShop.Modules.Aukro
{
	public class AuctionPropertyCollection : BusinessLayer.BasicCollection
	{
		public AuctionPropertyCollection(BusinessLayer.BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName){}
		protected AuctionPropertyCollection(BusinessLayer.BusinessCore inpBussinessCore, string inpName, BusinessLayer.BaseBusinessObject owner) : base(inpBussinessCore, inpName, owner){}
		public AuctionPropertyCollection(BusinessLayer.BasicCollection ParentCollection) : base(ParentCollection){}

		public AuctionProperty this[int index]
		{
			// The stored object is cast, so an item of another type throws InvalidCastException.
			get {return (AuctionProperty)this.GetObject(index);}
		}
	}

	public class AuctionPropertyCollectionForAuction : AuctionPropertyCollection
	{
		public AuctionPropertyCollectionForAuction(BusinessLayer.BusinessCore inpBussinessCore, string inpName, Auction ownerAuction) : base(inpBussinessCore, inpName, ownerAuction){}
		public AuctionPropertyCollectionForAuction(BusinessLayer.BasicCollection ParentCollection) : base(ParentCollection){}

		/// <summary>
		/// Linear scan that returns the first property whose provider attribute ID matches, or
		/// null; with duplicates only the first is ever found.
		/// </summary>
		public AuctionProperty FindAuctionProperty(int IDProviderAttribute)
		{
			AuctionProperty item = null;
			for(int i = 0; i < this.Count; i++)
			{
				if(this[i].IDProviderAttribute == IDProviderAttribute)
				{
					item = this[i];
					break;
				}
			}
			return item;
		}
		/// <summary>
		/// Returns null when no property exists, which callers can tell apart from a stored empty
		/// string.
		/// </summary>
		public string GetPropertyValue(int IDProviderAttribute)
		{
			string value = null;
			AuctionProperty property = FindAuctionProperty(IDProviderAttribute);
			if(property != null)
				value = property.Value;
			return value;
		}
		/// <summary>
		/// An existing property is updated in place; the auction argument is used only when a new
		/// property has to be created.
		/// </summary>
		public void SetPropertyValue(int IDProviderAttribute, Auction auction, string value)
		{
			AuctionProperty property = FindAuctionProperty(IDProviderAttribute);
			if(property != null )
			{
				property.Value = value;
			}
			else
			{
				property = new AuctionProperty(this._BusinessCore);
				// Auction is assigned before IDProviderAttribute because that setter resolves
				// IDAttributeColumn only when an auction with a provider is already linked.
				property.Auction = auction;
				property.IDProviderAttribute = IDProviderAttribute;
				property.Value = value;
				this.Add(property);
			}
		}
	}

	public class AuctionPropertyAttributes:MicroCore.BaseAttributes
	{
		#region Variables
		/// <summary>
		/// int.MinValue marks an ID as not set; the column lookup returns the same value when
		/// nothing is found.
		/// </summary>
		public int IDAuctionProperty = int.MinValue;
		public int IDAuction = int.MinValue;
		public int IDProviderAttribute = int.MinValue;
		public int IDAttributeColumn = int.MinValue;
		public string Value = String.Empty;

		#endregion

		#region Public Methods

		/// <summary>
		/// The primary key is the IDAuctionProperty field.
		/// </summary>
		public override void SetPrimaryKey(int Value){IDAuctionProperty = Value;}
		public override int GetPrimaryKey(){return IDAuctionProperty;}

		#endregion
	}

	public class AuctionProperty:BusinessLayer.BaseBusinessObject
	{
		#region Variables
		private AuctionPropertyAttributes _Attributes = new AuctionPropertyAttributes();
		private AttributeColumn _AttributeColumn = null;
		private Auction _Auction = null;
		#endregion

		#region Constructor

		public AuctionProperty(BusinessLayer.BusinessCore inBusinessCore, int PrimaryKey):base(inBusinessCore, PrimaryKey){}
		public AuctionProperty(BusinessLayer.BusinessCore inBusinessCore):base(inBusinessCore){}
		public AuctionProperty(BusinessLayer.BusinessCore inBusinessCore, MicroCore.ObjectData Data, string Property):base(inBusinessCore, Data, Property){}
		public AuctionProperty(BusinessLayer.BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BusinessLayer.BaseBusinessObject[] KeyObjects):base(inBusinessCore, propertyInfos, KeyObjects){}
		public AuctionProperty(BusinessLayer.BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects):base(inBusinessCore, propertyInfos, KeyObjects){}

		protected override MicroCore.BaseAttributes Attributes
		{
			get{return _Attributes;}
		}

		protected override void CreateAttributes()
		{
			if(_Attributes == null)
				_Attributes = new AuctionPropertyAttributes();
		}

		#endregion

		#region Public Methods
		
		public int IDAuctionProperty
		{
			get
			{
				CheckAttributes("IDAuctionProperty");
				return _Attributes.IDAuctionProperty;
			}
		}
		public int IDAuction
		{
			get
			{
				CheckAttributes("IDAuction");
				return _Attributes.IDAuction;
			}
		}
		public int IDProviderAttribute
		{
			get
			{
				CheckAttributes("IDProviderAttribute");
				return _Attributes.IDProviderAttribute;
			}
			set
			{
				_Attributes.IDProviderAttribute = SetAttrribute(_Attributes.IDProviderAttribute, value);				
				// With no linked auction, or a provider ID still at int.MinValue,
				// IDAttributeColumn keeps its previous value.
				if(this.Auction != null && this.Auction.IDProvider != int.MinValue)
				{
					_Attributes.IDAttributeColumn = GetIDAttribute(_Attributes.IDProviderAttribute, this.Auction.IDProvider);
				}
			}
		}
		/// <summary>
		/// Reads intIDAttributeColumn from the row whose intAuctionFID equals the provider
		/// attribute ID for the given provider; no row or a NULL column gives int.MinValue.
		/// </summary>
		private int GetIDAttribute(int IDProviderAttribute, int IDProvider)
		{
			string cmd = string.Format("SELECT intIDAttributeColumn FROM [Aukro_AttributeColumn] WHERE intAuctionFID ={0} and intIDProvider={1}",
				IDProviderAttribute,IDProvider);
			object result = this._BusinessCore.DBEngineMod.ExecuteScalar(System.Data.CommandType.Text,cmd);
			if(result != null && result != DBNull.Value)
				return Convert.ToInt32(result);
			return int.MinValue;
		}
		public string Value
		{
			get
			{
				CheckAttributes("Value");
				return _Attributes.Value;
			}
			set
			{
				_Attributes.Value = SetAttrribute(_Attributes.Value, value);
			}
		}
		public int IDAttributeColumn
		{
			get
			{
				CheckAttributes("IDAttributeColumn");
				return _Attributes.IDAttributeColumn;
			}
		}
		public string GetString()
		{
			return Value;
		}
		/// <summary>
		/// A converted value equal to int.MinValue is read as no value and gives null.
		/// </summary>
		public int? GetInteger()
		{
			int? result=null;
			int value =(int)Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(Value, typeof(int));
			if(value != int.MinValue)
				result = value;
			return result;
		}
		public float? GetFloat()
		{
			float? result = null;
			float value = (float) Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(Value, typeof(float));
			// The same int.MinValue marker, cast to float, stands for no value here.
			if(value != (float)int.MinValue)
				result = value;
			return result;
		}
		/// <summary>
		/// Formats as day-month-year with two-digit day and month; an unconvertible value gives an
		/// empty string.
		/// </summary>
		public string GetDate()
		{
			DateTime date = (DateTime) Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(Value, typeof(DateTime));
			if(date != DateTime.MinValue)
				return date.ToString("dd-MM-yyyy");
			return string.Empty;
		}
		/// <summary>
		/// Seconds between the date converted to UTC and midnight of 1970-01-01, as a float; a date
		/// exactly one day after that midnight gives 86400.
		/// </summary>
		public float? GetDateTime()
		{
			float? result = null;
			DateTime date = (DateTime) Quaretix.InShop.Misc.General.StaticFunctions.ConvertValueFromString(Value, typeof(DateTime));
			if(date != DateTime.MinValue)
				result = (float)(date.ToUniversalTime() - new DateTime(1970,1,1,0,0,0,0)).TotalSeconds;
			return result;
		}

		public byte[] GetImage()
		{
			// Value must be Base64 text, otherwise Convert.FromBase64String throws
			// FormatException; an empty value gives an empty array.
			return Convert.FromBase64String(Value);
		}

		public AttributeColumn AttributeColumn
		{
			get
			{
				return _AttributeColumn = (AttributeColumn) this.GetPropertyValue("AttributeColumn", _AttributeColumn, IDAttributeColumn);
			}
			set
			{
				// The new column's ID, or int.MinValue when clearing, is passed to the base class
				// together with a reference to the stored ID field.
				_AttributeColumn = (AttributeColumn) base.SetProperty(_AttributeColumn, value, ref _Attributes.IDAttributeColumn, value != null ? value.IDAttributeColumn : int.MinValue);
			}
		}
		public Auction Auction
		{
			get
			{
				return _Auction = (Auction) this.GetPropertyValue("Auction", _Auction, IDAuction);
			}
			// Assignable only inside this assembly, as SetPropertyValue does for new properties.
			internal set
			{
				_Auction = (Auction) base.SetProperty(_Auction, value, ref _Attributes.IDAuction, value != null ? value.IDAuction : int.MinValue);
			}
		}
		#endregion
	}
}
