/*
 * Lists the ways a color can be derived from another, with none as the zero default.
 */
namespace Quaretix.InShop.Designer.Modules
{
    public enum EnumColorDerivation
    {
        none = 0,
        lighten = 1,
        saturate = 2,
        shifthue = 3,
        setTransparency = 4,
        shiftTransparency = 5,
    }
}
