/*
 * Header-style panel built on AVGradientPanel. The constructor gives fixed defaults (25 px high,
 * bold white Arial on ControlDark, no gradient, left-aligned text), which stay until
 * GetColorsFromThemeManager replaces them with theme colors.
 */
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;
using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class AVThickPanel:AVGradientPanel
    {
    
        public AVThickPanel()
        {
            Height = 25;
            Font = new Font("Arial",12,FontStyle.Bold);
            ForeColor = Color.White;
            BackColor = SystemColors.ControlDark;
            DrawGradient = false;
            HorizontalStringAlignment = StringAlignment.Near;
        }
        
        public void GetColorsFromThemeManager() {
            ColorElementData ced;
            
            // Three theme entries are read. ThickGradientPanel supplies both gradient colors plus
            // whether and at what angle to draw, so a theme can re-enable the gradient the
            // constructor turned off.
            ced = ThemeColorManager.GetColorElementData(ColorElement.ThickGradientPanelFont);
            ForeColor = ced.FirstColor;
            
            ced = ThemeColorManager.GetColorElementData(ColorElement.PanelOuterGrayLine);
            FrameColor = ced.FirstColor;
            
            ced = ThemeColorManager.GetColorElementData(ColorElement.ThickGradientPanel);
            ColorGradientStart = ced.FirstColor;
            ColorGradientEnd = ced.SecondColor;
            DrawGradient = ced.Gradient;
            GradientAngle = ced.GradientAngle;
            // Repaints so the new colors show at once.
            Invalidate();
        } // GetColorsFromThemeManager
    } // AVThickPanel
}
