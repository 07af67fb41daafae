
namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	/// <summary>
	/// Class <c>FirmModule</c> provides functions for <c>Firm</c> object manipulation.
	/// </summary>
	/// <remarks>
	/// Operates with objects of class <c>FirmData</c> - contains data on one Firm.
	/// </remarks>
	public class FirmModule: Bases.ISObjectModule
	{

		/// <summary>
		/// Firm handling is inherited from ISObjectModule; this only wires in the MicroCore.
		/// </summary>
		public FirmModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) { }
	}
}
