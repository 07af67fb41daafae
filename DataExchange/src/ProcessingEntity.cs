/*
 * Adds an id and per-item exchange statuses to a processing object. Its SetCancelRequest handles
 * each cancel request at once by calling HandleCancelRequest right after the request flags are
 * set.
 */
namespace Quaretix.InShop.DataExchange
{
    public abstract class ProcessingEntity : ProcessingObject
    {
        protected int _ID;

        /// <summary>
        /// Vraci identifikacni cislo entity.
        /// </summary>
        public int ID { get { return _ID; } }

        protected ExchangeStatusItemsResults _ExchangeStatusResults = new ExchangeStatusItemsResults();

        protected ProcessingEntity(int ID, ProcessingDataType DataType) : base() 
        {
            this._ID = ID;
            this._DataType = DataType;
        }

        protected override void SetCancelRequest()
        {
            base.SetCancelRequest();
            HandleCancelRequest();
        }

        public ExchangeStatusItemsResults ExchangeStatusResults { get { return this._ExchangeStatusResults; } }
    }
}
