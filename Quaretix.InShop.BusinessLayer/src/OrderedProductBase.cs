/*
 * Represents one product line of an order. It holds a snapshot of catalogue data, quantities and
 * prices with and without VAT, user fields, and links to VATRate and Storeroom. Decided product
 * properties live in a collection that is created on first access and saved after the row itself.
 * Extra charges are stored as an XML string in ExtraPay, parsed on demand into a cached
 * OrderExtraPaylist, and the extra-pay sum properties all read from that parsed list.
 * GetPropertiesState reports UPDATED whenever the decided property collection has changes, even if
 * the row itself is unchanged.
 */
using System;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.MicroCore.Orders.OrderProducts;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Provides a strong-typed wrapper for database table [OrderedProductBase]
    /// </summary>
    public class OrderedProductBase : BaseBusinessObject
    {
        private VATRate _VATRate = null;
        private Storeroom _Storeroom = null;
        /// <summary>
        /// Stays null until DecidedProductProperties or AddNewDecidedProperty is first used;
        /// SaveAttrs skips the collection while it is null.
        /// </summary>
        private DecidedProductPropertyCollection _DecidedProductProperties;

        public OrderedProductBase(BusinessCore inBusinessCore, Int32 PrimaryKey) : base(inBusinessCore, PrimaryKey)
        {
        }

        public OrderedProductBase(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

        public OrderedProductBase(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, String Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        #region Interferina

        /// <summary>
        /// The row attributes are written before the collection. When the collection was never
        /// touched, only the row is saved.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);

            if (_DecidedProductProperties != null)
                _DecidedProductProperties.SaveCollection(CheckVersion);
        }

        /// <summary>
        /// Example: the base returns UNCHANGED and the collection reports UPDATED, so the result is
        /// UPDATED. If the collection reports UNCHANGED, the base result is returned as is.
        /// </summary>
        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState returnValue = base.GetPropertiesState();
            returnValue = (WriteCollectionToSaveInfos(_DecidedProductProperties, ("DecidedProductProperties")) ==
                           EnumSaveState.UNCHANGED
                               ? returnValue
                               : EnumSaveState.UPDATED);
            return returnValue;
        }

        #endregion

        #region class properties

        protected override MicroCore.BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        private Quaretix.InShop.MicroCore.Orders.OrderProducts.OrderedProductBaseAttributes _Attributes =
            new Quaretix.InShop.MicroCore.Orders.OrderProducts.OrderedProductBaseAttributes();

        /// <summary>
        /// The key is read straight from the attributes without a CheckAttributes call, unlike the
        /// other getters.
        /// </summary>
        public int IDOrderedProductBase
        {
            get { return _Attributes.IDOrderedProductBase; }
        }

        /// <summary>
        /// Backed by the attribute checked under the name "VATRate". This is the numeric rate,
        /// distinct from the VATRate object property below, which links by IDVATRate.
        /// </summary>
        public double VATRateValue
        {
            get
            {
                CheckAttributes("VATRate");
                return _Attributes.VATRate;
            }
            // Every setter in this class passes the old and the new value to SetAttrribute and
            // stores its result, rather than writing the field directly.
            set { _Attributes.VATRate = SetAttrribute(_Attributes.VATRate, value); }
        }

        public double CataloguePrice
        {
            get
            {
                CheckAttributes("CataloguePrice");
                return _Attributes.CataloguePrice;
            }
            set { _Attributes.CataloguePrice = SetAttrribute(_Attributes.CataloguePrice, value); }
        }

        public String EAN
        {
            get
            {
                CheckAttributes("EAN");
                return _Attributes.EAN;
            }
            set { _Attributes.EAN = SetAttrribute(_Attributes.EAN, value); }
        }

        public String ProductNo
        {
            get
            {
                CheckAttributes("ProductNo");
                return _Attributes.ProductNo;
            }
            set { _Attributes.ProductNo = SetAttrribute(_Attributes.ProductNo, value); }
        }

        public String UserField1
        {
            get
            {
                CheckAttributes("UserField1");
                return _Attributes.UserField1;
            }
            set { _Attributes.UserField1 = SetAttrribute(_Attributes.UserField1, value); }
        }

        public String UserField2
        {
            get
            {
                CheckAttributes("UserField2");
                return _Attributes.UserField2;
            }
            set { _Attributes.UserField2 = SetAttrribute(_Attributes.UserField2, value); }
        }

        public String UserField3
        {
            get
            {
                CheckAttributes("UserField3");
                return _Attributes.UserField3;
            }
            set { _Attributes.UserField3 = SetAttrribute(_Attributes.UserField3, value); }
        }

        /// <summary>
        /// The prices with and without VAT are stored independently; no member here computes one
        /// from the other or from VATRateValue.
        /// </summary>
        public Double CataloguePriceWithVAT
        {
            get
            {
                CheckAttributes("CataloguePriceWithVAT");
                return _Attributes.CataloguePriceWithVAT;
            }
            set
            {
                _Attributes.CataloguePriceWithVAT = SetAttrribute(_Attributes.CataloguePriceWithVAT, value);
            }
        }

        public String ProductNameForMerch
        {
            get
            {
                CheckAttributes("ProductNameForMerch");
                return _Attributes.ProductNameForMerch;
            }
            set { _Attributes.ProductNameForMerch = SetAttrribute(_Attributes.ProductNameForMerch, value); }
        }

        public String ProductNameForCust
        {
            get
            {
                CheckAttributes("ProductNameForCust");
                return _Attributes.ProductNameForCust;
            }
            set { _Attributes.ProductNameForCust = SetAttrribute(_Attributes.ProductNameForCust, value); }
        }

        public String CatalogueNumber
        {
            get
            {
                CheckAttributes("CatalogueNumber");
                return _Attributes.CatalogueNumber;
            }
            set { _Attributes.CatalogueNumber = SetAttrribute(_Attributes.CatalogueNumber, value); }
        }

        public String IDES
        {
            get
            {
                CheckAttributes("IDES");
                return _Attributes.IDES;
            }
            set { _Attributes.IDES = SetAttrribute(_Attributes.IDES, value); }
        }

        /// <summary>
        /// A double, so quantities need not be whole numbers.
        /// </summary>
        public double Pieces
        {
            get
            {
                CheckAttributes("Pieces");
                return _Attributes.Pieces;
            }
            set { _Attributes.Pieces = SetAttrribute(_Attributes.Pieces, value); }
        }

        public double PiecePrice
        {
            get
            {
                CheckAttributes("PiecePrice");
                return _Attributes.PiecePrice;
            }
            set { _Attributes.PiecePrice = SetAttrribute(_Attributes.PiecePrice, value); }
        }

        public double PiecePriceWithVAT
        {
            get
            {
                CheckAttributes("PiecePriceWithVAT");
                return _Attributes.PiecePriceWithVAT;
            }
            set { _Attributes.PiecePriceWithVAT = SetAttrribute(_Attributes.PiecePriceWithVAT, value); }
        }

        /// <summary>
        /// Not derived from Pieces and PiecePrice: setting Pieces to 3 and PiecePrice to 10 leaves
        /// AllPiecesPrice unchanged until 30 is assigned explicitly.
        /// </summary>
        public double AllPiecesPrice
        {
            get
            {
                CheckAttributes("AllPiecesPrice");
                return _Attributes.AllPiecesPrice;
            }
            set { _Attributes.AllPiecesPrice = SetAttrribute(_Attributes.AllPiecesPrice, value); }
        }

        public String MeasurementUnit
        {
            get
            {
                CheckAttributes("MeasurementUnit");
                return _Attributes.MeasurementUnit;
            }
            set { _Attributes.MeasurementUnit = SetAttrribute(_Attributes.MeasurementUnit, value); }
        }

        public double AllPiecesPriceWithVAT
        {
            get
            {
                CheckAttributes("AllPiecesPriceWithVAT");
                return _Attributes.AllPiecesPriceWithVAT;
            }
            set
            {
                _Attributes.AllPiecesPriceWithVAT =
                    SetAttrribute(_Attributes.AllPiecesPriceWithVAT, value);
            }
        }

        /// <summary>
        /// Read-only here; it changes only through the VATRate setter, which writes into
        /// _Attributes.IDVATRate by ref and stores Int32.MinValue for null.
        /// </summary>
        public int IDVATRate
        {
            get
            {
                CheckAttributes("IDVATRate");
                return _Attributes.IDVATRate;
            }
        }

        /// <summary>
        /// Read-only here; it changes only through the Storeroom setter, which writes the ID by ref
        /// and stores Int32.MinValue for null.
        /// </summary>
        public int IDStoreroom
        {
            get
            {
                CheckAttributes("IDStoreroom");
                return _Attributes.IDStoreroom;
            }
        }


        public VATRate VATRate
        {
            get
            {
                // Passes the cached object and IDVATRate to GetPropertyValue and keeps the
                // returned object as the new cache.
                _VATRate = (VATRate) GetPropertyValue("VATRate", _VATRate, IDVATRate);
                return _VATRate;
            }
            set
            {
                _VATRate = (VATRate) SetProperty(_VATRate, value, ref _Attributes.IDVATRate,
                                                 (value == null ? Int32.MinValue : value.IDVATRate));
            }
        }


        public Storeroom Storeroom
        {
            get
            {
                _Storeroom = (Storeroom) GetPropertyValue("Storeroom", _Storeroom, IDStoreroom);
                return _Storeroom;
            }
            set
            {
                _Storeroom = (Storeroom) SetProperty(_Storeroom, value, ref _Attributes.IDStoreroom,
                                                     (value == null ? Int32.MinValue : value.IDStoreroom));
            }
        }

        public DecidedProductPropertyCollection DecidedProductProperties
        {
            get
            {
                // Created once with this object as its owner, so later reads return the same
                // instance.
                if (this._DecidedProductProperties == null)
                    this._DecidedProductProperties = new DecidedProductPropertyCollection(this._BusinessCore,
                                                                                          "DecidedProductProperties",
                                                                                          this);
                return this._DecidedProductProperties;
            }
        }

        #endregion

        /// <summary>
        /// Creates the property, points it back to this order line, and adds it to the collection,
        /// creating the collection if needed. It is written to the database when this object's
        /// SaveAttrs saves the collection.
        /// </summary>
        public DecidedProductProperty AddNewDecidedProperty()
        {
            DecidedProductProperty decidedProductProperty = new DecidedProductProperty(_BusinessCore);
            decidedProductProperty.OrderedProductBase = this;
            DecidedProductProperties.Add(decidedProductProperty);
            return decidedProductProperty;
        }

        #region ExtraPays

        /// <summary>
        /// Parsed form of ExtraPay; null means the string must be parsed again on the next
        /// ExtraPayXml read.
        /// </summary>
        private Quaretix.InShop.Modules.PriceModule.ExtraPay.OrderExtraPaylist _OrderExtraPaylist = null;

        [ExchangeAttrs(true)]
        public string ExtraPay
        {
            get
            {
                this.CheckAttributes("ExtraPay");
                return this._Attributes.ExtraPay;
            }
            set
            {
                this._Attributes.ExtraPay = this.SetAttrribute(this._Attributes.ExtraPay, value);
                // Clearing the cache after the string changes makes the next ExtraPayXml read
                // parse the new value.
                _OrderExtraPaylist = null;
            }
        }

        public Quaretix.InShop.Modules.PriceModule.ExtraPay.OrderExtraPaylist ExtraPayXml
        {
            get
            {
                if (_OrderExtraPaylist == null)
                    _OrderExtraPaylist = Quaretix.InShop.Modules.PriceModule.ExtraPay.ParseExtraPay(this.ExtraPay);
                return _OrderExtraPaylist;
            }
            set
            {
                // The order matters: the ExtraPay setter clears the cache, so the list is cached
                // only after the serialised XML has been stored.
                this.ExtraPay = Quaretix.InShop.Modules.PriceModule.ExtraPay.CreateExtraPayXml(value).OuterXml;
                _OrderExtraPaylist = value;
            }
        }

        /// <summary>
        /// pribaleni za dopravu bez DPH
        /// </summary>
        public virtual double SettlingExtraPay
        {
            get
            {
                // Each extra-pay getter reads a sum from ExtraPayXml, so the first one called
                // triggers the parse. The properties are virtual, so subclasses can replace how a
                // sum is obtained.
                return ExtraPayXml.Sum_101;
            }
        }

        /// <summary>
        /// pribaleni za dopravu s DPH
        /// </summary>
        public virtual double SettlingExtraPayWithVat
        {
            get
            {
                return ExtraPayXml.SumWithVat_101;
            }
        }

        /// <summary>
        /// pribalneni za vytvoreni objednavky
        /// </summary>
        public virtual double AuthorExtraPay
        {
            get
            {
                return ExtraPayXml.Sum_102;
            }
        }

        /// <summary>
        /// pribalneni za vytvoreni objednavky s DPH
        /// </summary>
        public virtual double AuthorExtraPayWithVat
        {
            get
            {
                return ExtraPayXml.SumWithVat_102;
            }
        }

        /// <summary>
        /// priplatek uzivatele 1
        /// </summary>
        public virtual double UserExtraPay1
        {
            get
            {
                return ExtraPayXml.Sum_103;
            }
        }

        /// <summary>
        /// priplatek uzivatele 1 s DPH
        /// </summary>
        public virtual double UserExtraPayWithVat1
        {
            get
            {
                return ExtraPayXml.SumWithVat_103;
            }
        }


        /// <summary>
        /// priplatek uzivatele 2
        /// </summary>
        public virtual double UserExtraPay2
        {
            get
            {
                return ExtraPayXml.Sum_104;
            }
        }

        /// <summary>
        /// priplatek uzivatele 2 s DPH
        /// </summary>
        public virtual double UserExtraPayWithVat2
        {
            get
            {
                return ExtraPayXml.SumWithVat_104;
            }
        }
        
        /// <summary>
        /// priplatek uzivatele 3
        /// </summary>
        public virtual double UserExtraPay3
        {
            get
            {
                return ExtraPayXml.Sum_105;
            }
        }

        /// <summary>
        /// priplatek uzivatele 3 s DPH
        /// </summary>
        public virtual double UserExtraPayWithVat3
        {
            get
            {
                return ExtraPayXml.SumWithVat_105;
            }
        }

        /// <summary>
        /// souhrn
        /// </summary>
        public virtual double TotalExtraPay
        {
            get
            {
                // Total over the parsed extra-pay list; the next getter returns the same total
                // with VAT.
                return ExtraPayXml.Sum;
            }
        }
        /// <summary>
        /// souhrn s DPH
        /// </summary>
        public virtual double TotalExtraPayWithVat
        {
            get
            {
                return ExtraPayXml.SumWithVat;
            }
        }

        #endregion
    }
}
