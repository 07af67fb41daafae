using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Omezeni ORDER BY
    /// </summary>
    public class AvalaibleOrderByConstraint : QueryConstraint
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AvalaibleOrderByConstraint()
        {
        }
        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="node">Xml node konfigurace</param>
        public AvalaibleOrderByConstraint( XmlNode node )
            : base( node )
        {
        }
    }
}
