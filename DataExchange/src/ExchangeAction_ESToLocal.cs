/*
 * Import action into the local manager that runs a single joined import step. The step takes its
 * data from the InShop3 source or from the ES source, depending on
 * ExchangeParams.ImportFromInShop3. CreateSteps, called from the base constructor, decides which
 * data kinds the step handles from the settings, the disable switches and the action's data type.
 * Before the steps run, Perform writes a joined IMPORT configuration from the per-kind
 * configuration files, unless the chosen source uses a custom transformation schema, and then
 * hands over to the base run.
 */
using System;
using System.Xml;
using System.IO;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeAction_ESToLocal : ExchangeAction_Base
    {
        //-------------------------------------------------------------
        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                // Gives "Import", "Import změn" or "Import všech" depending on UploadMode. Any
                // other mode leaves the bare word.
                string Str = "Import";

                if (_DataType.UploadMode == ExchMode.Changes) Str += " změn";
                if (_DataType.UploadMode == ExchMode.All) Str += " všech";

                return Str;
            }
        }

        //-------------------------------------------------------------
        protected override string _SourceDestinationDescription
        {
            get { return "do inshop4 Manageru."; }
        }

        /// <summary>
        /// OSF package: contains additional informations from export
        /// </summary>
        //-------------------------------------------------------------
        public ExchangeAction_ESToLocal(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager, OsfBatch OSF) :
            base(ID, DataType, FileNames, Settings, Params, ExecutorsManager, OSF)
        {
            // This is set after the base constructor has run. It is first read in StartProcessing.
            _ExecutorType = ExecutorTypes.EXCHANGE_CLIENT_CONTROL;
        }


        //-------------------------------------------------------------
        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            ProcessingEntitiesList<ExchangeStep_Base> Steps = base.CreateSteps();

            // There are two sources. InShop3 takes the wanted kinds from the Import* settings, and
            // the other source takes them from this action's data type. In both cases a kind is
            // dropped when its CSVToLocal step is disabled.
            if (_Params.ImportFromInShop3)
            {
                // Only the custom-schema flag is set here, from the setting of the chosen source.
                // The kind flags start false and are filled in below, and both modes are null.
                ProcessingDataType NewDataType = new ProcessingDataType(false, false, false, _Settings.INSHOP3_TO_LOCAL_UseCustomTransformationSchema, null, null);

                NewDataType.Catalogue = (!_Settings.Step_CSVToLocal_Catalogue_Disabled  &&  _Settings.ImportCatalogue);
                NewDataType.Customers = (!_Settings.Step_CSVToLocal_Customers_Disabled  &&  _Settings.ImportCustomers);
                NewDataType.Orders    = (!_Settings.Step_CSVToLocal_Orders_Disabled     &&  _Settings.ImportOrders);

                // No step is added when every kind is dropped, which leaves the step list empty.
                if (NewDataType.Catalogue  ||  NewDataType.Customers  ||  NewDataType.Orders)
                {
                    ProcessingEntity NewEntity = new ExchangeStep_Inshop3ToLocal_Joined(Steps.GetNewID(), _ID, NewDataType, _Settings, _Params, _FileNames, _ExecutorsManager);
                    Steps.AddEntity(NewEntity);
                }
            }
            else
            {
                ProcessingDataType NewDataType = new ProcessingDataType(false, false, false, _Settings.ES_TO_LOCAL_UseCustomTransformationSchema, null, null);

                NewDataType.Catalogue = (!_Settings.Step_CSVToLocal_Catalogue_Disabled  &&  _DataType.Catalogue);
                NewDataType.Customers = (!_Settings.Step_CSVToLocal_Customers_Disabled  &&  _DataType.Customers);
                NewDataType.Orders    = (!_Settings.Step_CSVToLocal_Orders_Disabled     &&  _DataType.Orders);

                if (NewDataType.Catalogue  ||  NewDataType.Customers  ||  NewDataType.Orders)
                {
                    // Only the ES step receives the OSF batch.
                    ProcessingEntity NewEntity = new ExchangeStep_ESToLocal_Joined(Steps.GetNewID(), _ID, NewDataType, _Settings, _Params, _FileNames, _ExecutorsManager, _OSF);
                    Steps.AddEntity(NewEntity);
                }
            }

            return Steps;
        }


        //-------------------------------------------------------------
        protected override EntityProcessingResult Perform()
        {
            // The joined configuration is written only when the chosen source does not use a
            // custom transformation schema. With a custom schema, the steps run without writing
            // it.
            if ((_Params.ImportFromInShop3  &&  !_Settings.INSHOP3_TO_LOCAL_UseCustomTransformationSchema)  ||  (!_Params.ImportFromInShop3  &&  !_Settings.ES_TO_LOCAL_UseCustomTransformationSchema))
            {
                XMLJoiner Joiner = new XMLJoiner("IMPORT");
                
                try
                {
                    // These kind flags repeat the choice made in CreateSteps, so the configuration
                    // covers the same kinds as the step. Orders add two files, one for orders and
                    // one for order items.
                    bool Catalogue = !_Settings.Step_CSVToLocal_Catalogue_Disabled  &&  (_Params.ImportFromInShop3 ? _Settings.ImportCatalogue : _DataType.Catalogue);
                    bool Customers = !_Settings.Step_CSVToLocal_Customers_Disabled  &&  (_Params.ImportFromInShop3 ? _Settings.ImportCustomers : _DataType.Customers);
                    bool Orders    = !_Settings.Step_CSVToLocal_Orders_Disabled     &&  (_Params.ImportFromInShop3 ? _Settings.ImportOrders : _DataType.Orders);

                    if (Catalogue) Joiner.AddXML(_FileNames.Import_Catalogue_Inshop3_Cfg);
                    if (Customers) Joiner.AddXML(_FileNames.Import_Customers_Inshop3_Cfg);
                    if (Orders)
                    {
                        Joiner.AddXML(_FileNames.Import_Orders_Inshop3_Cfg);
                        Joiner.AddXML(_FileNames.Import_OrderItems_Inshop3_Cfg);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while adding files is rethrown as a CustomException that names
                    // the target file and gives the original exception type and message.
                    throw new CustomException("Nepodařilo se sestavit soubor " + Path.GetFileName(_FileNames.Import_Inshop3_Cfg) + " z následujícího důvodu: " + ex.GetType().Name + " - " + ex.Message);
                }

                // ovlivni jaky prifix je u adresaru na inshop serveru, smaze ten co nechceme
                Joiner.ReplaceRewriteOnServer("");
                
                // Save reports failure by returning false. That is turned into an exception, so
                // the steps never run without the configuration.
                if (!Joiner.Save(_FileNames.Import_Inshop3_Cfg))
                {
                    throw new CustomException("Nepodařilo se zapsat do souboru " + _FileNames.Import_Inshop3_Cfg);
                }
            }

            return base.Perform();
        }

        //-------------------------------------------------------------
        private void ReadFromTemplate(XmlDocument Source, XmlDocument Destination)
        {
            // Copies into Destination's root each top-level child of Source's root whose name is
            // not already present there as a child, evaluating the name as a relative XPath. Nodes
            // are imported into Destination because a node from another document cannot be
            // appended directly.
            XmlNode NewNode;
            
            foreach(XmlNode Node in Source.DocumentElement)
            {
                if (Destination.DocumentElement.SelectSingleNode(Node.Name) == null)
                {
                    NewNode = Node.CloneNode(true);
                    NewNode = Destination.ImportNode(NewNode, true);

                    Destination.DocumentElement.AppendChild(NewNode);
                }
            }
        }
    }
}
