/*
 * Holds the header of one record read from XML: its external ID, its version and the XML node that
 * carries its data. The base class keeps the node directly, AddNode merges deep copies of another
 * record's children into it, and releaseNode detaches the node from its parent. BaseXmlObjectInfo
 * instead keeps indexes into an XmlDocumentHolder, resolves them when Node is read and releases
 * each one through the holder. BaseObjectDataInfo pairs a header with an ISObjectBase, copying the
 * node and the ID from an existing header.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Zakladni trida pro hlavicku objektu z XML
	/// </summary>
	public class BaseObjectInfo
	{
		private XmlNode _xmlNode;

		/// <summary>
		/// externi ID objektu
		/// </summary>
		public virtual string ExternalID { get; set; }
		/// <summary>
		/// verze objektu v ext. systemu
		/// </summary>
		public int Version;

		/// <summary>
		/// Prirazeny XmlNode
		/// </summary>
		public virtual XmlNode Node
		{
			get { return _xmlNode; }
			set { _xmlNode = value; }
		}

		/// <summary>
		/// Appends copies of the child nodes of the given node to the assigned Node.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="index"></param>
		public virtual void AddNode(XmlNode node, int index)
		{
			// The index argument is ignored here. Each child is deep-cloned, so the source keeps
			// its children and the ChildNodes enumeration stays unchanged while the loop runs. A
			// clone keeps its owner document, so the source must belong to the same document as
			// Node.
			foreach (XmlNode nd in node.ChildNodes)
			{
				var clone = nd.CloneNode(true);
				_xmlNode.AppendChild(clone);
			}
		}

		/// <summary>
		/// Maze pripojeny uzel
		/// </summary>
		internal virtual void releaseNode()
		{
			// A second call does nothing, because Node is already null after the first.
			if (this.Node != null)
			{
				if (this.Node.ParentNode != null)
					this.Node.ParentNode.RemoveChild(this.Node);
				this.Node = null;
			}
		}

	}//BaseInfo

	/// <summary>
	/// Trida pro hlavicku objektu, získana pomoci XPath
	/// </summary>
	public class BaseXmlObjectInfo : BaseObjectInfo
	{
		private XmlDocumentHolder _doc;

		private int _nodeIndex = -1;
		/// <summary>
		/// The first index is the record's own node, and any later ones come from AddNode for
		/// duplicate records.
		/// </summary>
		private List<int> _nodeIndexes = new List<int>();

		/// <summary>
		/// create object
		/// </summary>
		/// <param name="document"></param>
		/// <param name="nodeIndex"></param>
		public BaseXmlObjectInfo(XmlDocumentHolder document, int nodeIndex)
		{
			_doc = document;
			_nodeIndexes.Add(nodeIndex);
		}

		/// <summary>
		/// externe ID objektu
		/// </summary>
		public override string ExternalID
		{
			get
			{
				return base.ExternalID;
			}
			set
			{
				base.ExternalID = value;
			}
		}

		/// <summary>
		/// Uzel objektu
		/// </summary>
		public override XmlNode Node
		{
			get
			{
				XmlNode ret = null;

				// With no indexes the result is null. For example, with indexes [3, 7] the getter
				// returns node 3 with imported copies of node 7's children appended.
				if (_nodeIndexes.Count > 0)
				{
					ret = _doc.getNode(_nodeIndexes[0]);
				}

				for (int i = 1; i < _nodeIndexes.Count; i++)
				{
					XmlNode destNode = _doc.getNode(_nodeIndexes[i]);

					// append elemnets from all other documents, clone them, don't remove them as we will not be able to insert the same element to the other document
					foreach (XmlNode child in destNode)
					{
						var clone = ret.OwnerDocument.ImportNode(child, true);
						ret.AppendChild(clone);
					}
				}

				return ret;
			}
			set
			{
				// The setter writes only the base field, while the getter builds its result from
				// the holder indexes alone.
				base.Node = value;
			}
		}

		/// <summary>
		/// Release xml node
		/// </summary>
		internal override void releaseNode()
		{
			// Every recorded index is released in the holder and then the list is emptied, so a
			// second call finds no indexes and does nothing.
			if (this._nodeIndexes.Count > 0)
			{
				foreach (int nodeIndex in this._nodeIndexes)
				{
					_doc.releaseNode(nodeIndex);
				}

				base.Node = null;
				this._nodeIndexes.Clear();
			}
		}

		/// <summary>
		/// Only the index is recorded and the node argument is not used; the merge happens later,
		/// inside the Node getter.
		/// </summary>
		public override void AddNode(XmlNode node, int index)
		{
			_nodeIndexes.Add(index);
		}
	}

	/// <summary>
	/// Trida pro objekt novych dat
	/// </summary>
	public class BaseObjectDataInfo : BaseObjectInfo
	{
		private Quaretix.InShop.BusinessLayer.ISObjectBase _ISObjectBase;
		/// <summary>
		/// Priradeny ISObjectBase
		/// </summary>
		public Quaretix.InShop.BusinessLayer.ISObjectBase ISObjectBase
		{
			get { return _ISObjectBase; }
			private set { _ISObjectBase = value; }
		}

		/// <summary>
		/// Vytvořen z objektu
		/// </summary>
		/// <param name="source"></param>
		/// <param name="isObjectBase"></param>
		public BaseObjectDataInfo(BaseObjectInfo source, Quaretix.InShop.BusinessLayer.ISObjectBase isObjectBase)
		{
			_ISObjectBase = isObjectBase;
			// If the source is a BaseXmlObjectInfo, reading its Node here runs its merge of the
			// indexed records.
			this.Node = source.Node;
			this.ExternalID = source.ExternalID;
		}
	}
}
