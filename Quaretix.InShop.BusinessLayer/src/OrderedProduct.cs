/*
 * Represents one line of an order as a persistent business object. It keeps its own attributes:
 * quantity, unit and total prices with and without VAT, points, other discounts and the cancel
 * flag. It also holds foreign keys to a Product, an Order and an OrderedProductBase. Descriptive
 * data, such as names, codes, catalogue prices, VAT and extra pays, is not stored here but
 * forwarded to the OrderedProductBase. Saving runs in a fixed order: the OrderedProductBase first,
 * then this object, then its component collection. Related objects are loaded lazily through
 * GetPropertyValue, and the result is cached in the matching private field.
 */
using System;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Orders.OrderProducts;
using Quaretix.InShop.Misc.Exceptions;


namespace Quaretix.InShop.BusinessLayer
{       
	public class OrderedProduct : ISObjectBase
		
	{
		#region Variables, constructors

		/// <summary>
		/// Storage for every value this object persists, including the foreign keys that the
		/// Product, Order and OrderedProductBase setters write through a ref parameter.
		/// </summary>
		private  OrderedProductAttributes _Attributes = new OrderedProductAttributes();
		protected override BaseAttributes Attributes { get{ return _Attributes;} }

		/// <summary>
		/// Lazily loaded related objects. Null means the object is not loaded yet, not that the
		/// foreign key is empty.
		/// </summary>
		private Product                   _Product = null;
		private OrderedProductBase		  _OrderedProductBase = null;
		private Order                     _Order = null;
		
		/// <summary>
		/// Created on first access to ComponentOfOrderedProducts. While it stays null, SaveAttrs
		/// and GetPropertiesState do nothing with components.
		/// </summary>
		private ComponentOfOrderedProductCollection _ComponentOfOrderedProducts = null;


		public OrderedProduct( BusinessCore inBusinessCore,int PrimaryKey) : base( inBusinessCore,  PrimaryKey)
		{
		}

		/// <summary>
		/// Looks an object up by external ID. The fixed type number is the same one used by the
		/// parameterless constructor.
		/// </summary>
		public OrderedProduct(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) :
			base( 24, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
		{
			// When the base constructor leaves the object in INSERTED state, a fresh
			// OrderedProductBase is attached so the forwarding properties and the first save have
			// a target.
			if (this._SaveState == EnumSaveState.INSERTED)
				_OrderedProductBase = new Quaretix.InShop.BusinessLayer.OrderedProductBase(inBusinessCore);
		}
		
		public OrderedProduct( BusinessCore inBusinessCore, ObjectData Data, string Property) : base( inBusinessCore, Data, Property)
		{
		}

		/// <summary>
		/// A brand new line always gets its own new OrderedProductBase, which SaveAttrs will store
		/// before the line itself.
		/// </summary>
		public OrderedProduct( BusinessCore inBusinessCore) : 
			base( 24, inBusinessCore)
		{
			_OrderedProductBase = new OrderedProductBase(inBusinessCore);
		}

		internal OrderedProduct(BusinessCore inBusinessCore, Order order)
			: this(inBusinessCore)
		{
			// Assigning through the property rather than the field also copies order.IDOrder into
			// the foreign key attribute.
			Order = order;
		}

		#endregion

		#region Properties

		public int IDOrderedProduct
		{
			get{ CheckAttributes("IDOrderedProduc");  return _Attributes.IDOrderedProduct;}
		}

		[ExchangeAttrs(true)]
		public bool Cancelled
		{
			get { CheckAttributes("Cancelled");  return _Attributes.Cancelled; }
			set { _Attributes.Cancelled = SetAttrribute( _Attributes.Cancelled, value); }
		}

		[ExchangeAttrs(true)]
		public bool WasInOriginalOrder
		{
			get { CheckAttributes("WasInOriginalOrder");  return _Attributes.WasInOriginalOrder; }
			set { _Attributes.WasInOriginalOrder = SetAttrribute( _Attributes.WasInOriginalOrder, value); }
		}

		#region foreign get

		public int IDOrderedProductBase
		{ get{ CheckAttributes("IDOrderedProductBase"); return _Attributes.IDOrderedProductBase; } }
		public int IDOrder
		{ get{ CheckAttributes("IDOrder"); return _Attributes.IDOrder; } }
		public int IDProduct
		{ get{ CheckAttributes("IDProduct"); return _Attributes.IDProduct; } }

		[ExchangeAttrs(true)]
		public Product Product
		{
			// Passes the stored IDProduct as the key to load by, and keeps the returned object in
			// _Product so later reads reuse it.
			get{ return this._Product = (Product) this.GetPropertyValue ("Product" ,_Product, this.IDProduct); } 
			// The foreign key follows the assigned object. For example, assigning null stores
			// Int32.MinValue in IDProduct.
			set{ _Product = (Product) this.SetProperty(_Product , value, ref this._Attributes.IDProduct , value!=null ? value.IDProduct : Int32.MinValue); } 
		}
		#endregion
		
		#region valuable properties
		/// <summary>
		/// Gets or sets Quantity of OrderedProduct
		/// </summary>
		[ExchangeAttrs(true)]
		public double Pieces
		{
			get { CheckAttributes("Pieces"); return _Attributes.Pieces; }
			set { _Attributes.Pieces = SetAttrribute( _Attributes.Pieces, value); }
		}


		/// <summary>
		/// Gets or sets Price (without tax) of a product
		/// </summary>
		[ExchangeAttrs(true)]
		public double PiecePrice
		{
			get { CheckAttributes("PiecePrice"); return _Attributes.PiecePrice; }
			set { _Attributes.PiecePrice = SetAttrribute( _Attributes.PiecePrice, value); }
		}
		/// <summary>
		/// Gets or sets Price including VAT taxe of a product
		/// </summary>
		[ExchangeAttrs(true)]
		public double PiecePriceWithVAT
		{
			get { CheckAttributes("PiecePriceWithVat"); return _Attributes.PiecePriceWithVAT; }
			set { _Attributes.PiecePriceWithVAT = SetAttrribute( _Attributes.PiecePriceWithVAT, value); }
		}

		[ExchangeAttrs(true)]
		public double AllPiecesPrice
		{
			get { CheckAttributes("AllPiecesPrice"); return _Attributes.AllPiecesPrice; }
			set { _Attributes.AllPiecesPrice = SetAttrribute( _Attributes.AllPiecesPrice, value); }
		}

		[ExchangeAttrs(true)]
		public double AllPiecesPriceWithVAT
		{
			get { CheckAttributes("AllPiecesPriceWithVat"); return _Attributes.AllPiecesPriceWithVAT; }
			set { _Attributes.AllPiecesPriceWithVAT = SetAttrribute( _Attributes.AllPiecesPriceWithVAT, value); }
		}

		[ExchangeAttrs(true)]
		public bool BuyedForPoints
		{
			get { CheckAttributes("BuyedForPoints"); return _Attributes.BuyedForPoints; }
			set { _Attributes.BuyedForPoints= SetAttrribute( _Attributes.BuyedForPoints, value); }
		}

		[ExchangeAttrs(true)]
		public double PriceInPoints
		{
			get { CheckAttributes("PriceInPoints"); return _Attributes.PriceInPoints; }
			set { _Attributes.PriceInPoints = SetAttrribute( _Attributes.PriceInPoints, value); }
		}

		[ExchangeAttrs(true)]
		public double OtherDiscountsValue
		{
			get { CheckAttributes("OtherDiscountsValue"); return _Attributes.OtherDiscountsValue; }
			set { _Attributes.OtherDiscountsValue = SetAttrribute( _Attributes.OtherDiscountsValue, value); }
		}

		[ExchangeAttrs(true)]
		public double OtherDiscountsValueWithVat
		{
			get { CheckAttributes("OtherDiscountsValueWithVat"); return _Attributes.OtherDiscountsValueWithVat; }
			set { _Attributes.OtherDiscountsValueWithVat = SetAttrribute( _Attributes.OtherDiscountsValueWithVat, value); }
		}

		#endregion

		[ExchangeAttrs(true)]
		public OrderedProductBase OrderedProductBase
		{
			// Same lazy pattern as Product. Nearly every forwarding property below goes through
			// this getter, so reading any of them may trigger a load.
			get{ return this._OrderedProductBase = (OrderedProductBase) this.GetPropertyValue ("OrderedProductBase" ,_OrderedProductBase , this.IDOrderedProductBase); } 
			set{ _OrderedProductBase = (OrderedProductBase) this.SetProperty(_OrderedProductBase , value, ref this._Attributes.IDOrderedProductBase , value!=null ? value.IDOrderedProductBase : Int32.MinValue); } 
		}

		[ExchangeAttrs(true)]
		public Order Order
		{
			get{ return this._Order = (Order) this.GetPropertyValue ("Order" ,_Order , this.IDOrder); } 
			set{ _Order = (Order) this.SetProperty(_Order , value, ref this._Attributes.IDOrder , value!=null ? value.IDOrder : Int32.MinValue); } 
		}


		[ExchangeAttrs(true,"OrderedProduct")]
		public ComponentOfOrderedProductCollection ComponentOfOrderedProducts
		{
			// The collection is bound to this object under the name "ComponentsOfOrderedProduct"
			// and is kept for the object's lifetime.
			get { if (_ComponentOfOrderedProducts == null) _ComponentOfOrderedProducts = new ComponentOfOrderedProductCollection(_BusinessCore , "ComponentsOfOrderedProduct" , this); 
					return _ComponentOfOrderedProducts; }
		}
		#endregion

		/// <summary>
		/// Writing the OrderedProductBase first means its key exists before this row is written,
		/// and the components are written only once this row is stored. Null fields are skipped, so
		/// parts that were never created or loaded are not saved.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			// nejdriv ulozim potomka
			if (_OrderedProductBase != null)
				_OrderedProductBase.Save();

			// ted se ulozim sam, aby to doslo do databaze, a na to maji navazat dalsi z potomka
			base.SaveAttrs (CheckVersion);

			// ted do ulozeneho OrderedProduct ulozim ComponentOfOrderedProducts
			if (_ComponentOfOrderedProducts != null)
				_ComponentOfOrderedProducts.SaveCollection(CheckVersion);
		}

		/// <summary>
		/// Starts from the state of this object's own attributes and raises it to UPDATED when
		/// either the OrderedProductBase or the component collection reports a change. For example,
		/// a base state of UNCHANGED plus one edited component gives UPDATED.
		/// </summary>
		protected override EnumSaveState GetPropertiesState()
		{
			EnumSaveState state = base .GetPropertiesState ();

			state = WriteSinglePropertyToSaveInfos (_OrderedProductBase, "OrderedProductBase") == EnumSaveState.UNCHANGED ?  state  : EnumSaveState.UPDATED;
			state = WriteCollectionToSaveInfos(_ComponentOfOrderedProducts , "ComponentOfOrderedProducts") == EnumSaveState.UNCHANGED ? state : EnumSaveState.UPDATED;
			return state;
		}


		#region Methods

		/// <summary>
		/// Going through the ComponentOfOrderedProducts property ensures the collection exists
		/// before the new component, already tied to this line, is added.
		/// </summary>
		public ComponentOfOrderedProduct AddNewComponent()
		{
			ComponentOfOrderedProduct comp = new ComponentOfOrderedProduct(_BusinessCore, this);
			this.ComponentOfOrderedProducts.Add (comp);
			return comp;
		}
		#endregion


		[ExchangeAttrs(true)]
		public String Name
		{
			// The name is held on the OrderedProductBase, so setting it marks that object as
			// changed rather than this one.
			get { return OrderedProductBase .ProductNameForCust; }
			set { OrderedProductBase.ProductNameForCust = value; }
		}


		[ExchangeAttrs(true)]
		public String NameForMerch
		{
			get { return OrderedProductBase.ProductNameForMerch; }
			set { OrderedProductBase.ProductNameForMerch = value; }
		}


		

		public string GoogleAllPiecesPrice 
		{
			get 
			{ 
				// Int32.MinValue is treated as "no value" and is reported as "0.00".
				if(AllPiecesPrice==Int32.MinValue)
					return "0.00";
				else
					return AllPiecesPrice.ToString().Replace(",",".");
			} 
		}

		#region from Product Base

		[ExchangeAttrs(true)]
		public String MeasurementUnit
		{
			get { return OrderedProductBase .MeasurementUnit; }
			set { OrderedProductBase.MeasurementUnit = value; }
		}

		[ExchangeAttrs(true)]
		public String EAN
		{
			get { return OrderedProductBase .EAN; }
			set { OrderedProductBase.EAN = value; }
		}

		[ExchangeAttrs(true)]
		public String ProductNo
		{
			get { return OrderedProductBase .ProductNo; }
			set { OrderedProductBase.ProductNo = value; }
		}
		
		[ExchangeAttrs(true)]
		public String UserField1
		{
			get { return OrderedProductBase .UserField1; }
			set { OrderedProductBase.UserField1 = value; }
		}

		[ExchangeAttrs(true)]
		public String UserField2
		{
			get { return OrderedProductBase .UserField2; }
			set { OrderedProductBase.UserField2 = value; }
		}

		[ExchangeAttrs(true)]
		public String UserField3
		{
			get { return OrderedProductBase .UserField3; }
			set { OrderedProductBase.UserField3 = value; }
		}

		[ExchangeAttrs(true)]
		public String CatalogueNumber
		{
			get { return OrderedProductBase .CatalogueNumber; }
			set { OrderedProductBase.CatalogueNumber = value; }
		}

		[ExchangeAttrs(true)]
		public double VATRateValue
		{
			get { return OrderedProductBase .VATRateValue; }
			set { OrderedProductBase.VATRateValue = value; }
		}

		[ExchangeAttrs(true)]
		public VATRate VATRate
		{
			get { return OrderedProductBase .VATRate; }
			set { OrderedProductBase.VATRate = value; }
		}

		
		[ExchangeAttrs(true)]
		public double CataloguePrice
		{
			get { return OrderedProductBase .CataloguePrice; }
			set { OrderedProductBase.CataloguePrice = value; }
		}

		[ExchangeAttrs(true)]
		public double CataloguePriceWithVAT
		{
			get { return OrderedProductBase .CataloguePriceWithVAT; }
			set { OrderedProductBase.CataloguePriceWithVAT = value; }
		}

		[ExchangeAttrs(true)]
		public String IDES
		{
			get { return OrderedProductBase .IDES; }
			set { OrderedProductBase.IDES = value; }
		}

		[ExchangeAttrs(true)]
		public double BasePieces
		{
			// The Base* properties read the OrderedProductBase's own quantity and price fields,
			// which are separate from this line's Pieces and price attributes.
			get { return OrderedProductBase .Pieces; }
			set { OrderedProductBase.Pieces = value; }
		}

		[ExchangeAttrs(true)]
		public double BasePiecePrice
		{
			get { return OrderedProductBase .PiecePrice; }
			set { OrderedProductBase.PiecePrice = value; }
		}

		[ExchangeAttrs(true)]
		public double BasePiecePriceWithVAT
		{
			get { return OrderedProductBase .PiecePriceWithVAT; }
			set { OrderedProductBase.PiecePriceWithVAT = value; }
		}

		[ExchangeAttrs(true)]
		public double BaseAllPiecesPrice
		{
			get { return OrderedProductBase .AllPiecesPrice; }
			set { OrderedProductBase.AllPiecesPrice = value; }
		}

		[ExchangeAttrs(true)]
		public double BaseAllPiecesPriceWithVAT
		{
			get { return OrderedProductBase .AllPiecesPriceWithVAT; }
			set { OrderedProductBase.AllPiecesPriceWithVAT = value; }
		}

		[ExchangeAttrs(true,"", "OrderedProductBase")]
		public DecidedProductPropertyCollection DecidedProductProperties
		{
			get { return OrderedProductBase.DecidedProductProperties ; }
		}

		#endregion


		#region extra pay varaibles

		/// <summary>
		/// Aggregate extra pays are read from ExtraPayXml on the OrderedProductBase.
		/// SettlingExtraPay uses Sum_101 and SumWithVat_101.
		/// </summary>
		public virtual double SettlingExtraPay
		{
			get { return OrderedProductBase.ExtraPayXml.Sum_101; }
		}
		public virtual double SettlingExtraPayWithVat
		{
			get { return OrderedProductBase.ExtraPayXml.SumWithVat_101 ; }
		}
		public virtual double UnitSettlingExtraPay
		{
			get {
				// Returns the value of the first ExtraPayXml entry whose type is EXTRAPAY_1, or 0
				// when none exists. The other Unit* properties repeat this scan for their own
				// type.
				for (int c=0; c < OrderedProductBase.ExtraPayXml.Count; c++)
					if (OrderedProductBase.ExtraPayXml[c].IDExtraPayType == (int)EnumDiscountType.EXTRAPAY_1)
						return OrderedProductBase.ExtraPayXml[c].Value;
				return 0;
			}
		}
		public virtual double UnitSettlingExtraPayWithVat
		{
			get {
				for (int c=0; c < OrderedProductBase.ExtraPayXml.Count; c++)
					if (OrderedProductBase.ExtraPayXml[c].IDExtraPayType == (int)EnumDiscountType.EXTRAPAY_1)
						return OrderedProductBase.ExtraPayXml[c].ValueWithVat;
				return 0;
			}
		}

		
		public virtual double AuthorExtraPay
		{
			get { return OrderedProductBase.ExtraPayXml.Sum_102; }
		}
		public virtual double AuthorExtraPayWithVat
		{
			get { return OrderedProductBase.ExtraPayXml.SumWithVat_102; }
		}
		public virtual double UnitAuthorExtraPay
		{
			get {
				// The same first-match scan, but for entries of type EXTRAPAY_2.
				for (int c=0; c < OrderedProductBase.ExtraPayXml.Count; c++)
					if (OrderedProductBase.ExtraPayXml[c].IDExtraPayType == (int)EnumDiscountType.EXTRAPAY_2)
						return OrderedProductBase.ExtraPayXml[c].Value;
				return 0;
			}
		}
		public virtual double UnitAuthorExtraPayWithVat
		{
			get {
				for (int c=0; c < OrderedProductBase.ExtraPayXml.Count; c++)
					if (OrderedProductBase.ExtraPayXml[c].IDExtraPayType == (int)EnumDiscountType.EXTRAPAY_2)
						return OrderedProductBase.ExtraPayXml[c].ValueWithVat;
				return 0;
			}
		}

		
		public virtual double UserExtraPay1
		{
			get { return OrderedProductBase.ExtraPayXml.Sum_103; }
		}
		public virtual double UserExtraPayWithVat1
		{
			get { return OrderedProductBase.ExtraPayXml.SumWithVat_103; }
		}
		public virtual double UnitExtraPay1
		{
			get {
				// The same first-match scan, for entries of type EXTRAPAY_3.
				for (int c=0; c < OrderedProductBase.ExtraPayXml.Count; c++)
					if (OrderedProductBase.ExtraPayXml[c].IDExtraPayType == (int)EnumDiscountType.EXTRAPAY_3)
						return OrderedProductBase.ExtraPayXml[c].Value;
				return 0;
			}
		}
		public virtual double UnitExtraPayWithVat1
		{
			get {
				for (int c=0; c < OrderedProductBase.ExtraPayXml.Count; c++)
					if (OrderedProductBase.ExtraPayXml[c].IDExtraPayType == (int)EnumDiscountType.EXTRAPAY_3)
						return OrderedProductBase.ExtraPayXml[c].ValueWithVat;
				return 0;
			}
		}

		public virtual double UnitExtraPay2
		{
			get {
				// The same scan for EXTRAPAY_4. There is no aggregate Sum_* property paired with
				// this type in this class.
				for (int c=0; c < OrderedProductBase.ExtraPayXml.Count; c++)
					if (OrderedProductBase.ExtraPayXml[c].IDExtraPayType == (int)EnumDiscountType.EXTRAPAY_4)
						return OrderedProductBase.ExtraPayXml[c].Value;
				return 0;
			}
		}
		public virtual double UnitExtraPayWithVat2
		{
			get {
				for (int c=0; c < OrderedProductBase.ExtraPayXml.Count; c++)
					if (OrderedProductBase.ExtraPayXml[c].IDExtraPayType == (int)EnumDiscountType.EXTRAPAY_4)
						return OrderedProductBase.ExtraPayXml[c].ValueWithVat;
				return 0;
			}
		}

		public virtual double UnitExtraPay3
		{
			get {
				// The same scan for EXTRAPAY_5, returning 0 when no entry has that type.
				for (int c=0; c < OrderedProductBase.ExtraPayXml.Count; c++)
					if (OrderedProductBase.ExtraPayXml[c].IDExtraPayType == (int)EnumDiscountType.EXTRAPAY_5)
						return OrderedProductBase.ExtraPayXml[c].Value;
				return 0;
			}
		}
		public virtual double UnitExtraPayWithVat3
		{
			get {
				for (int c=0; c < OrderedProductBase.ExtraPayXml.Count; c++)
					if (OrderedProductBase.ExtraPayXml[c].IDExtraPayType == (int)EnumDiscountType.EXTRAPAY_5)
						return OrderedProductBase.ExtraPayXml[c].ValueWithVat;
				return 0;
			}
		}

		public virtual double UserExtraPay2
		{
			get { return OrderedProductBase.ExtraPayXml.Sum_104; }
		}
		public virtual double UserExtraPayWithVat2
		{
			get { return OrderedProductBase.ExtraPayXml.SumWithVat_104; }
		}
		
		public virtual double UserExtraPay3
		{
			get { return OrderedProductBase.ExtraPayXml.Sum_105; }
		}
		public virtual double UserExtraPayWithVat3
		{
			get { return OrderedProductBase.ExtraPayXml.SumWithVat_105; }
		}
		
		public virtual double TotalExtraPay
		{
			// Uses the overall Sum of ExtraPayXml rather than adding up the typed properties
			// above.
			get { return OrderedProductBase.ExtraPayXml.Sum; }
		}
		public virtual double TotalExtraPayWithVat
		{
			get { return OrderedProductBase.ExtraPayXml.SumWithVat; }
		}
		#endregion //extra pay varaibles
	

		#region Weight
		public double Weight
		{
			get 
			{
				// A positive packing weight wins. Otherwise the product's own weight is used.
				double weight = Product.PackingWeight <= 0 ? Product.Weight : Product.PackingWeight;
				// When both weights are zero or negative, the delivery settings' minimal packing
				// weight is used instead. For example, with both weights 0, a minimum of 0.2 and
				// Pieces 3, the result is 0.6.
				if (weight <= 0)
					weight = this._BusinessCore.DeliverySettings.MinimalPackingWeight;
				// Weight is per piece, so it is scaled by Pieces. For example, a weight of 0.5
				// with Pieces 3 gives 1.5.
				return Pieces * weight;
			}
		}
		#endregion

	}
}
