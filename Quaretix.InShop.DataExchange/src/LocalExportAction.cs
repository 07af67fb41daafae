/*
 * Runs a local export that walks the child nodes of the exchange configuration in document order.
 * For each node, an Exporter writes that node's objects to an XML file named after the node in the
 * output directory. CreateObjectTable builds one ObjectTable per node, and _Cursor indexes that
 * list: the exporter's init event calls OnInitExport, which calls Next to advance the cursor and
 * record the item count, while disabled nodes advance the cursor directly. For each node,
 * ProcessAction picks ALL or CHANGES mode, and in e-shop exchanges it takes the change threshold
 * from a last export time stored in SVR_GARBAGE. Progress events from the exporter pass through
 * Export, which hands the cancel flag back.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataExchange
{
    public class LocalExportAction : BaseExchangeAction
    {
        private UserData _Data;
        private BusinessCore _Core;
        private ExchangeConfig _ExchCfg;
        private List<MainExchanger.ObjectTable> _Table;
        private List<PictureInfo> _Pictures;
        /// <summary>
        /// When set, it replaces the user's exchange direction at the start of ProcessAction, and
        /// the change stays in the shared UserData.
        /// </summary>
        private EnumExchangeDirect? _ForceDirection;
        private bool initRequest = false;

        public LocalExportAction(BusinessCore Core, UserData data, ExchangeConfig exchCfg)
        {
            _Core = Core;
            _Data = data;
            _ExchCfg = exchCfg;
        }

        public EnumExchangeDirect? ForceDirection
        {
            get { return _ForceDirection; }
            set { _ForceDirection = value; }
        }

        /// <summary>
        /// One sub-action per configuration node; the table is built here unless the Table property
        /// has already built it, so that Next can index it.
        /// </summary>
        protected override void Load()
        {
            _Count = _ExchCfg.Configuration.ChildNodes.Count;
            if (_Table == null) _Table = CreateObjectTable(_ExchCfg);

            base.Load();
        }

        /// <summary>
        /// Progress writes the cancel request into _Cancel, and the flag is returned through
        /// args.Cancel so the exporter can stop in the middle of a node.
        /// </summary>
        private void Export(Exporter.ExportEventArgs args)
        {
            Progress(args.Position, string.Empty, out _Cancel);
            args.Cancel = Cancel;
        }

        public List<MainExchanger.ObjectTable> Table
        {
            get
            {
                if (_Table == null) _Table = CreateObjectTable(_ExchCfg);
                return _Table;
            }
        }

        public List<PictureInfo> Pictures
        {
            get { return _Pictures; }
        }

        /// <summary>
        /// Nodes are taken in document order, which must match the order in which ProcessAction
        /// walks them, since both rely on _Cursor positions. The node name is passed as the
        /// fallback when Description or DescriptionID is absent.
        /// </summary>
        private List<MainExchanger.ObjectTable> CreateObjectTable(ExchangeConfig exchCfg)
        {
            List<MainExchanger.ObjectTable> ret = new List<MainExchanger.ObjectTable>(exchCfg.Configuration.ChildNodes.Count);
            MainExchanger.ObjectTable newItem;

            // Make object table
            foreach (XmlNode node in exchCfg.Configuration)
            {
                newItem = new MainExchanger.ObjectTable(node.Name);
                newItem.Description = (string)StaticFunctions.GetAttributeValue(node, "Description", typeof(string), node.Name);
                newItem.DescriptionID = (string)StaticFunctions.GetAttributeValue(node, "DescriptionID", typeof(string), node.Name);
                ret.Add(newItem);
            }

            return ret;
        }

        /// <summary>
        /// Advances the cursor before storing the count, so _Cursor must start one position before
        /// the first entry and _Table must already exist.
        /// </summary>
        protected override void Next(string ActionName, long Count, out bool Cancel, EnumFinishState PreviousState)
        {
            Cancel = false;
            _Cursor++;
            _Table[_Cursor].MaxCount = Count;
            RunNext(_Table[_Cursor].ConfigName, Count, out Cancel, PreviousState);
        }

        /// <summary>
        /// The user's filter, if any, is applied to args.collection before the step is advanced
        /// with args.Count.
        /// </summary>
        public void OnInitExport(Exporter.InitEventArgs args)
        {
            if (_Data.Filter != null)
            {
                //apply filter
                _Data.Filter.ApplyFilter(args.collection, _Core);
            }

            Next(string.Empty, args.Count, out _Cancel, EnumFinishState.SUCCESS);
        }

        /// <summary>
        /// Tries the exact format yyyy-MM-ddTHH:mm:ss first, then any text the en-US date format
        /// parses. A missing key or an unparseable value gives SqlDateTime.MinValue, the earliest
        /// value the SQL Server datetime type holds.
        /// </summary>
        private DateTime ReadLastExportForObject(string key)
        {
            // Načte poslední exportní čas z SVR_GARBAGE
            // Nebyl-li nalezen, nastavuje se na hodnotu SqlDateTimeMinValue

            DateTime LastExport = SqlDateTime.MinValue.Value;

            string query = "SELECT strValue From [SVR_GARBAGE] WHERE strKEY=@key";
            object resultObject = _Core.DBEngineMod.ExecuteScalar(CommandType.Text, query, new SqlParameter[] { new SqlParameter("@key", key) });
            if (resultObject != null)
            {
                string strDateTime = resultObject.ToString();
                try
                {
                    LastExport = DateTime.ParseExact(strDateTime, "yyyy-MM-ddTHH:mm:ss", null);
                }
                catch
                {
                    if (!DateTime.TryParse(strDateTime, CultureInfo.GetCultureInfo("en-US").DateTimeFormat, System.Globalization.DateTimeStyles.None, out LastExport))
                    {
                        LastExport = SqlDateTime.MinValue.Value;
                    }
                }
            }

            return LastExport;
        }


        /// <summary>
        /// Example: the object type order reads the key ES_EXPORT_ORDER.
        /// </summary>
        private DateTime GetLastESExport(string isobjecttype)
        {
            // Paměť posledního exportu pro danou podlinku
            return ReadLastExportForObject(string.Format("ES_EXPORT_{0}", isobjecttype.ToUpper()));
        }

        public Boolean IsESExchange { get { return _Data.IsEsExchange; } }

        protected override EnumFinishState ProcessAction()
        {
            if (_ForceDirection != null) _Data.ExchangeDirect = (int)_ForceDirection.Value;
            EnumFinishState state = EnumFinishState.UNDEFINED;
            // Stays SUCCESS unless some node finishes WITHERRORS; cancellation returns early
            // instead.
            EnumFinishState ret = EnumFinishState.SUCCESS;
            bool cancel = false;

            Exporter exporter = new Exporter(_Core, _Data);
            exporter.WriteObjectsImmediately = true;
            _Data.LastModifiedDate = DateTime.Now;

            exporter.OnInitExport += new Exporter.InitExport(OnInitExport);
            if (_Data.Filter != null) exporter.AppliedFilter = true;
            exporter.OnExport += new Exporter.Export(Export);
            // Outside e-shop exchanges, preparation happens once for all nodes and the exporter's
            // modified date is recorded. E-shop exchanges prepare again for each node in CHANGES
            // mode, after the threshold is set.
            if (!_Data.IsEsExchange)
            {
                exporter.PrepareExport();      // exporter.pictures, exporter.objects.picturids
                _Data.ExportDateTime = exporter.LastModifiedDate;
            }
            exporter.ExportDocument = _ExchCfg.Configuration.OwnerDocument;

            string outputDir = _Data.OutputDir;

            string ISOBJECTTYPE = "";

            if (_Data.IDSelectedLanguage > 0) _Core.ActiveLanguage = _Core.GetLanguage(_Data.IDSelectedLanguage);

            // CreateDirectory does nothing when the folder already exists, so reruns into the same
            // folders proceed.
            System.IO.Directory.CreateDirectory(_Data.OutputDir);
            if (_Data.ZipOutputDir != null) System.IO.Directory.CreateDirectory(_Data.ZipOutputDir);


            bool IsDisabled, skipFilesExport;
            EnumExchangeMode mode;
            string modestr;
            DateTime lastModifiedDate = SqlDateTime.MinValue.Value;


            foreach (XmlNode node in _ExchCfg.Configuration)
            {
                // Checked before each node, so a cancel raised during the previous node's export
                // ends the run here.
                if (Cancel)
                    return EnumFinishState.CANCELLED;
                
                initRequest = false;
                exporter.OutputFile = Path.Combine(outputDir, node.Name + ".xml");
                exporter.ActiveNode = node.Name;
                ISOBJECTTYPE = (string)StaticFunctions.GetAttributeValue(node, "ISOBJECTTYPE", typeof(string), node.Name);
                // Absent attributes mean the node is enabled, ExportInserted is off and file
                // export is allowed; pictures are written only when both the user data and the
                // node allow them.
                IsDisabled = (bool)StaticFunctions.GetAttributeValue(node, "IsDisabled", typeof(bool), false);
                exporter.InsertedMode = (bool)StaticFunctions.GetAttributeValue(node, "ExportInserted", typeof(bool), false);
                skipFilesExport = (bool)StaticFunctions.GetAttributeValue(node, "ExportFilesDisabled", typeof(bool), false);
                exporter.WithPictures = _Data.WithPictures && !skipFilesExport;

                if (!IsDisabled)
                {
                    // The node's ExchangeMode attribute, matched case-insensitively, overrides the
                    // user's mode; any other value, including the empty default, keeps the user's
                    // mode.
                    mode = _Data.ExchangeMode;

                    modestr = ((string)StaticFunctions.GetAttributeValue(node, "ExchangeMode", typeof(string), string.Empty)).ToString();
                    switch (modestr.ToUpper())
                    {
                        case "ALL":
                            mode = EnumExchangeMode.ALL;
                            break;
                        case "CHANGES":
                            mode = EnumExchangeMode.CHANGES;
                            break;
                    }

                    // V ESHOPU pro OBJEDNÁVKY se už čas posledního exportu počítá z časové značky v objednávce
                    lastModifiedDate = SqlDateTime.MinValue.Value;
                    bool beat = true;
                    bool esOrderMode = false;
                    // For the four order object types in an e-shop exchange whose connector uses
                    // the order change date, the mode always ends up as CHANGES. If it was ALL,
                    // beat becomes false and no stored export time is used: the threshold stays at
                    // SqlDateTime.MinValue unless OrderDateTimeIgnoreTo parses to a later time.
                    if ((_Data.IsEsExchange) && (ISOBJECTTYPE == "ORDER" || ISOBJECTTYPE == "ORDEREDPRODUCT" ||
                        ISOBJECTTYPE == "ORDERDELIVERYMETHOD" || ISOBJECTTYPE == "ORDERPAYMENTMETHOD") &&
                        (_Data.DataConnector != null && _Data.DataConnector.useOrderPreferenceLastChangeDate))
                    {
                        // Nastavit mód exportu objednávek jako CHANGES v kombinaci s casovou značkou z objednávky
                        // Chceme v každém případě exportovat pouze nové (changed) objednávky
                        if (mode == EnumExchangeMode.ALL)
                        {
                            beat = false;
                            mode = EnumExchangeMode.CHANGES;
                        }
                        esOrderMode = true;
                    }

                    switch (mode)
                    {
                        case EnumExchangeMode.ALL:
                            // On cancel, RunFinishSubAction is called with the cancelled state
                            // before returning, as it is for every node that finishes.
                            if ((state = exporter.ExportAll(ISOBJECTTYPE)) == EnumFinishState.CANCELLED)
                            {
                                RunFinishSubAction(state);
                                return EnumFinishState.CANCELLED;
                            }
                            else if (state == EnumFinishState.SUCCESS & _Data.IsEsExchange)
                            {
                                // Uses the uppercased key that GetLastESExport reads back, for
                                // example ORDER.
                                _Data.ESLastExports[ISOBJECTTYPE.ToUpper()] = DateTime.Now;
                            }
                            break;
                        case EnumExchangeMode.CHANGES:
                            // Outside e-shop exchanges beat is always true, so the user's
                            // DateChanged is the threshold; in e-shop exchanges it is replaced by
                            // the stored time for this object type.
                            if (beat) lastModifiedDate = _Data.DateChanged;
                            if (_Data.IsEsExchange)
                            {
                                if (beat)
                                {
                                    lastModifiedDate = GetLastESExport(ISOBJECTTYPE);
                                    Notes.Add("LastESExportDate_" + ISOBJECTTYPE + "=" + lastModifiedDate.ToString());
                                }
                                if (esOrderMode)
                                {
                                    Preference pref = _Data.DataConnector.Configuration.getPreference("OrderDateTimeIgnoreTo");
                                    if (pref != null)
                                    {
                                        Notes.Add("Pref.OrderDateTimeIgnoreTo=" + pref.Value.ToString());

                                        DateTime prefTime;
                                        if (DateTime.TryParse(pref.Value, out prefTime))
                                        {
                                            Notes.Add("Parsed Pref.OrderDateTimeIgnoreTo=" + prefTime.ToString());

                                            // The preference only raises the threshold. If the
                                            // stored time is earlier than the preference, the
                                            // preference is used; if the stored time is later, it
                                            // is kept.
                                            if (lastModifiedDate < prefTime)
                                            {
                                                lastModifiedDate = prefTime;
                                            }
                                        }
                                    }
                                }
                                Notes.Add("LastModifiedDate=" + lastModifiedDate.ToString());
                                exporter.LastModifiedDate = lastModifiedDate;
                                exporter.PrepareExport(true);      // exporter.pictures, exporter.objects.picturids, uplně pročechrají
                            }
                            if ((state = exporter.ExportChanges(lastModifiedDate, ISOBJECTTYPE)) == EnumFinishState.CANCELLED)
                            {
                                RunFinishSubAction(state);
                                return EnumFinishState.CANCELLED;
                            }
                            // A successful CHANGES export that wrote nothing marks the node
                            // IsDisabled in the configuration document, so later passes over that
                            // document skip it.
                            if ((exporter.OutputCount == 0) && (state == EnumFinishState.SUCCESS)) StaticFunctions.SetAttributeValue(node, "IsDisabled", true);
                            if (state == EnumFinishState.SUCCESS & _Data.IsEsExchange)
                            {
                                _Data.ESLastExports[ISOBJECTTYPE.ToUpper()] = DateTime.Now;
                            }
                            break;
                        default:
                            throw new EEXchangeModeNotSupported();
                    }

                    // WITHERRORS carries over to later nodes; a later SUCCESS does not reset ret.
                    if (state == EnumFinishState.WITHERRORS) ret = EnumFinishState.WITHERRORS;

                    RunFinishSubAction(state);
                }
                else
                {
                    // No init event runs for a skipped node, so the cursor is advanced here to
                    // keep _Table in step with the nodes.
                    _Cursor++;
                    _CurrentGuid = _Table[_Cursor].guid;
                    RunFinishSubAction(EnumFinishState.SKIPPED);
                }
            }

            // The picture info collected across all nodes is handed to the user data after the
            // loop.
            _Data.DBFileInfos = exporter.PictureInfos;

            return ret;
        }
    }
}
