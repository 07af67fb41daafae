/*
 * Gathers state for one tag-processing run: template paths kept in the order they were first seen,
 * a list of IDs, a caching option that only gains flags, and the time the context was created.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    public class CollectionTagCachingContext : ITagCachingContext
    {
        List<string> _usedTemplates = new List<string>();
        public List<string> UsedTemplates
        {
            get { return _usedTemplates; }
        }

        Dictionary<string,bool> _usedTemplatesTable = new Dictionary<string, bool>();
        public void AddTemplatePath(string templatePath)
        {
            // Paths are compared by their upper-case form, so "a.htm" and "A.HTM" count once, and
            // the spelling added first is the one kept in UsedTemplates; a null path throws.
            if (!this._usedTemplatesTable.ContainsKey(templatePath.ToUpper()))
            {
                _usedTemplates.Add(templatePath);
                _usedTemplatesTable.Add(templatePath.ToUpper(), true);
            }
        }

        #region Implementation of ITagCachingContext
        private List<int> _IDList;
        public List<int> IDList
        {
            get { return _IDList; }
            set { _IDList = value; }
        }

        private EnumTagCachingOption _tagCachingOption = EnumTagCachingOption.can_cache;

        public void SetTagCachingOption(ITagCachingOption value)
        {
            if (value != null)
            {
                // Flags are combined with bitwise OR, so an option that is set cannot be cleared
                // here; a null value leaves the option as it is.
                _tagCachingOption |= value.Option;
            }
        }


        private DateTime _startTime = DateTime.Now;

        public DateTime StartTime
        {
            get { return _startTime; }
        }
        #endregion
    }
}
