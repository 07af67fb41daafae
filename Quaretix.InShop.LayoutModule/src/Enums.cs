/*
 * Enumerations for the logical operators that join condition nodes, the comparison operators of
 * search conditions, page column layouts and placement positions. Their members either carry
 * explicit integer values or follow the previous member.
 */
namespace Quaretix.InShop.LayoutModule
{
    public enum EnumNodeOperator
    {
        AND = 0,
        OR = 1,
        NOT = 2,
        XOR = 3,
        XAND = 4,
        NAND = 5
    }

    public enum EnumSearchOperator
    {
        ISEQUAL = 0,
        LESS = 1,
        LESSEQUAL = 2,
        LIKE = 3,
        HIGHER = 4,
        HIGHEREQUAL = 5,
        NONEQUAL = 6,
        FREETEXT = 7,
        CONTAINS = 8,
        ISNULL = 9,
        ISNOTNULL = 10,
        BETWEEN = 11,
        NOTDEFINED = 12,
        EXISTS = 13,
        BITWISEANDEQUAL = 14,
        NOTDEFINEDWITHVALUE = 15
    }

    public enum Layout
    {
        H_3COL = 0,
        H_3COL_F = 1,
        H_LEVY_HLAVNI = 2,
        H_LEVY_HLAVNI_F = 3,
        H_HLAVNI_PRAVY = 4,
        H_HLAVNI_PRAVY_F = 5
    }

    public enum Position
    {
        UP = 0,
        DOWN = 1,
        LEFT = 2,
        RIGHT = 3,
        CENTER = 4,
        /// <summary>
        /// Auto has no explicit value, so it takes CENTER + 1 = 5, and the members after it keep
        /// counting up to Static = 11.
        /// </summary>
        Auto,
        BottomLeft,
        BottomRight,
        TopLeft,
        TopRight,
        Rotate,
        Static
    }
}
