namespace Quaretix.InShop.MoneyConnectors
{
    /// <summary>
    /// Common base of the rows read from the program's .dat tables (TableRow of the ini-like
    /// tables, MoneyDatPriceRow of the price lists); each row type exposes its own fields.
    /// </summary>
    internal abstract class MoneyDatRow
    {
    }
}
