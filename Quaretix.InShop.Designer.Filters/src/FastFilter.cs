using System;

namespace Quaretix.InShop.Designer.Filters
{
    /// <summary>
    /// Rychly filtr: ulozeny filtr s prazdnymi podminkami, do kterych se dosadi text zadany
    /// do pole Hledat. Ulozeny filtr zustava beze zmeny, kazda hodnota dostane vlastni kopii.
    /// </summary>
    public class FastFilter
    {
        /// <summary>
        /// Text polozky v nabidce rychlych filtru
        /// </summary>
        public string caption;

        private Filter filter;
        private string name;

        public FastFilter(Filter filter, string caption)
        {
            this.filter = filter;
            this.caption = caption;
            this.name = filter.Name;
        }

        /// <summary>
        /// Ulozeny filtr (predloha)
        /// </summary>
        public Filter Filter
        {
            get { return filter; }
        }

        /// <summary>
        /// Nazev filtru, podle nej se vede i historie hledanych textu
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ToolTip
        {
            get { return filter.ToolTip; }
        }

        public bool BuiltIn
        {
            get { return filter.BuiltIn; }
        }

        /// <summary>
        /// Vrati kopii filtru, jejiz prazdne podminky nesou zadanou hodnotu. Hodnota, kterou nelze
        /// prevest na typ podminky, vyvola FormatException.
        /// </summary>
        public Filter getFilterForValue(string value)
        {
            Filter result = new Filter();
            result.Loading = true;
            filter.CopyTo(result);
            result.SetValueInConditions(value, true);
            result.Loading = false;
            return result;
        }
    }
}
