/*
 * Parser error for a missing element value, with its row and column.
 */
namespace Quaretix.InShop.Designer.DesignerUtilities
{
    public class MissingElementValueException : BaseParserException
    {
        public MissingElementValueException(int row, int column)
        {
            Row = row;
            Column = column;
        }
    }
}
