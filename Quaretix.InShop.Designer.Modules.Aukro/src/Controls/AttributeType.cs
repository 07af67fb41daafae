namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
	/// <summary>
	/// Kody typu atributu aukcniho serveru (AttributeColumn.IDType), stejne jako je cte DefaultLevelAttrsForm.
	/// </summary>
	public static class AttributeType
	{
		public const int typeSTRING_1000 = 1;
		public const int typeINT = 2;
		public const int typeFLOAT = 3;
		public const int typeSELECT_SINGLE_DYNAMIC = 4;
		public const int typeSELECT_SINGLE_FIXED = 5;
		public const int typeSELECT_MULTI_FIXED = 6;
		public const int typeSTRING_100000 = 8;
		public const int typeDATETIME = 9;
		public const int typeDATE = 13;
	}
}
