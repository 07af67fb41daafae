/*
 * Contract that a CSS setting editor implements so a parent window can host it. The host assigns
 * the infrastructure, itself as parent, the CSS element and the style name. It reads Control to
 * place the editor and moves values through Value and DefaultValue. SaveData hands the component
 * back to the parent for storing. UpdateGUI and BeforeControlShow let the control prepare itself,
 * for example by filling its items.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public interface ICssSettingsClientComponent
    {
        DesignerInfrastructure Infrastructure
        {
            get;
            set;
        }

        ICssSettingsParentWindow ParentWindow
        {
            get;
            set;
        }

        Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement CssXmlElement
        {
            get;
            set;
        }
        UserControl Control
        {
            get;
        }

        string StyleName
        {
            get;
            set;
        }

        string DefaultValue
        {
            get;
            set;
        }
        /// <summary>
        /// Obdoba atributu value
        /// </summary>
        string Value
        {
            get;
            set;
        }

        /// <summary>
        /// Element name property, zatim používám jen při group vloženém inherit scrollbar...
        /// </summary>
        string ElementName
        {
            get;
            set;
        }

        void SaveData();

        void SetDefaultValue();

        void UpdateGUI();

        void BeforeControlShow();
    }
}
