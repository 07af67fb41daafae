/*
 * Extends Transfer with XML-serialized settings for one transformation: whether it is enabled, the
 * source data file and what happens to it, and a list of Route objects. GetRouteByID finds a route
 * by exact ID and treats two routes with the same ID as a configuration error. As an
 * IConfigurationItemType, getItemByType picks between the full route list and a single route,
 * based on a TransformItemType value in the parameter.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    /// <summary>
    /// Reprezentace obecne transformace dat
    /// </summary>
    public class Transform : Transfer, IConfigurationItemType
    {
        public Transform()
            : base()
        {
            // Routes starts as an empty list, so GetRouteByID can iterate even when the
            // configuration defines no routes.
            Routes = new List<Route>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so Routes and the inherited record
        /// dictionary already exist when the file is set.
        /// </summary>
        public Transform(string sourceDataFile)
            : this()
        {
            SourceDataFile = sourceDataFile;
        }

        private bool _isEnable;
        private string _sourceDataFile;
        private bool _deleteSourceDataFile;
        private bool _copySourceDataFile;
        private List<Route> _routes;

        [XmlAttribute]
        public bool IsEnable
        {
            get { return _isEnable; }
            set { _isEnable = value; }
        }

        /// <summary>
        /// Prostředek obsahující zdrojová data
        /// </summary>
        [XmlAttribute]
        public string SourceDataFile
        {
            get { return _sourceDataFile; }
            set { _sourceDataFile = value; }
        }

        /// <summary>
        /// Kolekce routes pro zadanou transformaci
        /// </summary>
        [XmlArray]
        public List<Route> Routes
        {
            get { return _routes; }
            set { _routes = value; }
        }

        [XmlAttribute]
        public bool DeleteSourceDataFile
        {
            get { return _deleteSourceDataFile; }
            set { _deleteSourceDataFile = value; }
        }

        [XmlAttribute]
        public bool CopySourceDataFile
        {
            get { return _copySourceDataFile; }
            set { _copySourceDataFile = value; }
        }

        /// <summary>
        /// Vraci route na základě hodnoty ID atributu
        /// </summary>
        /// <param name="id">Unikatní identifikátor route</param>
        /// <returns></returns>
        public Route GetRouteByID(string id)
        {
            if (string.IsNullOrEmpty(id)) throw new ArgumentNullException("id");
            Route route = null;

            //Hledání všech route s daným ID
            foreach (var r in Routes)
            {
                // The comparison is exact and case-sensitive, unlike the lookups in Transfer. The
                // whole list is scanned, so a second match throws even though one was already
                // found. No match returns null.
                if (r.ID == id)
                {
                    if (route != null) throw new DataConnectorConfigurationException (string.Format ("Too many route objects with ID {0}.", id));
                    route = r;
                }
            }

            return route;
        }

        public object getItemByType(IConfigurationItemTypeParam param)
        {
            if (param.EnumItemType != null && param.EnumItemType is TransformItemType)
            {
                // Converts the enum value to text and parses it back into TransformItemType. The
                // is-check above makes sure only values of that enum get here.
                var type=(TransformItemType)TransformItemType.Parse (typeof (TransformItemType), param.EnumItemType.ToString());

                switch (type)
                {
                    case TransformItemType.Routes: { return Routes; }
                    // param.Name serves as the route ID. A null or empty Name makes GetRouteByID
                    // throw ArgumentNullException. Any other enum value falls through and returns
                    // null.
                    case TransformItemType.RouteByID: { return GetRouteByID(param.Name); }
                }
            }

            return null;
        }
    }
}
