using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.Xml;
using System.ComponentModel;

namespace Quaretix.InShop.Modules {
	/// <summary>
	/// Výpis seznamu atributů pro položky na úrovni
	/// </summary>
    [ToolboxData("<{0}:ParametersListInLevel runat=server></{0}:ParametersList>")]
    public class ParametersListInLevel : PropertiesList {

        private string _LevelID;

        [Category("Appearance")]
        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        // atribut se bude předávat jako string, nebude se převádět na  integer
        public string LevelID {
            get { return _LevelID; }
            set { _LevelID = value; }
        }

    }
}
