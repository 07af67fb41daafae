/*
 * Holds one price-list record: its shortcut (Zkratka) and its name (Nazev). The record also
 * enumerates itself as those two field values, in that order. Enumeration state lives in
 * _fieldIndex, which MoveNext advances and Reset returns to -1.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using System.Collections;

namespace Quaretix.InShop.MoneyConnectors
{
    class MoneyDatPriceRow : MoneyDatRow, IEnumerator
    {
        public string Zkratka { get; set; }
        public string Nazev { get; set; }

        /// <summary>
        /// -1 means before the first field; MoveNext only ever moves it to 0 or 1.
        /// </summary>
        private int _fieldIndex = -1;

        /// <summary>
        /// Index 0 is the shortcut and 1 is the name. Any other index, including -1 when Current is
        /// read before MoveNext, falls back to the shortcut.
        /// </summary>
        private object getField(int index)
        {
            switch (index)
            {
                case 0: return Zkratka;
                case 1: return Nazev;
                default: return Zkratka;
            }
        }

        #region IEnumerator Members

        public object Current
        {
            get { return getField(_fieldIndex); }
        }

        /// <summary>
        /// The first MoveNext moves to index 0, so a plain foreach yields the shortcut then
        /// the name.
        /// </summary>
        public bool MoveNext()
        {
            if (_fieldIndex < 1)
            {
                _fieldIndex++;
                return true;
            }

            return false;
        }

        public void Reset()
        {
            _fieldIndex = -1;
        }

        #endregion
    }
}
