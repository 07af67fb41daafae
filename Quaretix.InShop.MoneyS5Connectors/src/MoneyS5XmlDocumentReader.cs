/*
 * Reads one import data set for the MoneyS5 connector and turns it into XML record nodes. Load
 * maps the file's base name to a configured exchange entity and read mode, records the transfer
 * start, and prepares the transform element and SQL parameters. RecordNodes then runs the entity's
 * SQL query, saves the raw and transformed XML under the log folder, and parses the transformed
 * output into a node list. A MyNodes helper built from that list serves single records through
 * getNode and frees them through releaseNode, while Release closes the import element on the
 * connector. Load must run first because the other members read the fields it sets, and
 * DocumentElement and RecordNodes cache their first result for the life of the reader.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Log;

namespace Quaretix.InShop.MoneyS5Connectors
{
	/// <summary>
	/// ImportXmlReader for MoneyS5
	/// Tento objekt nejprve získá předaná data z Entity/source
	/// Poté je pomocí transformátoru konvertuje do XML
	/// </summary>
	internal class MoneyS5XmlDocumentReader: IXmlInshopDocumentReader
	{
		private DBEngine _dbManager;

		private MoneyS5Connector _connector;

		/// <summary>
		/// Entity that Load found for the current file. It is null when the name matched no case or
		/// no configured entity, or when preparation failed; RecordNodes and Release then do
		/// nothing.
		/// </summary>
		private ExchangeEntity _entityTransfer;

		private Channel _myChannel;

		/// <summary>
		/// State returned by ExecuteImportElementBegin, set to Failed on any caught error and
		/// passed back to ExecuteImportElementEnd.
		/// </summary>
		private States _state;

		/// <summary>
		/// Base name of the loaded file without folder or extension. It is used both as the root
		/// element name and to match a transform's SourceDataFile.
		/// </summary>
		private string _filename;

		private XmlDocument _xmlDoc;

		/// <summary>
		/// Read mode chosen in Load, either taken from the connector's per-kind settings or fixed
		/// by the case. It selects the query variant and the outer Mode attribute.
		/// </summary>
		private Mode _modeDataRead;

		/// <summary>
		/// Load sets it to true for the bind files and to false only for CUSTOMER. Every other case
		/// leaves the previous value in place.
		/// </summary>
		private bool _isBind = false;

		//dataobjekty transformu
		private XmlElement _documentElement;

		/// <summary>
		/// Set by RecordNodes before any work starts, so a non-null value means a read was already
		/// attempted. It is returned when no transformed list was produced.
		/// </summary>
		private MyXmlNodeList _myNodelist;
		/// <summary>
		/// Child nodes of the transformed document's root. When set, RecordNodes returns this in
		/// preference to _myNodelist.
		/// </summary>
		private XmlNodeList _nodeList;

		/// <summary>
		/// Per-record helper built from _nodeList; getNode and releaseNode delegate to it.
		/// </summary>
		private MyNodes _myNodes;

		private TransformElement _myTransformElement;

		private System.Data.SqlClient.SqlParameter[] _sqlParametrs;

		/// <summary>
		/// Reset in Load and set for the kinds whose outer mode should report changes. getOuterMode
		/// reads it only for mirror modes and unknown modes.
		/// </summary>
		private bool _outerStateIsChange = false;

		private PrecompiledDataTransformElement _precompiledTranform;
		private MoneyS5SQLDataProvider _sqlProvider;

		/// <summary>
		/// Column count of the last queried table. It is used as the progress maximum when the
		/// transformer reports none.
		/// </summary>
		private int _hashCountForTransform = 0;

		/// <summary>
		/// When non-empty, this is written as the ImportType attribute on the root element. Load
		/// sets it to importdisabled for several kinds.
		/// </summary>
		private string _importType = string.Empty;

		public MoneyS5XmlDocumentReader(MoneyS5Connector connector)
		{
			_connector = connector;
			_entityTransfer = null;
			_myChannel = null;
			_state = States.Undefine;

			_filename = string.Empty;
			_xmlDoc = new XmlDocument();

			_modeDataRead = Mode.All;

			_documentElement = null;
			_myNodelist = null;
			_nodeList = null;
			_myNodes = null;

			_myTransformElement = null;

			_sqlParametrs = null;

			// The provider is fetched once here and later shared with MyNodes.
			_sqlProvider = _connector.getSqlDataProvider();
		}

		/// <summary>
		/// Builds the two query parameters from the connector's current LastTransfer and the
		/// provider's eShopGUID. Load calls it only after LastTransfer has been updated, so the
		/// parameter carries this transfer's baseline.
		/// </summary>
		public void CreateSqlParameters()
		{
			List<SqlParameter> paramlist = new List<SqlParameter>();

			paramlist.Add(new SqlParameter("@LastTransfer", _connector.LastTransfer));
			paramlist.Add(new SqlParameter("@eShopGUID", _sqlProvider.eShopGUID));

			_sqlParametrs = paramlist.ToArray();
		}

		private string getLastTransferParameterValue()
		{
			SqlParameter param = _sqlParametrs[0];

			if (param.SqlValue != DBNull.Value)
			{
				SqlDateTime stav = (SqlDateTime)param.SqlValue;
				return stav.Value.ToString("s");
			}

			return "";
		}

		#region IXmlInshopDocumentReader Members

		/// <summary>
		/// Vrací entitu ze které je nahráváno
		/// </summary>
		public ExchangeEntity CurrentTransferEntity
		{
			get { return this._entityTransfer; ; }
		}

		public event ProgressEventHandler OnProgress;

		/// <summary>
		/// Načte XML soubor s daty
		/// </summary>
		/// <param name="file">cesta k souboru</param>
		public void Load(string file)
		{
			// Takes the text between the last backslash (or slash) and the last dot as the entity key, so
			// "C:\data\PRODUCT.xml" gives "PRODUCT". A name without a dot makes j equal -1 and
			// Substring throws.
			int i = Math.Max(file.LastIndexOf('\\'), file.LastIndexOf('/')) + 1;
			int j = file.LastIndexOf('.');
			_filename = file.Substring(i, j - i);

			// Per-load flags are reset here, but _isBind is changed only by some cases below.
			_outerStateIsChange = false;
			_importType = string.Empty;

			string transformEntityName = string.Empty;
			// An unknown name leaves transformEntityName empty, so findEntity returns null and the
			// reader stays inactive for this file.
			switch (_filename)
			{
				case "CUSTOMER":
					transformEntityName = "ImportCustomer";
					_modeDataRead = _connector.ImportCustomer;
					_outerStateIsChange = true;
					_isBind = false;
					break;
				case "ORDER":
					transformEntityName = "ImportOrder";
					_modeDataRead = _connector.ImportOrder;
					_outerStateIsChange = true;
					_importType = "importdisabled";
					break;
				case "PRODUCT":
					transformEntityName = "ImportCatalogue";
					_modeDataRead = _connector.ImportProduct;
					break;
				case "PRODUCTFILES":
				case "PRODUCTIMAGES":
					_outerStateIsChange = true;
					_modeDataRead = _connector.ImportProduct;
					transformEntityName = "ImportCatalogue";
					_isBind = true;
					_importType = "importdisabled";
					break;
				case "INLEVELS":
				case "PRODUCTPROPERTYREFINEMENTS":
				case "PRODUCTTEXTS":
				case "PRICES":
					_modeDataRead = _connector.ImportProduct;
					transformEntityName = "ImportCatalogue";
					_isBind = true;
					_importType = "importdisabled";
					break;
				case "COUPLEDPRODUCT":
					transformEntityName = "ImportCatalogue";
					_modeDataRead = _connector.ImportProduct;
					_isBind = true;
					_importType = "importdisabled";
					break;
				case "STORESTATE":
				case "STORESTATES":
					transformEntityName = "ImportStoreState";
					_outerStateIsChange = true;
					// Store states always read only changes, whatever the connector's settings
					// are.
					_modeDataRead = Mode.OnlyChange;
					_importType = "importdisabled";
					break;
				case "PROPERTY":
				case "PROPERTYTEXTVALUE":
					transformEntityName = "ImportCatalogue";
					_modeDataRead = _connector.ImportProduct;
					break;
				case "LEVELS":
					transformEntityName = "ImportCategory";
					_outerStateIsChange = true;
					_modeDataRead = _connector.ImportProduct;
					break;
				case "CONVERT_CUSTOMER":
				case "CONVERT_PRODUCT":
				case "CONVERT_ORDER":
					transformEntityName = "Convert";
					// Conversion files always read everything in mirror mode.
					_modeDataRead = Mode.AllMirror;
					break;
				case "PRICELIST":
					transformEntityName = "ImportPriceList";
					_modeDataRead = Mode.OnlyChange;
					break;
				default:
					break;
			}

			_entityTransfer = findEntity(transformEntityName);
			if (_entityTransfer != null)
			{
				_myChannel = new Channel();
				_myChannel.Entites.Add(_entityTransfer);

				// hadSuccess is true only when the connector has no previous entity name recorded.
				bool hadSuccess = _connector.LastTransferEntitiesName == null;
				_state = _connector.ExecuteImportElementBegin(_myChannel, hadSuccess);

				LogManager.LogMessage(MessageType.Info, String.Format("TransformEntity: \"{0}\", ModeDataRead={1}", transformEntityName, _modeDataRead));

				try
				{
					// The transfer start and the LastTransfer baseline are reset only when the
					// entity differs from the previous file's. For example, PRODUCT followed by
					// PRICES both map to ImportCatalogue, so they share one start time and one
					// baseline.
					if (_connector.LastTransferEntitiesName == null || _connector.LastTransferEntitiesName != _entityTransfer.Name)
					{
						_connector.LastTransferEntitiesName = _entityTransfer.Name;
						_connector.LastTransferNow = (SqlDateTime)DateTime.Now;
						_connector.SetTransferStart(_connector.LastTransferEntitiesName, _connector.LastTransferNow);
						// Modes whose name contains WithFiles also record a separate start under
						// the entity name plus WF, and read their baseline from that key below.
						if (_modeDataRead.ToString().Contains("WithFiles")) _connector.SetTransferStart(_connector.LastTransferEntitiesName + "WF", _connector.LastTransferNow);
						if (_modeDataRead == Mode.OnlyChange || _modeDataRead == Mode.OnlyChangeWithFiles)
						{
							if (_modeDataRead.ToString().Contains("WithFiles"))
							{
								_connector.LastTransfer = _connector.getLastTransfer(_connector.GetDbEngine(),_connector, _connector.LastTransferEntitiesName +"WF");
							}
							else
							{
								_connector.LastTransfer = _connector.getLastTransfer(_connector.GetDbEngine(), _connector, _connector.LastTransferEntitiesName);
							}
						}
						else
						{
							// Modes that do not read only changes use the lowest SqlDateTime as
							// their baseline.
							_connector.LastTransfer = SqlDateTime.MinValue;
						}
					}

					// The mode is written onto the configured entity before the transform element
					// is prepared.
					_entityTransfer.Mode = _modeDataRead;

					_connector.DataTransformator.PrepareTransformElement(_entityTransfer, _connector.Configuration.Channels.Import.Locations);

					#region SQL And Transform

					// Can return null when no transfer element matches this file; RecordNodes then
					// yields an empty list.
					_myTransformElement = findInputTranformQuery();

					_precompiledTranform = _connector.DataTransformator.GeneratePreCompiledTranform(_myTransformElement);

					CreateSqlParameters();
					#endregion

				}
				catch (Exception E)
				{
					// Clearing the entity makes RecordNodes return an empty list and makes Release
					// skip ExecuteImportElementEnd. The failure is reported to the connector here
					// instead.
					_entityTransfer = null;
					_state = States.Failed;

					ActionsIdentifier action = ActionsIdentifier.Import;
					// SQL errors are reported as data-selection failures; anything else is
					// reported as a general import failure.
					if (E is SqlException)
						action = ActionsIdentifier.DataProviderSelectData;

					_connector.ExecuteImportElementFailed(action, _myChannel, E);
				}
			}
		}

		/// <summary>
		/// Case-sensitive, culture-aware comparison against the configured import entities. Returns
		/// the first match, or null for an empty name or when nothing matches.
		/// </summary>
		private ExchangeEntity findEntity(string EntitesName)
		{

			if (!string.IsNullOrEmpty(EntitesName))
			{
				foreach (ExchangeEntity entiti in _connector.Configuration.Channels.Import.Entites)
				{
					if (String.Compare(entiti.Name, EntitesName) == 0)
					{
						return entiti;
					}
				}
			}

			return null;
		}


		/// <summary>
		/// Pokud si žádáme o nový dokument musíme mu ho vytvořit a naplnit konstatními atributy
		/// </summary>
		public XmlElement DocumentElement
		{
			// Built once on first access and then cached, so its name and attributes reflect the
			// Load that preceded that access. For example, PRODUCTIMAGES with the connector's
			// product mode set to All gives Mode="bind" plus ImportType="importdisabled".
			get
			{
				if (_documentElement == null)
				{
					_documentElement = _xmlDoc.CreateElement(_filename);
					XmlAttribute modeAttr = _xmlDoc.CreateAttribute("Mode");
					string newMode = getOuterMode();
					modeAttr.Value = newMode;
					_documentElement.Attributes.Append(modeAttr);

					if (!string.IsNullOrEmpty(_importType))
					{
						XmlAttribute importTypeAttr = _xmlDoc.CreateAttribute("ImportType");
						importTypeAttr.Value = _importType;
						_documentElement.Attributes.Append(importTypeAttr);
					}
				}

				return _documentElement;
			}
		}

		/// <summary>
		/// Maps the read mode and flags to the outer mode text. Mirror modes follow the change
		/// flag: for instance, with _outerStateIsChange true a mirror read gives changes, or
		/// bind_changes when binding. All modes always give all or bind, and OnlyChange modes
		/// always give changes or bind_changes.
		/// </summary>
		private string getOuterMode()
		{
			string OuterMode = string.Empty;
			switch (_modeDataRead)
			{
				case Mode.AllMirror:
				case Mode.OnlyChangeMirror:
					if (_isBind)
					{
						OuterMode = "bind";
						if (this._outerStateIsChange == true) OuterMode = "bind_changes";
					}
					else
					{
						OuterMode = "all";
						if (this._outerStateIsChange == true) OuterMode = "changes";
					}

					break;
				case Mode.All:
				case Mode.AllWithFiles:
					if (_isBind)
					{
						OuterMode = "bind";
					}
					else
					{
						OuterMode = "all";
					}
					break;
				case Mode.OnlyChange:
				case Mode.OnlyChangeWithFiles:
					if (_isBind) OuterMode = "bind_changes";
					else OuterMode = "changes";
					break;
				// Any other mode gives an empty string unless the change flag is set.
				default:
					OuterMode = "";
					if (_outerStateIsChange == true) OuterMode = "changes";
					break;
			}

			return OuterMode;
		}

		/// <summary>
		/// Returns the first transfer element whose SourceDataFile equals the file name exactly and
		/// whose input query, column table and query text are all present; otherwise returns null.
		/// Every transfer element is cast to TransformElement.
		/// </summary>
		private TransformElement findInputTranformQuery()
		{
			TransformElement transformQueryResult = null;
			if (_entityTransfer != null)
				if (_entityTransfer.TransferElements != null)
					foreach (Transfer iTransfer in _entityTransfer.TransferElements)
					{
						TransformElement iTransformElement = (TransformElement)iTransfer;
						if (!String.IsNullOrEmpty(iTransformElement.SourceDataFile) && String.Compare(iTransformElement.SourceDataFile, _filename) == 0)
						{
							if (iTransformElement.InputQuery != null && iTransformElement.InputQuery.ColumnHashTable != null && iTransformElement.InputQuery.Query != null)
							{
								transformQueryResult = iTransformElement;
								break;
							}
						}
					}

			return transformQueryResult;
		}

		/// <summary>
		/// Sends a status-only progress event with position -1, maximum 0, and the text prefixed
		/// with "MS5: ".
		/// </summary>
		private void ReportStatus(string status)
		{
			if (OnProgress != null)
			{
				ProgressEventArgs e = new ProgressEventArgs(-1, 0, "MS5: " + status);
				this.OnProgress(this, e);
			}
		}

		/// <summary>
		/// Vrátí seznam záznamů v XML, které se získají z poskytnutého dataSetu
		/// </summary>
		public XmlNodeList RecordNodes
		{
			// The whole read runs only on the first access. Later calls return the cached list,
			// even after a failure, because _myNodelist is assigned before the work starts.
			get
			{
				if (_myNodelist == null)
				{
					try
					{
						_myNodelist = new MyXmlNodeList();

						if (_entityTransfer != null)
						{
							#region SQL And Transform
							if (_myTransformElement != null)
							{
								// The mode-specific query is preferred; an empty result falls back
								// to the default Query text.
								string query = _myTransformElement.InputQuery.getQuery(_modeDataRead);
								if (string.IsNullOrEmpty(query))
								{
									query = _myTransformElement.InputQuery.Query;
								}
																
								// ColumnHashTable is the single format argument here, whereas the
								// per-record command in createMyNodes uses Column.
								string query2 = String.Format(query, _myTransformElement.InputQuery.ColumnHashTable);

								ReportStatus("opening list");
								SQLObjectTable table = _sqlProvider.CreateObjTableAsArrayOfOneArgument(query2, _sqlParametrs);

								// A table with no columns counts as no data. The message is a
								// warning for PRODUCT or CUSTOMER in the four listed modes, and
								// info otherwise.
								if (table.Columns.Count == 0 && !string.IsNullOrEmpty(query2))
								{
									if ((_modeDataRead == Mode.AllMirror || _modeDataRead == Mode.All || _modeDataRead == Mode.OnlyChangeMirror || _modeDataRead == Mode.AllWithFiles)
										&& (((Transform)_myTransformElement).SourceDataFile.ToUpper() == "PRODUCT" || ((Transform)_myTransformElement).SourceDataFile.ToUpper() == "CUSTOMER"))
										LogManager.LogMessage(MessageType.Warning, String.Format("Dotaz na {0} nevrací žádná data.", ((Transform)_myTransformElement).SourceDataFile));
									else LogManager.LogMessage(MessageType.Info, String.Format("Dotaz na {0} nevrací žádná data.", ((Transform)_myTransformElement).SourceDataFile));
								}

								string lastTransferParameterValue = getLastTransferParameterValue();
								// Set after the query has run: a declaration of @LastTransfer with
								// its text value is put in front of the query before the table is
								// serialized.
								table.CommandText = "Declare @LastTransfer='" + lastTransferParameterValue + "';\n" + query2;
								MemoryStream source = table.Save();

								// The serialized source goes to SourceFiles under the log folder
								// as List- plus the source file name plus .xml. A failed write
								// only yields an empty path.
								string fileName = saveXmlNodeToFile(source, "SourceFiles", "List-", ((Transform)_myTransformElement).SourceDataFile, 0, null);

								MemoryStream target = null;
								ReportStatus("starting transform list");
								// The handler is attached only while the transform runs and is
								// removed in finally. Removing a new delegate works because
								// delegates to the same method and target compare equal.
								_connector.DataTransformator.TransformProgress += new ProgressEventHandler(DataTransformator_TransformProgress);
								try
								{
									_hashCountForTransform = table.Columns.Count;
									target = _connector.DataTransformator.TransformStream(true, source, _myTransformElement, _myTransformElement.InputQuery.Route, true);
								}
								finally
								{
									_connector.DataTransformator.TransformProgress -= new ProgressEventHandler(DataTransformator_TransformProgress);
								}

								if (target != null)
								{
									string fileName2 = saveXmlNodeToFile(target, "TargetFiles", "List-", ((Transform)_myTransformElement).SourceDataFile, 0, null);

									// The root's children of the transformed document become the
									// records, and MyNodes is built over them.
									_nodeList = getNodeListFromStream(target);
									createMyNodes(_nodeList, _myTransformElement);


									ReportStatus("data prepared");

									// Columns exist but the transform produced no records; the
									// same warning/info split applies, and the logged count is the
									// column count.
									if (table.Columns.Count > 0 && _nodeList.Count == 0)
									{
										if ((_modeDataRead == Mode.AllMirror || _modeDataRead == Mode.All || _modeDataRead == Mode.OnlyChangeMirror || _modeDataRead == Mode.AllWithFiles)
											&& (((Transform)_myTransformElement).SourceDataFile.ToUpper() == "PRODUCT" || ((Transform)_myTransformElement).SourceDataFile.ToUpper() == "CUSTOMER"))
											LogManager.LogMessage(MessageType.Warning, String.Format("Dotaz na {0} vrací {1} záznamů, ale po transformaci je seznam prázdný.", ((Transform)_myTransformElement).SourceDataFile, table.Columns.Count.ToString()));
										else LogManager.LogMessage(MessageType.Info, String.Format("Dotaz na {0} vrací {1} záznamů, ale po transformaci je seznam prázdný.", ((Transform)_myTransformElement).SourceDataFile, table.Columns.Count.ToString()));
									}
								}

							}
							#endregion // SQL And Transform
						}
					}
					catch (Exception ex)
					{
						// Reports the failure, ends the import element with state Failed, and
						// rethrows to the caller.
						_state = States.Failed;
						ActionsIdentifier action = ActionsIdentifier.Import;
						if (ex is SqlException)
						{
							action = ActionsIdentifier.DataProviderSelectData;
						}

						_connector.ExecuteImportElementFailed(action, _myChannel, ex);

						bool rethrow = true;
						if (rethrow)
						{
							_connector.ExecuteImportElementEnd(_myChannel, _state);
							throw;
						}
						else
						{
							_myNodelist = new MyXmlNodeList();
						}
					}
				}

				// The transformed list is returned when one was produced; otherwise the
				// MyXmlNodeList created above is returned.
				if (_nodeList != null)
					return _nodeList;
				else
					return _myNodelist;
			}
		}

		/// <summary>
		/// Forwards transformer progress with this reader as sender. A string UserState becomes the
		/// message, and a non-positive maximum is replaced by the column count, e.g. MaxCount 0
		/// with 12 columns reports a maximum of 12.
		/// </summary>
		private void DataTransformator_TransformProgress(object sender, ProgressEventArgs e)
		{
			if (OnProgress != null)
			{
				int position = e.ProgressPercentage;
				int max = e.MaxCount;
				if (max <= 0) max = _hashCountForTransform;
				string msg = "MS5: transform list";
				if (e.UserState is string) msg = e.UserState as string;
				ProgressEventArgs ev = new ProgressEventArgs(position, max, msg);
				this.OnProgress(this, ev);
			}
		}

		/// <summary>
		/// Vrací uzel zpracovaného dokumentu na daném indexu
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public XmlNode getNode(int index)
		{
			System.Xml.XmlNode xmlNode = null;
			if (_myNodes != null)
			{
				SQLObjectTable table = null;
				try
				{
					xmlNode = _myNodes.getMyNode(index);
				}
				catch (Exception ex)
				{
					if (table != null)
					{
						using (MemoryStream mS5 = table.Save())
						{
							mS5.Seek(0, SeekOrigin.Begin);

							System.IO.StreamReader reader = new System.IO.StreamReader(mS5);
							LogManager.TransformMessage(Quaretix.InShop.DataConnectors.Log.MessageType.Error, String.Format("Input SqlObj: {0}", reader.ReadToEnd()));
						}
					}
					else
					{
						LogManager.TransformMessage(Quaretix.InShop.DataConnectors.Log.MessageType.Error, String.Format("Failed to load HashNode: {0}", _myNodes.getHashNode(index)));
					}
					
					ActionsIdentifier action = ActionsIdentifier.Import;
					if (ex is SqlException)
						action = ActionsIdentifier.DataProviderSelectData;

					_state = States.Failed;

					_connector.ExecuteImportElementFailed(action, _myChannel, ex);

					bool throwException = false;
					if (ex is EXmlInshopDocumentReader && (ex as EXmlInshopDocumentReader).breakOnError)
					{
						throwException = true;
					}

					if (throwException)
					{
						_connector.ExecuteImportElementEnd(_myChannel, _state);
					}
					throw;
				}

			}

			return xmlNode;
		}

		/// <summary>
		/// Dobrovolně může dát signál readeru k odstranění daného bufferu, tím ho uvolní z paměti
		/// </summary>
		/// <param name="index"></param>
		public void releaseNode(int index)
		{
			if (_myNodes != null)
			{
				_myNodes.deleteMyNode(index);
			}
		}

		/// <summary>
		/// Releases MyNodes and ends the import element with the current state. Nothing is done
		/// when Load found no entity or cleared it after a failure.
		/// </summary>
		public void Release()
		{
			if (_entityTransfer != null)
			{
				if (_myNodes != null)
				{
					_myNodes.Release();
				}

				_connector.ExecuteImportElementEnd(_myChannel, _state);

			}
		}
		#endregion
		#region Privátní metody 

		/// <summary>
		/// Builds the file name as prefix plus name, adding -index when index is nonzero and
		/// -uniqueID when one is given. For example, ("List-", "PRODUCT", 0, null) gives
		/// List-PRODUCT.xml in the log folder's subfolder, which is created if missing. Any
		/// exception yields an empty string instead of a path.
		/// </summary>
		private string saveXmlNodeToFile(MemoryStream stream, string dir, string namePrefix, string name, int index, string uniqueID)
		{
			try
			{
				if (namePrefix == null)
					namePrefix = String.Empty;

				string fileName = namePrefix + name;
				if (index != 0)
					fileName = fileName + "-" + index.ToString();
				if (!String.IsNullOrEmpty(uniqueID))
					fileName = fileName + "-" + uniqueID;
				fileName += ".xml";
				string folderName = Path.Combine(_connector.Configuration.LogService.CurrentFolder, dir);
				string FullPath = Path.Combine(folderName, fileName);
				string folderName2 = Path.GetDirectoryName(FullPath);
				if (!Directory.Exists(folderName2))
					Directory.CreateDirectory(folderName2);

				// Copies the stream from its start in 256-byte chunks until Read returns 0.
				const int bufferSize = 256 * 1;
				Byte[] Buffer = new Byte[bufferSize];
				stream.Seek(0, SeekOrigin.Begin);
				using (FileStream target = new FileStream(FullPath, FileMode.Create))
				{
					int pos = 0;
					int recivedSize = bufferSize;
					int matchBufferSize = 0;
					while ((matchBufferSize = stream.Read(Buffer, pos, recivedSize)) > 0)
					{
						target.Write(Buffer, 0, matchBufferSize);
					}
				}

				return FullPath;
			}
			catch (Exception)
			{

			}

			return string.Empty;
		}

		/// <summary>
		/// Hands MyNodes everything it needs for per-record work: provider, parameters,
		/// transformer, precompiled transform, mode, transform element and connector. Its progress
		/// is forwarded through this reader.
		/// </summary>
		private void createMyNodes(XmlNodeList nodeList, TransformElement transformElement)
		{
			_myNodes = new MyNodes(nodeList);
			_myNodes.OnProgress += new ProgressEventHandler(_myNodes_OnProgress);
			_myNodes.SqlProvider = _sqlProvider;
			_myNodes.SqlParametrs = _sqlParametrs;
			_myNodes.DataTransformator = _connector.DataTransformator;
			_myNodes.PrecompiledTransform = _precompiledTranform;
			_myNodes.ModeDataRead = _modeDataRead;
			_myNodes.TransformElement = transformElement;
			_myNodes.DataConnector = _connector;

			string query = transformElement.InputQuery.getQuery(_modeDataRead);
			if (string.IsNullOrEmpty(query))
			{
				query = transformElement.InputQuery.Query;
			}
			// Same mode-first query choice as RecordNodes, but formatted with InputQuery.Column.
			_myNodes.SqlCommand = String.Format(query, transformElement.InputQuery.Column);
		}

		/// <summary>
		/// Re-raises MyNodes progress as this reader's event, changing only the sender.
		/// </summary>
		private void _myNodes_OnProgress(object sender, ProgressEventArgs e)
		{
			if (OnProgress != null)
			{
				this.OnProgress(this, e);
			}
		}

		/// <summary>
		/// Z paměti (streamu) se sestaví document s XML, a následně vrací potomky dokumentu, kteří jsou jak záznamy
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		private XmlNodeList getNodeListFromStream(MemoryStream stream)
		{
			stream.Seek(0, SeekOrigin.Begin);
			{
				XmlDocument document = new XmlDocument();
				document.Load(stream);

				return document.DocumentElement.ChildNodes;
			}
		}

		#endregion
	}

	/// <summary>
	/// XmlNodeList over a replaceable List&lt;XmlNode&gt;. Item uses the list indexer, so an
	/// out-of-range index throws rather than returning null.
	/// </summary>
	public class MyXmlNodeList : System.Xml.XmlNodeList
	{
		private System.Collections.Generic.List<System.Xml.XmlNode> _list;

		public MyXmlNodeList()
		{
			_list = new List<XmlNode>();
		}
		public override int Count
		{
			get
			{
				return _list.Count;
			}
		}

		public override System.Collections.IEnumerator GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		public override System.Xml.XmlNode Item(int index)
		{
			return _list[index];
		}

		/// <summary>
		/// Exposes the backing list itself, so additions made through it show up in Count and
		/// enumeration; setting it replaces the list.
		/// </summary>
		public System.Collections.Generic.List<System.Xml.XmlNode> MyXmlList
		{
			get
			{
				return _list;
			}
			set
			{
				_list = value;
			}
		}
	}
}
