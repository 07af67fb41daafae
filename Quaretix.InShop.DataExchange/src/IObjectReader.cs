/*
 * Contract for index-based access to business objects, with default properties, a backing
 * collection, a count, an export-config hook and a way to release one item from memory.
 */
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.DataExchange
{
    public interface IObjectReader
    {   
        BaseBusinessObject GetObject(int index);

        List<DefaultProps> DefaultProps
        {
            get;
            set;
        }

        BasicCollection Collection { get; } 

        int Count
        {
            get;
        }

        void ChangeExchangeConfig(Exporter.ExportConfigEventArgs args);

        void ClearItemFromMemory(int index);
       
    }
    
}
