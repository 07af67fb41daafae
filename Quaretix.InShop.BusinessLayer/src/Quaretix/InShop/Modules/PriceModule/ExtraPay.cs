using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.PriceModule
{
    /// <summary>
    /// One surcharge of a product part (discount types 101 to 105). ExtraPayDef is the discount
    /// record that defines it: an absolute amount or a percentage of the price. The settings of
    /// the EXTRAPAY section say where the surcharge is added (IncludeAt) and which discounts also
    /// lower it (ApplyOnDiscounts).
    /// </summary>
    public class ExtraPay
    {
        /// <summary>
        /// Where the surcharge is added; the numbers are the values stored in ORDEREXTRAPAYINCLUDE.
        /// </summary>
        public enum EnumExtraPayInclude
        {
            PRODUCTPRICE = 0,
            SUMPRODUCTSPRICE = 1,
            ORDERPRICE = 2,
            CATALOGUEPRICE = 3,
        }

        /// <summary>
        /// Which discounts lower the surcharge too; the numbers are the values stored in
        /// DISCOUNTONEXTRAPAY.
        /// </summary>
        public enum EnumExtraPayApplyDiscount
        {
            NOTAPPLY = 0,
            PRODUCTDISCOUNTS = 1,
            VOLUMEDISCOUNTS = 2,
            ALLDISCOUNTS = 3,
        }

        private Discount _ExtraPayDef = null;
        private EnumExtraPayInclude _IncludeAt = EnumExtraPayInclude.SUMPRODUCTSPRICE;
        private EnumExtraPayApplyDiscount _ApplyOnDiscounts = EnumExtraPayApplyDiscount.NOTAPPLY;
        private bool _IncludeForDelivery = false;
        private bool _IncludeForPayment = false;
        private double _Amount = 1;
        private double _Value = 0;
        private double _ValueWithVat = 0;

        public Discount ExtraPayDef
        {
            get { return _ExtraPayDef; }
            set { _ExtraPayDef = value; }
        }

        public EnumExtraPayInclude IncludeAt
        {
            get { return _IncludeAt; }
            set { _IncludeAt = value; }
        }

        public EnumExtraPayApplyDiscount ApplyOnDiscounts
        {
            get { return _ApplyOnDiscounts; }
            set { _ApplyOnDiscounts = value; }
        }

        public bool IncludeForDelivery
        {
            get { return _IncludeForDelivery; }
            set { _IncludeForDelivery = value; }
        }

        public bool IncludeForPayment
        {
            get { return _IncludeForPayment; }
            set { _IncludeForPayment = value; }
        }

        /// <summary>
        /// Number of pieces the ...ForAmount values are worked out for.
        /// </summary>
        public double Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        /// <summary>
        /// Surcharge for one piece, without VAT.
        /// </summary>
        public double Value
        {
            get { return _Value; }
        }

        /// <summary>
        /// Surcharge for one piece, with VAT.
        /// </summary>
        public double ValueWithVat
        {
            get { return _ValueWithVat; }
        }

        public double ValueForAmount
        {
            get { return _Value * _Amount; }
        }

        public double ValueWithForAmount
        {
            get { return _ValueWithVat * _Amount; }
        }

        /// <summary>
        /// Works out the surcharge for one piece from the price it belongs to (already in the
        /// selected currency and VAT), the same way a discount of the definition would be worked
        /// out on that price, with the opposite sign: an absolute amount is entered in the default
        /// currency and moved to the price's VAT and currency, a percentage is taken from the
        /// price. A definition not valid today, or an unset side, gives 0.
        /// </summary>
        public void CalcInitPrice(CalcPrice price)
        {
            _Value = 0;
            _ValueWithVat = 0;
            if (_ExtraPayDef == null || price == null)
                return;

            CalcDiscount calc = price.ApplyDiscount(_ExtraPayDef, price.CountryVatRate);
            if (calc == null)
                return;
            if (calc.Value != int.MinValue) _Value = -calc.Value;
            if (calc.ValueWithVat != int.MinValue) _ValueWithVat = -calc.ValueWithVat;
        }

        /// <summary>
        /// Lowers the surcharge by the share a percentage discount took from its price; an
        /// absolute discount leaves the surcharge as it is.
        /// </summary>
        public void ApplyDiscount(CalcDiscount discount)
        {
            if (discount == null || discount.Discount == null || discount.Discount.IsAbsolute)
                return;
            if (discount.Discount.Value == int.MinValue)
                return;

            double factor = 1.0 - discount.Discount.Value * 0.01;
            _Value = _Value * factor;
            _ValueWithVat = _ValueWithVat * factor;
        }

        #region Order surcharges (XML)

        /// <summary>
        /// One surcharge kept with an order or an ordered product: its discount type (101 to 105)
        /// and the amounts without and with VAT.
        /// </summary>
        public class OrderExtraPay
        {
            private int _IDExtraPayType;
            private double _Value;
            private double _ValueWithVat;

            public OrderExtraPay(int inIDExtraPayType, double inValue, double inValueWithVat)
            {
                _IDExtraPayType = inIDExtraPayType;
                _Value = inValue;
                _ValueWithVat = inValueWithVat;
            }

            public int IDExtraPayType
            {
                get { return _IDExtraPayType; }
            }

            public double Value
            {
                get { return _Value; }
            }

            public double ValueWithVat
            {
                get { return _ValueWithVat; }
            }
        }

        /// <summary>
        /// Surcharges stored with an order as XML, with sums per surcharge type and in total.
        /// </summary>
        public class OrderExtraPaylist : List<OrderExtraPay>
        {
            private double SumOf(int IDExtraPayType, bool WithVat)
            {
                double sum = 0;
                for (int i = 0; i < Count; i++)
                    if (IDExtraPayType == 0 || this[i].IDExtraPayType == IDExtraPayType)
                        sum += WithVat ? this[i].ValueWithVat : this[i].Value;
                return sum;
            }

            public double Sum { get { return SumOf(0, false); } }
            public double SumWithVat { get { return SumOf(0, true); } }
            public double Sum_101 { get { return SumOf(101, false); } }
            public double SumWithVat_101 { get { return SumOf(101, true); } }
            public double Sum_102 { get { return SumOf(102, false); } }
            public double SumWithVat_102 { get { return SumOf(102, true); } }
            public double Sum_103 { get { return SumOf(103, false); } }
            public double SumWithVat_103 { get { return SumOf(103, true); } }
            public double Sum_104 { get { return SumOf(104, false); } }
            public double SumWithVat_104 { get { return SumOf(104, true); } }
            public double Sum_105 { get { return SumOf(105, false); } }
            public double SumWithVat_105 { get { return SumOf(105, true); } }
        }

        private const string XML_ROOT = "EXTRAPAYS";
        private const string XML_ITEM = "EXTRAPAY";
        private const string XML_TYPE = "type";
        private const string XML_VALUE = "value";
        private const string XML_VALUEWITHVAT = "valuewithvat";

        /// <summary>
        /// Reads the surcharges stored with an order:
        /// &lt;EXTRAPAYS&gt;&lt;EXTRAPAY type="101" value="10.5" valuewithvat="12.71" /&gt;&lt;/EXTRAPAYS&gt;.
        /// Numbers are written in the invariant culture. An empty text gives an empty list.
        /// </summary>
        public static OrderExtraPaylist ParseExtraPay(string ExtraPayXml)
        {
            OrderExtraPaylist list = new OrderExtraPaylist();
            if (string.IsNullOrEmpty(ExtraPayXml) || ExtraPayXml.Trim().Length == 0)
                return list;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(ExtraPayXml);
            foreach (XmlNode node in doc.DocumentElement.SelectNodes(XML_ITEM))
            {
                list.Add(new OrderExtraPay(
                    int.Parse(node.Attributes[XML_TYPE].Value, CultureInfo.InvariantCulture),
                    double.Parse(node.Attributes[XML_VALUE].Value, CultureInfo.InvariantCulture),
                    double.Parse(node.Attributes[XML_VALUEWITHVAT].Value, CultureInfo.InvariantCulture)));
            }
            return list;
        }

        /// <summary>
        /// Writes the list in the form ParseExtraPay reads; a null list gives an empty root.
        /// </summary>
        public static XmlDocument CreateExtraPayXml(OrderExtraPaylist list)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(XML_ROOT);
            doc.AppendChild(root);
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    XmlElement item = doc.CreateElement(XML_ITEM);
                    item.SetAttribute(XML_TYPE, list[i].IDExtraPayType.ToString(CultureInfo.InvariantCulture));
                    item.SetAttribute(XML_VALUE, list[i].Value.ToString("R", CultureInfo.InvariantCulture));
                    item.SetAttribute(XML_VALUEWITHVAT, list[i].ValueWithVat.ToString("R", CultureInfo.InvariantCulture));
                    root.AppendChild(item);
                }
            }
            return doc;
        }

        #endregion
    }
}
