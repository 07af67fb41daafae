using System;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    /// <summary>
    /// A single CSS declaration split into a property name and its value.
    /// </summary>
    class StyleAttribute
    {
        public String name;
        public String values;
        public Boolean important;
        public StyleAttribute()
        {
        }
        public StyleAttribute(String line)
        {
            // Only the first colon separates the name from the value. Any later
            // colon, as in "url(http:...)", stays in the value. A line with no colon leaves every field
            // unset.
            String[] keyValue = line.Split(new Char[] { ':' }, 2);
            if (keyValue.Length > 1)
            {
                name = keyValue[0].ToLower().Trim();
                String value = keyValue[1];
                if (value.Contains("!important"))
                {
                    // The value keeps only the text before "!important". For "red !important",
                    // values is "red".
                    Int32 indexImportant = value.IndexOf("!important");
                    this.values = value.Substring(0, indexImportant).Trim();
                    important = true;
                }
                else
                {
                    this.values = value.Trim();
                    important = false;
                }
            }
        }
    }
}
