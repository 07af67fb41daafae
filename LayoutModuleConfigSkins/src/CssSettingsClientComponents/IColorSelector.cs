/*
 * Declares a color picker that gives the chosen color both as a CSS string and as a Color, for the
 * stored value and for preview, and reports whether it is derived or unknown. The host supplies
 * the infrastructure, the predefined and custom color lists, and the buttons, numeric box and
 * masked text box the selector drives. These controls are write-only, so the selector keeps them
 * itself. Two events report a chosen color and a change to the custom list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Quaretix.InShop.Designer.GUI.Components; 
using System.Drawing.Design;


namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    internal interface IColorSelector
    { 
        /// <summary>
        /// css hodnota, ktera je ulozena za stavajiciho stavu vyberu;
        /// neprepinat selector mezi jednotlivymi erjimy 
        /// </summary>
        string CssValue { get; set; }

        string CssValueSolid{ get; }
        /// <summary>
        /// vhodne pro preview, ale hodi se i pro uzivatele
        /// </summary>
        string CssValueForPreview { get; }
        string GetCssValue(bool withTransparency, bool forPreview);
        Color ColorValue { get; }
        Color ColorForPreview { get; }
        string ColorName { get; }

        bool TransparentEnabled { get; set; }
        bool SelectedIsDerived { get; }
        bool SelectedIsUnknown { get; }

        string TransparentName { set; }
        string UnknownColorName { set; }

        void setInfrastructure( DesignerInfrastructure value );

        List<DerivedNamedColor> PredefinedColors { get; set; }
        NamedColorList CustomColors { get; set; }

        event EventHandler OnColorSelected;
        event EventHandler OnCustomColorsChanged;

        System.Windows.Forms.Button NewColorButton { set; }
        System.Windows.Forms.Button DeleteColorButton { set; }
        NumericUpDown numTransparency { set; }

        MaskedTextBox ColorCodeBox { set;}
        
    } 
}
