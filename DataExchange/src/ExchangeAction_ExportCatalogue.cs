/*
 * Defines a catalogue export action. It supplies the action's description texts and sets its
 * executor type when constructed. CreateSteps puts one catalogue export step after whatever steps
 * the base class creates. Perform adds no work of its own and hands straight to the base.
 */
using System.Xml;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Full catalogue export. It always adds its step, with no disable setting checked.
    /// </summary>
    class ExchangeAction_ExportCatalogue : ExchangeAction_Base
    {

        //-------------------------------------------------------------
        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                // The text is fixed and does not depend on the upload mode, unlike the description
                // of the import action.
                return "Export celého";
            }
        }

        //-------------------------------------------------------------
        protected override string _SourceDestinationDescription
        {
            get { return "z inshop4 Manageru."; }
        }


        //-------------------------------------------------------------
        public ExchangeAction_ExportCatalogue(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager) :
            base(ID, DataType, FileNames, Settings, Params, ExecutorsManager, null)
        {
            // The same executor type that the other actions in this document set in their
            // constructors.
            _ExecutorType = ExecutorTypes.EXCHANGE_CLIENT_CONTROL;
        }

        //-------------------------------------------------------------
        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            // The base steps come first, and the export step is added after them with the next ID
            // from Steps.GetNewID().
            ProcessingEntitiesList<ExchangeStep_Base> Steps = base.CreateSteps();

            // The step is fixed to catalogue only with mode All, whatever the action's data type
            // says. _OSF is null here because the constructor passes null.
            ProcessingDataType NewDataType = new ProcessingDataType(true, false, false, false, ExchMode.All, null);
            // The step gets the fixed NewDataType, not _DataType, so what the caller asked for has
            // no effect on what is exported.
            ProcessingEntity NewEntity = new ExchangeStep_ExportCatalogue(Steps.GetNewID(), _ID, NewDataType, _Settings, _Params, _FileNames, _ExecutorsManager,_OSF);
            Steps.AddEntity(NewEntity);

            return Steps;
        }


        //-------------------------------------------------------------
        protected override EntityProcessingResult Perform()
        {
            // No configuration file is joined before the base run, unlike the import action.
            return base.Perform();
        }


        //-------------------------------------------------------------
        private void ReadFromTemplate(XmlDocument Source, XmlDocument Destination)
        {
            XmlNode NewNode;

            foreach (XmlNode Node in Source.DocumentElement)
            {
                // Copies each top-level child of Source's root into Destination's root only when
                // Destination has no child of that name, so nodes already in Destination are kept,
                // not overwritten.
                if (Destination.DocumentElement.SelectSingleNode(Node.Name) == null)
                {
                    NewNode = Node.CloneNode(true);
                    // A clone still belongs to Source's document, so it must be imported into
                    // Destination before it can be appended.
                    NewNode = Destination.ImportNode(NewNode, true);

                    Destination.DocumentElement.AppendChild(NewNode);
                }
            }
        }
    }
}
