using System;


namespace Quaretix.InShop.MicroCore.Bases
{
	/// <summary>
	/// Copy of columns in ISObject table for data transfer.
	/// </summary>
	public class ISObjectAttributes : BaseAttributes
	{
		/// <summary>
		/// Int32.MinValue marks an object that is not stored yet.
		/// </summary>
		public int IDISObject = System.Int32.MinValue;
		public int IDISObjectType;
		public string TextID = string.Empty;		// = NVarChar(20)

		/// <summary>
		/// Define hierarchy in bussines layer (IS object can have child
		/// objects, for example product can have components).
		/// </summary>
		public int IDNest = System.Int32.MinValue;

		/// <summary>
		/// Account contact.
		/// </summary>
		public int IDAccount = System.Int32.MinValue;

		public DateTime CreatedOn;
		public DateTime ChangedOn;

		/// <summary>
		/// Column mean nothing.
		/// </summary>
		public int ChangedBy;


		/// <summary>
		/// Determine whether object was deleted in site.
		/// </summary>
		public bool IsDeleted = false;


		/// <summary>
		/// If objects is not long ago, color column belong to was created in seniority and version sheme
		/// -> allowed write (change) version of database information (schma).
		/// </summary>
		public bool BuiltIn = false;


		/// <summary>
		/// Each new instance gets its own 32-digit hex GUID without dashes.
		/// </summary>
		public string ExternalID = System.Guid.NewGuid().ToString("N");


		/// <summary>
		/// New objects start at version 1; server values stay at Int32.MinValue until set.
		/// </summary>
		public int VersionID = 1;
		public int ServerVersionID = System.Int32.MinValue;
		public int ServerPrimaryKey = System.Int32.MinValue;

		/// <summary>
		/// Determine last updating mainly product information.
		/// </summary>
		public System.DateTime ServerUpdating = Quaretix.InShop.DatabaseLayer.DBEngine.DATETIME_NULL_VALUE;


		public int ChangedByNest = System.Int32.MinValue;

		/// <summary>
		/// Returns value of primary key; IDISObject column is the primary key.
		/// </summary>
		/// <returns></returns>
		public override int GetPrimaryKey()
		{
			return IDISObject;
		}

		/// <summary>
		/// Sets value of primary key; IDISObject column is the primary key.
		/// </summary>
		/// <param name="Value"></param>
		public override void SetPrimaryKey(int Value)
		{
			IDISObject = Value;
		}




		public ISObjectAttributes()
		: base()
		{
		}
	}
}
