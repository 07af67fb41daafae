/*
 * Wraps a CSV reader that opens a file by its path and reads it with a caller-chosen header flag,
 * delimiter and quote character.
 */
namespace Quaretix.InShop.Designer.Modules.Exchange.cz.inshop.www {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
}

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    using System.IO;

    /// <summary>
    /// The base constructor opens a StreamReader on name, so a missing or unreadable file throws at
    /// construction. Quotes are parsed with strict handling.
    /// </summary>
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
