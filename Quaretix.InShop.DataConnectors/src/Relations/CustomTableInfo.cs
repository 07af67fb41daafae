/*
 * Pairs a table name with its column count in public fields that the constructor sets.
 */
using System;

namespace Quaretix.InShop.DataConnectors.Relations
{
    public class CustomTableInfo
    {
        public Int32 ColumnCount;
        public String Name;
        
        public CustomTableInfo(String name, int columnCount) 
        {
            ColumnCount = columnCount;
            Name = name;
        }
    }
}
