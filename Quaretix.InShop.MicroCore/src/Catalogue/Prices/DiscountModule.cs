/*
 * Attaches discount handling to a MicroCoreModule through BaseModule; its three private methods
 * take no input and each returns 0.
 */
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Catalogue.Prices
{
	public class DiscountModule:BaseModule
	{
		public DiscountModule(MicroCoreModule inMicroCoreModule):base(inMicroCoreModule)
		{
		
		}

		private int CreateDiscount() {
			int c = 0;

			return c;
		}
		
		private int StoreDiscount() {
			int c = 0;

			return c;
		}

		private int SplitDicountData() {
			int c = 0;

			return c;
		}


	}
}
