/*
 * Horizontal text alignment choices, numbered 0 to 3, including Justify.
 */
namespace Quaretix.InShop.Designer.GUI.Components
{
    public enum HorizontalTextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2,
        Justify = 3
    }
}
