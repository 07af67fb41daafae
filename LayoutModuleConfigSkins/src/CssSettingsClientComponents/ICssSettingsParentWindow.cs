/*
 * Services the host window gives its setting components: saving a component's value, previewing
 * HTML or a CSS element, access to the skin, schema and parser, and moving selection to the
 * parent.
 */
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public interface ICssSettingsParentWindow
    {
        void SaveCssValue(ICssSettingsClientComponent sender);
        void ShowPreview(string htmlCode);
        bool ShowPreview(CssXmlElement cssXmlElement);
        Skin SelectedSkin { get; }
        Schema ActualSchema { get; }

        EnhCSSParser Parser { get; }

        void SelectParent();
    }
}
