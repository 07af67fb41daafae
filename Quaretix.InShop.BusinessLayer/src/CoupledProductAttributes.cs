using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer
{
	#region ==== Attributes ====

	/// <summary>
	/// Stores attributes
	/// </summary>
	[Serializable]
	public class CoupledProductAttributes : BaseAttributes
	{
		#region Overriden methods
		/// <summary>
		/// Sets the primary key value.
		/// </summary>
		/// <param name="Value">The new value of the key.</param>
		public override void SetPrimaryKey(int Value)
		{
			this.IDRow = Value;
		}


		/// <summary>
		/// Gets the primary key value.
		/// </summary>
		/// <returns>PrimaryKey</returns>
		public override int GetPrimaryKey()
		{
			return this.IDRow;
		}
		#endregion
		
		/// <summary>
		/// int.MinValue marks a row that has not been stored yet; the primary key methods read and
		/// write this field.
		/// </summary>
		public int IDRow = Int32.MinValue;

		/// <summary>
		/// Significance and Ordering default to 0, unlike the ids, which default to int.MinValue.
		/// </summary>
		public short Significance = 0;
		/// <summary>
		/// Left side product
		/// </summary>
		public int IDProduct = Int32.MinValue;
		/// <summary>
		/// Right side product
		/// </summary>
		public int IDCoupledProduct = Int32.MinValue;

		public short Ordering = 0;

	}
	#endregion

}
