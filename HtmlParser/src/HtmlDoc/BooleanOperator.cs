/*
 * Defines a two-member enumeration with the values AND and OR.
 */
namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    enum BooleanOperator
    {
        AND, 
        OR
    }
}
