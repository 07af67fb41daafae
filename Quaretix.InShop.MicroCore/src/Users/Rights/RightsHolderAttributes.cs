/*
 * Describes one rights holder by HolderType and by IDRightsHolder. IDRightsHolder is the key that
 * the primary-key overrides read and write, and it starts at Int32.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore.Bases;



namespace Quaretix.InShop.MicroCore.Users.Rights
{
	public class RightsHolderAttributes : BaseAttributes
	{
		public override int GetPrimaryKey()
		{
			return this.IDRightsHolder;
		}

		public override void SetPrimaryKey(int Value)
		{
			this.IDRightsHolder = Value;
		}


		public int IDRightsHolder = System.Int32.MinValue;
		public EnumRightHolderType HolderType;





		public RightsHolderAttributes()
			: base()
		{
		}
	}
}
