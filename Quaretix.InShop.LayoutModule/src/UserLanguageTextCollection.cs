using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Represents a collection of LagnuageTexts of a text ordered by priority
    /// </summary>
    /// <remarks>For more information look into the base class.. </remarks>
    public class UserLanguageTextByPriorityCollection : UserLanguageTextCollection
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection.</param>
        public UserLanguageTextByPriorityCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName)
        {
        }
    }


    /// <summary>
    /// <para>Represents complete collection of LanguageTexts.</para>
    /// <para>It is a collection of child <b>LangText objects</b> with specified propertis of a <b>StaticText object</b> (which is its parent owner).
    /// </para>
    /// </summary>
    public class UserLanguageTextCollection : BasicCollection
    {

        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: LangTextCollection, LangTextByPriorityCollection.</param>
        public UserLanguageTextCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: LangTextCollection, LangTextByPriorityCollection.</param>
        /// <param name="Owner">Owner of this collection.</param>
        public UserLanguageTextCollection(BusinessCore inpBussinessCore, String inpName, UserText Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Constructor to Create LangText collection
        /// </summary>
        /// <param name="ParentCollection">Parent collection of this collection</param>
        public UserLanguageTextCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        /// <summary>
        /// Returns an UserLanguageText at specified index in this collection.
        /// </summary>
        /// <param name="index">The zero-based index.</param>
        /// <returns>An UserLanguageText at specified index in this collection.</returns>
        public new UserLanguageText this[int index]
        {
            get
            {
                // The cast throws if the base collection holds anything other than a
                // UserLanguageText at this index.
                return (UserLanguageText)GetObject(index);
            }
        }
        
        
        /// <summary>
        /// Removes first occurance of UserLanguageText for given profileID and IDLanguage from collection
        /// </summary>
        /// <param name="IDProfile">ID of profile.</param>
        /// <param name="IDLanguage">ID of language</param>
        public void RemoveByProfileAndLang(int IDProfile, int IDLanguage)
        {
            int found=-1;

            // Linear scan by profile and language IDs. Cost grows with Count.
            for(int i=0; i<this.Count; i++)
            {
                if (this[i].IDProfile == IDProfile && this[i].IDLanguage == IDLanguage)
                {
                    found = i;
                    break;
                }
            }

            // Only the first match is removed. Further entries with the same profile and language
            // stay. Nothing happens if there is no match.
            if (found>-1)
                Remove(found);
        }




        /// <summary>
        /// Returns first occurance of UserLanguageText for given profile and language from collection
        /// </summary>
        /// <param name="profile">The profile object</param>
        /// <param name="language">The language object</param>
        /// <returns>first occurance of UserLanguageText for given profileID and IDLanguage from collection if found, null if not found.</returns>
        public UserLanguageText GetByProfileAndLang(Profile profile, Language language)
        {
            UserLanguageText ret = null;
            for (int i = 0; i < this.Count; i++)
            {
                // Both arguments are dereferenced, so null for either throws
                // NullReferenceException when the collection is not empty.
                if (this[i].IDProfile == profile.IDProfile && this[i].IDLanguage == language.IDLanguage)
                {
                    ret = this[i];
                    break;
                }
            }
            // Null when no entry matches, including on an empty collection.
            return ret;
        }
    }
}
