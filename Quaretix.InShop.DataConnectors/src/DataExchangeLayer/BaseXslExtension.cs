using System;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Základ rozšíření pro XSL transformace. DataTransformator mu před každou transformací předá
    /// právě zpracovávaný transform a route (GetXsltArgumentList, SetElementsToExtension).
    /// </summary>
    public abstract class BaseXslExtension
    {
        private Transform _transform;
        private Route _route;
        private TransformElement _transformElement;
        private RouteElement _routeElement;

        /// <summary>
        /// Právě prováděný transform
        /// </summary>
        public Transform Transform
        {
            get { return _transform; }
            set { _transform = value; }
        }

        /// <summary>
        /// Právě prováděná route
        /// </summary>
        public Route Route
        {
            get { return _route; }
            set { _route = value; }
        }

        /// <summary>
        /// Právě prováděný element transformu, null mimo transformaci elementů
        /// </summary>
        public TransformElement TransformElement
        {
            get { return _transformElement; }
            set { _transformElement = value; }
        }

        /// <summary>
        /// Právě prováděná route elementu, null mimo transformaci elementů
        /// </summary>
        public RouteElement RouteElement
        {
            get { return _routeElement; }
            set { _routeElement = value; }
        }

        /// <summary>
        /// Převede hodnotu předanou z XSL na bool: "true" a "1" je true, "false" a "0" je false
        /// (velikost písmen a okolní mezery nehrají roli). Jiná hodnota vyhodí DataTransformException.
        /// </summary>
        protected bool GetBoolean(string value)
        {
            string text = value == null ? String.Empty : value.Trim();
            if (text == "1" || String.Equals(text, Boolean.TrueString, StringComparison.OrdinalIgnoreCase))
                return true;
            if (text == "0" || String.Equals(text, Boolean.FalseString, StringComparison.OrdinalIgnoreCase))
                return false;
            ThrowDataTransformException(String.Format("Hodnotu '{0}' nelze převést na logickou hodnotu.", value));
            return false;
        }

        /// <summary>
        /// Ukončí transformaci chybou DataTransformException se zadanou zprávou
        /// </summary>
        protected void ThrowDataTransformException(string message)
        {
            throw new DataTransformException(message);
        }
    }
}
