/*
 * Declares a callback type that takes one OnCellFillingArgs and returns nothing.
 */
namespace Quaretix.InShop.Modules.WebAdmin
{
    public delegate void CellFilling(OnCellFillingArgs args);
}
