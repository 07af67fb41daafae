/*
 * Language module constructed with the shared MicroCore module; its three private methods for
 * creating, storing and splitting language data each return 0 and can only be called from within
 * this class.
 */
using System.Data.SqlClient;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Prices;

namespace Quaretix.InShop.MicroCore {
	public class LanguageModule : BaseModule {

		// Constructor

		public LanguageModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) {}

		// Private Methods

		private int CreateLanguage() {
			int	RetVal = 0;

			return RetVal;
		}

		private int StoreLanguage() {
			int RetVal = 0;

			return RetVal;
		}

		private int SplitLanguageData() {
			int	RetVal = 0;

			return RetVal;
		}

	}
}
