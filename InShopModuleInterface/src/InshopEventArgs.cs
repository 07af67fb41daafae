/*
 * Carries an optional parameters table for an event, which stays null until set.
 */
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
	public class InshopEventArgs
	{
        private InShopModuleParametersTable _Parameters = null;

        public InShopModuleParametersTable Parameters
        {
            get { return _Parameters; }
            set { _Parameters = value; }
        }		
	}
}
