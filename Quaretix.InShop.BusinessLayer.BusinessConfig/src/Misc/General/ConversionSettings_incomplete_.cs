/*
 * Three option enums with no explicit values, so the members count up from zero in the order they
 * are written.
 */
namespace Quaretix.InShop.Misc.General
{
    public enum CharactersCase
    {
        Lowercase,
        Uppercase,
        None
    }

    public enum BracketsType
    {
        NoBrackets,
        Parenthesis,
        Brackets,
        Braces,
        Chevrons
    }

    public enum ConversionAction
    {
        KeepUnchanged,
        Remove,
        Replace
    }
}
