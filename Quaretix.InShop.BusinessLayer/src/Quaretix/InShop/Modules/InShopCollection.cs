/*
 * Adds a movable cursor to CollectionBase and exposes it both through First/Last/Next/Prev
 * navigation and as the collection's own IEnumerator. The cursor starts at -1, meaning no current
 * item. GetEnumerator resets it and returns the collection itself, so foreach loops and manual
 * navigation share one position. Navigation and CurrentItem read only the virtual Count and
 * indexer, which return 0 and null here.
 */
using System;
using System.Collections;
using System.Linq;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Base class for all collections
    /// </summary>
    public class InShopCollection : System.Collections.CollectionBase, IInShopCollection, IEnumerator, IEnumerable
    {
        private Object _Tag;
        
        public InShopCollection()
        {
        }

        /// <summary>
        /// Copies the array's elements into the inner List in array order; a null array leaves it
        /// empty.
        /// </summary>
        public InShopCollection(Array collection)
        {
            if (collection != null)
                foreach (object c in collection)
                    List.Add(c);
        }

        /// <summary>
        /// The Tag property
        /// </summary>
        public Object Tag
        {
            get
            {
                return _Tag;
            }
            set
            {
                _Tag = value;
            }
        }

        /// <summary>
        /// -1 means before the first item; Bof is true only at this value.
        /// </summary>
        private int _Cursor = -1;
        public Boolean Bof()
        {
            return _Cursor == -1;
        }

        /// <summary>
        /// On an empty collection Count - 1 is -1, so Eof and Bof are both true at the start
        /// position.
        /// </summary>
        public Boolean Eof()
        {
            return _Cursor == Count - 1;
        }
        /// <summary>
        /// Indexer kontejneru
        /// </summary>
        /// <returns></returns>
        public virtual object this[int index]
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Throws when the cursor is outside 0..Count-1, for example at -1 before the first Next,
        /// or when the item there is not an IInShopItem.
        /// </summary>
        public IInShopItem CurrentItem()
        {
            if (_Cursor >= 0 && _Cursor < this.Count)
                if ((this[_Cursor] != null) && (this[_Cursor] is IInShopItem))
                    return (IInShopItem)this[_Cursor];
                else
                    throw new EInvalidItemInCollection("Invalid item in Collection of type: " + this.GetType().Name);
            else
                throw new EInvalidItemInCollection("Invalid item in Collection of type: " + this.GetType().Name);
        }

        public Boolean First()
        {
            if (Count > 0)
            {
                _Cursor = 0;
                return true;
            }
            else
                return false;
        }

        public Boolean Last()
        {
            if (Count > 0)
            {
                _Cursor = Count - 1;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// With Count 3 the cursor goes -1, 0, 1, 2, and a fourth call returns false and resets it
        /// to -1, so a later loop starts again from the first item.
        /// </summary>
        public Boolean Next()
        {
            if (Count > 0 && !Eof())
            {
                _Cursor++;
                return true;
            }
            else
            {
                _Cursor = -1;
                return false;
            }
        }

        /// <summary>
        /// From 0 this moves to -1 and still returns true; only at -1 does it return false.
        /// </summary>
        public Boolean Prev()
        {
            if (Count > 0 && !Bof())
            {
                _Cursor--;
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Pocet Polozek - povinná overide
        /// </summary>
        public virtual int Count
        {
            get
            {
                return 0;
            }
        }

        public int RecNo
        {
            get
            {
                return _Cursor;
            }
            set
            {
                if (value >= 0 || value < Count)
                    _Cursor = value;
                else
                    throw new EInvalidItemInCollection();
            }
        }
        #region IEnumerator Members

        object System.Collections.IEnumerator.Current
        {
            get { return CurrentItem(); }
        }

        bool System.Collections.IEnumerator.MoveNext()
        {
            return Next();
        }

        void System.Collections.IEnumerator.Reset()
        {
            _Cursor = -1;
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Two loops over the same instance at once move the same cursor.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            _Cursor = -1;
            return this;
        }


        #endregion
    }
}
