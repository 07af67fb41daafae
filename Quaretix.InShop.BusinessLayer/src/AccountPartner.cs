/*
 * Holds one partner's settings in plain private fields behind public properties: margins, an
 * expiry for the following margin, accounting-period settings, a customer discount and
 * identifiers. There is no base class, no validation and no persistence here, so whatever a caller
 * assigns is stored as given. IDAccountPartner and IDAccount have getters only, so code outside
 * the class can read these keys but never change them. The three related_ members are private and
 * start as null.
 */
using System;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;

namespace Quaretix.InShop.BusinessLayer
{
    public class AccountPartner
    {        
        // Attributes
        private int _IDAccountPartner;
        /// <summary>
        /// Stored as a raw double with no range check, so negative values or NaN are kept as given.
        /// </summary>
        private double _Margin;
        private double _FollowingMargin;
        /// <summary>
        /// Until it is assigned this is default(DateTime), which is DateTime.MinValue.
        /// </summary>
        private DateTime _FollowingMarginExpiry;
        /// <summary>
        /// Kept as a raw short, and nothing here checks it against an enumeration.
        /// </summary>
        private short _AccountingPeriodType;
        /// <summary>
        /// There is no check that the starting day and the number of days fit inside a calendar
        /// month.
        /// </summary>
        private short _AccountingMonthStartingDay;
        private int _AccountingMonthNumberOfDays;
        private double _CustomerDiscount;
        private int _PartnerID;
        private int _IDAccount;

        private Account _related_Account = null;
        private OrderCollection _related_Orders = null;
        private AccountingPeriodCollection _related_AccountingPeriods = null;

        // Properties
        public int IDAccountPartner
        {
            // There is no setter, so after construction only this class can change the backing
            // field.
            get{ return _IDAccountPartner; }
        }

        public double Margin
        {
            get{ return _Margin; }
            set{ _Margin = value; }
        }

        public double FollowingMargin
        {
            get{ return _FollowingMargin; }
            set{ _FollowingMargin = value; }
        }

        public DateTime FollowingMarginExpiry
        {
            get{ return _FollowingMarginExpiry; }
            set{ _FollowingMarginExpiry = value; }
        }

        public short AccountingPeriodType
        {
            get{ return _AccountingPeriodType; }
            set{ _AccountingPeriodType = value; }
        }

        public short AccountingMonthStartingDay
        {
            get{ return _AccountingMonthStartingDay; }
            set{ _AccountingMonthStartingDay = value; }
        }

        public int AccountingMonthNumberOfDays
        {
            get{ return _AccountingMonthNumberOfDays; }
            set{ _AccountingMonthNumberOfDays = value; }
        }

        public double CustomerDiscount
        {
            get{ return _CustomerDiscount; }
            set{ _CustomerDiscount = value; }
        }

        public int PartnerID
        {
            get{ return _PartnerID; }
            set{ _PartnerID = value; }
        }

        public int IDAccount
        {
            get{ return _IDAccount; }
        }

        private Account related_Account
        {
            get{ return _related_Account; }
            set{ _related_Account = value; }
        }

        private OrderCollection related_Orders
        {
            get{ return _related_Orders; }
            set{ _related_Orders = value; }
        }

        private AccountingPeriodCollection related_AccountingPeriods
        {
            get{ return _related_AccountingPeriods; }
            set{ _related_AccountingPeriods = value; }
        }
    }
}
