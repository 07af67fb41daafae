/*
 * Holds a ballot record's raw field values. Every field starts at int.MinValue, then the
 * constructor zeroes the vote count, the sum and all ten marks; GetPrimaryKey and SetPrimaryKey
 * map the base class's key onto IDBallot.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Modules.Discussions
{
	#region BallotAttribs
	/// <summary>
	/// 
	/// </summary>
	class BallotAttributes : BaseAttributes
	{
		#region Members Attributes
		public int IDBallot = int.MinValue;
		public int IDBallotDefinition = int.MinValue;
		public int IDISObject = int.MinValue;
		public int IDISObjectType = int.MinValue;
		public int Voices = int.MinValue;
		public int Suma = int.MinValue;
		public int Mark1 = int.MinValue;
		public int Mark2 = int.MinValue;
		public int Mark3 = int.MinValue;
		public int Mark4 = int.MinValue;
		public int Mark5 = int.MinValue;
		public int Mark6 = int.MinValue;
		public int Mark7 = int.MinValue;
		public int Mark8 = int.MinValue;
		public int Mark9 = int.MinValue;
		public int Mark10 = int.MinValue;
	 	#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public BallotAttributes()
		{
			// A new ballot therefore reports 0 voices, sum 0 and 0 for each mark, while the four
			// ID fields stay at int.MinValue until they are set.
			Mark5 = Mark4 = Mark3 = Mark2 = Mark1 = 0;
			Mark10 = Mark9 = Mark8 = Mark7 = Mark6 = 0;
			Voices = 0;
			Suma = 0;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override int GetPrimaryKey()
		{
			return IDBallot;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="Value"></param>
		public override void SetPrimaryKey(int Value)
		{
			IDBallot = Value;
		}
	}
	#endregion
}
