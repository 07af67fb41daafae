/*
 * Holds one nest: IDNest, which serves as the primary key, a text identifier, data processing
 * conditions and a short switch for price calculations.
 */
namespace Quaretix.InShop.MicroCore.Bases
{
	public class NestAttributes: BaseAttributes
	{
		#region Members

		public int IDNest = int.MinValue;

		public string TextID = string.Empty;
		public string DataProcessingConditions = string.Empty;

        public short UseBuyingPriceListInPriceCalculations = 0;
		#endregion

		public override int GetPrimaryKey()
		{
			return IDNest;
		}

		public override void SetPrimaryKey(int Value)
		{
			IDNest = Value;
		}
	}
}
