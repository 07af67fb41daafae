/*
 * Typed, assembly-built collection of LevelLangAttrs items with two linear lookups, one by
 * language code and one by language ID. Each lookup returns the first match or null.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
    public class LevelLangAttrsCollection : BasicCollection
    {
        internal LevelLangAttrsCollection(BusinessCore inpBussinessCore, string Name): base(inpBussinessCore, Name) { }
        internal LevelLangAttrsCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner) 
        {
        }
        public LevelLangAttrs FindByLangCode(string code)
        {
            // The compare is case-insensitive via ToLower, so "EN" finds an item whose language
            // code is "en". A null code, or an item whose Language is null, throws
            // NullReferenceException.
            for (int c = 0; c < this.Count; c++)
                if (this[c].Language.Code.ToLower() == code.ToLower())
                    return this[c];

            return null;
        }

        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.PaymentMethod;
        }
        public LevelLangAttrs FindValueByLanguage(Int32 inIDLanguage)
        {
            for (Int32 i = 0; i < this.Count; i++)
            {
                // Compares IDLanguage exactly; when there are duplicates, the lowest index wins.
                if (this[i].Language.IDLanguage == inIDLanguage)
                    return this[i];
            }
            return null;
        }
        new public LevelLangAttrs this[int index]
        {
            get { return ((LevelLangAttrs)(base.GetObject(index))); }
        }
    }
}
