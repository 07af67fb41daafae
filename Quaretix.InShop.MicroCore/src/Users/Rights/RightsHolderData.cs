/*
 * Wraps one RightsHolderAttributes. The plain constructor and AsEmpty false leave it null, while
 * AsEmpty true creates a blank one.
 */
using Quaretix.InShop.MicroCore.Bases;



namespace Quaretix.InShop.MicroCore.Users.Rights
{
	public class RightsHolderData : BaseData
	{
		public RightsHolderAttributes RightsHolder = null;


		public RightsHolderData()
			: base()
		{
		}

		public RightsHolderData(bool AsEmpty)
			: base()
		{
			if (AsEmpty)
			{
				RightsHolder = new RightsHolderAttributes();
			}
		}
	}
}
