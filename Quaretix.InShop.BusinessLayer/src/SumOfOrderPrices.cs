using System.Xml.XPath;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer;
using DBC = Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Orders;




namespace Quaretix.InShop.BusinessLayer {
  /// <summary>
  /// Plain holder for an order's totals in the shop currency and in the order currency. It does no
  /// calculation: TotalPrice is meant to be PriceAndShipping minus promotions, but callers must set
  /// each value themselves, and every field starts at 0.
  /// </summary>
  public class SumOfOrderPrices {
    private double _AllPiecesPrice;  // soucet cen za polozky bez DPH a bez poplatku za dopravu a platbu
    private double _AllPiecesPriceWithVat;    // soucet cen za polozky s DPH a bez poplatku za dopravu a platbu
    private double _PriceAndShipping;   // soucet cen za polozky bez  DPH, + poplatky za dopravu a platbu bez DPH
    private double _PriceAndShippingWithVat;  // soucet cen za polozky s DPH, + poplatky za dopravu a platbu vcetne DPH
    private double _TotalPrice; //  Suma cen za veci, slevy, dopravu, poplatky za platbu bez DPH... PriceAndShipping - Promotions
    private double _TotalPriceWithVat;  // TotalPrice, s DPH...
    private double _AllPiecesPriceInOrderCurrency;
    private double _AllPiecesPriceWithVatInOrderCurrency;
    private double _PriceAndShippingInOrderCurrency;
    private double _PriceAndShippingWithVatInOrderCurrency;
    private double _TotalPriceInOrderCurrency;
    private double _TotalPriceWithVatInOrderCurrency;

    #region Properties
    /// <summary>
    /// Soucet cen za polozky bez DPH a bez poplatku za dopravu a platbu
    /// </summary>
    public double AllPiecesPrice {
      get { return _AllPiecesPrice; }
      set { _AllPiecesPrice = value; }
    }
    /// <summary>
    /// Soucet cen za polozky s DPH a bez poplatku za dopravu a platbu
    /// </summary>
    public double AllPiecesPriceWithVat {
      get { return _AllPiecesPriceWithVat; }
      set { _AllPiecesPriceWithVat = value; }
    }
    /// <summary>
    /// Soucet cen za polozky bez  DPH, + poplatky za dopravu a platbu bez DPH
    /// </summary>
    public double PriceAndShipping {
      get { return _PriceAndShipping; }
      set { _PriceAndShipping = value; }
    }
    /// <summary>
    /// Soucet cen za polozky s DPH, + poplatky za dopravu a platbu vcetne DPH
    /// </summary>
    public double PriceAndShippingWithVat {
      get { return _PriceAndShippingWithVat; }
      set { _PriceAndShippingWithVat = value; }
    }
    /// <summary>
    /// Suma cen za veci, slevy, dopravu, poplatky za platbu bez DPH... PriceAndShipping - Promotions
    /// </summary>
    public double TotalPrice {
      get { return _TotalPrice; }
      set { _TotalPrice = value; }
    }
    /// <summary>
    /// TotalPrice, s DPH...
    /// </summary>
    public double TotalPriceWithVat {
      get { return _TotalPriceWithVat; }
      set { _TotalPriceWithVat = value; }
    }
    /// <summary>
    /// The order-currency values mirror the six totals above and are not converted here.
    /// </summary>
    public double AllPiecesPriceInOrderCurrency {
      get { return _AllPiecesPriceInOrderCurrency; }
      set { _AllPiecesPriceInOrderCurrency = value; }
    }
    public double AllPiecesPriceWithVatInOrderCurrency {
      get { return _AllPiecesPriceWithVatInOrderCurrency; }
      set { _AllPiecesPriceWithVatInOrderCurrency = value; }
    }
    public double PriceAndShippingInOrderCurrency {
      get { return _PriceAndShippingInOrderCurrency; }
      set { _PriceAndShippingInOrderCurrency = value; }
    }
    public double PriceAndShippingWithVatInOrderCurrency {
      get { return _PriceAndShippingWithVatInOrderCurrency; }
      set { _PriceAndShippingWithVatInOrderCurrency = value; }
    }
    public double TotalPriceInOrderCurrency {
      get { return _TotalPriceInOrderCurrency; }
      set { _TotalPriceInOrderCurrency = value; }
    }
    public double TotalPriceWithVatInOrderCurrency {
      get { return _TotalPriceWithVatInOrderCurrency; }
      set { _TotalPriceWithVatInOrderCurrency = value; }
    }



    #endregion
  }
}
