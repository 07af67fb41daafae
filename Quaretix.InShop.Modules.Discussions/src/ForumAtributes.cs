/*
 * Holds a forum's field values on top of ISObjectBaseAttributes. IDs start at int.MinValue, the
 * three flags at false and TagGroups at an empty string, and the primary key accessors map onto
 * IDForum.
 */
using System.Data; using System.Xml; using System.Text;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;


namespace Quaretix.InShop.Modules.Discussions
{
	#region ForumAttributes
	/// <summary>
	/// 
	/// </summary>
	class ForumAtributes : ISObjectBaseAttributes
	{
		#region Attributes
		public int IDForum = int.MinValue;
		public int IDBallotDefinition = int.MinValue;
		public bool AllowBallot = false;
		public bool AnswerOnlyAdmin = false;
		public bool AnswerAllowed = false;
		public string TagGroups = string.Empty;
		#endregion
			
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override int GetPrimaryKey()
		{
			return IDForum;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="Value"></param>
		public override void SetPrimaryKey(int Value)
		{
			IDForum = Value;
		}
	}
	#endregion 
}
