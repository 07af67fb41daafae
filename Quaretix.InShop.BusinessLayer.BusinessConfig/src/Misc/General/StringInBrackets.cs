/*
 * A mutable value type that pairs a string with a BracketsType; a default instance has a null Str.
 */
namespace Quaretix.InShop.Misc.General
{
    public struct StringInBrackets
    {
        public string Str;
        public BracketsType Brackets;
        public StringInBrackets(string Str, BracketsType Brackets)
        {
            this.Str = Str;
            this.Brackets = Brackets;
        }
    }


}
