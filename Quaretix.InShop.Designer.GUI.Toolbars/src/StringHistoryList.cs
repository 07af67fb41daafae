/*
 * Keeps a most-recent-first list of distinct strings, capped at MaxCount (100 by default), and
 * stores it as one string. Add moves a repeated value to the front. serialize joins entries with
 * ';' after turning any ';' inside an entry into "<sep>", and the string constructor reverses
 * that.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaretix.InShop.Designer.GUI.Components
{
    class StringHistoryList : List<string>
    {
        private int maxCount;

        public int MaxCount
        {
            get { return maxCount; }

            set { maxCount = value; }
        }

        public StringHistoryList()
        {
            this.MaxCount = 100;
        }

        /// <summary>
        /// Any non-string value, including null, leaves the list empty. Loaded entries bypass Add,
        /// so neither duplicates nor the cap are checked.
        /// </summary>
        public StringHistoryList(object value)
        {
            this.MaxCount = 100;
            if(value != null && value is string)
            {
                string[] deserializedValues = deserialize(value as string);
                this.AddRange(deserializedValues);
            }
        }

        /// <summary>
        /// Hides List.Add with new, so calls through a List&lt;string&gt; reference skip this
        /// logic. Only the first equal entry is removed and at most one item is trimmed per call; a
        /// MaxCount of zero or less disables the cap.
        /// </summary>
        new public void Add(string value)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if(this[i] == value)
                {
                    this.RemoveAt(i);
                    break;
                }
            }
            this.Insert(0, value); //vlozi na prvni misto
            if(this.Count > this.MaxCount && MaxCount > 0)
                RemoveAt(this.Count - 1);
        }

        private string[] deserialize(string line)
        {
            // RemoveEmptyEntries drops empty items, so an empty entry does not survive a save and
            // reload.
            string[] ret = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ret.Length; i++)
            {
                string unescaped = ret[i].Replace("<sep>", ";");
                if (unescaped != ret[i])
                    ret[i] = unescaped;
            }
            return ret;
        }

        public string serialize()
        {
            string ret = string.Empty;
            for (int i = 0; i < this.Count; i++)
            {
                ret += this[i].Replace(";", "<sep>");
                if(i < this.Count - 1)
                    ret += ";";
            }
            return ret;
        }

        /// <summary>
        /// Returns a copy of the newest count entries, or all of them when count exceeds Count.
        /// </summary>
        internal List<string> First(int count)
        {
            int take = Math.Min(count, Count);
            string[] source = new string[Math.Min(count, Count)];
            CopyTo(0, source, 0, take);
            return new List<string>(source);
        }
    }
}
