using System;
using System.Data;
using System.Xml;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataTransfer
{
    /// <summary>
    /// Answer of an operation of the shop's exchange service (Exchange.asmx). A failed operation
    /// has Result false and the server's error text in Error.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://quaretix.cz/inshop/services")]
    [XmlInclude(typeof(ImportStateResult))]
    [XmlInclude(typeof(LastDownloadRequest))]
    public class RequestResult
    {
        private bool resultField;
        private string errorField;

        public bool Result
        {
            get { return this.resultField; }
            set { this.resultField = value; }
        }

        public string Error
        {
            get { return this.errorField; }
            set { this.errorField = value; }
        }
    }

    /// <summary>
    /// Result of the imports of one exchange: table 0 the imported tables, table 1 the items that
    /// failed.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://quaretix.cz/inshop/services")]
    public class ImportStateResult : RequestResult
    {
        private DataSet dataField;

        public DataSet Data
        {
            get { return this.dataField; }
            set { this.dataField = value; }
        }
    }

    /// <summary>
    /// Time of the last successful export from the shop of one exchange type.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://quaretix.cz/inshop/services")]
    public class LastDownloadRequest : RequestResult
    {
        private DateTime lastDownloadField;

        public DateTime LastDownload
        {
            get { return this.lastDownloadField; }
            set { this.lastDownloadField = value; }
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://quaretix.cz/inshop/services")]
    public enum AsyncActionResultStateEnum
    {
        OK,
        ERROR
    }

    /// <summary>
    /// State of an action the shop runs in the background (an import): its progress node, and
    /// once Finished its result.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://quaretix.cz/inshop/services")]
    public class AsyncActionState
    {
        private bool finishedField;
        private XmlNode progressField;
        private AsyncActionResultStateEnum? resultStateField;
        private string errorField;

        public bool Finished
        {
            get { return this.finishedField; }
            set { this.finishedField = value; }
        }

        public XmlNode Progress
        {
            get { return this.progressField; }
            set { this.progressField = value; }
        }

        [XmlElement(IsNullable = true)]
        public AsyncActionResultStateEnum? ResultState
        {
            get { return this.resultStateField; }
            set { this.resultStateField = value; }
        }

        public string Error
        {
            get { return this.errorField; }
            set { this.errorField = value; }
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://quaretix.cz/inshop/services")]
    public enum EnumModuleStatus
    {
        ENABLED,
        DISABLED
    }

    /// <summary>
    /// Whether a module (service) of the shop is switched on.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://quaretix.cz/inshop/services")]
    public class ModuleStatus
    {
        private EnumModuleStatus statusField;

        public EnumModuleStatus Status
        {
            get { return this.statusField; }
            set { this.statusField = value; }
        }
    }
}
