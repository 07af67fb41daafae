/*
 * Describes one font family: a name stored without surrounding quotes, a short and a long
 * description, and an optional stylesheet URL. Every constructor chains to the four-argument one,
 * so quote stripping happens on construction; assigning Name directly skips it. The Google helpers
 * treat a URL starting with the Google Fonts CSS prefix as a family parameter followed by further
 * "&"-separated query parts.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public class WebFontFamily
    {
        private String name;
        public String Name
        {
            get { return name; }
            set { name = value; }
        }
        private String description;
        public String Description
        {
            get { return description; }
            set { description = value; }
        }
        private String shortDescription;
        public String ShortDescription
        {
            get { return shortDescription; }
            set { shortDescription = value; }
        }
        private String url;
        public String Url
        {
            get { return url; }
            set { url = value; }
        }

        public WebFontFamily(String name, String shortDescription, String description, String url)
        {
            Name = removeQuotes(name);
            ShortDescription = shortDescription;
            Description = description;
            Url = url;
        }
        public WebFontFamily(String name)
            :this(name, String.Empty, String.Empty, String.Empty)
        {}
        public WebFontFamily(String name, String shortDescription)
            : this(name, shortDescription, String.Empty, String.Empty)
        { }
        public WebFontFamily(String name, String shortDescription, String description)
            : this(name, shortDescription, description, String.Empty)
        { }

        /// <summary>
        /// Quotes are stripped only when the first and last characters are the same quote
        /// character. "'Open Sans'" becomes Open Sans, "\"Arial'" is unchanged, and "''" becomes an
        /// empty string.
        /// </summary>
        public static String removeQuotes(String value)
        {
            if (!String.IsNullOrEmpty(value) && value.Length >= 2)
            {
                Char first = value[0];
                Char last = value[value.Length - 1];
                if (first == last && ( first == '\"' || first == '\''))
                    return value.Substring(1, value.Length - 2);
            }
            return value;
        }

        /// <summary>
        /// Testuje jestli Familie je od google. Test provadi podle adresy url, tj. neprovadi se kompletni test
        /// na existenci
        /// </summary>
        /// <returns></returns>
        internal bool isGoogleFont()
        {
            // The check is an exact, case-sensitive prefix match on the plain-http address, so any
            // other form of the URL counts as not Google.
            if (!String.IsNullOrEmpty(Url))
                return Url.StartsWith("http://fonts.googleapis.com/css?family=");
            else return false;
        }

        internal String getGoogleFamilyDef()
        {
            if (isGoogleFont())
            {
                String param = Url.Substring(39);
                return param.Split('&')[0];
            }
            else return Url;
        }

        internal List<String> getGoogleOtherUrlParts()
        {
            List<String> parts = new List<String>();
            if (isGoogleFont())
            {
                String param = Url.Substring(39);
                String[] allParams = param.Split('&');
                // Index 0 is the family definition itself, so only the parts after it are
                // collected; for the example URL this gives ["subset=latin"].
                for (int i = 1; i < allParams.Length; i++)
                {
                    parts.Add(allParams[i]);
                }
            }
            return parts;
        }
    }
}
