/*
 * Holds one accounting period: a start and end date, a commission, a currency code and the ID of
 * an account partner, all kept in private fields and read through properties. The class does no
 * validation and no calculation, so any range or value stored is returned unchanged.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
    public class AccountingPeriod
    {
        private DateTime _Start;
        private DateTime _End;
        private Double _Commission;
        private String _CurrencyCode;
        private int _IDAccountPartner;

        /// <summary>
        /// Kept apart from _IDAccountPartner, and no code here keeps the object and the ID in step.
        /// </summary>
        private AccountPartner _related_AccountPartner;

        public DateTime Start
        {
            get
            {
                return _Start;
            }
            set
            {
                _Start = value;
            }
        }

        public DateTime End
        {
            get
            {
                return _End;
            }
            set
            {
                _End = value;
            }
        }

        public double Commission
        {
            get
            {
                return _Commission;
            }
            set
            {
                _Commission = value;
            }
        }

        public string CurrencyCode
        {
            get
            {
                return _CurrencyCode;
            }
            set
            {
                _CurrencyCode = value;
            }
        }


        /// <summary>
        /// Read-only from outside; only code inside this class can change _IDAccountPartner.
        /// </summary>
        public int IDAccountPartner
        {
            get
            {
                return _IDAccountPartner;
            }
        }

        /// <summary>
        /// Private, so the related partner object is not reachable from outside the class.
        /// </summary>
        private AccountPartner related_AccountPartner
        {
            get
            {
                return _related_AccountPartner;
            }
            set
            {
                _related_AccountPartner = value;
            }
        }
    }
}
