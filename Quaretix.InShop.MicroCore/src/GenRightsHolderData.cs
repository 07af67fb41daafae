/*
 * Extends GenISObjectData with one public RightsHolderData field.
 */
using Quaretix.InShop.MicroCore.Users.Rights;

namespace Quaretix.InShop.MicroCore
{
	public	class GenRightsHolderData : GenISObjectData
	{
		public	RightsHolderData	RightsHolderData;
	}
}
