/*
 * Specializes Transform for element-level transformation. It adds an input query, a list of
 * RouteElement objects searched by exact ID with duplicates rejected, and a Finished flag that is
 * never serialized. IsEnable is declared again with new, but it forwards to the base property, so
 * both views share one value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    /// <summary>
    /// Reprezentuje transformaci dat elementu
    /// </summary>
    public class TransformElement : Transform
    {
        public TransformElement()
            : base()
        {
            RouteElements = new List<RouteElement>();
            // Finished is XmlIgnore, so it is false after construction and after XML
            // deserialization, and changes only when code sets it.
            Finished = false;
        }

        #region fields

        private List<RouteElement> _routeElements;
        private TransformElementInput _input;
        private bool _finished;

        #endregion

        #region properties


        /// <summary>
        /// Hides the base property but stores its value through base.IsEnable. Reading or writing
        /// through a Transform or a TransformElement reference gives the same result.
        /// </summary>
        [XmlAttribute]
        public new bool IsEnable
        {
            get { return base.IsEnable; }
            set { base.IsEnable = value; }
        }

        [XmlElement]
        public TransformElementInput InputQuery
        {
            get { return _input; }
            set { _input = value; }
        }

        /// <summary>
        /// Kolekce routes pro zadanou transformaci
        /// </summary>
        [XmlArray]
        public List<RouteElement> RouteElements
        {
            get { return _routeElements; }
            set { _routeElements = value; }
        }

        #endregion

        #region methods
        /// <summary>
        /// Vraci route na základě hodnoty ID atributu
        /// </summary>
        /// <param name="id">Unikatní identifikátor route</param>
        /// <returns></returns>
        public RouteElement GetRouteElementByID(string id)
        {
            if (string.IsNullOrEmpty(id)) throw new ArgumentNullException("id");

            RouteElement routeElement = null;
            //Hledání všech routelements s daným ID
            foreach (var r in RouteElements)
            {
                // Case-sensitive exact match over RouteElements only; the inherited Routes list is
                // not searched. A second match throws, and no match returns null.
                if (r.ID == id)
                {
                    if (routeElement != null) throw new DataConnectorConfigurationException(string.Format("Too many routeelement objects with ID {0}.", id));
                    routeElement = r;
                }
            }

            return routeElement;
        }

        [XmlIgnore]
        public bool Finished
        {
            get { return _finished; }
            set { _finished = value; }
        }

        #endregion
    }
}
