using System.Data.SqlClient;

using Quaretix.InShop.MicroCore.Users.Subjects;
using Quaretix.InShop.MicroCore.Users.Rights;

namespace Quaretix.InShop.MicroCore
{
	/// <summary>Class responsible for retrieving and storing ISObjectData.</summary>
	public class ISObjectDataModule : BaseModule
	{	
		/// <summary> Constructor </summary>
		/// <param name="inMicroCoreModule"> Reference to Main(parent) module object. </param>
		public ISObjectDataModule( MicroCoreModule inMicroCoreModule)
		:	base( inMicroCoreModule )
		{	}
	}

	/// <summary>Class responsible for retrieving and storing RightsHolderData.</summary>
	internal class RightsHolderDataModule : ISObjectDataModule
	{	
		/// <summary> Constructor </summary>
		/// <param name="inMicroCoreModule">Reference to Main(parent) module object.</param>
		 public RightsHolderDataModule(MicroCoreModule inMicroCoreModule)
		 :	base(inMicroCoreModule)
		{
		}
	}


}
