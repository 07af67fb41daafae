/*
 * Holds seven price-related submodules: prices, price lists, VAT rates and their basic requests,
 * currencies, discounts and discount requests. Each property builds its submodule from the base
 * module's _MicroCore on first access and returns that same instance afterwards. ReleaseSubModuls
 * drops every cached instance, so the next access builds a new one.
 */
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Prices;


namespace Quaretix.InShop.MicroCore.Catalogue
{
    public class PricesModule : BaseModule
    {
        #region Privatni promenne

        /// <summary>
        /// These fields stay null until the matching property is first read. They are this module's
        /// only references to its submodules.
        /// </summary>
        private PriceModule _Price;
        private PriceListModule _PriceList;
        private VATRateModule _VATRate;
        private VATRateBasicRequestsModule _VATRateBasicRequests;
        private CurrencyModule _Currency;
        private DiscountModule _Discount;
        private DiscountRequestsModule _DiscountRequests;

        #endregion

        #region Verejne vlastnosti

        public PriceModule Price 
        { 
            get 
            { 
                // On the first read the module is constructed and stored; later reads return the
                // stored instance. The other six properties follow the same pattern.
                if(_Price==null) _Price=new PriceModule(_MicroCore); 
                return _Price; 
            } 
        }
        
        public PriceListModule PriceList 
        { 
            get 
            { 
                if(_PriceList==null) _PriceList=new PriceListModule(_MicroCore); 
                return _PriceList; 
            } 
        }
        
        public VATRateModule VATRate 
        { 
            get 
            { 
                if(_VATRate==null) _VATRate=new VATRateModule(_MicroCore); 
                return _VATRate; 
            } 
        }
        
        public VATRateBasicRequestsModule VATRateBasicRequests 
        { 
            get 
            { 
                if(_VATRateBasicRequests==null) 
                    _VATRateBasicRequests=new VATRateBasicRequestsModule(_MicroCore); 
                return _VATRateBasicRequests; 
            } 
        }

        public CurrencyModule Currency 
        { 
            get 
            { 
                if(_Currency==null) _Currency=new CurrencyModule(_MicroCore); 
                return _Currency; 
            } 
        }

        public DiscountModule Discount 
        { 
            get 
            { 
                if(_Discount==null) _Discount=new DiscountModule(_MicroCore); 
                return _Discount; 
            } 
        }

        public DiscountRequestsModule DiscountRequests 
        { 
            get 
            { 
                if(_DiscountRequests==null) _DiscountRequests=
                            new DiscountRequestsModule(_MicroCore); 
                return _DiscountRequests; 
            } 
        }
        
        #endregion

        #region Konstruktory

        /// <summary>
        /// Konstruktor tridy
        /// </summary>
        /// <param name="inMicroCoreModule">Modul systemu</param>
        public PricesModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
		{

		}

        #endregion

        #region Uvolneni pouzivanych prostredku

        /// <summary>
        /// Uvolni pouzivane zdroje
        /// </summary>
        public void ReleaseSubModuls()
        {
            // Only the references are cleared; nothing is disposed. A property read afterwards
            // constructs a fresh submodule, while a caller that kept the old instance goes on
            // using it.
            if (_Price != null) _Price = null;
            if (_PriceList != null) _PriceList = null;
            if (_VATRate != null) _VATRate = null;
            if (_VATRateBasicRequests != null) _VATRateBasicRequests = null;
            if (_Currency != null) _Currency = null;
            if (_Discount != null) _Discount = null;
            if (_DiscountRequests != null) _DiscountRequests = null;

        }

        #endregion
    }
}
