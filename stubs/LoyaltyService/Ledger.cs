// Stand-in for the shop's side of the loyalty programme behind LoyaltyService.asmx: the customers'
// points accounts (by the account's UniqueID) with their points transactions, and the points the
// shop's orders prepare. Kept in memory. The rules are the shop's: a committed change never takes an
// account below zero (the transaction stays NOT_VALID, GOING_TO_DEBET), only an active account takes
// an administrator's change (NO_UPDATENABLE), only an active account is suspended and only a
// suspended one resumed; prepared points wait in PointsToCommit until committed or cancelled.
using System;
using System.Collections.Generic;
using System.Linq;

namespace LoyaltyService
{
	/// <summary>Numbers as the business layer stores them (EnumPointsTransactionState/Type, Account.EnumPointsAccountState).</summary>
	enum TransactionState { COMMITTED = 0, PREPARED = 1, CANCELED = 2, NOT_VALID = 3 }

	enum TransactionType { ORDER_BONUS = 0, POINTS_PAY = 1, OTHER = 2, ADMINISTRATOR = 3 }

	enum AccountState { ACTIVE = 1, SUSPENDED = 2, DISABLED = 3, WAITINGFORORDERS = 4 }

	sealed class Transaction
	{
		public string Description;
		public double PointsValue;
		public TransactionType Type;
		public TransactionState State;
		public DateTime Created = DateTime.Now;
		public DateTime Committed = DateTime.MinValue;
		/// <summary>Int32.MinValue until the transaction is committed.</summary>
		public double AccountPointsSumBeforeCommit = int.MinValue;
		public double AccountPointsSumAfterCommit = int.MinValue;
		public string UniqueID;
		public int IDOrder = int.MinValue;
		public PointsAccount Account;
	}

	sealed class PointsAccount
	{
		public string UniqueID;
		public AccountState State = AccountState.ACTIVE;
		public double PointsValue;
		public double PointsToCommit;
		public string Remark = "";
		public List<Transaction> Transactions = new List<Transaction>();
	}

	/// <summary>A refused request; the message is what the service answers in Error.</summary>
	sealed class LoyaltyException : Exception
	{
		public LoyaltyException(string message) : base(message) { }
	}

	sealed class Ledger
	{
		public readonly object Sync = new object();
		readonly Dictionary<string, PointsAccount> accounts = new Dictionary<string, PointsAccount>(StringComparer.OrdinalIgnoreCase);
		readonly List<Transaction> orderTransactions = new List<Transaction>();

		/// <summary>The account of a customer; an account the service has not seen yet is opened, active and empty.</summary>
		public PointsAccount Account(string uniqueID)
		{
			if (string.IsNullOrEmpty(uniqueID))
				throw new LoyaltyException("Account without UniqueID");
			PointsAccount account;
			if (!accounts.TryGetValue(uniqueID, out account))
			{
				account = new PointsAccount { UniqueID = uniqueID };
				accounts.Add(uniqueID, account);
			}
			return account;
		}

		/// <summary>Commits a change of the points: refused (NOT_VALID) when the account would go below zero.</summary>
		static bool Commit(Transaction t)
		{
			PointsAccount account = t.Account;
			if (account.PointsValue + t.PointsValue < 0)
			{
				t.State = TransactionState.NOT_VALID;
				return false;
			}
			t.AccountPointsSumBeforeCommit = account.PointsValue;
			account.PointsValue += t.PointsValue;
			t.AccountPointsSumAfterCommit = account.PointsValue;
			t.State = TransactionState.COMMITTED;
			t.Committed = DateTime.Now;
			return true;
		}

		/// <summary>An administrator's change of the points, committed at once.</summary>
		Transaction AdminTransaction(PointsAccount account, double value, string description, string uniqueID)
		{
			if (account.State != AccountState.ACTIVE)
				throw new LoyaltyException(account.UniqueID + ": NO_UPDATENABLE (account " + account.State + ")");
			Transaction t = new Transaction { Account = account, PointsValue = value, Description = description ?? "", Type = TransactionType.ADMINISTRATOR, UniqueID = uniqueID ?? "" };
			account.Transactions.Add(t);
			if (!Commit(t))
				throw new LoyaltyException(account.UniqueID + ": GOING_TO_DEBET");
			return t;
		}

		/// <summary>Adds value (negative: takes it away) to the account.</summary>
		public void Deposit(PointsAccount account, double value, string remark, string uniqueID)
		{
			AdminTransaction(account, value, remark, uniqueID);
		}

		/// <summary>Sets the account to value; with cancelWaiting its prepared points are cancelled first.</summary>
		public void SetValue(PointsAccount account, double value, string remark, bool cancelWaiting)
		{
			if (account.State != AccountState.ACTIVE)
				throw new LoyaltyException(account.UniqueID + ": NO_UPDATENABLE (account " + account.State + ")");
			if (cancelWaiting)
				foreach (Transaction t in account.Transactions.Where(x => x.State == TransactionState.PREPARED))
				{
					t.State = TransactionState.CANCELED;
					if (!string.IsNullOrEmpty(remark)) t.Description = remark;
					account.PointsToCommit -= t.PointsValue;
				}
			AdminTransaction(account, value - account.PointsValue, remark, "");
		}

		public void Suspend(PointsAccount account, string remark)
		{
			if (account.State != AccountState.ACTIVE)
				throw new LoyaltyException(account.UniqueID + ": account is not active (" + account.State + ")");
			account.State = AccountState.SUSPENDED;
			account.Remark = remark ?? "";
		}

		public void Resume(PointsAccount account, string remark)
		{
			if (account.State != AccountState.SUSPENDED)
				throw new LoyaltyException(account.UniqueID + ": account is not suspended (" + account.State + ")");
			account.State = AccountState.ACTIVE;
			account.Remark = remark ?? "";
		}

		/// <summary>
		/// What the shop does when a customer sends an order: the points the order gains and the points
		/// paid with wait, prepared, until the order is committed or cancelled.
		/// </summary>
		public void PlaceOrder(int idOrder, string uniqueID, double gained, double used)
		{
			PointsAccount account = Account(uniqueID);
			if (account.State != AccountState.ACTIVE)
				throw new LoyaltyException(account.UniqueID + ": NO_UPDATENABLE (account " + account.State + ")");
			if (used > 0)
				Prepare(account, idOrder, -used, TransactionType.POINTS_PAY, "Order " + idOrder + ": paid with points");
			if (gained > 0)
				Prepare(account, idOrder, gained, TransactionType.ORDER_BONUS, "Order " + idOrder + ": points gained");
		}

		void Prepare(PointsAccount account, int idOrder, double value, TransactionType type, string description)
		{
			Transaction t = new Transaction { Account = account, PointsValue = value, Description = description, Type = type, State = TransactionState.PREPARED, IDOrder = idOrder, UniqueID = Guid.NewGuid().ToString() };
			account.PointsToCommit += value;
			account.Transactions.Add(t);
			orderTransactions.Add(t);
		}

		public List<Transaction> OrderTransactions(int idOrder)
		{
			return orderTransactions.Where(t => t.IDOrder == idOrder).ToList();
		}

		/// <summary>Commits the prepared points of the order; the errors of the refused ones.</summary>
		public List<string> CommitOrder(int idOrder)
		{
			List<string> errors = new List<string>();
			foreach (Transaction t in OrderTransactions(idOrder).Where(x => x.State == TransactionState.PREPARED))
			{
				t.Account.PointsToCommit -= t.PointsValue;
				if (!Commit(t))
					errors.Add(t.Account.UniqueID + ": GOING_TO_DEBET");
			}
			return errors;
		}

		/// <summary>
		/// Cancels the points of the order: prepared ones leave PointsToCommit, committed ones are taken
		/// back from the account, unless that would take it below zero.
		/// </summary>
		public List<string> CancelOrder(int idOrder)
		{
			List<string> errors = new List<string>();
			foreach (Transaction t in OrderTransactions(idOrder))
			{
				if (t.State == TransactionState.PREPARED)
				{
					t.Account.PointsToCommit -= t.PointsValue;
					t.State = TransactionState.CANCELED;
				}
				else if (t.State == TransactionState.COMMITTED)
				{
					if (t.Account.PointsValue - t.PointsValue < 0)
					{
						errors.Add(t.Account.UniqueID + ": GOING_TO_DEBET");
						continue;
					}
					t.Account.PointsValue -= t.PointsValue;
					t.State = TransactionState.CANCELED;
				}
			}
			return errors;
		}
	}
}
