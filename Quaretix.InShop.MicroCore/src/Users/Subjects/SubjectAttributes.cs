using System;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	/// <summary>
	/// Copy of columns in SubjectData table for data transfer.
	/// </summary>
	public class SubjectAttributes : ISObjectBaseAttributes
	{
		/// <summary>
		/// Returns value of primary key; IDSubject column is the primary key.
		/// </summary>
		/// <returns></returns>
		public override int GetPrimaryKey()
		{
			return IDSubject;
		}

		/// <summary>
		/// Sets value of primary key; IDSubject column is the primary key.
		/// </summary>
		/// <param name="Value"></param>
		public override void SetPrimaryKey(int Value)
		{
			IDSubject = Value;
		}

		/// <summary>
		/// Int32.MinValue marks a key that is not set yet.
		/// </summary>
		public int IDSubject = System.Int32.MinValue;
		public int IDContactAddress = System.Int32.MinValue;
		public int IDDeliveryAddress = System.Int32.MinValue;
		public int IDInvoiceAddress = System.Int32.MinValue;
		public int IDFirm = System.Int32.MinValue;

		public SubjectAttributes() : base()
		{
		}

	}

}
