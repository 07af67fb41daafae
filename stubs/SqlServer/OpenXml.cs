// Stand-in for Microsoft SQL Server: XML documents prepared by sp_xml_preparedocument (kept per
// session under their handle until sp_xml_removedocument) and OPENXML(@hDoc, 'rowpattern', flags)
// WITH (column type ['colpattern'], ...) | WITH table as a table source: one row per node the row
// pattern selects, each column mapped by its column pattern, else by the flags (1 attributes,
// 2 subelements, 3 attributes then subelements).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
	/// <summary>A document of sp_xml_preparedocument with the namespace prefixes its third argument declares.</summary>
	sealed class XmlHandle
	{
		public XmlDocument Document;
		public XmlNamespaceManager Namespaces;
	}

	sealed partial class Session
	{
		readonly Dictionary<int, XmlHandle> xmlDocuments = new Dictionary<int, XmlHandle>();
		int lastXmlHandle;

		/// <summary>sp_xml_preparedocument @hdoc OUTPUT [, @xmltext [, @xpath_namespaces]]</summary>
		void PrepareXmlDocument(List<Arg> args)
		{
			if (args.Count == 0 || !args[0].Output)
				throw new SqlError(6607, 16, "sp_xml_preparedocument: The value supplied for parameter number 1 is invalid.");
			XmlHandle handle = new XmlHandle { Document = new XmlDocument { XmlResolver = null } };
			handle.Namespaces = new XmlNamespaceManager(handle.Document.NameTable);
			try
			{
				string text = args.Count > 1 && args[1].Value != null ? SqlType.ToText(args[1].Value, -1) : null;
				if (!string.IsNullOrEmpty(text))
					handle.Document.LoadXml(text);
				string namespaces = args.Count > 2 && args[2].Value != null ? SqlType.ToText(args[2].Value, -1) : null;
				if (!string.IsNullOrEmpty(namespaces))
				{
					XmlDocument declarations = new XmlDocument { XmlResolver = null };
					declarations.LoadXml(namespaces);
					foreach (XmlAttribute attribute in declarations.DocumentElement.Attributes)
						if (attribute.Prefix == "xmlns")
							handle.Namespaces.AddNamespace(attribute.LocalName, attribute.Value);
				}
			}
			catch (XmlException e)
			{
				throw new SqlError(6602, 16, "The error description is '" + e.Message + "'.");
			}
			int number = ++lastXmlHandle;
			xmlDocuments[number] = handle;
			args[0].Value = (long)number;
			args[0].Type = SqlType.Int;
		}

		/// <summary>sp_xml_removedocument @hdoc</summary>
		void RemoveXmlDocument(List<Arg> args)
		{
			object value = args.Count > 0 ? args[0].Value : null;
			if (value == null || !xmlDocuments.Remove(Convert.ToInt32(SqlType.Int.Convert(value))))
				throw new SqlError(6607, 16, "sp_xml_removedocument: The value supplied for parameter number 1 is invalid.");
		}

		/// <summary>The rows OPENXML gives: each column's text converted to the column's type.</summary>
		public List<object[]> OpenXmlRows(object handleValue, string rowPattern, int flags, IList<SqlType> types, IList<string> names, IList<string> patterns)
		{
			int number = handleValue == null ? 0 : Convert.ToInt32(SqlType.Int.Convert(handleValue));
			XmlHandle handle;
			if (!xmlDocuments.TryGetValue(number, out handle))
				throw new SqlError(8179, 16, "Could not find prepared statement with handle " + number + ".");
			bool attributes = (flags & 3) != 2, elements = (flags & 2) != 0;
			List<object[]> rows = new List<object[]>();
			try
			{
				XPathNavigator document = handle.Document.CreateNavigator();
				XPathNodeIterator nodes = document.Select(rowPattern, handle.Namespaces);
				while (nodes.MoveNext())
				{
					XPathNavigator node = nodes.Current;
					object[] row = new object[names.Count];
					for (int i = 0; i < names.Count; i++)
					{
						string text = null;
						if (patterns[i] != null)
							text = PatternValue(node, patterns[i], handle.Namespaces);
						else
						{
							if (attributes && node.NodeType == XPathNodeType.Element)
							{
								XPathNavigator attribute = node.Clone();
								if (attribute.MoveToAttribute(names[i], string.Empty))
									text = attribute.Value;
							}
							if (text == null && elements)
							{
								XPathNavigator child = node.Clone();
								if (child.MoveToChild(names[i], string.Empty))
									text = child.Value;
							}
						}
						row[i] = types[i].Convert(text);
					}
					rows.Add(row);
				}
			}
			catch (XPathException e)
			{
				throw new SqlError(6603, 16, "XML parsing error: " + e.Message);
			}
			return rows;
		}

		/// <summary>A column pattern (an XPath from the row node): the value of the first node it selects, or the value it computes.</summary>
		static string PatternValue(XPathNavigator node, string pattern, XmlNamespaceManager namespaces)
		{
			// Column patterns that read metaproperties such as @mp:id raise a not-supported error
			// in this stub, whereas SQL Server's OPENXML returns the metaproperty values.
			if (pattern.Contains("@mp:", StringComparison.OrdinalIgnoreCase))
				throw SqlError.NotSupported("OPENXML metaproperties (" + pattern + ")");
			object result = node.Evaluate(pattern, namespaces);
			XPathNodeIterator selected = result as XPathNodeIterator;
			if (selected != null)
				return selected.MoveNext() ? selected.Current.Value : null;
			if (result is bool)
				return (bool)result ? "1" : "0";
			if (result is double)
				return SqlType.ToText((double)result, 3);
			return result == null ? null : result.ToString();
		}
	}

	sealed partial class Translator
	{
		int openXmlCount;

		/// <summary>OPENXML(...) WITH (...) [alias]: its rows, read now, as a JSON parameter SQLite unpacks with json_each.</summary>
		string OpenXml(OpenXmlTableReference reference)
		{
			List<string> names = new List<string>();
			List<SqlType> types = new List<SqlType>();
			List<string> patterns = new List<string>();
			// When neither a table name nor a schema declaration is given, this stub throws
			// not-supported, while SQL Server returns its edge table in that case.
			if (reference.TableName != null)
			{
				string sql = ObjectSql(reference.TableName);
				TableInfo info = session.Table(sql.Substring(1, sql.Length - 2).Replace("\"\"", "\""));
				if (info == null)
					throw new SqlError(208, 16, "Invalid object name '" + reference.TableName.BaseIdentifier.Value + "'.");
				foreach (ColumnInfo column in info.Columns)
				{
					names.Add(column.Name);
					types.Add(column.Type);
					patterns.Add(null);
				}
			}
			else if (reference.SchemaDeclarationItems.Count > 0)
			{
				foreach (SchemaDeclarationItem item in reference.SchemaDeclarationItems)
				{
					names.Add(item.ColumnDefinition.ColumnIdentifier.Value);
					types.Add(SqlType.FromReference(item.ColumnDefinition.DataType));
					patterns.Add(item.Mapping == null ? null : SqlType.ToText(session.Eval(item.Mapping, frame) ?? string.Empty, -1));
				}
			}
			else
				throw SqlError.NotSupported("OPENXML without WITH (the edge table)");
			object handle = session.Eval(reference.Variable, frame);
			string rowPattern = SqlType.ToText(session.Eval(reference.RowPattern, frame) ?? string.Empty, -1);
			int flags = reference.Flags == null ? 0 : Convert.ToInt32(SqlType.Int.Convert(session.Eval(reference.Flags, frame) ?? 0L));
			List<object[]> rows = session.OpenXmlRows(handle, rowPattern, flags, types, names, patterns);

			string json = System.Text.Json.JsonSerializer.Serialize(rows.Select(r => r.Select(v =>
			{
				object stored = SqlType.ToSqlite(v);
				return stored is DBNull ? null : stored is byte[] ? Convert.ToHexString((byte[])stored) : stored;
			}).ToArray()));
			string alias = reference.Alias == null ? "__openxml" + (++openXmlCount) : reference.Alias.Value;
			scope.Sources.Add(new Source { Alias = alias, Names = names, Types = types });
			string columns = string.Join(", ", names.Select((n, i) =>
			{
				string value = "json_extract(value, '$[" + i + "]')";
				return (types[i].IsBinary ? "unhex(" + value + ")" : value) + " AS " + Quote(n);
			}));
			return "(SELECT " + columns + " FROM json_each(" + Param(json) + ")) AS " + Quote(alias);
		}
	}
}
