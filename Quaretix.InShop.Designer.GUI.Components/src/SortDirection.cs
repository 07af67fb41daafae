/*
 * Sort order values: Ascending is 0 and Descending is 1.
 */
namespace Quaretix.InShop.Designer.GUI.Components
{
    public enum SortDirection
    {
        Ascending = 0,
        Descending = 1
    }
}
