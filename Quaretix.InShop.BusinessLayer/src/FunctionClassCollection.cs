using System;
using Quaretix.InShop.BusinessLayer.DynSql;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Users.Rights;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Collection of FunctionClass objects
    /// </summary>
    public class FunctionClassCollection : BasicCollection
    {
        /// <summary>
        /// Create new FunctionClasCollection
        /// </summary>
        /// <param name="inpBussinessCore">MainBusinessCore</param>
        /// <param name="inpName">Name of the collection</param>
        internal FunctionClassCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        /// <summary>
        /// Return Module of the collection
        /// </summary>
        /// <returns>_BusinessCore.MicroCore.Users.Rights.FunctionClass</returns>
        internal override BaseModule Get_Module()
        {
            // Items are loaded through the rights module's FunctionClass.
            return this._BusinessCore.MicroCore.Users.Rights.FunctionClass;
        }
        
        /// <summary>
        /// Return object for concrete index in the collection
        /// </summary>
        /// <param name="index">Index of the object in the collection</param>
        public FunctionClass this[int index]
        {
            get
            {
                // The cast assumes every item in the collection is a FunctionClass.
                return (FunctionClass)GetObject(index);
            }
        }
    }
}
