// Stand-in for GotDotNet.XPath.XPathReader, outside code that no package registry serves.
// Only what its callers use (Quaretix.InShop.DataConnectors LogProtocol.LoadHeader,
// Quaretix.InShop.DataExchange XmlDocumentReader, MoneyXslExtension): a forward-only reader over a
// file that stops on the nodes matching an absolute path of element steps ("name" or "*"), the last
// step optionally an attribute ("@name"). Written from those callers.
using System;
using System.Collections.Generic;
using System.Xml;

namespace GotDotNet.XPath
{
	/// <summary>
	/// Forward-only reader that reads on until its node matches the path given to the constructor.
	/// Every other member reads the underlying XmlReader.
	/// </summary>
	public class XPathReader : XmlReader
	{
		private readonly XmlReader _reader;
		private readonly string[] _steps;
		private readonly string _attribute;
		// names of the open elements from the root down to the current node
		private readonly List<string> _path = new List<string>();
		private bool _onMatchedAttribute;

		public XPathReader(string fileName, string xpath)
			: this(fileName, xpath, new XmlReaderSettings())
		{
		}

		public XPathReader(string fileName, string xpath, XmlReaderSettings settings)
		{
			if (xpath == null || !xpath.StartsWith("/"))
				throw new ArgumentException("Only absolute paths are supported: " + xpath, "xpath");
			List<string> steps = new List<string>(xpath.Substring(1).Split('/'));
			string last = steps[steps.Count - 1];
			if (last.StartsWith("@"))
			{
				_attribute = last.Substring(1);
				steps.RemoveAt(steps.Count - 1);
			}
			_steps = steps.ToArray();
			_reader = XmlReader.Create(fileName, settings);
		}

		/// <summary>
		/// Reads on until the reader stands on a node matching the path; false at the end of the file.
		/// The node the reader stands on counts when <paramref name="skipCurrent"/> is false (after
		/// ReadOuterXml the reader already stands on the next sibling); a matched attribute never
		/// counts twice.
		/// </summary>
		public bool ReadUntilMatch(bool skipCurrent)
		{
			if (_onMatchedAttribute)
			{
				_reader.MoveToElement();
				_onMatchedAttribute = false;
				skipCurrent = true;
			}
			if (!skipCurrent && IsMatch())
				return true;
			while (Read())
			{
				if (IsMatch())
					return true;
			}
			return false;
		}

		private bool IsMatch()
		{
			if (_reader.NodeType != XmlNodeType.Element || _path.Count != _steps.Length)
				return false;
			for (int i = 0; i < _steps.Length; i++)
			{
				if (_steps[i] != "*" && _steps[i] != _path[i])
					return false;
			}
			if (_attribute == null)
				return true;
			if (_reader.MoveToAttribute(_attribute))
			{
				_onMatchedAttribute = true;
				return true;
			}
			return false;
		}

		/// <summary>Keeps the names of the open elements in step with the underlying reader.</summary>
		public override bool Read()
		{
			_onMatchedAttribute = false;
			if (!_reader.Read())
				return false;
			if (_reader.NodeType == XmlNodeType.Element)
			{
				while (_path.Count > _reader.Depth)
					_path.RemoveAt(_path.Count - 1);
				_path.Add(_reader.LocalName);
			}
			return true;
		}

		#region XmlReader members read from the underlying reader
		public override int AttributeCount { get { return _reader.AttributeCount; } }
		public override string BaseURI { get { return _reader.BaseURI; } }
		public override int Depth { get { return _reader.Depth; } }
		public override bool EOF { get { return _reader.EOF; } }
		public override bool HasValue { get { return _reader.HasValue; } }
		public override bool IsEmptyElement { get { return _reader.IsEmptyElement; } }
		public override string LocalName { get { return _reader.LocalName; } }
		public override string Name { get { return _reader.Name; } }
		public override string NamespaceURI { get { return _reader.NamespaceURI; } }
		public override XmlNameTable NameTable { get { return _reader.NameTable; } }
		public override XmlNodeType NodeType { get { return _reader.NodeType; } }
		public override string Prefix { get { return _reader.Prefix; } }
		public override ReadState ReadState { get { return _reader.ReadState; } }
		public override string Value { get { return _reader.Value; } }
		public override string GetAttribute(int i) { return _reader.GetAttribute(i); }
		public override string GetAttribute(string name) { return _reader.GetAttribute(name); }
		public override string GetAttribute(string name, string namespaceURI) { return _reader.GetAttribute(name, namespaceURI); }
		public override string LookupNamespace(string prefix) { return _reader.LookupNamespace(prefix); }
		public override bool MoveToAttribute(string name) { return _reader.MoveToAttribute(name); }
		public override bool MoveToAttribute(string name, string ns) { return _reader.MoveToAttribute(name, ns); }
		public override void MoveToAttribute(int i) { _reader.MoveToAttribute(i); }
		public override bool MoveToElement() { return _reader.MoveToElement(); }
		public override bool MoveToFirstAttribute() { return _reader.MoveToFirstAttribute(); }
		public override bool MoveToNextAttribute() { return _reader.MoveToNextAttribute(); }
		public override bool ReadAttributeValue() { return _reader.ReadAttributeValue(); }
		public override void ResolveEntity() { _reader.ResolveEntity(); }
		public override void Close() { _reader.Close(); }
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_reader.Dispose();
			base.Dispose(disposing);
		}
	}
}
