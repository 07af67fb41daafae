/*
 * Exposes an XML writer and an XML reader, each paired with a flag saying whether it is
 * implemented.
 */
using System;

namespace Quaretix.InShop.DataConnectors
{
    public interface IContinuousDataAccessProvider
    {
        Boolean ImplementXmlWriterElementOperations { get; }
        IXmlInshopDocumentWriter GetXmlWriter();

        Boolean ImplementXmlReaderElementOperations { get; }
        IXmlInshopDocumentReader GetXmlReader();
    }
}
