/*
 * Represents one font stack as shown to the user: a title plus an ordered list of families, where
 * the first family is the main font and the rest are fallbacks. Names and AlternativeNames render
 * the stack as a comma-separated list in CSS style. Description and ShortDescription are taken
 * from the first family that provides one. Equals compares the stack with such a rendered list.
 * UpdateWith merges a newer stack into this one in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public class WebFontFamilyList
    {
        public WebFontFamilyList()
        {
            Families = new List<WebFontFamily>();
        }

        /// <summary>
        /// Jmeno rodiny jakym je zobrazena uzivateli
        /// </summary>
        private String title;
        public String Title
        {
            get { return title; }
            set { title = value; }
        }

        public String Names
        {
            get { return getNamesList(); }
        }

        public String AlternativeNames
        {
            get { return getNamesList(1); }
        }

        private List<WebFontFamily> families;
        public List<WebFontFamily> Families
        {
            get { return families; }
            // The list is created in the constructor and only ever mutated in place, so references
            // that callers hold stay valid.
            private set { families = value; }
        }

        public String Description
        {
            get { return getDescription(); }
        }

        public String ShortDescription
        {
            get { return getShortDescription(); }
        }

        private String getNamesList()
        {
            return getNamesList(0);
        }
        /// <summary>
        /// For Open Sans, Arial and serif, Names gives "\"Open Sans\", Arial, serif" and
        /// AlternativeNames (fromIndex 1) gives "Arial, serif". A fromIndex at or beyond Count
        /// gives an empty string.
        /// </summary>
        private String getNamesList(int fromIndex)
        {
            String list = String.Empty;
            if (Families != null)
            {
                for (int i = fromIndex; i < Families.Count; i++)
                {
                    WebFontFamily ff = Families[i];
                    if (list != String.Empty)
                        list = list + ", ";
                    // Only a space triggers quoting; every other name is written bare.
                    if (ff.Name.Contains(" "))
                    {
                        list = list + "\"" + ff.Name + "\"";

                    }
                    else list = list + ff.Name;
                }
            }            
            return list;
        }

        /// <summary>
        /// Families are checked in order. An earlier family with a Google URL returns the fixed
        /// text before any later family's description is looked at.
        /// </summary>
        private String getDescription()
        {
            if (Families != null)
            {
                foreach (WebFontFamily item in Families)
                {
                    if (!String.IsNullOrEmpty(item.Description)) return item.Description;

                    if (!String.IsNullOrEmpty(item.Url))
                    {
                        if (item.isGoogleFont()) return "Google web font";
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// The same search order as getDescription applies, but it reads ShortDescription.
        /// </summary>
        private String getShortDescription()
        {
            if (Families != null)
            {
                foreach (WebFontFamily item in Families)
                {
                    if (!String.IsNullOrEmpty(item.ShortDescription)) return item.ShortDescription;

                    if (!String.IsNullOrEmpty(item.Url))
                    {
                        if (item.isGoogleFont()) return "Google web font";
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// The counts must match exactly. Each item is trimmed and one matching pair of quotes is
        /// stripped before a case-insensitive comparison by position, so "'open sans', arial"
        /// equals [Open Sans, Arial]. Empty items count toward the length but are not compared.
        /// </summary>
        internal bool Equals(String familiesList)
        {
            String[] items = familiesList.Split(',');
            if (items.Length != Families.Count) return false;

            for (int i = 0; i < items.Length; i++)
            {
                String name = items[i].Trim();
                if (!String.IsNullOrEmpty(name))
                {
                    Char firstChar = name[0];
                    Char lastChar = name[name.Length - 1];
                    if ((firstChar == '\"' || firstChar == '\'') && lastChar == firstChar && name.Length > 1)
                    {
                        name = name.Substring(1, name.Length - 2);
                    }

                    if (name.ToLower() != Families[i].Name.ToLower())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// v podstate aktualizuje (priradi) nektery parametry z noveho fontu, aby se aktualizoval current aktivni font
        /// a nemusel se nacitat z predefinovanych
        /// </summary>
        /// <param name="newFamily"></param>
        internal void UpdateWith(WebFontFamilyList newFamily)
        {
            // The stack is left untouched when either side has no families.
            if (Families.Count == 0 || newFamily.Families.Count == 0) return;

            // The existing first instance is kept, and only its Url is copied from the new stack;
            // its name and descriptions stay as they were. The fallbacks are replaced by the new
            // stack's own instances, which are added by reference.
            WebFontFamily heap = Families[0];

            WebFontFamily newHeap = newFamily.Families[0];

            heap.Url = newHeap.Url;

            Families.Clear();

            Families.Add(heap);

            for (int i = 1; i < newFamily.Families.Count; i++)
            {
                Families.Add(newFamily.Families[i]);
            }
        }
    }
}
