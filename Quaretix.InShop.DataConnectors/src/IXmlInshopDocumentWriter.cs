/*
 * Member set for writing an XML document element by element. It starts with a mode and an
 * ExchConfig, creates and inserts elements (insertion returns a bool), closes the root, saves, and
 * exposes a Count.
 */
using System;
using System.Xml;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;

namespace Quaretix.InShop.DataConnectors
{
    public interface IXmlInshopDocumentWriter
    {
    	
        void StartWriteWithMode(bool isChange, bool isBind, bool AppliedFilter, string ISObjectTypeConfig, ExchConfig config);
        
        XmlElement CreateElement(string name);
        
        Boolean InsertElement(XmlElement node);
        
        void CloseRootElement();

        void Save();
        
        int Count { get; }
    }
}
