/*
 * Reads object headers from an import XML document and turns them lazily into business objects by
 * external ID. ReadObjectInfo must run first: it walks the record elements, skips comments and
 * elements without a UniqueID attribute, and keeps one header per distinct ID, merging the
 * children of later duplicates into the first one. It then sizes the object cache to the number of
 * distinct IDs. GetObject loads an object from BusinessCore the first time an index is asked for
 * and keeps it, Count reports the headers, and Collection is always null.
 */
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.General;


namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Reader pro textove ID.
	/// </summary>
	public class ChangeItemReader : IObjectReader, IImportItems
	{
		#region Udalosti
		/// <summary>
		/// Udalost vyvolavana pri cteni externich identit z databaze.
		/// </summary>
		public event ReadIdentities OnReadIdentities;
		#endregion

		#region Promenne
		//pro pristup k datum
		private int _ISObjectType;
		private List<DefaultProps> _DefaultProps = null;

		private List<BaseObjectInfo> _ObjectInfos = new List<BaseObjectInfo>();
		/// <summary>
		/// Maps each external ID to its header and catches duplicates, while _ObjectInfos keeps
		/// first-seen order, which is the index GetObject uses.
		/// </summary>
		private Hashtable _IDs = new Hashtable();

		BusinessCore _BusinessCore;
		ISObjectType _ObjectType;

		XmlDocument _document;//kvuli XML
		#endregion

		#region Properties
		#region Properties IConnectorReader
		/// <summary>
		/// Kolekce se pro tento reader nepouziva, vraci vzdy null.
		/// </summary>
		public Quaretix.InShop.BusinessLayer.BasicCollection Collection
		{
			get { return null; }
		}

		/// <summary>
		/// Pro specifikaci cteni
		/// </summary>
		public List<DefaultProps> DefaultProps
		{
			get { return _DefaultProps; }
			set { _DefaultProps = value; }
		}
		#endregion

		#region Properties IObjectReader
		/// <summary>
		/// Vyxportovane ObjectInfo
		/// </summary>
		public List<BaseObjectInfo> BaseObjectInfos
		{
			get { return _ObjectInfos; }
		}

		/// <summary>
		/// Metoda pro tento reader nic neprovadi.
		/// </summary>
		public void ClearItemFromMemory(int index)
		{
		}
		#endregion
		#endregion

		#region IObjecteReader

		public Hashtable IDs
		{
			get { return _IDs; }
		}

		BusinessLayer.BaseBusinessObject IObjectReader.GetObject(int index)
		{
			// The objects array stays null until ReadObjectInfo runs, so calling this earlier
			// throws. A null result from the lookup is stored as null and looked up again on the
			// next call.
			if (objects[index] == null)
				objects[index] = _BusinessCore.GetISObjectByExternalID(_ObjectType, this.BaseObjectInfos[index].ExternalID);

			return objects[index];
		}

		#region Promenne
		BaseBusinessObject[] objects = null;
		#endregion
		#endregion

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="ISObjectType"></param>
		/// <param name="inBusinessCore"></param>
		/// <param name="document"></param>
		public ChangeItemReader(int ISObjectType, BusinessCore inBusinessCore, XmlDocument document)
		{
			_ISObjectType = ISObjectType;
			_BusinessCore = inBusinessCore;
			_document = document;

			// The type number is resolved to an ISObjectType once here, so each later lookup by
			// external ID can reuse it.
			_ObjectType = _BusinessCore.GetISObjectType(_ISObjectType);
		}

		/// <summary>
		/// Metoda cte informace o objektech.
		/// </summary>
		public void ReadObjectInfo()
		{
			// A document that is an XmlDocumentHolder goes to the index-based path, where headers
			// refer to records by their position in RecordNodes and do not hold the nodes.
			if (_document is XmlDocumentHolder)
				ReadObjectInfo(_document as XmlDocumentHolder);
			else
				ReadObjectInfo(_document);
		}

		/// <summary>
		/// Metoda cte informace o objektech.
		/// </summary>
		/// <param name="document">Dokument</param>
		private void ReadObjectInfo(XmlDocument document)
		{
			foreach (XmlNode node in document.DocumentElement.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Comment) continue;

				string externalID = StaticFunctions.GetAttributeValue(node, "UniqueID", string.Empty);

				// Only when id entered, do processing (otherwise ignore)
				if (externalID != string.Empty)
				{
					// Create informational object about object
					BaseObjectInfo info = new BaseObjectInfo();
					info.ExternalID = externalID;
					info.Node = node;
					// A missing VersionID attribute gives version 0.
					info.Version = (int)StaticFunctions.GetAttributeValue(node, "VersionID", typeof(int), 0);

					// And append it to our list
					if (!_IDs.ContainsKey(info.ExternalID))
					{
						_IDs.Add(info.ExternalID, info);
						_ObjectInfos.Add(info);
					}
					else
					{
						// For example, two records that both have UniqueID "A" give one header;
						// the second record's children are cloned onto the first node, and its
						// VersionID is ignored.
						BaseObjectInfo existingInfo = _IDs[info.ExternalID] as BaseObjectInfo;

						foreach (XmlNode chNode in node.ChildNodes)
						{
							var clone = chNode.CloneNode(true);
							existingInfo.Node.AppendChild(clone);
						}
					}
				}
			}

			// IDs and _ObjectInfos always grow together, so this size equals Count and every valid
			// GetObject index has a slot.
			objects = new BaseBusinessObject[IDs.Count];
		}

		/// <summary>
		/// Metoda cte informace o objektech.
		/// </summary>
		/// <param name="document">Dokument</param>
		private void ReadObjectInfo(XmlDocumentHolder document)
		{
			int index = -1;
			foreach (XmlNode node in document.RecordNodes)
			{
				// The index goes up before the comment check, so it keeps matching the node's
				// position in RecordNodes, which the holder uses to find and release the node.
				index++;

				if (node.NodeType == XmlNodeType.Comment) continue;

				string externalID = StaticFunctions.GetAttributeValue(node, "UniqueID", string.Empty);

				// Only when id entered, do processing (otherwise ignore)
				if (externalID != string.Empty)
				{
					// Create informational object about object
					BaseXmlObjectInfo info = new BaseXmlObjectInfo(document, index);
					info.ExternalID = externalID;

					info.Version = (int)StaticFunctions.GetAttributeValue(node, "VersionID", typeof(int), 0);

					// And append it to our list
					if (!_IDs.ContainsKey(info.ExternalID))
					{
						_IDs.Add(info.ExternalID, info);
						_ObjectInfos.Add(info);
					}
					else
					{
						// In this path existingInfo is a BaseXmlObjectInfo, so its Node is built
						// through the holder from the indexes it has recorded.
						BaseObjectInfo existingInfo = _IDs[info.ExternalID] as BaseObjectInfo;

						foreach (XmlNode chNode in node.ChildNodes)
						{
							var clone = chNode.CloneNode(true);
							existingInfo.Node.AppendChild(clone);
						}
					}
				}
			}

			objects = new BaseBusinessObject[IDs.Count];
		}

		#region IObjecteReader

		int IObjectReader.Count
		{
			get { return _ObjectInfos.Count; }
		}

		void IObjectReader.ChangeExchangeConfig(Exporter.ExportConfigEventArgs args)
		{
			//not implemented for this reader
		}

		#endregion
	}
}
