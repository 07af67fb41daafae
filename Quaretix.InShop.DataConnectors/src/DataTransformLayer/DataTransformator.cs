/*
 * Runs XSLT transformations over exchange data. Transform works on files: for each enabled route
 * it either copies the source file or applies the route's stylesheet, given inline or as a file,
 * to write the route's target file, raising BeforeTransform and AfterTransform around each route.
 * It then optionally backs up and deletes the source. TransformStream and TransformElement work in
 * memory and produce MemoryStreams, skipping outputs of three bytes or fewer. Registered
 * XslExtensions are passed to every run. BaseXslExtension instances have the current transform and
 * route written onto them first, so shared extension objects hold the state of the latest call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Xsl;
using System.Xml;
using Quaretix.InShop.DataConnectors.Exceptions;
using System.Xml.XPath;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using System.Xml.Schema;
using System.Runtime.Remoting;
using Quaretix.InShop.DataConnectors.Log;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{       
    public class DataTransformator
    {
        /// <summary>
        /// An extension item with an empty NamespaceUri is registered under this URI.
        /// </summary>
        public const string DefaultXslExtensionNamespaceUri = "xslExtension";

        #region Events

        public event EventHandler<TransformEventArgs> BeforeTransform;
        public event EventHandler<TransformEventArgs> AfterTransform;
        public event EventHandler<XsltMessageEncounteredEventArgs> XsltMessageEncountered;

        protected virtual void OnBeforeTransform(TransformEventArgs args)
        {
            if (BeforeTransform != null)
                BeforeTransform(this, args);
        }

        protected virtual void OnAfterTransform(TransformEventArgs args)
        {
            if (AfterTransform != null)
                AfterTransform(this, args);
        }

        protected virtual void OnXsltMessageEncountered(XsltMessageEncounteredEventArgs args)
        {
            if (XsltMessageEncountered != null)
                XsltMessageEncountered(this, args);
        }

        #endregion

        public DataTransformator()
        {
            // The setter is private, so callers register extensions by adding to this list rather
            // than replacing it.
            XslExtensions = new List<XslExtensionItem>();
        }

        public List<XslExtensionItem> XslExtensions
        {
            get { return _xslExtensions; }
            private set { _xslExtensions = value; }
        }
        private List<XslExtensionItem> _xslExtensions;


        public string StylesheetLocation
        {
            get { return _stylesheetLocation; }
            set { _stylesheetLocation = value; }
        }
        private string _stylesheetLocation;

        public string SourceDataLocation
        {
            get { return _sourceDataLocation; }
            set { _sourceDataLocation = value; }
        }
        private string _sourceDataLocation;

        /// <summary>
        /// Adresar pro kopii transformovaneho souboru, data se k nemu pripojuji za jmeno souboru  
        /// </summary>
        public string SourceDataLocationCopy
        {
            get { return _sourceDataLocationCopy; }
            set { _sourceDataLocationCopy = value; }
        }
        private string _sourceDataLocationCopy;

        public string TargetDataLocation
        {
            get { return _targetDataLocation; }
            set { _targetDataLocation = value; }
        }
        private string _targetDataLocation;

        public void Transform(Transform transform)
        {
            // A null or disabled transform returns without touching any file.
            if (transform == null || transform.IsEnable == false) return;

            // This one debug-enabled instance is reloaded with each route's stylesheet in turn.
            XslCompiledTransform xsl = new XslCompiledTransform(true);

			string sourceFile = GetSourceDataFile(SourceDataLocation, transform.SourceDataFile);
			string starylogfile = null;
			string logfile = null;

            TransformEventArgs args = null;

			foreach (Route route in transform.Routes)
			{
				if (route.IsEnable == false)
					continue;

				// AutoCreateTransferTable requires DefaultRelationTable, otherwise
				// DataTransformException stops the remaining routes.
				if (route.AutoCreateTransferTable)
				{
					if (string.IsNullOrEmpty(route.DefaultRelationTable))
						throw new DataTransformException("DefaultRelationTable on route not defined.");
					transform.CreateTransferTable(route.DefaultRelationTable);
				}

                // A target name containing ':' is used as is; otherwise it is placed under
                // TargetDataLocation.
                logfile = GetTargetDataFile(TargetDataLocation, route.TargetDataFile);

				if (route.JustCopy)
				{
                    args = new TransformEventArgs(sourceFile, logfile, true);
                    OnBeforeTransform(args);

					// The copy overwrites an existing target file, and AfterTransform is still
					// raised for this route.
					System.IO.File.Copy(sourceFile, logfile, true);
				}
				else
				{
					if (string.IsNullOrEmpty(route.StylesheetFile))
					{
						XmlDocument doc = new XmlDocument();
						doc.LoadXml(route.Stylesheet);
						// XsltSettings(true, true) enables the document() function and embedded
						// script, and XmlUrlResolver resolves the stylesheet's includes and
						// imports.
						xsl.Load(doc.CreateNavigator(), new XsltSettings(true, true), new XmlUrlResolver());

                        // Unlike the file-stylesheet branch, these event arguments carry the
                        // configured file names rather than the resolved full paths.
                        args = new TransformEventArgs(transform.SourceDataFile, route.TargetDataFile);
                        args.StyleSheet = route.Stylesheet;
					}
					else
					{
						starylogfile = GetStylesheetFile(StylesheetLocation, route.StylesheetFile);

						xsl.Load(starylogfile, new XsltSettings(true, true), new XmlUrlResolver());

                        args = new TransformEventArgs(sourceFile, starylogfile, logfile);
					}

                    OnBeforeTransform(args);
                                          
					// The target is written tab-indented, in the route's TargetEncoding when one
					// is given.
					using (XmlWriter writer = XmlWriter.Create(logfile, GetXmlWriterSettings(route.TargetEncoding)))
					{				
						if (XslExtensions != null)
                            xsl.Transform(
                                sourceFile,
                                GetXsltArgumentList(transform, route),
                                writer);
						else
							xsl.Transform(sourceFile, writer);
					}

                    args.DiscardTargetDataFile = route.DiscardTargetDataFile;
					// With DiscardTargetDataFile the transformation still runs, so work done by
					// extension objects persists, but its output file is deleted.
					if (route.DiscardTargetDataFile)
						System.IO.File.Delete(logfile);
				}

                OnAfterTransform(args);
			}

			// The short name is the part after the last backslash. For example, "D:\in\orders.xml"
			// gives "orders.xml", which is backed up as "orders.xml.<ticks>.bak".
			string shortsourcefile = sourceFile.Substring(sourceFile.LastIndexOf('\\') + 1);

			if (transform.CopySourceDataFile)
				File.Copy(sourceFile, Path.Combine(
					SourceDataLocationCopy,
					string.Format("{0}.{1}.bak", shortsourcefile, DateTime.Now.Ticks)));

			// Deletion comes after the optional backup, so both flags together leave only the
			// copy.
			if (transform.DeleteSourceDataFile)
				File.Delete(sourceFile);
        }

        /// <summary>
        /// Returns null for a null or disabled element.
        /// </summary>
        public PrecompiledDataTransformElement GeneratePreCompiledTranform(TransformElement tranformElement)
        {
            PrecompiledDataTransformElement preCompiledTransform = null;
            if ((tranformElement != null) && (tranformElement.IsEnable))
            {
                preCompiledTransform = new PrecompiledDataTransformElement(tranformElement, this);
            }
            else
                return null;
            return preCompiledTransform;
        }

        /// <summary>
        /// Transforms one XML element through every precompiled route. Each route output goes to
        /// its own MemoryStream, which is rewound before it is returned. The import flag only
        /// decides the direction recorded in the log. Null arguments give an empty list.
        /// </summary>
        public List<MemoryStream> TransformElement(
            bool import,
            PrecompiledDataTransformElement precomTranformElement, 
            
            XmlElement xmlNode)
        {
        List<MemoryStream> retList = new List<MemoryStream>();

            if ((precomTranformElement == null) ||(xmlNode == null))
                return retList;
            
            foreach (PrecompiledDataRouteElement routeEl in precomTranformElement.XslCompiledRouteList)
            {
                MemoryStream ms = new MemoryStream();

                XmlWriterSettings xws = new XmlWriterSettings();
                xws.ConformanceLevel = ConformanceLevel.Auto;

                using (XmlWriter writer = XmlWriter.Create(ms, xws))
                {
                    string sourceDataFile = routeEl.TransformElement.SourceDataFile;
                    
                    if (import)
                        LogManager.Transform(sourceDataFile, routeEl.Stylesheet, "ZIM");
                    else
                        LogManager.Transform("ZIM", routeEl.Stylesheet, sourceDataFile);

                    if (routeEl.XsltArgList != null)
                    {
                        // The element-based transform and route are pushed onto the extension
                        // objects before each run so that extension calls see the current route.
                        SetElementsToExtension(routeEl.TransformElement, routeEl.RouteElement);
                        routeEl.XslCompiledTransformElement.Transform(xmlNode, routeEl.XsltArgList, writer);
                    }
                    else
                    {
                        routeEl.XslCompiledTransformElement.Transform(xmlNode, writer);
                    }
                    // Outputs of three bytes or fewer are not added to the result.
                    if (ms.Length > 3)
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                        retList.Add(ms);
                    }
                }
            }
            return retList;
        }
        
        /// <summary>
        /// Parses the stream as a complete XML document and returns its root element, with external
        /// resources left unresolved. If parsing fails, as it does for a fragment with several
        /// top-level elements, the text is reread and placed inside a new "empty" element. Both
        /// paths rewind the stream first, so it must be seekable. An error in the fallback
        /// propagates.
        /// </summary>
        public static System.Xml.XmlNode StreamToXmlNode(System.IO.Stream stream)
        {
        System.Xml.XmlDocument doc;
        
            // pokud se (XmlNode) parsuje vstup, tak vstupni soubor nebyl v poradku
            try
            {

                doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                stream.Seek(0, SeekOrigin.Begin); // vratit na zacatek streamu
                doc.Load(stream);

                return doc.DocumentElement;

            }
            catch (System.Exception) // nejspise se bude jednat o otevreny XML
            {
                stream.Seek(0, SeekOrigin.Begin); // vratit na zacatek streamu
                StreamReader sr = new StreamReader(stream);
                string inner = sr.ReadToEnd();
                doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                System.Xml.XmlNode _tstNode = doc.CreateElement("empty");
                _tstNode.InnerXml = inner;
                return _tstNode;
            }

        }

        /// <summary>
        /// The stream is disposed after parsing, and the returned node no longer depends on it.
        /// </summary>
        public static System.Xml.XmlNode StreamToXmlNodeAndDispose(System.IO.Stream stream) // automaticky zlikviduje stream
        {
            System.Xml.XmlNode doc = StreamToXmlNode(stream);

            stream.Dispose();

            return doc;
        }


        /// <summary>
        /// Loads the route's stylesheet, parses streamIn with StreamToXmlNode and writes the result
        /// to a new MemoryStream. It returns null when the output is three bytes or fewer. Unlike
        /// TransformElement, the returned stream is not rewound, so callers must seek to the start
        /// before reading.
        /// </summary>
        public MemoryStream TransformStream(
            bool import,
            MemoryStream streamIn,
            Transform transform, 
            Route route,
            bool BackupStylesheet)
        {
            MemoryStream retMemoryStream = new MemoryStream();
            XslCompiledTransform xsl = new XslCompiledTransform(true);

            if (route.AutoCreateTransferTable)
            {
                if (string.IsNullOrEmpty(route.DefaultRelationTable))
                    throw new DataTransformException("DefaultRelationTable on route not defined.");
                transform.CreateTransferTable(route.DefaultRelationTable);
            }

            string stylesheet = null;

            LoadStylesheet(xsl, route, ref stylesheet, this, BackupStylesheet);

            XsltArgumentList argList = null;
            if (XslExtensions != null)
            {
                argList = GetXsltArgumentList(transform, route);
            }

            XmlWriterSettings xws = new XmlWriterSettings();
            xws.ConformanceLevel = ConformanceLevel.Auto;

            XmlNode inputDoc = StreamToXmlNode(streamIn);

            using (XmlWriter writer = XmlWriter.Create(retMemoryStream, xws))
            {
                // tady budou logy o provadeni transformace
                string relationTable = route.DefaultRelationTable;
                // The log entry names the relation table and the stylesheet label, in import or
                // export direction.
                if (import)
                    LogManager.Transform(relationTable, stylesheet, "ZIM");
                else
                    LogManager.Transform("ZIM", stylesheet, relationTable);

                if (argList != null)
                {                    
                    xsl.Transform(inputDoc, argList, writer);
                }
                else
                {                 
                    xsl.Transform(inputDoc, writer);
                }
                
                if (retMemoryStream.Length <= 3 )
                {
                    return null;
                }
            }

            return retMemoryStream;
        }


        /// <summary>
        /// For the file-based transform and route, the extension objects get Transform and Route
        /// set while their element properties are cleared. XSLT messages are forwarded through
        /// OnXsltMessageEncountered.
        /// </summary>
        public XsltArgumentList GetXsltArgumentList(Transform transform, Route route)
        {
            XsltArgumentList argList = new XsltArgumentList();
            argList.XsltMessageEncountered += (sender, e) => OnXsltMessageEncountered(e);

            BaseXslExtension ext = null;
            foreach (XslExtensionItem item in XslExtensions)
            {
                ext = item.XslExtensionObject as BaseXslExtension;
                if (ext != null)
                {                    
                    ext.Transform = transform;
                    ext.Route = route;

                    ext.TransformElement = null;
                    ext.RouteElement = null;
                }
                argList.AddExtensionObject(string.IsNullOrEmpty(item.NamespaceUri) ? DefaultXslExtensionNamespaceUri : item.NamespaceUri, item.XslExtensionObject);
            }
            return argList;
        }


        /// <summary>
        /// This overload leaves the extension objects' state untouched. TransformElement sets it
        /// separately through SetElementsToExtension before each run.
        /// </summary>
        public XsltArgumentList GetXsltArgumentList(TransformElement transform, RouteElement route)
        {
            XsltArgumentList argList = new XsltArgumentList();
            argList.XsltMessageEncountered += (sender, e) => OnXsltMessageEncountered(e);

            foreach (XslExtensionItem item in XslExtensions)
            {
                argList.AddExtensionObject(string.IsNullOrEmpty(item.NamespaceUri) ? 
                    DefaultXslExtensionNamespaceUri : item.NamespaceUri, item.XslExtensionObject);
            }
            return argList;
        }


        public void SetElementsToExtension(TransformElement transform, RouteElement route)
        {
            BaseXslExtension ext = null;
            foreach (XslExtensionItem item in XslExtensions)
            {
                ext = item.XslExtensionObject as BaseXslExtension;
                if (ext != null) 
                {
                    ext.Transform = transform;
                    ext.Route = route;

                    ext.TransformElement = transform;
                    ext.RouteElement = route;
                }
            }
        }

        /// <summary>
        /// Vraci nazev souboru stylesheeta. Path pro relativni cestu. U absolutni cesty je nevyuzito a je zahozeno.
        /// </summary>
        public virtual string GetStylesheetFile(string path, string stylesheet)
        {
            // Any ':' counts as an absolute path and path is ignored. For example, "C:\x\a.xsl" is
            // returned unchanged, while "a.xsl" with path "D:\s" becomes "D:\s\a.xsl".
            if (stylesheet.Contains(":")) return stylesheet;
            return Path.Combine(path, stylesheet);
        }

        protected virtual string GetTargetDataFile(string path, string file)
        {
            if (file.Contains(":")) return file;
            return Path.Combine(path, file);
        }

        protected virtual string GetSourceDataFile(string path, string file)
        {
            if (file.Contains(":"))
                return file;
            return Path.Combine(path, file);
        }

        protected virtual XmlWriterSettings GetXmlWriterSettings(string encoding)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "\t";
            // An unknown encoding name makes Encoding.GetEncoding throw ArgumentException. An
            // empty name keeps the writer's default encoding.
            if (!string.IsNullOrEmpty(encoding)) settings.Encoding = Encoding.GetEncoding(encoding);
            return settings;
        }

        #region DataTransform V5 methods

        public event ProgressEventHandler TransformProgress;

        public void ReportTransformProgress(object sender, int position, int count, object UserState)
        {
            // Event arguments are built only when someone is subscribed.
            if (TransformProgress != null)
            {
                ProgressEventArgs args = new ProgressEventArgs(position, count, UserState);
                TransformProgress(sender, args);
            }
        }

        public void ReportTransformProgress(object sender, int position, int count)
        {
            ReportTransformProgress(sender, position, count, null);
        }

        /// <summary>
        /// Progress without a known total (MaxCount 0).
        /// </summary>
        public void ReportTransformProgress(object sender, int position)
        {
            ReportTransformProgress(sender, position, 0, null);
        }

        /// <summary>
        /// Loads an inline stylesheet or one resolved through the transformator's
        /// StylesheetLocation. The stylesheet argument receives a label for logging:
        /// "FromConfigFile" for inline text, or the configured file name. Only file stylesheets are
        /// backed up, and only when BackupStylesheet is set.
        /// </summary>
        public static void LoadStylesheet(XslCompiledTransform xsl, Route route, ref string stylesheet, DataTransformator dataTranformator, bool BackupStylesheet)
        {
            if (string.IsNullOrEmpty(route.StylesheetFile))
            {
                stylesheet = "FromConfigFile";
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(route.Stylesheet);
                xsl.Load(doc.CreateNavigator(), new XsltSettings(true, true), new XmlUrlResolver());
            }
            else
            {
                stylesheet = route.StylesheetFile;
                string stylesheetPath = "";
                stylesheetPath = dataTranformator.GetStylesheetFile(dataTranformator.StylesheetLocation, route.StylesheetFile);
                xsl.Load(stylesheetPath, new XsltSettings(true, true), new XmlUrlResolver());

                // for logging
                if (BackupStylesheet) LogManager.BackupFile(BackupFolder.StyleSheet, stylesheetPath);
                
            }
        }

        #endregion


    }


}
