using System.Collections.Generic;
using System.Data.OleDb;
using System.Collections;

namespace Quaretix.InShop.MoneyConnectors
{
    /// <summary>
    /// Exposes a price row's two fields, shortcut then name, as an enumerator.
    /// </summary>
    class MoneyDatPriceRow : MoneyDatRow, IEnumerator
    {
        public string Zkratka { get; set; }
        public string Nazev { get; set; }

        private int _fieldIndex = 0;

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
        /// Index 0 is current before the first MoveNext, so the shortcut is skipped by a plain
        /// foreach.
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
            _fieldIndex = 0;
        }

        #endregion
    }
}
