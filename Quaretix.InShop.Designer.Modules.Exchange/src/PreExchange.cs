/*
 * Builds merged XML templates for a data exchange and saves them as files under the user's local
 * application data folder. The caller sets SyncAgend, ExchangeDir, ExchangeMethod and the rewrite
 * flags, then calls PrepareExchange or PrepareExchangeForAutoSync. Both methods clear ExchangeType
 * and call GenerateXmlfiles, which loads template files for each agenda from ExchangeDir and
 * merges them, through ReadFromTemplate, into an IMPORT document and an EXPORT document. The
 * prepare method then saves one or both documents and records their paths in ImportTemplate and
 * ExportTemplate, which stay null until a branch assigns them.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Windows.Forms;


using Quaretix.InShop.DataExchange;


namespace Quaretix.InShop.Designer.Modules.Exchange
{
    //  **********************************************************************
    /// <summary>
    /// BAL predikce vseho pro vymenu dat..
    /// </summary>
    public class PreExchange
    {
        /// <summary>
        /// Bit mask that GenerateXmlfiles tests: 1 catalogue, 2 customers, 4 layout, 8 settings, 16
        /// orders, 32 store. For example, 9 selects settings and catalogue. Each set bit causes two
        /// template loads from ExchangeDir, and XmlDocument.Load throws if a file is missing.
        /// </summary>
        public int SyncAgend = 0;                     // synchronizovane agendy
        public bool WithFiles;                        // Vcetne souboru

        private EnumExchangeMethod _ExchangeMethod;

        /// <summary>
        /// When true, ##REWRITEONSERVER placeholders in the export document become "all", otherwise
        /// "changes". When RewriteAllOnClient is false, it also makes the orders export take the
        /// orders import template.
        /// </summary>
        public bool RewriteAllOnServer = false;
        /// <summary>
        /// When true, customers, orders and layout fill the export document from their import
        /// templates, and a DOWNLOADFROMSERVERTODB prepare saves the export document instead of the
        /// import one.
        /// </summary>
        public bool RewriteAllOnClient = false;

        /// <summary>
        /// Posilat Newsletter
        /// </summary>
        private bool _SendNewLetter;
        private bool _ShowPreview;
        public bool UpdateStoreCount = false;

        #region Obecne atributy

        // ************************ Atributy **************************
        /// <summary>
        /// Metoda JO
        /// </summary>
        public EnumExchangeMethod ExchangeMethod
        {
            get { return _ExchangeMethod; }
            set { _ExchangeMethod = value; }
        }

        public bool SendNewsLetter
        {
            get { return _SendNewLetter; }
            set { _SendNewLetter = value; }
        }

        public bool ShowPreview
        {
            get { return _ShowPreview; }
            set { _ShowPreview = value; }
        }

        #endregion

        #region Atributy pro vymenu dat

        /// <summary>
        /// Celkova konfigurace importu
        /// </summary>
        private string _ImportTemplate;

        /// <summary>
        /// Konfigurace importu
        /// </summary>
        public string ImportTemplate
        {
            // Only the prepare methods set this. DOWNLOADFROMSERVERTODB points it at the
            // active_export_cfg.xml name, and both upload methods leave it as it was.
            get { return _ImportTemplate; }
        }

        /// <summary>
        /// Celkova konfigurace exportu
        /// </summary>
        private string _ExportTemplate;

        /// <summary>
        /// UPLOAD_STORE names this file uploadstore_cfg.xml and the other writing branches name it
        /// active_export_cfg.xml; DOWNLOADFROMSERVERTODB leaves it unchanged.
        /// </summary>
        public string ExportTemplate
        {
            get { return _ExportTemplate; }
        }

        public int CheckImportCustAndOrders = 0;

        public bool MultiSiteSync = false;
        public int MultiSiteImportType = 0;
        public int MultiSiteExportType = 0;

        #endregion

        /// <summary>
        /// Zepsana Xml konfigurace exportu
        /// </summary>
        private XmlDocument _ExportXmlSchema;

        /// <summary>
        /// Folder that every agenda template is loaded from. Set it before either prepare method
        /// runs, because Path.Combine throws on a null path.
        /// </summary>
        public string ExchangeDir;

        /// <summary>
        /// Zepsana Xml konfigurace importu
        /// </summary>
        private XmlDocument _ImportXmlSchema;

        /// <summary>
        /// Zavedeni navolby souboru vymeny
        /// </summary>
        private int _ExchangeTypeNum = 0;

        /// <summary>
        /// GenerateXmlfiles only appends agenda labels here, joined by underscores, so both prepare
        /// methods empty it first.
        /// </summary>
        private string _ExchangeType = string.Empty;
        private int _ExchangeMode;

        public int ExchangeTypeNum
        {
            get { return _ExchangeTypeNum; }
            set { _ExchangeTypeNum = value; }
        }

        public string ExchangeType
        {
            get { return _ExchangeType; }
            set { _ExchangeType = value; }
        }

        public int ExchangeMode
        {
            get { return _ExchangeMode; }
            set { _ExchangeMode = value; }
        }

        #region NAZVY souboru vymeny

        /// <summary>
        /// Template names are looked up in ExchangeDir, and the ACTIVE names are the merged files
        /// written to the app-data folder. The store import and export constants hold the same
        /// name.
        /// </summary>
        private const string XMLFILE_STORE_EXPORT = "uploadstore_cfg.xml";
        private const string XMLFILE_STORE_IMPORT = "uploadstore_cfg.xml";

        private const string XMLFILE_CATALOGUE_EXPORT = "catalogue_cfg.xml";
        private const string XMLFILE_CATALOGUE_IMPORT = "catalogue_import_cfg.xml";

        private const string XMLFILE_LAYOUT_EXPORT = "layout_cfg.xml";
        private const string XMLFILE_LAYOUT_IMPORT = "layout_import_cfg.xml";

        private const string XMLFILE_CUSTOMERS_EXPORT = "customers_cfg.xml";
        private const string XMLFILE_CUSTOMERS_IMPORT = "customers_import_cfg.xml";

        private const string XMLFILE_ORDERS_EXPORT = "orders_cfg.xml";
        private const string XMLFILE_ORDERS_IMPORT = "orders_import_cfg.xml";

        private const string XMLFILE_SETTINGS_EXPORT = "settings_cfg.xml";
        private const string XMLFILE_SETTINGS_IMPORT = "setting_import_cfg.xml";

        private const string XMLFILE_ACTIVE_EXPORT = "active_export_cfg.xml";
        private const string XMLFILE_ACTIVE_IMPORT = "active_import_cfg.xml";

        #endregion

        #region Podpurne

        /// <summary>
        /// Cte stejnojmennou konfiguraci a zapise ji ke konfiguraci aktualni
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="Destination"></param>
        public void ReadFromTemplate(XmlDocument Source, XmlDocument Destination)
        {
            // Copies each top-level node of Source whose name is not yet among Destination's root
            // children. A name that is already present is skipped, so the template merged first
            // wins a clash.
            foreach (XmlNode Agend in Source.DocumentElement)
            {
                if (Destination.DocumentElement.SelectSingleNode(Agend.Name) == null)
                {
                    XmlNode x = Agend.CloneNode(true);
                    // ImportNode rebinds the clone to Destination; appending a node that Source
                    // still owns would throw.
                    x = Destination.ImportNode(x, true);
                    Destination.DocumentElement.AppendChild(x);
                }
            }
        }

        public DateTime DateFrom
        {
            get { return _DateFrom; }
            set { _DateFrom = value; }
        }

        public bool SelectDateFrom
        {
            get { return _SelectDateFrom; }
            set { _SelectDateFrom = value; }
        }

        private DateTime _DateFrom = DateTime.MinValue;
        private bool _SelectDateFrom = false;

        #endregion

        //  **********************************************************************
        /// <summary>
        /// Pripravi Xml strukturu zaznamu pro Export i Import
        /// </summary>
        public void PrepareExchange()
        {
            PrepareExchange(null);
        }

        //  **********************************************************************
        /// <summary>
        /// Pripravi Xml strukturu zaznamu pro Export i Import
        /// </summary>
        public void PrepareExchange(string SubDir)
        {
            // GenerateXmlfiles only appends, so this line is needed: without it a second prepare
            // with SyncAgend 1 would give "CATALOGUE_CATALOGUE".
            _ExchangeType = string.Empty;
            GenerateXmlfiles();
            // Nazev podslozky
            string dir;
            // Podslozka
            if (!String.IsNullOrEmpty(SubDir))
                dir = Path.Combine(
                            System.Windows.Forms.Application.LocalUserAppDataPath,
                            SubDir);
            else
                dir = System.Windows.Forms.Application.LocalUserAppDataPath;

            // CreateDirectory also creates any missing parent folders, so the Save calls below
            // don't fail when the folder doesn't exist yet.
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            // A method value that isn't listed here writes no file and leaves both paths as they
            // were, even though the documents were rebuilt in memory.
            switch (_ExchangeMethod)
            {
                case EnumExchangeMethod.SYNCHRONISATION:
                    _ExportTemplate = Path.Combine(dir, XMLFILE_ACTIVE_EXPORT);
                    _ExportXmlSchema.Save(_ExportTemplate);

                    _ImportTemplate = Path.Combine(dir, XMLFILE_ACTIVE_IMPORT);
                    _ImportXmlSchema.Save(_ImportTemplate);
                    break;
                case EnumExchangeMethod.DOWNLOADFROMSERVERTODB:
                    // Both branches save to the active_export_cfg.xml name; RewriteAllOnClient
                    // only decides whether the import document or the export document is written
                    // there.
                    if (!RewriteAllOnClient)
                    {
                        _ImportTemplate = Path.Combine(dir, XMLFILE_ACTIVE_EXPORT);
                        _ImportXmlSchema.Save(_ImportTemplate);
                    }
                    else
                    {
                        _ImportTemplate = Path.Combine(dir, XMLFILE_ACTIVE_EXPORT);
                        _ExportXmlSchema.Save(_ImportTemplate);
                    }
                    break;
                case EnumExchangeMethod.UPLOADTOSERVERFROMDB:
                    _ExportTemplate = Path.Combine(dir, XMLFILE_ACTIVE_EXPORT);
                    _ExportXmlSchema.Save(_ExportTemplate);
                    break;
                // Saves under the same file name as the store template in ExchangeDir, but in the
                // app-data folder.
                case EnumExchangeMethod.UPLOAD_STORE:
                    _ExportTemplate = Path.Combine(dir, XMLFILE_STORE_EXPORT);
                    _ExportXmlSchema.Save(_ExportTemplate);
                    break;
            }
        }

        public void PrepareExchangeForAutoSync()
        {
            PrepareExchangeForAutoSync(null);
        }

        public void PrepareExchangeForAutoSync(string SubDir)
        {
            _ExchangeMethod = EnumExchangeMethod.SYNCHRONISATION;  // musi se nastavit jinak se to nezapise
            _ExchangeMode = 1;                                // nastaveni importu
            // Records the agenda mask as the type number; PrepareExchange never sets this.
            _ExchangeTypeNum = SyncAgend;
            _ExchangeType = string.Empty;

            // Returns before any document is built or saved, so ImportTemplate and ExportTemplate
            // keep their values from an earlier prepare, or null if there was none.
            if (MultiSiteSync)
            {
                return;
            }

            // Zepise do promennych XmlSchematu
            GenerateXmlfiles();

            // Nazev podslozky
            string dir;

            // Podslozka
            if (!String.IsNullOrEmpty(SubDir))
                dir = Path.Combine(
                    System.Windows.Forms.Application.LocalUserAppDataPath,
                    SubDir
                    );
            else
                dir = System.Windows.Forms.Application.LocalUserAppDataPath;

            // Nevypsalo se vse do viditelneho adresare
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            // Zapise Exportni Xml sablonu do adresare
            _ExportTemplate = Path.Combine(dir, XMLFILE_ACTIVE_EXPORT);
            _ExportXmlSchema.Save(_ExportTemplate);
            // Zapise Importni Xml sablonu do adresare
            _ImportTemplate = Path.Combine(dir, XMLFILE_ACTIVE_IMPORT);
            _ImportXmlSchema.Save(_ImportTemplate);
        }

        //  **********************************************************************
        /// <summary>
        /// Zapise xml templates obsah Xml-souboru
        /// </summary>
        private void GenerateXmlfiles()
        {
            // Every call starts from new IMPORT and EXPORT roots, so agendas from an earlier
            // prepare never carry over.
            _ImportXmlSchema = new XmlDocument();
            _ImportXmlSchema.AppendChild(_ImportXmlSchema.CreateElement("IMPORT"));

            _ExportXmlSchema = new XmlDocument();
            _ExportXmlSchema.AppendChild(_ExportXmlSchema.CreateElement("EXPORT"));

            XmlDocument x = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that a template
            // names.
            x.XmlResolver = null;
            // (SyncAgend | 8) == SyncAgend holds only when bit 8 is already set. SyncAgend 9
            // passes both this test and the catalogue test, which gives "SETTINGS_CATALOGUE". The
            // fixed block order (settings, catalogue, store, customers, orders, layout) sets the
            // order of the labels and decides which agenda wins a name clash in ReadFromTemplate.
            if ((SyncAgend | 8) == SyncAgend)
            {
                _ExchangeType += _ExchangeType == string.Empty ? "SETTINGS" : "_SETTINGS";
                x.Load(Path.Combine(ExchangeDir, XMLFILE_SETTINGS_EXPORT));
                ReadFromTemplate(x, _ExportXmlSchema);

                x.Load(Path.Combine(ExchangeDir, XMLFILE_SETTINGS_IMPORT));
                ReadFromTemplate(x, _ImportXmlSchema);
            }

            if ((SyncAgend | 1) == SyncAgend)
            {
                _ExchangeType += _ExchangeType == string.Empty ? "CATALOGUE" : "_CATALOGUE";
                x.Load(Path.Combine(ExchangeDir, XMLFILE_CATALOGUE_EXPORT));
                ReadFromTemplate(x, _ExportXmlSchema);

                x.Load(Path.Combine(ExchangeDir, XMLFILE_CATALOGUE_IMPORT));
                ReadFromTemplate(x, _ImportXmlSchema);
            }

            if ((SyncAgend | 32) == SyncAgend)
            {
                _ExchangeType += _ExchangeType == string.Empty ? "STORE" : "_STORE";
                x.Load(Path.Combine(ExchangeDir, XMLFILE_STORE_EXPORT));
                ReadFromTemplate(x, _ExportXmlSchema);

                x.Load(Path.Combine(ExchangeDir, XMLFILE_STORE_EXPORT));
                ReadFromTemplate(x, _ImportXmlSchema);
            }

            if ((SyncAgend | 2) == SyncAgend)
            {
                // With RewriteAllOnClient, both documents take the customers import template;
                // otherwise each document takes its own template.
                if (!RewriteAllOnClient)
                {
                    _ExchangeType += _ExchangeType == string.Empty ? "CUSTOMERS" : "_CUSTOMERS";
                    x.Load(Path.Combine(ExchangeDir, XMLFILE_CUSTOMERS_EXPORT));
                    ReadFromTemplate(x, _ExportXmlSchema);

                    x.Load(Path.Combine(ExchangeDir, XMLFILE_CUSTOMERS_IMPORT));
                    ReadFromTemplate(x, _ImportXmlSchema);
                }
                else
                {
                    _ExchangeType += _ExchangeType == string.Empty ? "CUSTOMERS" : "_CUSTOMERS";
                    x.Load(Path.Combine(ExchangeDir, XMLFILE_CUSTOMERS_IMPORT));
                    ReadFromTemplate(x, _ExportXmlSchema);

                    x.Load(Path.Combine(ExchangeDir, XMLFILE_CUSTOMERS_IMPORT));
                    ReadFromTemplate(x, _ImportXmlSchema);
                }
            }

            if ((SyncAgend | 16) == SyncAgend)
            {
                if (!RewriteAllOnClient)
                {
                    _ExchangeType += _ExchangeType == string.Empty ? "ORDERS" : "_ORDERS";
                    // The import template is loaded first because, when RewriteAllOnServer is
                    // true, x still holds it and the branch below copies the same nodes into the
                    // export document.
                    x.Load(Path.Combine(ExchangeDir, XMLFILE_ORDERS_IMPORT));
                    ReadFromTemplate(x, _ImportXmlSchema);
                    if (RewriteAllOnServer)
                    {
                        ReadFromTemplate(x, _ExportXmlSchema);
                    }
                    else
                    {
                        x.Load(Path.Combine(ExchangeDir, XMLFILE_ORDERS_EXPORT));
                        ReadFromTemplate(x, _ExportXmlSchema);
                    }
                }
                else
                {
                    _ExchangeType += _ExchangeType == string.Empty ? "ORDERS" : "_ORDERS";
                    x.Load(Path.Combine(ExchangeDir, XMLFILE_ORDERS_IMPORT));
                    ReadFromTemplate(x, _ExportXmlSchema);

                    x.Load(Path.Combine(ExchangeDir, XMLFILE_ORDERS_IMPORT));
                    ReadFromTemplate(x, _ImportXmlSchema);
                }
            }

            if ((SyncAgend | 4) == SyncAgend)
            {
                _ExchangeType += _ExchangeType == string.Empty ? "LAYOUT" : "_LAYOUT";
                // With RewriteAllOnClient (a download) the layout's import template, which names no tables, feeds both documents.
                x.Load(Path.Combine(ExchangeDir, RewriteAllOnClient ? XMLFILE_LAYOUT_IMPORT : XMLFILE_LAYOUT_EXPORT));
                ReadFromTemplate(x, _ExportXmlSchema);

                x.Load(Path.Combine(ExchangeDir, XMLFILE_LAYOUT_IMPORT));
                ReadFromTemplate(x, _ImportXmlSchema);
            }

            // Runs after every agenda has been merged, so any export agenda whose RemoteImportMode
            // equals ##REWRITEONSERVER, in any letter case, is rewritten. Other values, and the
            // import document, are left unchanged.
            foreach (XmlNode N in _ExportXmlSchema.DocumentElement.ChildNodes)
            {
                XmlNode rei = N.Attributes.GetNamedItem("RemoteImportMode");

                if (rei != null)
				{
                    if (rei.Value.ToString().ToUpper() == "##REWRITEONSERVER")
                    {
                        if (RewriteAllOnServer)
                            rei.Value = "all";
                        else
                            rei.Value = "changes";
                    }
				}
            }
        }
    }
}
