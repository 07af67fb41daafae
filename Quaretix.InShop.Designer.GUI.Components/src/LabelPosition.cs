/*
 * Label placement relative to its control, numbered 0 to 3.
 */
namespace Quaretix.InShop.Designer.GUI.Components
{
    public enum LabelPosition
    {
        Left = 0,
        Above = 1,
        Under = 2,
        Right = 3
    }
}
