/*
 * Base for parser errors, recording the row and column where parsing failed; the Missing…Exception
 * classes set both in their constructors.
 */
using System;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    public class BaseParserException : Exception
    {
        #region variables declaration

        private int row;
        private int column;
        
        #endregion

        public int Column
        {
            get { return column; }
            set { column = value; }
        }

   
        public int Row
        {
            get { return row; }
            set { row = value; }
        }
    }
}
