/*
 * Holds one role: IDRole, which serves as the primary key, and the ID of its rights holder.
 */
namespace Quaretix.InShop.MicroCore.Users.Accounts
{
	public class RoleAttributes: ISObjectBaseAttributes
	{
		#region Members

		public int IDRole = int.MinValue;

		public int IDRightsHolder = int.MinValue;

		#endregion

		public override int GetPrimaryKey()
		{
			return IDRole;
		}

		public override void SetPrimaryKey(int Value)
		{
			IDRole = Value;
		}
	}
}
