/*
 * Holds the colors for one themed element: a first color and, when Gradient is true, a second
 * color with the angle of the blend. ThemeColorManager builds a new instance on every lookup, and
 * every property can be changed afterwards.
 */
using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class ColorElementData
    {
        Color firstColor;
        Color secondColor;
        bool gradient;
        float gradientAngle;
        //-----------------------------------------
        public ColorElementData(Color firstColor)
        {
            // A single-color entry: SecondColor is Color.Empty, Gradient is false and the angle is
            // 0.
            this.firstColor = firstColor;
            this.secondColor = Color.Empty;
            this.gradient = false;
            this.gradientAngle = 0;
        }
        //-----------------------------------------
        public ColorElementData(Color firstColor, Color secondColor, bool gradient, float gradientAngle)
        {
            // Nothing is checked here. A second color may be given with Gradient false, as the
            // dock panel button entries in ThemeColorManager do, and the angle is stored exactly
            // as passed.
            this.firstColor = firstColor;
            this.secondColor = secondColor;
            this.gradient = gradient;
            this.gradientAngle = gradientAngle;
        }
        //-----------------------------------------
        public float GradientAngle
        {
            get { return gradientAngle; }
            set { gradientAngle = value; }
        }
        //-----------------------------------------
        public bool Gradient
        {
            get { return gradient; }
            set { gradient = value; }
        }
        //-----------------------------------------
        public Color SecondColor
        {
            get { return secondColor; }
            set { secondColor = value; }
        }
        //-----------------------------------------
        public Color FirstColor
        {
            get { return firstColor; }
            set { firstColor = value; }
        }
        //-----------------------------------------

    }
}
