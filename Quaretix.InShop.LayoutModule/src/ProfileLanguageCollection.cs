/*
 * Holds the ProfileLanguage entries of a profile, either standalone or owned by a Profile. It adds
 * typed indexing, linear searches for the default entry and for a language ID, and removal of the
 * first entry that compares equal. In XML feed mode it always reports itself as cacheable;
 * otherwise the base class decides.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class ProfileLanguageCollection : BasicCollection
    {

        #region Constructors
        public ProfileLanguageCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }

        // constructor for relation
        public ProfileLanguageCollection(BusinessCore inpBussinessCore, string inpName, Profile Owner) : base(inpBussinessCore, inpName, Owner) { }
        #endregion

        #region Conversion methods
        /// <summary>
        /// Hides the base indexer and casts the result of GetObject to ProfileLanguage; every
        /// search below reads elements through it.
        /// </summary>
        public new ProfileLanguage this[Int32 index]
        {
            get
            {
                return (ProfileLanguage)GetObject(index);
            }
        }

        /// <summary>
        /// Returns the first element with IsDefault set, scanning from index 0, or null when none
        /// is marked or the collection is empty.
        /// </summary>
        public ProfileLanguage FindDefaultInProfile()
        {
            for (Int32 i = 0; i < Count; i++)
            {
                if (this[i].IsDefault)
                    return this[i];
            }
            return null;
        }

        public ProfileLanguage FindBylanguage(Int32 idlang)
        {
            for (Int32 i = 0; i < Count; i++)
            {
                // An entry whose own IDLanguage is still Int32.MinValue is matched through its
                // related Language object instead; for example, IDLanguage MinValue with
                // Language.IDLanguage 3 matches idlang 3.
                if (this[i].IDLanguage != Int32.MinValue)
                {
                    if (this[i].IDLanguage == idlang)
                        return this[i];

                }
                else
                {
                    if (this[i].Language.IDLanguage == idlang)
                        return this[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the target with ProfileLanguage.Compare and removes it by index; a null argument
        /// or no match leaves the collection unchanged.
        /// </summary>
        public void Remove(ProfileLanguage profileLang)
        {
            if (profileLang != null)
            {
                for (Int32 i = 0; i < Count; i++)  
                {
                    if (profileLang.Compare(this[i]))
                    {
                        base.Remove(i);
                        // Stops after the first removal, so the loop never reads indexes that have
                        // already shifted, and any further equal entries stay in the collection.
                        break;
                    }
                }
            }
        }

        #endregion

        public override bool CanBeCached()
        {
            if (_BusinessCore.XmlFeedMode)
                return true;

            return base.CanBeCached();
        }
    }

}
