using System;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Indexed list of the components selected for an item; Index runs from 0 to Count minus 1.
    /// </summary>
    public interface IComponentCollection
    {
        /// <summary>
        /// Returns count of records.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// The current record of the collection.
        /// </summary>
        /// <remarks>The record is always of the ComponentOfProduct type.</remarks>
        ICompItemForPriceCalc this[int Index] { get; }        
    }
}
