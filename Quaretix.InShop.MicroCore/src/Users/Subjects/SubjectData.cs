using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.DatabaseLayer;



namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	/// <summary>
	/// Class as carries subject data.
	/// </summary>
	public class SubjectData : GenISObjectData
	{
		/// <summary>
		/// Concrete informations about subject.
		/// </summary>
		public SubjectAttributes Subject = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SubjectData()
			: base()
		{
		}

		/// <summary>
		/// Overloading constructor.
		/// </summary>
		/// <param name="AsEmpty"></param>
		public SubjectData(bool AsEmpty) : base()
		{
			// Only the empty form gets new attribute and object containers; the default
			// constructor leaves both null.
			if (AsEmpty)
			{
				Subject = new SubjectAttributes();
				ISObjectData = new Quaretix.InShop.MicroCore.Bases.ISObjectData(true);
			}
		}

	


	}
}
