/*
 * Keeps the last outcome flag of each exchange step in exchange_status.ini inside the designer
 * folder. Each step has its own section holding an integer LastStatus key. Each bool property
 * reads through GetLastStatus, which maps 1 to true and 0 to false. Anything else, including a
 * null read, becomes null, and the getter turns that into false. Setters store 1 or 0. Save hands
 * the work to the INI file object and returns its result.
 */
using System.IO;

namespace Quaretix.InShop.DataExchange
{
    public class Exchange_Status_Ini
    {
        private const string STORE_UPLOAD = "store upload";
        private const string CUSTOMERS_UPLOAD = "customers upload";
        private const string CUSTOMERS_DOWNLOAD = "customers download";
        private const string ORDERS_UPLOAD = "orders upload";
        private const string ORDERS_DOWNLOAD = "orders download";
        private const string LastStatus = "LastStatus";

        private INIFile Exchange_Status;

        public Exchange_Status_Ini(string DesignerPath)
        {
            Exchange_Status = new INIFile(Path.Combine(DesignerPath, "exchange_status.ini"));
        }

        public bool StoreUpload
        {
            get { return GetLastStatus(STORE_UPLOAD) ?? false; }
            set { SetLastStatus(STORE_UPLOAD, value ); }
        }

        public bool CustomersDownload
        {
            get { return GetLastStatus(CUSTOMERS_DOWNLOAD) ?? false; }
            set { SetLastStatus(CUSTOMERS_DOWNLOAD, value); }
        }

        public bool CustomersUpload
        {
            get { return GetLastStatus(CUSTOMERS_UPLOAD) ?? false; }
            set { SetLastStatus(CUSTOMERS_UPLOAD, value); }
        }

        public bool OrdersDownload
        {
            get { return GetLastStatus(ORDERS_DOWNLOAD) ?? false; }
            set { SetLastStatus(ORDERS_DOWNLOAD,  value); }
        }

        public bool OrdersUpload
        {
            get { return GetLastStatus(ORDERS_UPLOAD) ?? false; }
            set { SetLastStatus(ORDERS_UPLOAD, value); }
        }

        /// <summary>
        /// Returns null when ReadIntValue gives null or any number other than 0 and 1, for example
        /// the -1 that SetLastStatus stores for a null.
        /// </summary>
        private bool? GetLastStatus(string SectionName)
        {
            return IntToBool(Exchange_Status.ReadIntValue(SectionName, LastStatus));
        }

        private void SetLastStatus(string SectionName, bool? Value)
        {
            // A null Value is stored as -1, which reads back as null. The public setters only pass
            // true or false, so they store 1 or 0.
            Exchange_Status.WriteIntValue(SectionName, LastStatus, BoolToInt(Value) ?? -1);
        }

        public bool Save()
        {
            return Exchange_Status.Save();
        }

        private bool? IntToBool(int? Value)
        {
            if (Value == null) return null;
            if (Value == 1) return true;
            if (Value == 0) return false;
            return null;                
        }

        private int? BoolToInt(bool? Value)
        {
            if (Value == null) return null;
            if (Value == true) return 1;
            if (Value == false) return 0;
            return null;
        }
    }
}
