/*
 * Generic EventArgs subclass that carries one payload of type T in Data. The parameterless
 * constructor leaves Data at default(T).
 */
using System;

namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Generic třída argumentů eventu.
    /// </summary>
    /// <typeparam name="T">Typ dat.</typeparam>
    public class EventArgs<T> : EventArgs
    {
        #region Fields

        private T _data;

        #endregion

        #region Constructors

        public EventArgs()
        {

        }

        public EventArgs(T data)
        {
            Data = data;
        }

        #endregion

        #region Properties

        public T Data
        {
            get { return _data; }
            set { _data = value; }
        }

        #endregion
    }
}
