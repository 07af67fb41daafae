namespace Quaretix.InShop.MicroCore.Users.Rights
{
	/// <summary>
	/// Copy of columns in Rights table for data transfer.
	/// </summary>
	public class RightsAttributes : BaseAttributes
	{
        public int IDRight;
		public int IDRightsHolder;
		public int IDISObject;
		public int IDFunctionClass;
		/// <summary>
		/// True grants the function class on the object to the holder.
		/// </summary>
		public bool Right;





		/// <summary>
		/// Returns value of primary key; IDRight column is the primary key.
		/// </summary>
		/// <returns></returns>
		public override int GetPrimaryKey()
		{
			return IDRight;
		}

		/// <summary>
		/// Sets value of primary key; IDRight column is the primary key.
		/// </summary>
		/// <param name="Value"></param>
		public override void SetPrimaryKey(int Value)
		{
			IDRight = Value;
		}

    }
}
