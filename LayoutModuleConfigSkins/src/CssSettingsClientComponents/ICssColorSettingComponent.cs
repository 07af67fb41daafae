using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    ///<summary>
    ///interface pro rozsireni ICssSettingsClientComponent o barevne hodnoty
    /// </summary>
    public interface ICssColorSettingComponent
    {
        ///<summary>
        ///true, pokud je povolena hodnota transparent
        /// </summary>
        bool TransparentEnabled { get; set; }

        ///<summary>
        ///hodnoty, ktere se musi objevit v css jako fall back, protoze selektor nepodporuje transparent a ryzi barevne formaty
        /// </summary>
        string[] FallBackValues { get; }

        /// <summary>
        /// true, pokud je povolena hodnota auto
        /// </summary>
        bool AutoEnabled { get;set;}

        /// <summary>
        /// Predefinovane barvy. Jejich vlastni seznam.
        /// </summary>
        List<DerivedNamedColor> PredefinedColors { get; set; }
        /// <summary>
        /// Vlastni seznam barev. 
        /// </summary>
        NamedColorList CustomColors { get; set; }

        /// <summary>
        /// v pripade, ze je vybrana hodnota z custom colors
        /// </summary>
        event EventHandler CustomColorsChanged;
    }
}
