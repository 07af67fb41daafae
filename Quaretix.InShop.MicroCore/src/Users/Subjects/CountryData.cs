using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	/// <summary>
	/// CountryData aggregates together attributes of the country
	/// </summary>
	/// <remarks>
	/// Certain important sections of databse do not have an object in the class 
	/// attributes to: gordier the data has and defines default relations
	/// to the Country object
	/// employed in data transfers related to the Country object.
	/// </remarks>
	public class CountryData
	{
		/// <summary>
		/// ISObject data for the object being described.
		/// </summary>
		public ISObjectData ISObjectData ;
		
		/// <summary>
		/// LangDependant data for the object being described.
		/// </summary>
		public LangDependantData LanguageDependantData ;
	
		/// <summary>
		/// CountryAttributes for the object being described.
		/// </summary>
		public CountryAttributes Country ;
	}
}
