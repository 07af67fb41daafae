using System;
using System.Collections;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer {
  /// <summary>
  /// Attributes of order payment method
  /// </summary>
  public class OrderPaymentMethodAttributes : ISObjectBaseAttributes {

    /// <summary>
    /// Nazev atributu PrimaryKey daleke tridy
    /// </summary>
    /// <returns></returns>
    public override int GetPrimaryKey() {
      return IDOrderPaymentMethod;
    }

    /// <summary>
    /// Set the primary key for current attribute instance
    /// </summary>
    /// <param name="Value">new primary key</param>
    public override void SetPrimaryKey(int Value) {
      IDOrderPaymentMethod = Value;
    }
    /// <summary>
    /// int.MinValue marks an unset number, including for the doubles, and DATETIME_NULL_VALUE marks
    /// an unset date.
    /// </summary>
    public int IDOrderPaymentMethod = int.MinValue;
    public string NameForCust = String.Empty;
    public string NameForMerch = String.Empty;
    public double PriceExcludingFee = int.MinValue;
    public double PriceExcludingFeeWithVAT = int.MinValue;
    public double Fee = int.MinValue;
    public double FeeWithVAT = int.MinValue;
    public double VATRate = int.MinValue;
    public double PaidAmount = int.MinValue;
    public DateTime PaymentIssuedOn = DBEngine.DATETIME_NULL_VALUE;
    public DateTime PaymentAcceptedOn = DBEngine.DATETIME_NULL_VALUE;
    public string VarSymbol = String.Empty;   // Variabilni symbol
    /// <summary>
    /// A new record starts in the ISSUED state, not NOTISSUEDYET.
    /// </summary>
    public short PaymentState = (short)EnumPaymentState.ISSUED;
    public Int16 InnerPaymentState = 0;
    public bool IssuedByCustomer = true;  // 1-issued by customer, 0-created by CMS
    public int IDOrder = int.MinValue;  /*fk*/
    public int IDPaymentMethod = int.MinValue;  /*fk*/

    public bool Refused = false; 
  }
  
  /// <summary>
  /// Payment methods for orders.
  /// </summary>
  public class OrderPaymentMethod : ISObjectBase {

    #region Properties
    //read only
    public int IDOrderPaymentMethod {
      get { return _Attributes.IDOrderPaymentMethod; }
    }
    [ ExchangeAttrs(true) ]
    public string NameForCust {
      get {
        CheckAttributes("NameForCust");
        return _Attributes.NameForCust;
      }
      set {
        _Attributes.NameForCust = SetAttrribute(_Attributes.NameForCust, value);
      }
    }
    [ExchangeAttrs(true)]
    public bool Refused {
      get {
        CheckAttributes("Refused");
        return _Attributes.Refused;
      }
      set {
        _Attributes.Refused = SetAttrribute(_Attributes.Refused, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public string NameForMerch {
      get {
        CheckAttributes("NameForMerch");
        return _Attributes.NameForMerch;
      }
      set {
        _Attributes.NameForMerch = SetAttrribute(_Attributes.NameForMerch, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public double PriceExcludingFee {
      get {
        CheckAttributes("PriceExcludingFee");
        return _Attributes.PriceExcludingFee;
      }
      set {
        _Attributes.PriceExcludingFee = SetAttrribute(_Attributes.PriceExcludingFee, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public double PriceExcludingFeeWithVAT {
      get {
        CheckAttributes("PriceExcludingFeeWithVAT");
        return _Attributes.PriceExcludingFeeWithVAT;
      }
      set {
        _Attributes.PriceExcludingFeeWithVAT = SetAttrribute(_Attributes.PriceExcludingFeeWithVAT, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public double Fee {
      get {
        CheckAttributes("Fee");
        return _Attributes.Fee;
      }
      set {
        _Attributes.Fee = SetAttrribute(_Attributes.Fee, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public double FeeWithVAT {
      get {
        CheckAttributes("FeeWithVAT");
        return _Attributes.FeeWithVAT;
      }
      set {
        _Attributes.FeeWithVAT = SetAttrribute(_Attributes.FeeWithVAT, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public double VATRate {
      get {
        CheckAttributes("VATRate");
        return _Attributes.VATRate;
      }
      set {
        _Attributes.VATRate = SetAttrribute(_Attributes.VATRate, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public double PaidAmount {
      get {
        CheckAttributes("PaidAmount");
        return _Attributes.PaidAmount;
      }
      set {
        _Attributes.PaidAmount = SetAttrribute(_Attributes.PaidAmount, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public DateTime PaymentIssuedOn {
      get {
        CheckAttributes("PaymentIssuedOn");
        return _Attributes.PaymentIssuedOn;
      }
      set {
        _Attributes.PaymentIssuedOn = SetAttrribute(_Attributes.PaymentIssuedOn, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public DateTime PaymentAcceptedOn {
      get {
        CheckAttributes("PaymentAcceptedOn");
        return _Attributes.PaymentAcceptedOn;
      }
      set {
        _Attributes.PaymentAcceptedOn = SetAttrribute(_Attributes.PaymentAcceptedOn, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public string VarSymbol {
      get {
        CheckAttributes("VarSymbol");
        return _Attributes.VarSymbol;
      }
      set {
        _Attributes.VarSymbol = SetAttrribute(_Attributes.VarSymbol, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public short PaymentState {
      get {
        CheckAttributes("PaymentState");
        return _Attributes.PaymentState;
      }
      set {
        _Attributes.PaymentState = SetAttrribute(_Attributes.PaymentState, value);
      }
    }
    [ExchangeAttrs(true)]
    public short InnerPaymentState {
      get {
        CheckAttributes("InnerPaymentState");
        return _Attributes.InnerPaymentState;
      }
      set {
        _Attributes.InnerPaymentState = SetAttrribute(_Attributes.InnerPaymentState, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public bool IssuedByCustomer {
      get {
        CheckAttributes("IssuedByCustomer");
        return _Attributes.IssuedByCustomer;
      }
      set {
        _Attributes.IssuedByCustomer = SetAttrribute(_Attributes.IssuedByCustomer, value);
      }
    }
    /// <summary>
    /// Order ID for which this PaymentMethod is used. Read-only; is set though Order.OrderPaymentMethod
    /// </summary>
    [ExchangeAttrs(true)]
    public int IDOrder {
      // There is no setter; IDOrder changes only through the Order property, which writes the
      // foreign key.
      get {
        CheckAttributes("IDOrder");
        return _Attributes.IDOrder;
      }
    }
    public int IDPaymentMethod {
      get {
        CheckAttributes("IDPaymentMethod");
        return _Attributes.IDPaymentMethod;
      }
      set {
        _Attributes.IDPaymentMethod = SetAttrribute(_Attributes.IDPaymentMethod, value);
      }
    }
    [ ExchangeAttrs(true) ]
    public PaymentMethod PaymentMethod {
      get {
        // Loads the method on demand from IDPaymentMethod and caches it in _PaymentMethod.
        return _PaymentMethod = (PaymentMethod)GetPropertyValue("PaymentMethod", _PaymentMethod, IDPaymentMethod);
      }
      set {
        // Assigning null clears the foreign key to int.MinValue.
        _PaymentMethod = (PaymentMethod)SetProperty(_PaymentMethod, value, ref _Attributes.IDPaymentMethod,
          value == null ? int.MinValue : value.IDPaymentMethod);
      }
    }
    /// <summary>
    /// The order for which this is the OrderPaymentMethod.
    /// </summary>
    public Order Order {
      get {
        return _Order = (Order)GetPropertyValue("Order", _Order, IDOrder);
      }
      set {
        _Order = (Order)SetProperty(_Order, value, ref _Attributes.IDOrder,
          value == null ? int.MinValue : value.IDOrder);
      }
    }
    #endregion

    #region Fields
    private OrderPaymentMethodAttributes _Attributes = new OrderPaymentMethodAttributes();
    private PaymentMethod _PaymentMethod = null;
    private Order _Order = null;
    #endregion

    #region .ctor
    public OrderPaymentMethod(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
    /// <summary>
    /// 26 is passed to every base constructor that takes a number, in the same place.
    /// </summary>
    public OrderPaymentMethod(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base(26, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }
    public OrderPaymentMethod(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

    /// <summary>
    /// Creates an "empty" new payment method.
    /// </summary>
    /// <param name="inBusinessCore">Business core</param>
    public OrderPaymentMethod(BusinessCore inBusinessCore) : base(26, inBusinessCore) { }

    /// <summary>
    /// Creates new computed-by-containing order-payment method record. You need explicitly call
    ///  Submit afterwards.
    /// </summary>
    /// <param name="inBusinessCore"></param>
    /// <param name="order"></param>
    /// <param name="paymentMethod"></param>
    public OrderPaymentMethod(BusinessCore inBusinessCore, Order order, PaymentMethod paymentMethod)
      : base(26, inBusinessCore) {
      // The order must be assigned first so the foreign keys are filled in; nothing is saved until
      // Submit is called.
      Order = order;
      PaymentMethod = paymentMethod;
    }

    /// <summary>
    /// Load object filled by existing data (in OrderPaymentMethod)  
    /// </summary>
    /// <param name="inBusinessCore"></param>
    /// <param name="VarSymbol">Variabilni symbol</param>
    /// <param name="PaymentID">ID of Payment</param>
    public OrderPaymentMethod(BusinessCore inBusinessCore, string VarSymbol, int PaymentID)
      : this(inBusinessCore) {
      LoadByUserVarSymbol(VarSymbol, PaymentID);
    }

    /// <summary>
    /// Loads data from the DB regarding given variabilni symbol
    /// </summary>
    /// <param name="VarSymbol">Variabilni symbol</param>
    /// <param name="IDPayment">ID of Payment</param>
    protected void LoadByUserVarSymbol(string VarSymbol, int IDPayment) {
      RESULT_STATE _Res;

      BaseData _Data = AssignDataToMicroCore();

      Quaretix.InShop.MicroCore.Orders.OrderModule _OrderModule = _BusinessCore.MicroCore.Orders.Order;
      SimpleProcedure _Procedure = GetProcedure("VarSymbol");
      // On success, _Data is replaced by the data the procedure returns. Any other result throws
      // the exception that matches it.
      _Res = _OrderModule.ReadOrderPaymentByVarSymbol(VarSymbol, IDPayment, ref _Data, _Procedure.SqlName);

      if (_Res == RESULT_STATE.FINISHED) {
        _Data.Data.Tables = _Procedure.MappedTables;
        // The prefix and primary key are taken from the loaded data before it is cached.
        _Prefix = GetDataPrefix(_Data);
        SetPrimaryKey(_Data.Data);
        SaveDataToCache(_Data.Data);
      } else {
        throw _BusinessCore.GetExceptionByResult(_Res);
      }
    }
    #endregion

    #region Overrides
    protected override BaseAttributes Attributes {
      get { return _Attributes; }
    }


    /// <summary>
    /// Ulozi atributy instance do databaze
    /// </summary>
    /// <param name="CheckVersion">
    /// Nastavi, zda se nema provadet kontrola zmeny verze pri zapisu.
    /// </param>
    protected override void SaveAttrs(bool CheckVersion) {
      base.SaveAttrs(CheckVersion);
    }

    #endregion

    /// <summary>
    /// Vygeneruje variabilni cislo (pro zaplaceni objednavky) - aktualni cas + 2 cisla
    /// </summary>
    /// <returns>variabilni cislo</returns>
    public static String GenerateVarSymbol() {
      // Counts seconds from 2006-01-01 local time, padded to 8 digits, then adds two digits for
      // hundredths of a second. For example, 123456789 s and 470 ms give "12345678947". When the
      // result is longer than 10 characters, only the last 10 are kept.
      System.DateTime _Start = new System.DateTime(2006, 01, 01);
      TimeSpan _TimeFromStart = DateTime.Now - _Start;
      string _Result = String.Format(((int)_TimeFromStart.TotalSeconds).ToString());
      _Result = _Result.PadLeft(8, '0');
      _Result += ((int)(_TimeFromStart.Milliseconds * 0.1)).ToString().PadLeft(2, '0');
      if (_Result.Length > 10) _Result = _Result.Substring(_Result.Length - 10);
      return _Result;
    }

    /// <summary>
    /// Compares the discount and prices of the currently assigned method. If none is assigned, or
    /// method is null, the call throws.
    /// </summary>
    public bool IsSamePaymentFee(PaymentMethod method) {
      return (PaymentMethod.PaymentDiscount == method.PaymentDiscount
        && PaymentMethod.PaymentPrice == method.PaymentPrice
        && PaymentMethod.PaymentPriceWithVat == method.PaymentPriceWithVat);
    }

    /// <summary>
    /// Returns a list of payment states that could be assigned
    ///  to this object regarding its current payment state.
    ///  Which means, which states are allowed (in general sense).
    ///  Assigning a different state than obtained his way is illegal.
    /// </summary>
    /// <returns></returns>
    public EnumPaymentState[] AvalaiblePaymentStates() {
      ArrayList _ll = new ArrayList();
      EnumPaymentState _New;
      // Lists the allowed next states. Any state not listed here, including REQUEST_ACCEPTED, gets
      // an empty array, as do FINISHED, REFUSED and CANCELLED.
      switch (PaymentState) {
        case (short)EnumPaymentState.NOTISSUEDYET:
          /// may be issued:
          _New = EnumPaymentState.ISSUED;
          _ll.Add(_New);
          /// may become REQUEST_ACCEPTED:
          _New = EnumPaymentState.REQUEST_ACCEPTED;
          _ll.Add(_New);
          /// may become ACCEPTED:
          _New = EnumPaymentState.ACCEPTED;
          _ll.Add(_New);
          /// may become CANCELLED:
          _New = EnumPaymentState.CANCELLED;
          _ll.Add(_New);
          /// may become REFUSED:
          _New = EnumPaymentState.REFUSED;
          _ll.Add(_New);
          /// unconditionally from anywhere may finished
          _New = EnumPaymentState.FINISHED;
          _ll.Add(_New);
          break;
        case (short)EnumPaymentState.ISSUED:
          /// may become REQUEST_ACCEPTED:
          _New = EnumPaymentState.REQUEST_ACCEPTED;
          _ll.Add(_New);
          /// may become ACCEPTED:
          _New = EnumPaymentState.ACCEPTED;
          _ll.Add(_New);
          /// may become CANCELLED:
          _New = EnumPaymentState.CANCELLED;
          _ll.Add(_New);
          /// may become REFUSED:
          _New = EnumPaymentState.REFUSED;
          _ll.Add(_New);
          /// unconditionally from anywhere may finished
          _New = EnumPaymentState.FINISHED;
          _ll.Add(_New);
          break;
        // ACCEPTED lists itself, so re-accepting is allowed.
        case (short)EnumPaymentState.ACCEPTED:
          /// may become ACCEPTED:
          _New = EnumPaymentState.ACCEPTED;
          _ll.Add(_New);
          /// may become CANCELLED:
          _New = EnumPaymentState.CANCELLED;
          _ll.Add(_New);
          /// may become REFUSED:
          _New = EnumPaymentState.REFUSED;
          _ll.Add(_New);
          /// unconditionally from anywhere may finished
          _New = EnumPaymentState.FINISHED;
          _ll.Add(_New);
          break;
        case (short)EnumPaymentState.FINISHED:
          /// Finished is not really finished - but in _fact_usually is. 
          /// Let's leave it here considered unchangeable.
          break;
        case (short)EnumPaymentState.REFUSED:
          /// Refused is not really refused - but in _fact_usually is. 
          /// Let's leave it here considered unchangeable.
          break;
        case  (short)EnumPaymentState.CANCELLED:
          /// Canceled is not really canceled - but in _fact_usually is. 
          /// Let's leave it here considered unchangeable.
          break;
      }
      return (EnumPaymentState[])_ll.ToArray(typeof(EnumPaymentState));
    }

  }
}
