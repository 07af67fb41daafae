/*
 * Defines the account group record, keyed by IDAccountGroup and linking a rights holder and a
 * price list, and the membership row tying an account to a group, keyed by its own row ID.
 */
using System;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Catalogue.Prices;

namespace Quaretix.InShop.MicroCore.Users.Accounts {
	public class AccountGroupAttributes : ISObjectBaseAttributes {

		public int	IDAccountGroup	= Int32.MinValue;
		public short  Type				= 2;
		public int		IDRightsHolder	= Int32.MinValue;
		public int		IDPriceList	= Int32.MinValue;

		public override int GetPrimaryKey() {
			return IDAccountGroup;
		}

		public override void SetPrimaryKey(int Value) {
			this.IDAccountGroup = Value;
		}
	}

	public class AccountInAccountGroupAttributes : BaseAttributes {

		public int	IDRow			= Int32.MinValue;
		public int	IDAccount	= Int32.MinValue;
		public int	IDAccountGroup	= Int32.MinValue;

		// Public methods

		public override int GetPrimaryKey() {
			return IDRow;
		}

		public override void SetPrimaryKey(int Value) {
			this.IDRow = Value;
		}
	}
}
