/*
 * Binds a VAT rate request handler to a MicroCoreModule; its single private method takes no input
 * and returns 0.
 */
using Quaretix.InShop.MicroCore.Bases;

using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Catalogue.Prices
{
	public class VATRateBasicRequestsModule:BaseModule
	{
		public VATRateBasicRequestsModule(MicroCoreModule inMicroCoreModule):base(inMicroCoreModule)
		{
		}

		private int DeleteVATRateRequest() {
			int c = 0;

			return c;
		}
	}
}
