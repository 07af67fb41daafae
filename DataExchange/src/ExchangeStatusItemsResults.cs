/*
 * Groups one result per data kind and direction: store, customers and orders, each for upload and
 * for download.
 */
namespace Quaretix.InShop.DataExchange
{
    public class ExchangeStatusItemsResults
    {
        public ExchangeStatusItemResult StoreUpload;
        public ExchangeStatusItemResult CustomersUpload;
        public ExchangeStatusItemResult OrdersUpload;
        public ExchangeStatusItemResult StoreDownload;
        public ExchangeStatusItemResult CustomersDownload;
        public ExchangeStatusItemResult OrdersDownload;
    }
}
