/*
 * Precompiles the enabled routes of a transform, in their configured order, into
 * PrecompiledDataRouteElement objects. Disabled routes are skipped and not listed. A route with
 * AutoCreateTransferTable must name a DefaultRelationTable, or construction throws
 * DataTransformException. The table is created before that route is compiled, and an exception on
 * any route aborts the whole constructor, leaving earlier tables already created.
 */
using System.Collections.Generic;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    public class PrecompiledDataTransformElement
    {
        private TransformElement _transformConfig;

        private List<PrecompiledDataRouteElement> _RouteList;

        public PrecompiledDataTransformElement(TransformElement transform, DataTransformator dataTranformator)
        {
            this._transformConfig = transform;
            this._RouteList = new List<PrecompiledDataRouteElement>();

            PrecompiledDataRouteElement route;

		    foreach (RouteElement routeLoop in transform.RouteElements)
		    {
                if (!routeLoop.IsEnable) continue;

                if (routeLoop.AutoCreateTransferTable)
                {
                    if (string.IsNullOrEmpty(routeLoop.DefaultRelationTable)) throw new Exceptions.DataTransformException("DefaultRelationTable on route not defined.");
                    transform.CreateTransferTable(routeLoop.DefaultRelationTable);
                }

                route = new PrecompiledDataRouteElement(transform, routeLoop, dataTranformator);
                this._RouteList.Add(route);
		    }
        }
        public TransformElement TransformElement
        {
            get { return _transformConfig; }
        }
        public List<PrecompiledDataRouteElement> XslCompiledRouteList
        {
            get { return _RouteList; }
        }
    }
}
