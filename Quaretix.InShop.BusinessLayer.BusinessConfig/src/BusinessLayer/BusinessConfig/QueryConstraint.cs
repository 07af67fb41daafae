using System;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// A filter condition that queries may use; the constraint name identifies the value that is
    /// bound to it.
    /// </summary>
    public class QueryConstraint
    {
        private string _FullTextExpression;
        private string _SqlExpression;
        private String _DefLangTable;
        private String _Constraint;

        #region Expressions

        /// <summary>
        /// Plný textový výraz.
        /// </summary>
        /// <remarks>
        /// SQL dotaz pro plný textový prohledávání (contains / freetext)
        /// </remarks>
        public string FullTextExpression
        {
            get { return _FullTextExpression; }
            set { _FullTextExpression = value; }
        }

        /// <summary>
        /// Hodnoty.
        /// </summary>
        /// <remarks>
        /// SQL SELECT dotaz, který je vložen v jeho celistvosti do SP.
        /// Musí vracet jeden sloupec.
        /// </remarks>
        public string SqlExpression
        {
            get { return _SqlExpression; }
            set { _SqlExpression = value; }
        }

        /// <summary>
        /// vrací FULL TEXT, pokud není definován tak SQL
        /// </summary>
        /// <returns></returns>
        public String GetFullTextExpression()
        {
            // A null or empty full-text expression both fall back to SqlExpression, which may
            // itself be null.
            if (String.IsNullOrEmpty(FullTextExpression))
            {
                return SqlExpression;
            }
            return FullTextExpression;
        }

        /// <summary>
        /// Tabulka s multijazykovými daty.
        /// </summary>
        /// <remarks>
        /// Pokud vlastnost není null, je okolní select modifikován podle vzoru:
        /// SELECT * FROM Produkty WHERE left join ProduktyTxt on (...)
        /// </remarks>
        public string DefLangTable
        {
            get { return _DefLangTable; }
            set { _DefLangTable = value; }
        }

        /// <summary>
        /// Stored as given; nothing in this class reads it.
        /// </summary>
        private string _DefLangCondition;

        public string DefLangCondition
        {
            get { return _DefLangCondition; }
            set { _DefLangCondition = value; }
        }


        #endregion Expressions

        /// <summary>
        /// Returns DefLangTable unchanged, including null when it is not set.
        /// </summary>
        public String GetDefLangTable()
        {
            return (DefLangTable);
        }

        /// <summary>
        /// Název konstanty, která nese hodnoty. Vrací null, pokud hodnoty nasvazovány nejsou.
        /// </summary>
        public String Constraint
        {
            get { return _Constraint; }
            set { _Constraint = value; }
        }

        public QueryConstraint()
        {
        }

        public QueryConstraint(XmlNode node)
        {
            BusinessLayerConfig.LoadFromNode(this, node);
        }

        
    }
}
