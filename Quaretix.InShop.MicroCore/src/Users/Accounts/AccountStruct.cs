/*
 * Account-side data. Account groups and roles pair ISObject data with rights-holder data and their
 * own attributes. Partner and accounting-period structs hold margin, discount and commission
 * figures for an account partner.
 */
using System;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users.Rights;

namespace Quaretix.InShop.MicroCore.Users.Accounts
{
	public struct AccountGroupData
	{
		public ISObjectData ISObjectData;
		public Quaretix.InShop.MicroCore.Users.Rights.RightsHolderData RightsHolderData;
		public AccountGroupAttributes AccountGroup;
	}

    public struct AccountPartner
    {
        public Int32 IDAccountPartner;
        public Double Margin;
        public Double FollowingMargin;
        public DateTime FollowingMarginExpiry;
        public Int16 AccountingPeriodType;
        public Int16 AccountingMonthStartingDay;
        public Int32 AccountingMonthNumberOfDays;
        public Double CustomerDiscount;
        public Int32 PartnerID; //key
        public Int32 IDAccount; //FK

    }
    public struct AccountPartnerData
    {
        public AccountPartner AccountPartner;
    }
    /// <summary>
    /// One accounting period of an account partner, linked to it by IDAccountPartner, with its
    /// start and end times, commission and currency code.
    /// </summary>
    public struct AccountingPeriod
    {
        public DateTime Start;
        public DateTime End;
        public Double Commission;
        public String CurrencyCode;
        public Int32 IDAccountPartner; //FK 
    }
    /// <summary>
    /// Same layout as AccountGroupData, with role attributes in place of group attributes.
    /// </summary>
    public struct RoleData
	{
		public ISObjectData ISObjectData;
		public RightsHolderData RightsHolderData;
		public RoleAttributes Role;
	}
}
