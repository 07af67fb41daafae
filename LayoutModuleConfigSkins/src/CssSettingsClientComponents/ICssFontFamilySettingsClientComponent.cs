using System.Collections.Generic;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Font family panel that also exposes the web font URLs the preview needs to load the chosen
    /// fonts.
    /// </summary>
    public interface ICssFontFamilySettingsClientComponent : ICssSettingsClientComponent
    {
        /// <summary>
        /// vraci vsechny url webfonuu pro jednu volbu... Toz, to bude - zejmena u listu - nadost pomale
        /// </summary>
        List<string> FontUrls { get; }
        /// <summary>
        /// aktualne vybrane font familes
        /// </summary>
        WebFontFamilyList SelectedFontFamily { get; }
        /// <summary>
        /// sada font families, kterou uzivatel definoval
        /// </summary>
        ListWebFontFamilyList OwnFontFamilies { get; set; }
    }
}
