/*
 * Wraps one discussion item row as a business object whose column values live in a
 * DiscussionsAttributes instance; getters call CheckAttributes before reading a value and setters
 * pass old and new values through SetAttrribute. Related objects such as the parent item, forum,
 * account, ISObject and its type are loaded lazily from their ID attributes with GetPropertyValue
 * and cached in fields. Their setters go through SetProperty, which receives the ID field by
 * reference so the cache and the stored key change together. Child items come from a
 * DiscussionsCollection built on first use. Product resolves a product only for product-type
 * ISObjects and caches the result once per instance.
 */
using System;
using System.Data;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.Discussions
{
	public class Discussions : BaseBusinessObject
	{
		/// <summary>
		/// The single store for all column values; the Attributes override hands this same instance
		/// to the base class, so the base class and these properties always work on the same
		/// values.
		/// </summary>
		DiscussionsAttributes _Attributes = new DiscussionsAttributes();
		
		/// <summary>
		/// Cache for ParentItem, filled by its getter or setter; the fields below cache the other
		/// related objects in the same way.
		/// </summary>
		Discussions _ParentItem = null;
		Forum _Forum = null;
		Account _Account = null;
		ISObject _ISObject = null;
		ISObjectType _ISObjectType = null;
		DiscussionsCollection _DiscussionsCollection = null;
		/// <summary>
		/// Set only to true in this class, so once a product-type read has run the lookup, later
		/// product-type reads return whatever _Product holds without querying again.
		/// </summary>
		bool _ProductLaoded = false;
		/// <summary>
		/// Cleared to null by any Product read while the item's type is not product, even after the
		/// flag above is set.
		/// </summary>
		Product _Product = null;

		public Discussions(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey)	{}
		public Discussions(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property)	{}
		
		/// <summary>
		/// Takes neither a key nor row data, unlike the public constructors, and can only be called
		/// from within this assembly.
		/// </summary>
		internal Discussions(BusinessCore inBusinessCore) : base(inBusinessCore)	{}

		protected override BaseAttributes Attributes{get{return _Attributes;}}

		/// <summary>
		/// Unlike every other property, this skips CheckAttributes and returns the stored key
		/// directly.
		/// </summary>
		public int IDDiscItem
		{
			get	{	return _Attributes.IDDiscItem;	}
		}

		public int IDParentItem
		{
			get	{	CheckAttributes("IDParentItem");	return _Attributes.IDParentItem;	}
		}

		public int IDForum
		{
			get	{	CheckAttributes("IDForum");	return _Attributes.IDForum;	}
		}

		public int IDAccount
		{
			get	{	CheckAttributes("IDAccount");	return _Attributes.IDAccount;	}
		}

		public int IDISObject
		{
			get	{	CheckAttributes("IDISObject");	return _Attributes.IDISObject;	}
		}

		public int IDISObjectType
		{
			get	{	CheckAttributes("IDISObjectType");	return _Attributes.IDISObjectType;
			}
			// Changing this decides which branch Product takes on its next read.
			set {	_Attributes.IDISObjectType = SetAttrribute(_Attributes.IDISObjectType, value);		}
		}

		public short SendReply
		{
			get	{	CheckAttributes("SendReply");	return _Attributes.SendReply;	}
			set {	_Attributes.SendReply = SetAttrribute(_Attributes.SendReply, value);		}
		}

		public string Author
		{
			get {	CheckAttributes("Author");	return _Attributes.Author;}
			set {	_Attributes.Author = SetAttrribute(_Attributes.Author, value);		}
		}

		public string Email
		{
			get	{	CheckAttributes("Email");	return _Attributes.Email;}
			set {	_Attributes.Email = SetAttrribute(_Attributes.Email, value);		}
		}

		public string IPAddress
		{
			get {	CheckAttributes("IPAddress");	return _Attributes.IPAddress;}
			set {	_Attributes.IPAddress = SetAttrribute(_Attributes.IPAddress, value);		}
		}

		public string Subject
		{
			get	{	CheckAttributes("Subject");	return _Attributes.Subject;	}
			set {	_Attributes.Subject = SetAttrribute(_Attributes.Subject, value);		}
		}

		public string Content
		{
			get {	CheckAttributes("Content");	return _Attributes.Content;}
			set {	_Attributes.Content = SetAttrribute(_Attributes.Content, value);		}
		}

		public int NodeLevel
		{
			get	{	CheckAttributes("NodeLevel");	return _Attributes.NodeLevel;	}
			set {	_Attributes.NodeLevel = SetAttrribute(_Attributes.NodeLevel, value);		}
		}

		public DateTime LastChanged
		{
			get
			{
				// Falls back to Added when the row has no change date.
				Object CurValue = GetColumnValue("datLastChanged");
				if (CurValue == null)
					return Added;

				// Reached only for a non-null value; Convert.ToDateTime does the conversion.
				return System.Convert.ToDateTime(CurValue);
			}
		}

		public int CntChildren
		{
			get	{	CheckAttributes("CntChildren");	return _Attributes.CntChildren;	}
			set {	_Attributes.CntChildren = SetAttrribute(_Attributes.CntChildren, value);		}
		}

		public bool Hidden
		{
			get	{	CheckAttributes("Hidden");	return _Attributes.Hidden;	}
			set {	_Attributes.Hidden = SetAttrribute(_Attributes.Hidden, value);		}
		}

		public bool Forbidden
		{
			get	{	CheckAttributes("Forbidden");	return _Attributes.Forbidden;	}
			set {	_Attributes.Forbidden = SetAttrribute(_Attributes.Forbidden, value);		}
		}

		/// <summary>
		/// The backing attribute is still named WWW; only the key passed to CheckAttributes
		/// differs.
		/// </summary>
		public string WWW
		{
			// Checks the attribute under "www" in lower case while other properties use their own
			// names; the key has to match what the base layer expects.
			get {	CheckAttributes("www");	return _Attributes.WWW;}
			set {	_Attributes.WWW = SetAttrribute(_Attributes.WWW, value);		}
		}
		public DateTime Added
		{
			get {	CheckAttributes("Added");	return _Attributes.Added;}
			set {	_Attributes.Added = SetAttrribute(_Attributes.Added, value);		}
		}

		public bool Atr1
		{
			get	{	CheckAttributes("Atr1");	return _Attributes.Atr1;	}
			set {	_Attributes.Atr1 = SetAttrribute(_Attributes.Atr1, value);		}
		}

		public bool Atr2
		{
			get	{	CheckAttributes("Atr2");	return _Attributes.Atr2;	}
			set {	_Attributes.Atr2 = SetAttrribute(_Attributes.Atr2, value);		}
		}

		public bool Atr3
		{
			get	{	CheckAttributes("Atr3");	return _Attributes.Atr3;	}
			set {	_Attributes.Atr3 = SetAttrribute(_Attributes.Atr3, value);		}
		}

		public int Atr4
		{
			get	{	CheckAttributes("Atr4");	return _Attributes.Atr4;	}
			set {	_Attributes.Atr4 = SetAttrribute(_Attributes.Atr4, value);		}
		}

		public int Atr5
		{
			get	{	CheckAttributes("Atr5");	return _Attributes.Atr5;	}
			set {	_Attributes.Atr5 = SetAttrribute(_Attributes.Atr5, value);		}
		}

		public int Atr6
		{
			get	{	CheckAttributes("Atr6");	return _Attributes.Atr6;	}
			set {	_Attributes.Atr6 = SetAttrribute(_Attributes.Atr6, value);		}
		}

		public string Atr7
		{
			get	{	CheckAttributes("Atr7");	return _Attributes.Atr7;	}
			set {	_Attributes.Atr7 = SetAttrribute(_Attributes.Atr7, value);		}
		}

		public string Atr8
		{
			get	{	CheckAttributes("Atr8");	return _Attributes.Atr8;	}
			set {	_Attributes.Atr8 = SetAttrribute(_Attributes.Atr8, value);		}
		}

		public string Atr9
		{
			get	{	CheckAttributes("Atr9");	return _Attributes.Atr9;	}
			set {	_Attributes.Atr9 = SetAttrribute(_Attributes.Atr9, value);		}
		}

		public int BltVoice
		{
			get	{	CheckAttributes("BltVoice");	return _Attributes.BltVoice;	}
			set {	_Attributes.BltVoice = SetAttrribute(_Attributes.BltVoice, value);		}
		}

		public int BltSuma
		{
			get	{	CheckAttributes("BltSuma");	return _Attributes.BltSuma;	}
			set {	_Attributes.BltSuma = SetAttrribute(_Attributes.BltSuma, value);		}
		}

		/// <summary>
		/// Gives this item's parent in the reply tree, resolved through the IDParentItem key.
		/// </summary>
		public Discussions ParentItem
		{
			get
			{
				// Loads the parent lazily from IDParentItem and caches it in _ParentItem.
				return _ParentItem = (Discussions)GetPropertyValue("IDParentItem", _ParentItem, IDParentItem);
			}
			set
			{
				// Setting null stores int.MinValue as the parent ID.
				_ParentItem = (Discussions)SetProperty(_ParentItem, value, ref _Attributes.IDParentItem, (value != null ? value.PrimaryKey : Int32.MinValue));
			}
		}

		public Forum Forum
		{
			get
			{
				// Follows the same lazy load and cache as ParentItem, keyed by the IDForum name
				// and value.
				return _Forum = (Forum)GetPropertyValue("IDForum", _Forum, IDForum);
			}
			set
			{
				// The ID field is passed by reference so SetProperty can write the new key; as
				// with ParentItem, a null forum stores Int32.MinValue.
				_Forum = (Forum)SetProperty(_Forum, value, ref _Attributes.IDForum, (value!=null?value.PrimaryKey:Int32.MinValue));
			}
		}

		public Account Account
		{
			get
			{
				return _Account = (Account)GetPropertyValue("IDAccount", _Account, IDAccount);
			}
			set
			{
				// Same pattern as Forum, writing the account's key into IDAccount.
				_Account = (Account)SetProperty(_Account, value, ref _Attributes.IDAccount, (value!=null?value.PrimaryKey:Int32.MinValue));
			}
		}

		public ISObject ISObject
		{
			get
			{
				// Looked up under "ISObject", not under its ID column name as Forum and Account
				// are.
				return _ISObject = (ISObject)GetPropertyValue("ISObject", _ISObject, IDISObject);
			}
			set
			{
				_ISObject = (ISObject)SetProperty(_ISObject, value, ref _Attributes.IDISObject, (value!=null?value.PrimaryKey:Int32.MinValue));
			}
		}

		public ISObjectType ISObjectType
		{
			get
			{
				// Like ISObject, this uses its object name as the lookup key rather than an ID
				// column name.
				return _ISObjectType = (ISObjectType)GetPropertyValue("ISObjectType", _ISObjectType, IDISObjectType);
			}
			set
			{
				_ISObjectType = (ISObjectType)SetProperty(_ISObjectType, value, ref _Attributes.IDISObjectType, (value!=null?value.PrimaryKey:Int32.MinValue));
			}
		}

		public DiscussionsCollection DiscussionsCollection
		{
			get
			{
				// Created on first use and reused afterwards.
				if (_DiscussionsCollection == null)
					_DiscussionsCollection = new DiscussionsCollection(_BusinessCore, "DiscussionTree", this);
					
				return _DiscussionsCollection;
			}
		}

		/// <summary>
		/// Adds no behaviour of its own; CheckVersion goes unchanged to the base save.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			base.SaveAttrs(CheckVersion);
		}

		/// <summary>
		/// Example: type is product, IDISObject is 42, the base lookup gives null and the query
		/// returns 7, so GetProduct(7, true) is cached; the next read returns it without a query.
		/// </summary>
		public Product Product{get{
			// Only product objects have a product; for any other type the cached value is cleared
			// on each read.
			if (IDISObjectType == (int)ISObjectTypeEnum.PRODUCT)
			{
				// The lookup runs once per instance, including when it finds nothing, so a product
				// added later is not seen.
				if (!this._ProductLaoded)
				{
					// The first attempt goes through the base lookup under the name "Product",
					// with no ID passed.
					_Product = (Product) this.GetPropertyValue("Product",this._Product);
					if (this._Product == null)
					{
						int pId = 0;
						// IDISObject is an int, so formatting it into the SQL text cannot change
						// the statement's shape. Deleted products are skipped.
						String sqlP = String.Format("SELECT intIDProduct FROM Product inner join isobject on isobject.intidisobject = product.intidisobject where isnull(bitisdeleted,0)=0 and isobject.intidisobject = {0}"
							,IDISObject);
						// Runs as plain text through the core's database engine, and the scalar
						// result is the first selected product ID.
						object tempObject = _BusinessCore.DBEngineMod.ExecuteScalar( CommandType.Text, sqlP);

						if (tempObject != null)
							pId = Convert.ToInt32(tempObject);

						// A missing row leaves pId at 0, so no product is loaded and null is
						// returned.
						if (pId > 0)
							this._Product = this._BusinessCore.GetProduct(pId, true);
					}
					// Set after both the base lookup and the SQL fallback, so an empty result is
					// remembered as well as a found one.
					_ProductLaoded = true;
				}
			}
			else
			{
				// Clearing here means a non-product item never returns a product from an earlier
				// read.
				_Product = null;
			}
			return _Product;
}}
	}
}
