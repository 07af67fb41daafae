/*
 * Runs an export on a remote shop through a DataTransporter. It logs in and, in CHANGES mode,
 * fetches the last successful export time. It then sends one EXPORTDATA request per configuration
 * node, closing each one as a sub-action. Progress reports from the transporter reach
 * _Transfer_OnProcessingWWWRequest, which updates the per-node counts in _Table. It moves to the
 * next table on the first report that carries a count. _Table is built from the same configuration
 * nodes in the same order, so _Cursor indexes line up with the loop in ProcessAction.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Resources;

using Quaretix.InShop.Misc.General;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
    public class RemoteExportAction : BaseExchangeAction
    {
        private ExchangeConfig _ExchCfg;
        private DataTransporter _Transfer;
        private UserData _UserData;

        /// <summary>
        /// When set, overrides the user's exchange direction before login.
        /// </summary>
        private EnumExchangeDirect? _ForceDirection = null;
        public EnumExchangeDirect? ForceDirection {
            get => _ForceDirection;
            set => _ForceDirection = value;
        }

        /// <summary>
        /// One entry per configuration child node, in document order; built lazily by the property
        /// or by Load.
        /// </summary>
        private List<MainExchanger.ObjectTable> _Table;
        public List<MainExchanger.ObjectTable> Table {
            get {
                if (_Table == null)
                    _Table = CreateObjectTable(_ExchCfg);
                return _Table;
            }
        }

        /// <summary>
        /// Reset for every configuration node; becomes true once the next table has been announced
        /// through Next, so later reports only update progress.
        /// </summary>
        private bool initRequest = false;

        public RemoteExportAction(UserData userData, DataTransporter transfer, ExchangeConfig ExchCfg)
        {
            _UserData = userData;
            _Transfer = transfer;

            _Transfer.OnProcessingWWWRequest += new DataTransporter.ProcessingWWWRequest(_Transfer_OnProcessingWWWRequest);

            _ExchCfg = ExchCfg;
        }

        /// <summary>
        /// Reads _Table directly rather than through Table, so Load must have built it before
        /// reports arrive; reports are ignored unless the action is running.
        /// </summary>
        public void _Transfer_OnProcessingWWWRequest(XmlNode UserData)
        {
            int i;

            if (_IsRunning)
            {
                if (UserData != null)
                {
                    foreach (XmlNode n in UserData.ChildNodes)
                    {
                        for (i = 0; i < _Table.Count; i++)
                        {
                            // Child element names match config names case-insensitively, and the
                            // first match wins. A missing COUNT resets MaxCount to int.MinValue,
                            // meaning no count yet, while a missing POSITION keeps the previous
                            // value.
                            if (string.Compare(n.Name, _Table[i].ConfigName, true) == 0)
                            {
                                _Table[i].MaxCount = (int)StaticFunctions.GetAttributeValue(n, "COUNT", typeof(int), int.MinValue);
                                _Table[i].position = (int)StaticFunctions.GetAttributeValue(n, "POSITION", typeof(int), _Table[i].position);
                                break;
                            }
                        }
                    }


                    if (!initRequest)
                    {
                        // Acts on the first report in which the upcoming table (Cursor + 1) has a
                        // real count.
                        if (_Table[Cursor + 1].MaxCount != int.MinValue)
                        {
                            initRequest = true;
                            EnumFinishState KSubState = EnumFinishState.UNDEFINED;
                            // At Cursor -1 no table has finished, so the state stays UNDEFINED.
                            // Otherwise, for example, COUNT 50 with POSITION 50 gives SUCCESS, and
                            // POSITION 48 gives WITHERRORS.
                            if (Cursor > -1)
                            {
                                if (_Table[Cursor].MaxCount == _Table[Cursor].position)
                                    KSubState = EnumFinishState.SUCCESS;
                                else
                                    KSubState = EnumFinishState.WITHERRORS;
                            }
                            Next(_Table[Cursor + 1].ConfigName, _Table[Cursor + 1].MaxCount, out _Cancel, KSubState);
                            Progress(_Table[Cursor].position, string.Empty, out _Cancel);
                        }
                    }
                    else
                    {
                        Progress(_Table[Cursor].position, string.Empty, out _Cancel);
                    }
                }
            }
        }

        protected override void Load()
        {
            // Builds the table if the Table property has not already done so, so that _Count
            // equals the number of configuration nodes before base.Load runs.
            if (_Table == null)
                _Table = CreateObjectTable(_ExchCfg);
            _Count = _Table.Count;
            base.Load();
        }



        private List<MainExchanger.ObjectTable> CreateObjectTable(ExchangeConfig exchCfg)
        {
            // Each node gets a fresh Guid; Description and DescriptionID fall back to the node's
            // own name.
            List<MainExchanger.ObjectTable> ltr = new List<MainExchanger.ObjectTable>(exchCfg.Configuration.ChildNodes.Count);

            MainExchanger.ObjectTable ot;
            foreach (XmlNode node in exchCfg.Configuration)
            {
                // tvorba novy objektu
                ot = new MainExchanger.ObjectTable(node.Name);
                ot.guid = Guid.NewGuid();
                ot.Description = (string)StaticFunctions.GetAttributeValue(node, "Description", typeof(string), node.Name);
                ot.DescriptionID = (string)StaticFunctions.GetAttributeValue(node, "DescriptionID", typeof(string), node.Name);
                ltr.Add(ot);
            }

            return ltr;
        }

        protected override EnumFinishState ProcessAction()
        {
            if (_ForceDirection.HasValue)
                _UserData.ExchangeDirect = (int)_ForceDirection.Value;

            _Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.SHOPLOGIN, null);

            object LastCall = null;
            if (_UserData.ExchangeMode == EnumExchangeMode.CHANGES)
            {
                // A null LastCall converts to DateTime.MinValue.
                _Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.GETLASTSUCCESSEXPORT, null, out LastCall);
                _UserData.From = Convert.ToDateTime(LastCall);
            }

            _Cursor = 0;

            Hashtable ht = new Hashtable();
            // Starts before the first table so that the first Next call targets index 0.
            _Cursor = -1;

            foreach (XmlNode n in _ExchCfg.Configuration)
            {
                // Checked before each node, so a cancel takes effect between requests.
                if (Cancel)
                    return EnumFinishState.CANCELLED;

                initRequest = false;

                // The same Hashtable is reused for every node. ISObjectType falls back to the node
                // name, and Config passes the node itself.
                ht.Clear();
                ht.Add("ISObjectType", (string)StaticFunctions.GetAttributeValue(n, "ISOBJECTTYPE", typeof(string), n.Name));
                ht.Add("ExportFilesDisabled", (bool)StaticFunctions.GetAttributeValue(n, "ExportFilesDisabled", typeof(bool), false));
                ht.Add("Config", n);

                if (!(bool)StaticFunctions.GetAttributeValue(n, "IsDisabled", typeof(bool), false))
                {
                    _Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.EXPORTDATA, ht);
                    RunFinishSubAction(EnumFinishState.SUCCESS);
                }
                else
                {
                    // No request is sent for a disabled node, so the cursor and current guid are
                    // moved here to stay aligned with this node's table entry.
                    _Cursor++;
                    _CurrentGuid = _Table[_Cursor].guid;
                    RunFinishSubAction(EnumFinishState.SKIPPED);
                }
            }

            // Returned whenever the loop ends without cancel, whatever state each sub-action
            // finished in.
            return EnumFinishState.SUCCESS;
        }
    }
}
