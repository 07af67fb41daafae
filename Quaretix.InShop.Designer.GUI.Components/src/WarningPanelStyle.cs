/*
 * Warning panel styles: Custom 0, then Info through Error as 1 to 4.
 */
namespace Quaretix.InShop.Designer.GUI.Components
{
    public enum WarningPanelStyle
    {
        Custom = 0,
        Info = 1,
        LightWarning = 2,
        StrongWarning = 3,
        Error = 4
    }
}
