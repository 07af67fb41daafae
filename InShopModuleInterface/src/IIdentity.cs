namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Represents a common interface of identity of a user who does some sort of operation with the admin environment
	/// (e.g. uploads a file, fills a field , sends a form)
	/// </summary>
	public interface IIdentity
	{
		/// <summary>
		/// Identification of the user that can be saved to a common logging tools.
		/// </summary>
		/// <returns>Structured string that defibes the identifier of the user</returns>
		[ParsingType(ParseType.TEXT)]
		string Identifier { get;}
	}
}
