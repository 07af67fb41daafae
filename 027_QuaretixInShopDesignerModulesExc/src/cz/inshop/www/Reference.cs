namespace Quaretix.InShop.Designer.Modules.Exchange.cz.inshop.www {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://inshop4.cz/")]
    public enum ProtocolSendingError {
        
        /// <remarks/>
        OK,
        
        /// <remarks/>
        UNSPECIFIED_ERROR,
        
        /// <remarks/>
        NOT_AUTHORIZED,
        
        /// <remarks/>
        INVALID_SENDER,
        
        /// <remarks/>
        INVALID_RECIPIENT,
        
        /// <remarks/>
        INVALID_PROTOCOL,
        
        /// <remarks/>
        EXCEPTION_OCCURED,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetHotlineEmailCompletedEventHandler(object sender, GetHotlineEmailCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetSMTPCompletedEventHandler(object sender, GetSMTPCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SendProtocolCompletedEventHandler(object sender, SendProtocolCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SendProtocolToHotlineCompletedEventHandler(object sender, SendProtocolToHotlineCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void SendProtocolToHotlineTestCompletedEventHandler(object sender, SendProtocolToHotlineTestCompletedEventArgs e);
}

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    using System.IO;

    internal class CSVReaderClass : LumenWorks.Framework.IO.Csv.CsvReader
    {
        private LumenWorks.Framework.IO.Csv.CsvReader _Reader;

        /// <param name="name"></param>
        /// <param name="HasHeaders"></param>
        /// <param name="Delimiter"></param>
        /// <param name="Quote"></param>
        public CSVReaderClass(string name, bool HasHeaders, char Delimiter, char Quote)
            : base(
                    new StreamReader(name),
                    HasHeaders,
                    Delimiter, Quote,
                    LumenWorks.Framework.IO.Csv.QuoteHandlingMethod.Strict,
                    (char)0, '\'', true)
        {
        }
    }
}
