/*
 * Slim header panel built on AVGradientPanel with separately colored frame edges. The constructor
 * sets a 19 px height and fixed edge colors, and GetColorsFromThemeManager later swaps these and
 * the gradient colors for theme values.
 */
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;
using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class AVThinPanel:AVGradientPanel
    {
    	
        public AVThinPanel()
        {
            Height = 19;
            HorizontalStringAlignment = StringAlignment.Near;
            FrameLeftColor = SystemColors.ControlDarkDark;
            FrameRightColor = SystemColors.ControlDarkDark;
            FrameBottomColor = SystemColors.ControlDarkDark;
            FrameTopColor = Color.FromArgb(212, 208, 200);
        }

        public void GetColorsFromThemeManager()
        {
            // Left and right edges share the PanelOuterGrayLine color, while the top and bottom
            // edges each come from their own entry.
            ColorElementData ced = ThemeColorManager.GetColorElementData(ColorElement.PanelOuterGrayLine);
            FrameLeftColor = ced.FirstColor;
            FrameRightColor = ced.FirstColor;

            ced = ThemeColorManager.GetColorElementData(ColorElement.SlimGradientPanel);
            ColorGradientStart = ced.FirstColor;
            ColorGradientEnd = ced.SecondColor;

            ced = ThemeColorManager.GetColorElementData(ColorElement.SlimGradientPanelBottomLine);
            FrameBottomColor = ced.FirstColor;
            ced = ThemeColorManager.GetColorElementData(ColorElement.SlimGradientPanelUpperLine);
            FrameTopColor = ced.FirstColor;

            // The gradient is switched on regardless of theme, then the panel is repainted with
            // the new colors.
            DrawGradient = true;
            Invalidate();
        } // GetColorsFromThemeManager
    } // AVThinPanel
}
