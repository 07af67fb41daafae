/*
 * Typed collection whose indexer casts each item to Language. The module it hands to the base is
 * the Country module under MicroCore Users.Subjects.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    public class LanguageCollection : BasicCollection
    {

        public LanguageCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }
        #region Function
        internal override MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Users.Subjects.Country;
        }
        #endregion
        #region Item property
        /// <summary>
        /// Hides the base indexer; an item that is not a Language fails the cast with
        /// InvalidCastException.
        /// </summary>
        public new Language this[int index]
        {
            get 
            { 
                return (Language)GetObject(index); 
            }
        }
        #endregion
    }
}
