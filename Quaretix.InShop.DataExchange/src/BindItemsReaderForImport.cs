/*
 * Sets the base reader's fields directly through its parameterless constructor. It takes the
 * object collection from GetBindCollection for the given exchange configuration and sets that
 * collection's PageSize to 0.
 */
using System.Xml;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;

namespace Quaretix.InShop.DataExchange
{
    public class BindItemsReaderForImport : AllItemsReaderForImport
    {
        public BindItemsReaderForImport(int ISObjectType, BusinessCore inBusinessCore, XmlDocument document, ExchConfig cfg)
        {
            _BusinessCore = inBusinessCore;
            _document = document;
            _ISObjectType = ISObjectType;

            _Objects = _BusinessCore.GetBindCollection(cfg);

            _Objects.PageSize = 0;
        }
    }
}
