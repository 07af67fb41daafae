using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Printing
{
	/// <summary>
	/// Jednoduchý XML expression parser, zpracovává prvky expressionu a rekurzivně je předává
	/// do procesu Parse dokud je vše nerozparsuje (nebo se operace nepřeruší).
	/// parser pracuje s XML, standartním (jsou mu předány potřebné informace o tagu pro paser tagů
	/// a následně je zvolen zpusob dalsiho zpracovaní)
	/// </summary>
	public class SimpleParser
	{
        #region Event structures
        /// <summary>
        /// prototype delegáta událostí načítání elementu
        /// </summary>
        public delegate void OnTagProcessing(object sender, string tagName, Hashtable parameters, bool isEndClosedTag, bool notFlag, out bool handled, out string tagResult, out bool processChildTags, out bool putCloseTag);
        /// <summary>
        /// deleagát události načítání elementu
        /// </summary>
        public event OnTagProcessing TagProcessing;

        #endregion

        private bool cancelled = false;
        /// <summary>
        /// Process cancelled flag
        /// </summary>
        public bool Cancelled
        {
            get {return cancelled;}
            set {this.cancelled = value;}
        }

        bool silentMode;
        /// <summary>
        /// Silent Mode if True for error free parsing
        /// </summary>
        public bool SilentMode
        {
            get { return silentMode; }
            set { silentMode = value; }
        }

        /// <summary>
        /// main Constructor.
        /// </summary>
        public SimpleParser()
        {
            this.SilentMode = false;
        }

        /// <summary>
        /// Parse expression
        /// </summary>
        /// <param name="expression">textovy retezec pro parsovani</param>
        /// <returns>textovy retez po vyparsovani</returns>
        public string Parse(string expression)
        {
            // A null or empty expression returns an empty string without any XML parsing.
            if(expression == null || expression == string.Empty)
                return string.Empty;

            try
            {
                System.Text.StringBuilder builder = new StringBuilder();
                XmlDocument xml = new XmlDocument();
                // No resolver, so the DOCTYPE cannot pull in external resources. Only the inline
                // nbsp entity is defined.
                xml.XmlResolver = null;
                
                // The wrapper element gives the fragment a single root, so several top-level tags,
                // such as setvalue followed by include, load as one document.
                string xmlExpr = "<html>"+ expression.ToString() +"</html>";
                //definice typu je potreba pro expanzi &nbsp; a podobnych
                xmlExpr = 
                    "<?xml version=\"1.0\"?>" +
                    "<!DOCTYPE simpleHtml [<!ENTITY nbsp \"&#160;\">]>" + xmlExpr;
                xml.LoadXml(xmlExpr);
                if (xml.DocumentElement != null  && xml.DocumentElement.ChildNodes.Count > 0)
                {
                    ProcessLevel(xml.DocumentElement.ChildNodes,null,builder);
                }
                return builder.ToString();
            }
            catch(Exception ex)
            {
                // Outside silent mode the error is shown and the input is returned unchanged. In
                // silent mode the exception propagates to the caller.
                if (!this.SilentMode)
                    MessageBox.Show(ex.ToString());
                else
                    throw ex;
                return expression;
            }
        }

        /// <summary>
        /// Siblings are processed in document order. Cancellation is checked before each node, at
        /// every nesting level, so output stops at the next node reached.
        /// </summary>
        private void ProcessLevel(XmlNodeList nodes, XmlNode parentNode, StringBuilder stringBuilder)
        {
            bool handled = false;
            Hashtable tag_params = null;
            string tagResult = string.Empty;
            bool processChilds = true;
            bool tag;
            bool inverse = false;
            bool putEnd = false;
            string name = string.Empty;

            foreach(XmlNode node in nodes)
            {
                if (cancelled)
                {
                    break;
                }
                if(string.Compare(node.Name,"#text",true) != 0 && string.Compare(node.Name,"#whitespace",true) != 0 && string.Compare(node.Name,"#comment",true) != 0 && node.NodeType != XmlNodeType.EntityReference)
                {
                    //test if not flag
                    if (node.Name.StartsWith("_"))
                    {
                        // A leading underscore marks a negated tag. The handler gets the name
                        // without the underscore and notFlag set to true.
                        inverse = true;
                        name = node.Name.Substring(1);
                    }
                    else
                    {
                        inverse = false;
                        name = node.Name;
                    }
					// The defaults used when no handler is attached are not handled, walk the
					// children, and put an end tag.
					handled = false;
                    processChilds = true;
                    putEnd = true;
					tag_params = null;
					if(node.Attributes.Count > 0)
					{
						tag_params = new Hashtable();
                        foreach (XmlAttribute attr in node.Attributes)
                        {
                            // Plain attribute values are themselves parsed as expressions after a
                            // rewrite. In that rewrite "(" becomes "<", "/)" becomes "/>", ")"
                            // becomes ">" and "'" becomes a double quote. So "(b/)" is parsed as
                            // <b/>. Underscore attributes are passed raw without the underscore.
                            // Keys are lowercased, so a duplicate such as "a" and "_a" makes
                            // Hashtable.Add throw, which Parse then handles.
                            if (!attr.Name.StartsWith("_"))
                                tag_params.Add(attr.Name.ToLower(), this.Parse(attr.Value.ToString().Replace('(','<').Replace("/)","/>").Replace('\'','"').Replace(")",">")));
                            else
                                tag_params.Add(attr.Name.Substring(1).ToLower(), attr.Value.ToString());
                        }
					}

                    // Three outcomes follow. A handled tag is replaced by tagResult. An unhandled
                    // leaf is copied verbatim. An unhandled element is rebuilt from tag_params, so
                    // attribute names are lowercased and values already parsed, and its inner XML
                    // is parsed recursively.
                    if (this.TagProcessing != null)
                        this.TagProcessing(this, name.ToLower(), tag_params, false, inverse, out handled, out tagResult, out processChilds, out putEnd);
                    //handled - !handled
                    if(handled)
                        stringBuilder.Append(tagResult);
					else if(!node.HasChildNodes)
						stringBuilder.Append(node.OuterXml);
                    else
                    {//open tag and set parameters
                        stringBuilder.Append("<" + node.Name);
                        if (tag_params == null || tag_params.Count == 0)
                            stringBuilder.Append(">");
                        else
                        {
                            stringBuilder.Append(" ");
                            foreach (object key in tag_params.Keys)
                                stringBuilder.Append(key.ToString() + "=\"" + tag_params[key].ToString() + "\" ");
                            stringBuilder.Append(">");
                        }
                        //expand inner "post tag name" elements
                        stringBuilder.Append(this.Parse(node.InnerXml));
                        //close open tag
                        stringBuilder.Append("</" + node.Name + ">");
                    }
                }
                else
                {
                    //only text > close tags
                    if (string.Compare(node.Name, "#comment", true) != 0)
                        stringBuilder.Append(node.NodeType == XmlNodeType.EntityReference ? node.InnerText : node.Value);
                    else
                        stringBuilder.Append(node.OuterXml);
                    // A text or comment node never triggers a closing handler call.
                    putEnd = false;
                    handled = false;
                }

                // Children are walked here only for handled tags the handler did not stop.
                // Unhandled elements already had their inner XML parsed above.
                if (node.ChildNodes.Count > 0 && processChilds != false && handled)
                    ProcessLevel(node.ChildNodes, node, stringBuilder);

                //test if closetag must me putted after inner child nodes (XML close tags)
                if (putEnd && handled)
                {//test end of close tag
                    // The second call, with isEndClosedTag set to true, supplies the closing
                    // output after the children. Its fourth out value is ignored.
                    if (this.TagProcessing != null)
                        this.TagProcessing(this, name.ToLower(), tag_params, true, inverse, out handled, out tagResult, out processChilds, out tag);
                    if (handled)
                        stringBuilder.Append(tagResult);
                }

            }
        }
	}
}
