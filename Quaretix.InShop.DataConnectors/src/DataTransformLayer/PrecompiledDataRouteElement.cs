/*
 * Compiles one route's stylesheet once so it can be reused across transformations. The constructor
 * passes the stylesheet field by ref to DataTransformator.LoadStylesheet so the loader can set it.
 * It builds an XSLT argument list only when the transformator has extensions; otherwise
 * XsltArgList stays null, and callers must accept that.
 */
using System.Xml.Xsl;
using System.Xml.XPath;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    public class PrecompiledDataRouteElement
    {
        private XslCompiledTransform _xsl;
        private XsltArgumentList _xsltArgList;
        private TransformElement _transform;
        private RouteElement _route;
        private string _stylesheet;

        public PrecompiledDataRouteElement(TransformElement transform, RouteElement route, DataTransformator dataTranformator)
        {
            this._transform = transform;
            this._route = route;

            // The true argument enables debug information for the compiled stylesheet.
            this._xsl = new XslCompiledTransform(true);
            this._xsltArgList = null;

            DataTransformator.LoadStylesheet(_xsl, route, ref this._stylesheet, dataTranformator, true);

            if (dataTranformator.XslExtensions != null)
            {
                this._xsltArgList = dataTranformator.GetXsltArgumentList(transform, route);
            }
        }
        public XslCompiledTransform XslCompiledTransformElement
        {
            get { return _xsl; }
        }
        public XsltArgumentList XsltArgList
        {
            get { return _xsltArgList; }
        }
        public TransformElement TransformElement
        {
            get { return _transform; }
        }
        public RouteElement RouteElement
        {
            get { return _route; }
        }
        public string Stylesheet
        {
            get { return _stylesheet; }
        }
    }
}
