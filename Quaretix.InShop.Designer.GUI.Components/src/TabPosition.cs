/*
 * Tab side values, numbered from Top 0 to Right 3.
 */
namespace Quaretix.InShop.Designer.GUI.Components
{
    public enum TabPosition
    {
        Top = 0,
        Bottom = 1,
        Left = 2,
        Right = 3
    }
}
