/*
 * Handles subjects with no members of its own; all behaviour comes from ISObjectModule, which
 * receives the core module from the constructor.
 */
using Quaretix.InShop.MicroCore.Users.Subjects;
using Quaretix.InShop.MicroCore.Bases;



namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	/// <summary>
	/// Modul for work with subject.
	/// </summary>
	public class SubjectModule : Quaretix.InShop.MicroCore.Bases.ISObjectModule
	{
		public SubjectModule(MicroCoreModule inMicroCoreModule)
			: base (inMicroCoreModule)
		{
		}
	}
}
