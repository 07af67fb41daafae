/*
 * Abstract base for a data connector: it keeps the designer infrastructure, builds the import and
 * export schema setupers from its SQL configuration, and lazily asks the subclass for a convertor.
 * The generate methods merge the top-level nodes of the configured schema files under one EXCHANGE
 * root, marking each with ExchangeMode, and save the result to disk. The static and protected
 * ParseMapping overloads convert between Mapping objects and strings of the form
 * "InShopCode@ExternalCode@Name:Value#Name:Value". Subclasses build on these to prepare mapping
 * lists and connectors.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General;


namespace Quaretix.InShop.DataExchange.DataConnectors
{
    public abstract class DataConnectorManager
    {
        private DesignerInfrastructure _infrastructure;
        private SchemaSetuper _schemaSetuper;
        private ExportSchemaSetuper _exportSchemaSetuper;
        private DataConnectorConvertor _convertor;

        private string _catalogueImportSchemaPath;
        private string _ordersImportSchemaPath;
        private string _customerImportSchemaPath;

        private string _customerExportSchemaPath;
        private string _ordersExportSchemaPath;

        private string _storeStatesImportSchemaPath;

        public abstract ValidResult GenerateConfig();

        public abstract bool IsConnected();
        
        protected abstract DataConnectorConvertor GetConvertor();

        protected DataConnectorManager(DesignerInfrastructure infrastructure)
        {
            // The check must come before the setupers are built, because both read
            // Infrastructure.SQLConfig.
            if (infrastructure == null) throw new ArgumentNullException("infrastructure");
            _infrastructure = infrastructure;
            _schemaSetuper = new SchemaSetuper(Infrastructure.SQLConfig);
            _exportSchemaSetuper = new ExportSchemaSetuper(Infrastructure.SQLConfig);
        }

       
        public DesignerInfrastructure Infrastructure
        {
            get { return _infrastructure; }
            private set { _infrastructure = value; }
        }

        public SchemaSetuper SchemaSetuper
        {
            get { return _schemaSetuper; }
        }

        public ExportSchemaSetuper ExportSchemaSetuper
        {
            get { return _exportSchemaSetuper; }
        }

        public DataConnectorConvertor Convertor
        {
            get {
                // GetConvertor runs on first access and is cached; if it returns null, it is
                // called again on the next access.
                if (_convertor == null) _convertor = GetConvertor();
                return _convertor;
            }
        }

        /// <summary>
        /// The schema paths start as null and are passed unchanged to AddSchemaToTargetSchema, so
        /// each path whose Mode is not None must be set before generating.
        /// </summary>
        public string CatalogueImportSchemaPath
        {
            get { return _catalogueImportSchemaPath; }
            set { _catalogueImportSchemaPath = value; }
        }

        public string OrdersImportSchemaPath
        {
            get { return _ordersImportSchemaPath; }
            set { _ordersImportSchemaPath = value; }
        }

        public string CustomerImportSchemaPath
        {
            get { return _customerImportSchemaPath; }
            set { _customerImportSchemaPath = value; }
        }



        public string CustomerExportSchemaPath
        {
            get { return _customerExportSchemaPath; }
            set { _customerExportSchemaPath = value; }
        }

        public string OrdersExportSchemaPath
        {
            get { return _ordersExportSchemaPath; }
            set { _ordersExportSchemaPath = value; }
        }



        public string StoreStatesImportSchemaPath
        {
            get { return _storeStatesImportSchemaPath; }
            set { _storeStatesImportSchemaPath = value; }
        }

        public DataStoreInfo getDataStore()
        {
            // A new DataStoreInfo is built on every call from the current WarehouseInfo values.
            return new DataStoreInfo(Infrastructure.WarehouseInfo.DBServerName, Infrastructure.WarehouseInfo.DBName, Infrastructure.WarehouseInfo.ShopName);
        }

        /// <summary>
        /// Sections are appended in a fixed order: customers, orders, catalogue, store states. A
        /// Mode whose name contains "Change" yields ExchangeMode="CHANGES" and any other non-None
        /// mode yields "ALL". Import is true, so each schema is loaded through
        /// SchemaSetuper.GetXmlSchemaWithDBValues.
        /// </summary>
        public virtual void GenerateInShopImportSchema(string schemaPath, Mode accounts, Mode orders, Mode catalogue, Mode storeState)
        {
            // generovany schema
            XmlDocument outputSchema = new XmlDocument();

            // The root must exist first, because AddSchemaToTargetSchema appends to
            // targetSchema.DocumentElement.
            outputSchema.AppendChild(outputSchema.CreateElement("EXCHANGE"));

            if (accounts != Mode.None) AddSchemaToTargetSchema(CustomerImportSchemaPath, outputSchema, accounts.ToString().Contains("Change"), true);
            if (orders != Mode.None) AddSchemaToTargetSchema(OrdersImportSchemaPath, outputSchema, orders.ToString().Contains("Change"), true);
            if (catalogue != Mode.None) AddSchemaToTargetSchema(CatalogueImportSchemaPath, outputSchema, catalogue.ToString().Contains("Change"), true);
            if (storeState != Mode.None) AddSchemaToTargetSchema(StoreStatesImportSchemaPath, outputSchema, storeState.ToString().Contains("Change"), true);

            string folder = Path.GetDirectoryName(schemaPath);
            // The folder is created so that Save does not fail when the target directory is
            // missing.
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            outputSchema.Save(schemaPath);
        }

        /// <summary>
        /// Only customer and order sections are exported; import is false, so those schema files
        /// are loaded as they are, without database values.
        /// </summary>
        public virtual void GenerateInShopExportSchema(string schemaPath, Mode accounts, Mode orders)
        {
            // generovany schema
            XmlDocument outputSchema = new XmlDocument();

            outputSchema.AppendChild(outputSchema.CreateElement("EXCHANGE"));

            if (accounts != Mode.None) AddSchemaToTargetSchema(CustomerExportSchemaPath, outputSchema, accounts.ToString().Contains("Change"), false);
            if (orders != Mode.None) AddSchemaToTargetSchema(OrdersExportSchemaPath, outputSchema, orders.ToString().Contains("Change"), false);

            string folder = Path.GetDirectoryName(schemaPath);
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            outputSchema.Save(schemaPath);
        }

        /// <summary>
        /// Example: InShopCode "A1", ExternalCode "X9" and parameters Price=10 and Unit=ks give
        /// "A1@X9@Price:10#Unit:ks". With no parameters the result is "A1@X9" with no trailing @.
        /// </summary>
        public static string ParseMapping(Mapping mapping)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}@{1}", mapping.InShopCode, mapping.ExternalCode);
            if (mapping.Parameters.Count > 0)
            {
                sb.AppendFormat("@");
                bool afterFirst = false;
                foreach (Parameter param in mapping.Parameters)
                {
                    sb.AppendFormat("{0}{1}:{2}", afterFirst ? "#" : "", param.Name, param.Value);
                    afterFirst = true;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Splits on '@'. Any segment containing ':' is read as '#'-separated Name:Value pairs, and
        /// the other segments fill InShopCode and then ExternalCode; later plain segments are
        /// ignored. For "A1@X9@" the trailing empty segment is ignored, and "A1@@" gives an empty
        /// ExternalCode.
        /// </summary>
        public static Mapping ParseMapping(string mapping)
        {
            Mapping retval = new Mapping();
            bool inShopCodeSet = false;// rozparsen kod z aplikace
            bool externalCodeSet = false;// rozparesen kod z extern KS
            foreach (string element in mapping.Split('@'))
            {
                if (element.Contains(":"))
                {
                    foreach (string param in element.Split('#'))
                    {
                        string[] pair = param.Split(':');
                        // A value containing ':' (for example "Url:a:b") splits into three parts
                        // and throws.
                        if (pair.Length != 2)
                            throw new Exception(string.Format("Definition of parameter {0} is invalid.", pair));
                        retval.Parameters.Add(new Parameter(pair[0], pair[1]));
                    }
                }
                else
                {
                    if (!inShopCodeSet)
                    {
                        retval.InShopCode = element;
                        inShopCodeSet = true;
                    }
                    else if (!externalCodeSet)
                    {
                        retval.ExternalCode = element;
                        externalCodeSet = true;
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// A null list gives an empty result. Empty strings and mappings whose ExternalCode is
        /// empty (such as "A1@@" from an unmapped grid row) are skipped.
        /// </summary>
        protected List<Mapping> ParseMapping(List<string> mappings)
        {
            List<Mapping> retval = new List<Mapping>();
            if (mappings == null) return retval;
            Mapping m;
            foreach (string mapping in mappings)
            {
                if (string.IsNullOrEmpty(mapping))
                {
                    continue;
                }

                m = ParseMapping(mapping);
                
                if (string.IsNullOrEmpty(m.ExternalCode))
                {
                    continue;
                }

                retval.Add(m);
            }
            return retval;
        }

        public virtual DataConnector GetPreparedConnector(out ValidResult validResult)
        {
            // The base does not support this and throws; subclasses override it to return their
            // connector.
            throw new NotSupportedException();
        }

        protected void PrepareMapping(List<Mapping> sourceMapping, List<string> mappings)
        {
            // Only DefaultMapping entries survive, so the previously parsed mappings are replaced
            // while the defaults stay first in their original order.
            sourceMapping.RemoveAll(i => !(i is DefaultMapping));
            sourceMapping.AddRange(ParseMapping(mappings));
        }

        protected void PrepareDefaultStandardRateMapping(List<Mapping> mapping, CountryVATRateCollection vtc)
        {
            // The list is rebuilt from scratch, one mapping per VAT rate: the country's text code
            // maps to the rate as text, so a rate of 21 gives ExternalCode "21".
            mapping.Clear();
            Mapping m;
            foreach (CountryVATRate rate in vtc)
            {
                 m = new Mapping();
                m.InShopCode = rate.Country.TextCode;
                m.ExternalCode = Convert.ToString(rate.Rate);
                mapping.Add(m);
            }
        }

        /// <summary>
        /// Prida sloucene schema do vystupniho schematu
        /// pro delete pokud je selectivni, je treba pridat selektivni sloupec
        /// </summary>
        /// <param name="itemSchemaPath">Cesta ke schematu, ktere importujeme</param>
        /// <param name="targetSchema">Cilove schema typu xmlDocument</param>
        /// <param name="changes"> Pouze zmenene polozky, bool hodnota</param>
        /// <param name="import"> Pokud je true bere se jako import</param>       
        protected void AddSchemaToTargetSchema(string itemSchemaPath, XmlDocument targetSchema, bool changes , bool import)
        {
            XmlDocument input;
            if (import)
            {
                input = SchemaSetuper.GetXmlSchemaWithDBValues(itemSchemaPath);
            }
            else
            {
                input = new XmlDocument();
                input.Load(itemSchemaPath);
            }

            
            XmlNode myChild;
            // Only the children of the input root are copied, so every section ends up under the
            // shared EXCHANGE root. ImportNode makes a deep copy owned by targetSchema, which is
            // needed because nodes from another document cannot be appended directly. ExchangeMode
            // is set on each copied top-level node.
            foreach (XmlNode node in input.DocumentElement.ChildNodes)
            {                    
                myChild = targetSchema.ImportNode(node, true);
                StaticFunctions.SetAttributeValue(myChild, "ExchangeMode", changes ? "CHANGES" : "ALL");
                targetSchema.DocumentElement.AppendChild(myChild);
            }
           
        }
    }
}
