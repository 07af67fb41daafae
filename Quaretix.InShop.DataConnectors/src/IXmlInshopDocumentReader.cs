using System.Xml;

namespace Quaretix.InShop.DataConnectors
{
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

    /// <summary>
    /// Reads an exported document and gives access to its records one by one, by index.
    /// </summary>
    public interface IXmlInshopDocumentReader
    {
        /// <summary>
        /// Raised while the document is being read, so callers can report progress.
        /// </summary>
        event ProgressEventHandler OnProgress;
        /// <summary>
        /// Byt XmlDocument nemusi byt core, pokud se jedna o datovy zprostredkovatel smyslcejici se jen a pouze s kopozitnim XmlNode dokumentem.
        /// </summary>
        void Load(string filename);

        /// <summary>
        /// Core element je XmlElement jazyka ISDF, ktery obznacuje kden exportovaneho dokumentu.
        /// Napr: <PRODUCTLIST>...<PRODUCTLIST>
        /// </summary>
        XmlElement DocumentElement { get; }

        /// <summary>
        /// Zaznamovy element je XmlElement, ktery je uvnitr core elementu jazyka ISDF.
        /// <PRODUCT> ... </PRODUCT>, <ORDER>...</ORDER>, <CUSTOMER>...</CUSTOMER>
        /// </summary>
        XmlNodeList RecordNodes { get; }

        /// <summary>
        /// Vrati XmlNode zaznamy podle indexu.
        /// <para/>
        /// Casta chyba: <br/>
        /// "Vlastnik dokumentu zapisoveho XmlNode zaznamu je jiny zapisovy dokument nez pozadovany." <br/>
        /// Chyba nastava v případe, ze se natahne nejaky prvek dokumentu. Ale pokousime se pridat, nebo nahradil prvek jineho dokumentu. <br/>
        /// V pripade nejasnosti vizte FileDataProvider.DocumentReader.<br/>
        /// </summary>
        XmlNode getNode(int index);

        /// <summary>
        /// Smaze xml prvek v pameti. 
        /// </summary>
        void releaseNode(int index);

        /// <summary>
        /// Uvolni vsechy XmlElementy z pameti.
        /// </summary>
        void Release();
    }
}
