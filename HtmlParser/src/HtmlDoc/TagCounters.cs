/*
 * Counts tag names without regard to case by lowercasing each key, so the first IncTag of "LI" or
 * "li" stores 1 and each later call adds one.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    class TagCounters:Dictionary<String,Int32>
    {
        internal void IncTag(String tagName)
        {
            if (!ContainsKey(tagName.ToLower()))
            {
                Add(tagName.ToLower(),1);
            }
            else
            {
                this[tagName.ToLower()]++;
            }
        }

    }
}
