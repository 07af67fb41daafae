namespace Quaretix.InShop.Designer.Languages {

	/// <summary>
	/// The main Czech table of numbered texts, read by Czech.GetString(int): the text with ID n is
	/// strings[n], and an ID past the end gives an empty string. Its texts are not filled in yet.
	/// </summary>
	public class CzechStringTable {
		public CzechStringTable() {
		}

		public static readonly string[] strings = new string[]
		{
		};
	}
}
