/*
 * Represents one deal on a provider's auction as a persisted ISObjectBase of element type
 * AUKRO_DEAL. It links an auction, a provider, an order and a transaction by id, keeps the
 * external deal and buyer numbers, and stores an event type and four event timestamps. The
 * Auction, Provider and Order objects are resolved lazily from those ids. Count and UnitPrice live
 * only in memory and feed Price, and the unit price falls back to the linked auction's prices. A
 * deal can be loaded by primary key, from ObjectData, or by provider id and deal number through
 * LoadByProvider, or created empty and optionally tied to a provider.
 */
using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using System.Data.SqlClient;


namespace Quaretix.InShop.Modules.Aukro
{
    public class AuctionDeal : ISObjectBase
    {
        #region "--- Atributy ---"
        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes()
        {
            if (_Attributes == null) _Attributes = new AuctionDealAttributes();
        }
        #endregion

        #region "--- Attributy zapisujici se do DB ---"

        /// <summary>
        /// Stored properties follow one pattern: CheckAttributes gets the attribute field's name,
        /// then the field is read, and setters keep what SetAttrribute returns.
        /// </summary>
        public int IDDeal
        {
            get
            {
                CheckAttributes("IDDeal");
                return _Attributes.IDDeal;
            }
            set { _Attributes.IDDeal = SetAttrribute(_Attributes.IDDeal, value); }
        }


        public int IDAuction
        {
            get
            {
                CheckAttributes("IDAuction");
                return _Attributes.IDAuction;
            }
            set { _Attributes.IDAuction = SetAttrribute(_Attributes.IDAuction, value); }
        }


        public int DealAukroID
        {
            get
            {
                CheckAttributes("DealAukroID");
                return _Attributes.DealAukroID;
            }
            set { _Attributes.DealAukroID = SetAttrribute(_Attributes.DealAukroID, value); }
        }


        /// <summary>
        /// The attribute is kept as an int and cast to EnumDealType, so a number that matches no
        /// member, including the unset Int32.MinValue, still comes back as that raw value.
        /// </summary>
        public EnumDealType EventType
        {
            get
            {
                CheckAttributes("EventType");
                return (EnumDealType)_Attributes.EventType;
            }
            set { _Attributes.EventType = (int)SetAttrribute(_Attributes.EventType, value); }
        }

        /// <summary>
        /// An int view of EventType that goes through its getter and setter, so the same
        /// CheckAttributes call and the same storage apply.
        /// </summary>
        public Int32 EventTypeNum
        {
            get { return (Int32)EventType; }
            set { EventType = (EnumDealType)value; }
        }



        public int IDOrder
        {
            get
            {
                CheckAttributes("IDOrder");
                return _Attributes.IDOrder;
            }
            set { _Attributes.IDOrder = SetAttrribute(_Attributes.IDOrder, value); }
        }


        public int IDTransaction
        {
            get
            {
                CheckAttributes("IDTransaction");
                return _Attributes.IDTransaction;
            }
            set { _Attributes.IDTransaction = SetAttrribute( _Attributes.IDTransaction, value); }
        }


        /// <summary>
        /// The datetime_ properties pass the field names WIN, DELIVERYFILL, CANCELED and PAYD to
        /// CheckAttributes, not their own property names.
        /// </summary>
        public DateTime datetime_WIN
        {
            get
            {
                CheckAttributes("WIN");
                return _Attributes.WIN;
            }
            set { _Attributes.WIN = SetAttrribute(_Attributes.WIN, value); }
        }


        public DateTime datetime_DELIVERYFILL
        {
            get
            {
                CheckAttributes("DELIVERYFILL");
                return _Attributes.DELIVERYFILL;
            }
            set { _Attributes.DELIVERYFILL = SetAttrribute(_Attributes.DELIVERYFILL, value); }
        }


        public DateTime datetime_CANCELED
        {
            get
            {
                CheckAttributes("CANCELED");
                return _Attributes.CANCELED;
            }
            set { _Attributes.CANCELED = SetAttrribute(_Attributes.CANCELED, value); }
        }


        public DateTime datetime_PAYD
        {
            get
            {
                CheckAttributes("PAYD");
                return _Attributes.PAYD;
            }
            set { _Attributes.PAYD = SetAttrribute(_Attributes.PAYD, value); }
        }


        /// <summary>
        /// Cislo uzivatele na Aukro.
        /// </summary>
        public int BuyerAukroID
        {
            get
            {
                CheckAttributes("BuyerAukroID");
                return _Attributes.BuyerAukroID;
            }
            set { _Attributes.BuyerAukroID = SetAttrribute(_Attributes.BuyerAukroID, value); }
        }

        public string ObjectDescription
        {
            get
            {
                CheckAttributes("ObjectDescription");
                return _Attributes.ObjectDescription;
            }
            set { _Attributes.ObjectDescription = SetAttrribute(_Attributes.ObjectDescription, value); }
        }
        #endregion





        #region "--- Properties ---"

        public int IDProvider
        {
            get
            {
                CheckAttributes("IDProvider");
                return _Attributes.IDProvider;
            }
            set { _Attributes.IDProvider = SetAttrribute(_Attributes.IDProvider, value); }
        }


        /// <summary>
        /// Uses the same lazy pattern as Auction and Order. GetPropertyValue receives the cached
        /// object and the id, and its result is cached; the setter hands the new id, or
        /// Int32.MinValue for null, to SetProperty together with the id field by ref.
        /// </summary>
        public AuctionProvider Provider
        {
            get
            {
                return _Provider = (AuctionProvider)GetPropertyValue("Provider", _Provider, IDProvider);
            }
            internal set
            {
                _Provider = (AuctionProvider)SetProperty(_Provider, value, ref _Attributes.IDProvider, value != null ? value.IDProvider : Int32.MinValue);
            }
        }


        public Auction Auction
        {
            get
            {
                return _Auction = (Auction)GetPropertyValue("Auction", _Auction, IDAuction);
            }
            set
            {
                _Auction = (Auction)SetProperty(_Auction, value, ref _Attributes.IDAuction, value != null ? value.IDAuction : Int32.MinValue);
            }
        }

        /// <summary>
        /// Not part of the stored attributes; it starts at 1 and is read only by Price.
        /// </summary>
        public Int32 Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        /// <summary>
        /// Cena zakoupeneho kusu.
        /// </summary>
        public Double UnitPrice
        {
            get
            {
                // A price set explicitly wins. Otherwise the linked auction's PriceAct is used
                // when it is positive, and its BuyNowPrice when it is not. For example, with
                // nothing set, PriceAct 0 and BuyNowPrice 250 give 250. With no auction,
                // Int32.MinValue is returned as the unset mark.
                if (_UnitPrice != Int32.MinValue)
                    return _UnitPrice;
                else if (Auction != null)
                    return Auction.PriceAct > 0 ? Auction.PriceAct : Auction.BuyNowPrice;
                else
                    return Int32.MinValue;
            }
            set { _UnitPrice = value; }
        }

        /// <summary>
        /// Cena polozky za Count kusu.
        /// </summary>
        public Double Price
        {
            get
            {
                // Multiplies by Count only when UnitPrice is known: UnitPrice 250 and Count 3 give
                // 750, while an unknown unit price passes Int32.MinValue through unchanged.
                return UnitPrice != Int32.MinValue ? UnitPrice * Count : Int32.MinValue;
            }
        }
     
        public Order Order
        {
            get
            {
                return _Order = (Order)GetPropertyValue("Order", _Order, IDOrder);
            }
            set
            {
                _Order = (Order)SetProperty(_Order, value, ref _Attributes.IDOrder, value != null ? value.IDOrder : Int32.MinValue);
            }
        }


        #endregion


        private AuctionDealAttributes _Attributes = new AuctionDealAttributes();
        private AuctionProvider _Provider = null;
        private Auction _Auction = null;

        private Int32 _Count = 1;
        /// <summary>
        /// Int32.MinValue here means no explicit price, which makes UnitPrice fall back to the
        /// auction's prices.
        /// </summary>
        private double _UnitPrice = Int32.MinValue;
        private double _UnitPriceWithVat = Int32.MinValue;


        private Order _Order = null;

        
        #region "-- Konstruktor --"
        /// <summary>
        /// Passes the AUKRO_DEAL element type together with the external id and NestID; the
        /// InvokeErrorOnMissing flag goes to the base as given.
        /// </summary>
        public AuctionDeal(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base((int)InShopElementType.AUKRO_DEAL, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }
        #endregion

        #region "--- Load ---"
        /// <summary>
        /// Reads the deal through the procedure configured under READBYPROVIDER, keyed by provider
        /// id and the deal's external number. On RESULT_STATE.FINISHED the mapped tables are
        /// attached, the prefix and primary key are taken from the result, and the data is cached.
        /// Any other state is thrown as the exception that GetExceptionByResult builds.
        /// </summary>
        protected void LoadByProvider(int IDProvider, int DealAukroID)
        {
            RESULT_STATE interresult;
            int MY_DEFAULT_PRIMARY_KEY = Int32.MinValue;

            if (MY_DEFAULT_PRIMARY_KEY == Int32.MinValue)
            {
                BaseData Data = base.AssignDataToMicroCore();
                BaseModule ModuleBase = _BusinessCore.MicroCore.Bases.BaseModule;
                Quaretix.InShop.BusinessLayer.BusinessConfig.SimpleProcedure objectprocedure = this.GetProcedure("READBYPROVIDER");
                SqlParameter[] SQLParams = new SqlParameter[2];

                SQLParams[0] = new SqlParameter("@intIDProvider", IDProvider);
                SQLParams[1] = new SqlParameter("@intDealAukroID", DealAukroID);

                interresult = ModuleBase.ReadObjectByParams(ref Data, objectprocedure.SqlName, SQLParams);
                if (interresult == RESULT_STATE.FINISHED)
                {
                    _BusinessCore.DebugToDB("ReadAccountByUserName status=finished");
                    Data.Data.Tables = objectprocedure.MappedTables;
                    _Prefix = BaseBusinessObject.GetDataPrefix(Data);
                    _BusinessCore.DebugToDB("GetDataPrefix completed");
                    base.SetPrimaryKey(Data.Data);
                    _BusinessCore.DebugToDB("SetPrimaryKey completed");
                    _BusinessCore.DebugToDB("SavePrimaryKeyForUserNameToCache completed");
                    this.SaveDataToCache(Data.Data);
                    _BusinessCore.DebugToDB("SaveDataToCache completed");
                }
                else
                    throw _BusinessCore.GetExceptionByResult(interresult, ModuleBase.LastException);
            }
            else
                base.LoadByPrimaryKey(MY_DEFAULT_PRIMARY_KEY);
        }

        /// <summary>
        /// Sets _BusinessCore before calling LoadByProvider, which uses it. The two ints are the
        /// provider id and the deal's number, not a primary key.
        /// </summary>
        public AuctionDeal(BusinessCore inBusinessCore, int ProviderID, int DealAukroID)
        {
            _BusinessCore = inBusinessCore;
            LoadByProvider(ProviderID, DealAukroID);
        }
        #endregion

        #region AuctionDeal and management API

        public AuctionDeal(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        public AuctionDeal(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }


        /// <summary>
        /// Assigns through the internal Provider setter, so the provider's IDProvider is handed to
        /// SetProperty together with the provider object.
        /// </summary>
        internal AuctionDeal(BusinessCore inBusinessCore, AuctionProvider provider) : base((int)InShopElementType.AUKRO_DEAL, inBusinessCore)
        {
            Provider = provider;
        }

        public AuctionDeal(BusinessCore inBusinessCore) : base((int)InShopElementType.AUKRO_DEAL, inBusinessCore) { }

        #endregion

    }
}
