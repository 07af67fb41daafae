using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Links one editor control instance to the CssXmlElement it edits and to an optional caption
    /// label.
    /// </summary>
    public class CssClientComponentInstance
    {
        public CssClientComponentInstance() { }

        /// <summary>
        /// Identifikator elementu
        /// </summary>
        private string elementID;
        public string ElementID { get { return elementID; } set { elementID = value; } }

        /// <summary>
        /// Prijima instanci
        /// </summary>
        private ICssSettingsClientComponent instance;

        /// <summary>
        /// Prijima instanci
        /// </summary>
        public ICssSettingsClientComponent Instance { get { return instance; } set { instance = value; } }

        /// <summary>
        /// Prijima XML element
        /// </summary>
        private CssXmlElement xmlElement;

        public CssXmlElement XmlElement { get { return xmlElement; } set { xmlElement = value; } }

        /// <summary>
        /// Prijima label pokud je to treba
        /// </summary>
        private Label _label;
        public Label Label
        {
            get { return _label; }
            set { _label = value; }
        }

    }//class CssClientComponentInstance
}
