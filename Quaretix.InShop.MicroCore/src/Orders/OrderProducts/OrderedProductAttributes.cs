/*
 * Holds one ordered product line as public fields, keyed by IDOrderedProduct through the
 * GetPrimaryKey and SetPrimaryKey overrides. It links to its order by IDOrder and to the catalogue
 * by IDProduct. Ids and amounts start at Int32.MinValue and flags at false, except
 * WasInOriginalOrder, which starts true.
 */
namespace Quaretix.InShop.MicroCore.Orders.OrderProducts
{
	#region Using directives

	using System;
	#endregion // Using directives

	[Serializable]
	public class OrderedProductAttributes : ISObjectBaseAttributes
	{
		
		#region Native code - public methods
		// *--------------------------------------------------------
		// | Método: GetPrimaryKey()
		// *--------------------------------------------------------
		public override int GetPrimaryKey ()

		{
			return IDOrderedProduct;
		}

		// *--------------------------------------------------------
		// | Método: SetPrimaryKey()
		// *--------------------------------------------------------
		public override void SetPrimaryKey (int Value)

		{
			IDOrderedProduct = Value;
		}
		#endregion // Native code - public methods

		public int IDOrderedProduct = Int32.MinValue;
		public bool Cancelled = false;
		public bool WasInOriginalOrder = true;
		public int IDOrder = Int32.MinValue;
		public int IDProduct = Int32.MinValue;
		public int IDOrderedProductBase = Int32.MinValue;
		/// <summary>
		/// Pieces is a double, so fractional quantities fit. Like the price fields, it starts at
		/// -2147483648.0.
		/// </summary>
		public double Pieces = Int32.MinValue;
		public double PiecePrice = Int32.MinValue;
		public double PiecePriceWithVAT = Int32.MinValue;
		public double AllPiecesPrice = Int32.MinValue;
		public double AllPiecesPriceWithVAT = Int32.MinValue;
		public bool BuyedForPoints = false;
		public double PriceInPoints = Int32.MinValue;
		public double OtherDiscountsValue = Int32.MinValue;
		public double OtherDiscountsValueWithVat = Int32.MinValue;
	}
}
