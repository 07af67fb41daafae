/*
 * A module tied to the shared MicroCore instance whose two private request methods do no other
 * work and each return RESULT_STATE.INITIALIZED cast to int.
 */
namespace Quaretix.InShop.MicroCore.Catalogue.Properties
{
	public class PropertyBasicRequestsModule : BaseModule
	{
		#region Constructor & Destructor methods

		public PropertyBasicRequestsModule(MicroCoreModule inMicroCoreModule)
			: base(inMicroCoreModule)
		{ 
		}

		#endregion










		#region Private methods

		private int ReadPropertyRequest()
		{
			int returnElement = (int)RESULT_STATE.INITIALIZED;

			return returnElement;
		}

		private int UpdatePropertyRequest()
		{
			int returnElement = (int)RESULT_STATE.INITIALIZED;

			return returnElement;
		}

		#endregion

		
	}
}
