/*
 * Stores one delivery way's prices in a GlobalSettSubSection, in one of two modes chosen by the
 * constructor. A priced way keeps first price, next price and packing count under keys built from
 * its prefix. A free way stores no prices and is only one bit in the shared FREEPAYMENTS integer.
 * In both modes int.MinValue means not set, and Enabled reads it back through FirstPrice.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
    public class AukroPrefferedDeliveryWay : IAukroDeliveryWay
    {
        private const string PREFIX_FIRST = "FIRST";
        private const string PREFIX_NEXT = "NEXT";
        private const string PREFIX_PACK = "PACK";

        public EventHandler OnChanged;

        GlobalSettSubSection _SubSection = null;
        /// <summary>
        /// Shared bitmask key: free ways built on the same subsection each own one bit of this
        /// value.
        /// </summary>
        const string FREEPAYMENTS = "FREEPAYMENTS";
        string _Prefix;
        /// <summary>
        /// Bit for this way in FREEPAYMENTS; used only in free mode and left at 0 by the prefixed
        /// constructor.
        /// </summary>
        int Value;
        bool _IsFree;
        public bool IsFree
        {
            get { return _IsFree;} set { _IsFree = value;}
        }



        /// <summary>
        /// Priced way: a prefix of X reads and writes the keys X_FIRST, X_NEXT and X_PACK.
        /// </summary>
        public AukroPrefferedDeliveryWay(string Prefix, GlobalSettSubSection subSection)
        {
            _SubSection = subSection;
            _Prefix = Prefix;
            IsFree = false;
        }

        /// <summary>
        /// Free way: Value is this way's bit in FREEPAYMENTS. Free mode is on before the property
        /// setters run, so they write no prefixed keys.
        /// </summary>
        public AukroPrefferedDeliveryWay(GlobalSettSubSection subSection, int Value)
        {
            _SubSection = subSection;
            IsFree = true;
            FirstPrice = 0;
            NextPrice = 0;
            PackingCount = 1;
            // Assigned after the setters, so during them Value is still 0, (0 | i) == i holds and
            // FREEPAYMENTS is not changed either.
            this.Value = Value;
        }

        public bool Enabled
        {
            // A missing key or a cleared free bit yields int.MinValue, which makes this false; any
            // price of zero or more counts as enabled.
            get { return FirstPrice >= 0; }
        }

        public double FirstPrice
        {
            get
            {
                if (IsFree)
                {
                    int i = (int)_SubSection.GetSettValue(FREEPAYMENTS, int.MinValue);
                    // A missing setting comes back as int.MinValue and is treated as no bits set.
                    if (i < 0) i = 0;
                    // True only when every bit of Value is set in i: with i = 5 and Value = 4, 5 |
                    // 4 = 5, so the way is free at price 0; with Value = 2, 7 != 5, so it reads as
                    // disabled.
                    if ((Value | i) == i)
                        return 0; 
                    else
                        return int.MinValue;        
                }
                return (double)_SubSection.GetSettValue(string.Format("{0}_{1}", _Prefix, PREFIX_FIRST), (double)int.MinValue);
            }
            set
            {
                if (IsFree)
                {
                    int i = (int)_SubSection.GetSettValue(FREEPAYMENTS, int.MinValue);
                    if (i < 0) i = 0;
                    // In free mode the price itself is not stored: int.MinValue clears this way's
                    // bit and any other value sets it.
                    if (value == int.MinValue)
                    {
                        // Subtraction clears the bit only because this check proves it is set;
                        // with i = 7 and Value = 2 the result is 5.
                        if ((Value | i) == i)
                            _SubSection.SettGlobalValue(FREEPAYMENTS, i - Value);
                    }
                    else
                    {
                        // Adding only when the bit is clear keeps the value a plain bit set: i = 5
                        // and Value = 2 give 7, and a repeated call changes nothing.
                        if ((Value | i) != i)
                            _SubSection.SettGlobalValue(FREEPAYMENTS, i + Value);
                    }
                }
                else
                    _SubSection.SettGlobalValue(string.Format("{0}_{1}", _Prefix, PREFIX_FIRST), value, "System.Double");
            }
        }

        public double NextPrice
        {
            get 
            {
                if (IsFree)
                {
                    int i = (int)_SubSection.GetSettValue(FREEPAYMENTS, int.MinValue);
                    if (i < 0) i = 0;
                    if ((Value | i) == i)
                        return 0; 
                    else
                        return int.MinValue;        
                }

                return (double)_SubSection.GetSettValue(string.Format("{0}_{1}", _Prefix, PREFIX_NEXT), (double)int.MinValue); 
            }
            set
            {
                if (IsFree)
                {
                    int i = (int)_SubSection.GetSettValue(FREEPAYMENTS, int.MinValue);
                    if (i < 0) i = 0;
                    // All three setters toggle the same bit, so clearing NextPrice or PackingCount
                    // on a free way also disables its first price.
                    if (value == int.MinValue)
                    {
                        if ((Value | i) == i)
                            _SubSection.SettGlobalValue(FREEPAYMENTS, i - Value);
                    }
                    else
                    {
                        if ((Value | i) != i)
                            _SubSection.SettGlobalValue(FREEPAYMENTS, i + Value);
                    }
                }
                else
                    _SubSection.SettGlobalValue(string.Format("{0}_{1}", _Prefix, PREFIX_NEXT), value, "System.Double");
            }
        }

        public int PackingCount
        {
            get 
            {
                if (IsFree)
                {
                    int i = (int)_SubSection.GetSettValue(FREEPAYMENTS, int.MinValue);
                    if (i < 0) i = 0;
                    if ((Value | i) == i)
                        return 0; 
                    else
                        return int.MinValue;        
                }
                // Unlike the price keys, the packing count is read with an int default and written
                // as System.Int32.
                return (int)_SubSection.GetSettValue(string.Format("{0}_{1}", _Prefix, PREFIX_PACK), int.MinValue); 
            }
            set 
            {
                if (IsFree)
                {
                    int i = (int)_SubSection.GetSettValue(FREEPAYMENTS, int.MinValue);
                    if (i < 0) i = 0;
                    if (value == int.MinValue)
                    {
                        if ((Value | i) == i)
                            _SubSection.SettGlobalValue(FREEPAYMENTS, i - Value);
                    }
                    else
                    {
                        if ((Value | i) != i)
                            _SubSection.SettGlobalValue(FREEPAYMENTS, i + Value);
                    }
                }
                else
                    _SubSection.SettGlobalValue(string.Format("{0}_{1}", _Prefix, PREFIX_PACK), value, "System.Int32");
            }
        }
    }
}
