/*
 * Runs a remote import. It sends one IMPORTDATA web request per enabled configuration node, then
 * fetches the import status and returns SUCCESS or WITHERRORS. Per-table progress arrives through
 * the transporter's processing event. The handler copies the reported counters into an
 * ImportObjectTable list built from the same nodes. The first time a table reports a maximum, the
 * handler opens the next step with Next. The shared cursor ties both paths to the list: disabled
 * nodes advance it directly.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer;
using System.Collections;
using Quaretix.InShop.Misc.General;
using System.Data;
using System.Xml;
using static Quaretix.InShop.DataExchange.MainExchanger;


namespace Quaretix.InShop.DataExchange
	{
	class RemoteImportAction : BaseExchangeAction
		{
		bool initRequest = false;
		UserData _Data;
		ExchangeConfig _ExchCfg;
		DataTransporter _Transfer;
		List<ImportObjectTable> _Table;
		DataSet _Errors;

		public RemoteImportAction(DataTransporter Transfer, UserData data, ExchangeConfig exchCfg)
			{
			_Transfer = Transfer;
			_Data = data;
			_ExchCfg = exchCfg;
			// Every processing event from the transporter reaches the handler below; it does
			// nothing unless the action is running.
			_Transfer.OnProcessingWWWRequest += new DataTransporter.ProcessingWWWRequest(_Transfer_OnProcessingWWWRequest);
			}

		protected override void Load()
			{
			// There is one step per configuration node, disabled ones included, because
			// ProcessAction also moves the cursor past skipped nodes.
			_Count = _ExchCfg.Configuration.ChildNodes.Count;
			if (_Table == null)
				_Table = CreateImportObjectTable(_ExchCfg);
			base.Load();
			}

		public List<ImportObjectTable> Table
			{
			get
				{
				if (_Table == null)
					_Table = CreateImportObjectTable(_ExchCfg);
				return _Table;
				}
			}

		/// <summary>
		/// Creates one entry per configuration child in document order, so list index i matches the
		/// i-th node. Description falls back to the node name.
		/// </summary>
		private List<ImportObjectTable> CreateImportObjectTable(ExchangeConfig exchCfg)
			{
			List<ImportObjectTable> retVal = new List<ImportObjectTable>(exchCfg.Configuration.ChildNodes.Count);
			ImportObjectTable o;
			foreach (XmlNode node in exchCfg.Configuration)
				{
				o = new ImportObjectTable(node.Name);
				o.Description = (string)StaticFunctions.GetAttributeValue(node, "Description", typeof(string),node.Name);
				retVal.Add(o);
				}

			return retVal;
			}
		
		public DataSet Errors
			{ get { return _Errors; } }
		protected override EnumFinishState ProcessAction()
			{
			string ISObjectType = "";
			Hashtable _Hash = new Hashtable();
		
			//Main settigns
			foreach (XmlNode _Node in _ExchCfg.Configuration)
				{
				if (Cancel)
					return EnumFinishState.CANCELLED;

				// This is reset for each node so the handler opens that node's step at most once
				// per request.
				initRequest = false;

				//Smerujeme na nezakazane
				bool isDisabled = (bool)StaticFunctions.GetAttributeValue(_Node, "IsDisabled", typeof(bool), false);
				if (!isDisabled)
					{
					//Polozka ISObject
					ISObjectType = (string)StaticFunctions.GetAttributeValue(_Node, "ISOBJECTTYPE", typeof(string), _Node.Name);

					_Hash.Clear();
					_Hash.Add("ISObjectType", ISObjectType);
					_Hash.Add("ActionName", _Node.Name);
					// For example, a node named Products sends the data file Products.xml.
					_Hash.Add("DataFile", _Node.Name + ".xml");
					_Hash.Add("Config", _Node);
					_Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.IMPORTDATA, _Hash);

					// This closes the step the handler opened, using the State reported for that
					// table. A cursor of -1 means no step has been opened yet.
					if (_Cursor > -1)
						RunFinishSubAction((EnumFinishState)_Table[_Cursor].State);
					}
				else
					_Cursor++;
				}
			_Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.GETIMPORTDTATUS, null);
			_Errors = _Transfer.ImportStatus;
			_Data.ResultData = _Errors;
			// Table 1 of the status holds the import errors; if it has no rows, the import counts
			// as successful.
			_Data.ErrorTable = _Errors.Tables[1];
			if (_Errors.Tables[1].Rows.Count == 0)
				return EnumFinishState.SUCCESS;
			else
				return EnumFinishState.WITHERRORS;
			}

		public void _Transfer_OnProcessingWWWRequest(XmlNode UserData)
			{
			if (_IsRunning)
				{
				if (UserData != null)
					{
					//Ulozeni dat o tabulkach
					int i;
					foreach (XmlNode node in UserData.ChildNodes)
						{
						for (i = 0; i < _Table.Count; i++)
							{
							// The response child name is matched case-insensitively to the table's
							// config name. A missing counter attribute keeps the previous value,
							// except MaxProgress and State.
							if (string.Compare(node.Name, _Table[i].ConfigName, true) == 0)
								{
								_Table[i].CountForInsert = (int)StaticFunctions.GetAttributeValue(node, "INSERTCOUNT", typeof(int), _Table[i].CountForInsert);
								_Table[i].CountForUpdate = (int)StaticFunctions.GetAttributeValue(node, "UPDATECOUNT", typeof(int), _Table[i].CountForUpdate);

								_Table[i].SuccessInserted = (int)StaticFunctions.GetAttributeValue(node, "INSERTSUCCESS", typeof(int), _Table[i].SuccessInserted);
								_Table[i].SuccessUpdate = (int)StaticFunctions.GetAttributeValue(node, "UPDATESUCCESS", typeof(int), _Table[i].SuccessUpdate);

								_Table[i].UnSuccessInserted = (int)StaticFunctions.GetAttributeValue(node, "INSERTUNSUCCESS", typeof(int), _Table[i].UnSuccessInserted);
								_Table[i].UnSuccessUpdate = (int)StaticFunctions.GetAttributeValue(node, "UPDATEUNSUCCESS", typeof(int), _Table[i].UnSuccessUpdate);

								_Table[i].Inserted = (int)StaticFunctions.GetAttributeValue(node, "INSERTED", typeof(int), _Table[i].Inserted);
								_Table[i].Updated = (int)StaticFunctions.GetAttributeValue(node, "UPDATED", typeof(int), _Table[i].Updated);

								// int.MinValue marks that no maximum was reported in this
								// response; the check below relies on it.
								_Table[i].MaxProgress = (int)StaticFunctions.GetAttributeValue(node, "MAXPROGRESS", typeof(int), int.MinValue);
								_Table[i].Position = (int)StaticFunctions.GetAttributeValue(node, "POSITION", typeof(int), _Table[i].Position);
								_Table[i].State = (int)StaticFunctions.GetAttributeValue(node, "STATE", typeof(int), 0);
								break;
								}
							}
						}

		

					//Iniciace dalsiho tasku
					EnumFinishState ef;
					if (!initRequest)
						{
						// Cursor + 1 is taken as the table now being imported. Once it reports a
						// maximum, its step opens with that maximum. The previous table's result
						// is passed along: UNDEFINED before the first table, SUCCESS if none of
						// its inserts or updates failed, otherwise WITHERRORS.
						if (_Table[this.Cursor + 1].MaxProgress != int.MinValue)
							{
							CurrentGuid = _Table[this.Cursor + 1].Guid;
							ef = EnumFinishState.UNDEFINED;
							if (this.Cursor > -1)
								{
								if (_Table[this.Cursor].UnSuccessInserted == 0 && _Table[this.Cursor].UnSuccessUpdate == 0)
									ef = EnumFinishState.SUCCESS;
								else
									ef = EnumFinishState.WITHERRORS;			
								}
							Next(_Table[this.Cursor + 1].ConfigName, _Table[this.Cursor + 1].MaxProgress, out _Cancel, ef);
							// Later events in the same request only report the current table's
							// Position as progress.
							initRequest = true;
							}
						}

					//Progress
					if (initRequest)
						Progress(_Table[_Cursor].Position, string.Empty, out _Cancel);
					}
				}
			}
		}
	}
