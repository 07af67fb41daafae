using System;
using System.Xml;
using System.IO;

namespace Quaretix.InShop.DataExchange
{
   /// <summary>
   /// Class which will create a new XML file joined from several inputs
   /// </summary>
   public class XMLJoiner
   {
      /// <summary>
      /// XML which will be created
      /// </summary>
      protected XmlDocument _JoinedXML;
      /// <summary>
      /// Type of XMLs which were joined to create the file
      /// </summary>
      private string _JoinedXMLTypes;
      /// <summary>
      /// FileName of the file to which the XML will be saved.
      /// </summary>
      private string _FileName;

      /// <summary>
      /// Creates a new object
      /// </summary>
      /// <param name="DocumentElement">Document element o the output XML. This has to be same for all documents to join in order to join them correctly.</param>
      public XMLJoiner(string DocumentElement)
      {
         this._JoinedXML = new XmlDocument();
         // The declared Windows-1250 encoding is used when the document is saved. DocumentElement
         // must be a valid XML name, or LoadXml throws.
         this._JoinedXML.LoadXml("<?xml version=\"1.0\" encoding=\"Windows-1250\"?>" + "<" + DocumentElement + ">\r\n</" + DocumentElement + ">");
         this._JoinedXMLTypes = "";
         this._FileName = "";
      }

      /// <summary>
      /// Adds a new XmL file to the joined file
      /// </summary>
      /// <param name="FileName">File with a new XML to join</param>
      /// <remarks>
      /// The files will only be joined if there are no nodes with the same name in target and source file. If such node already exists no new nodes will be imported.
      /// </remarks>
      public void AddXML(string FileName)
      {
         XmlDocument _source = new XmlDocument();
         // With the resolver set to null, no external DTDs or entities are fetched while loading.
         _source.XmlResolver = null;
         _source.Load(FileName);
         //Let's join the nodes which are absent in the joined XML
         if (_source.DocumentElement != null && this._JoinedXML.DocumentElement != null)
         {
            foreach (XmlNode _node in _source.DocumentElement.ChildNodes)
            {
               // The first file that adds a given element name wins, and later files with the same
               // name are ignored. SelectSingleNode treats the name as an XPath expression, so a
               // prefixed name needs a namespace context.
               if (_node.NodeType == XmlNodeType.Element && this._JoinedXML.DocumentElement.SelectSingleNode(_node.Name) == null)
               {
                  //The element doesn't exits in joined XML
                  XmlNode _newnode = this._JoinedXML.ImportNode(_node, true);
                  this._JoinedXML.DocumentElement.AppendChild(_newnode);
               }
            }
         }
      }
      /// <summary>
      /// Updates the joined XML template - changes "REWRITEONSERVER" to proper mode.
      /// </summary>
      /// <param name="Mode">Mode which replaces the placeholder.</param>
      public void ReplaceRewriteOnServer(string Mode)
      {
         if (this._JoinedXML != null && this._JoinedXML.DocumentElement != null)
         {
            foreach (XmlNode _node in this._JoinedXML.DocumentElement.ChildNodes)
            {
               // This is a case-insensitive match on the literal "##REWRITEONSERVER" value of the
               // attribute.
               XmlNode _types_node = _node.Attributes.GetNamedItem("RemoteImportMode");
               if (_types_node != null && _types_node.Value.ToString().ToUpper() == "##REWRITEONSERVER")
               {
                  //we have found "REWRITEONSERVER" in RemoteImportMode. Replace it with the proper value
                  _types_node.Value = Mode;
               }
            }
         }
      }
      /// <summary>
      /// Saves the joined XML to its file
      /// </summary>
      /// <param name="Path">Path where to save the file - will be created if doesn't exist.</param>
      /// <param name="FileName">Name of the file where the JOined XML will be saved.</param>
      /// <returns>True if saving was successful</returns>
      public bool Save(string Path, string FileName)
      {
         return this.Save(System.IO.Path.Combine(Path, FileName));
      }
      /// <summary>
      /// Saves the joined XML to its file
      /// </summary>
      /// <param name="FileName">Full name of the file where the JOined XML will be saved.</param>
      /// <returns>True if saving was successful</returns>
      public bool Save(string FileName)
      {
         bool _result = false;
         try
         {
            //Create file path if dont exist
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FileName));
            //Back up the file if it exists
            if (File.Exists(FileName))
            {
               // Only one backup is kept, and it is replaced on every save.
               string _backup = FileName + ".bak";
               if (File.Exists(_backup))
                  File.Delete(_backup);
               File.Move(FileName, _backup);
            }
            this._JoinedXML.Save(FileName);
            this._FileName = FileName;
            _result = true;
         }
         catch ( Exception )
         {
            _result = false;
         }
         return _result;
      }

      public string FileName
      {
         get
         {
            return this._FileName;
         }
      }
   }
}
