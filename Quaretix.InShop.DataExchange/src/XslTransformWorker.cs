/*
 * Runs a list of XSLT transformations in order, each turning one XML input file into one output
 * file through a stylesheet. ProcessTransformations walks the list, raises BeforeTransformation
 * (which may cancel) and AfterTransformation around each entry, and calls TransformFile for each
 * entry that is not cancelled. TransformFile resolves relative paths against the three directory
 * fields, builds stylesheet parameters and extension objects, and writes the result. Error and
 * Messages are shared state: Error holds the exception of the latest failed file, and Messages
 * collects xsl:message output for a whole run.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Xsl;
using System.IO;
using System.Text;
using System.IO.Win32;

using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Passed to BeforeTransformation handlers; a handler sets Cancel to skip the named
    /// transformation.
    /// </summary>
    internal class BeforeTransformationEventArgs : EventArgs
    {
        public string TransformationName;
        /// <summary>
        /// All handlers receive the same instance, so the value left by the last handler to write
        /// it decides.
        /// </summary>
        public bool Cancel;
        public BeforeTransformationEventArgs(string TransformationName)
        {
            this.TransformationName = TransformationName;
        }
    }

    /// <summary>
    /// Carries the outcome of one transformation to AfterTransformation handlers.
    /// </summary>
    internal class AfterTransformationEventArgs : EventArgs
    {
        public EnumFinishState State;
        public AfterTransformationEventArgs(EnumFinishState State)
        {
            this.State = State;
        }
    }

    /// <summary>
    /// Transformation
    /// </summary>
    internal class XslTransformWorker
    {
        #region Udalosti objektu
        /// <summary>
        /// Event fired before transformation.
        /// </summary>
        public event BeforeTransformationDelegate BeforeTransformation;

        /// <summary>
        /// Event fired after the export.
        /// </summary>
        public event AfterTransformationDelegate AfterTransformation;
        #endregion

        #region Atributy
        //Zaznamenane chyby
        public Exception Error = null;
        /// <summary>
        /// Cleared at the start of each ProcessTransformations call, then filled with messages from
        /// every transformation in that run.
        /// </summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>
        /// Passed to DirectoryFunctions when checking for and creating the output directory.
        /// </summary>
        public bool AllowLongPathNames;

        /// <summary>
        /// Base directories for relative paths; when one is empty, the path from the transformation
        /// data is used as given.
        /// </summary>
        public string XslInputDir;
        public string XslTransformationTemplatesDir;
        public string XslOutputDir;
        #endregion

        #region Metody
        /// <summary>
        /// Metoda provadi transformaci zadaneho XML souboru pomoci XSL sablony
        /// </summary>
        /// <param name="TransformationData">Zadana transformace</param>
        private EnumFinishState TransformFile(XslTransformationData TransformationData)
        {
            // Reset on each call, so after a run Error reflects only the last transformation that
            // reached this line.
            Error = null;

            if (TransformationData == null)
                return EnumFinishState.SKIPPED;

            // An entry missing any of the three paths is skipped rather than treated as an error.
            if (String.IsNullOrEmpty(TransformationData.InputFile)
                || String.IsNullOrEmpty(TransformationData.TransformationTemplate)
                || String.IsNullOrEmpty(TransformationData.OutputFile)
            )
                return EnumFinishState.SKIPPED;

            try
            {
                string SourceFile;
                string TransformationFile;
                string DestinationFile;

                // Example: XslInputDir "C:\in" with InputFile "a.xml" gives "C:\in\a.xml", while a
                // rooted InputFile "D:\x\a.xml" is kept unchanged.
                if (String.IsNullOrEmpty(XslInputDir) || Path.IsPathRooted(TransformationData.InputFile))
                    SourceFile = TransformationData.InputFile;
                else
                    SourceFile = Path.Combine(XslInputDir, TransformationData.InputFile);

                if (String.IsNullOrEmpty(XslTransformationTemplatesDir) || Path.IsPathRooted(TransformationData.TransformationTemplate))
                    TransformationFile = TransformationData.TransformationTemplate;
                else
                    TransformationFile = Path.Combine(XslTransformationTemplatesDir, TransformationData.TransformationTemplate);

                if (String.IsNullOrEmpty(XslOutputDir) || Path.IsPathRooted(TransformationData.OutputFile))
                    DestinationFile = TransformationData.OutputFile;
                else
                    DestinationFile = Path.Combine(XslOutputDir, TransformationData.OutputFile);

                //sestaveni souboru
                String DestionationDir = Path.GetDirectoryName(DestinationFile);

                // Creates the output directory before the writer opens the destination file.
                if( !DirectoryFunctions.Exists(DestionationDir, AllowLongPathNames) )
                {
                    DirectoryFunctions.CreateDirectory(DestionationDir, AllowLongPathNames);
                }

                // Compares the resolved path strings, ignoring case; a match ends up in the catch
                // below and yields ABORT.
                if (0 == String.Compare(SourceFile, DestinationFile, true))
                    throw new Exception("Zdroj a cil transformace nemohou byt shodne: " + SourceFile);

                XsltArgumentList argsTransformation = new XsltArgumentList();

                if(TransformationData.TemplateParams != null)
                {
                    foreach (XsltParam xslParam in TransformationData.TemplateParams)
                    {
                        argsTransformation.AddParam(xslParam.Name, xslParam.Namespace, xslParam.Value);
                    }
                }
                
                if(TransformationData.ExtensionObjects != null)
                {
                    foreach (XsltExtensionObject extensionObj in TransformationData.ExtensionObjects)
                    {
                        argsTransformation.AddExtensionObject(extensionObj.Namespace, extensionObj.ExtensionObject);
                    }
                }

                // Enable document() function and execution of embedded scripts
                XslCompiledTransform xslt = new XslCompiledTransform();
                XsltSettings settings = new XsltSettings(true, true);
				// XmlUrlResolver resolves imports, includes and document() URIs, relative ones
				// against the stylesheet location.
				xslt.Load(TransformationFile, settings, new XmlUrlResolver());

				// Captures xsl:message output into the shared Messages list.
				XsltMessageEncounteredEventHandler xslEventHandler = delegate(object sender, XsltMessageEncounteredEventArgs e)
				{
					Messages.Add(e.Message);
				};
				
				argsTransformation.XsltMessageEncountered += xslEventHandler;

				try
				{
					// Overwrites any existing file and encodes the output with Windows code page
					// 1250.
					TextWriter Writer = new StreamWriter(DestinationFile, false, Encoding.GetEncoding(1250));

					try
					{
						xslt.Transform(SourceFile, argsTransformation, Writer);
					}
					finally
					{
						// The writer is closed even when the transform throws, so a partly written
						// file can remain.
						Writer.Close();
					}
				}
				finally
				{
					argsTransformation.XsltMessageEncountered -= xslEventHandler;
				}

				return EnumFinishState.SUCCESS;
            }
			catch (Exception e)
			{
				// Any failure (bad paths, stylesheet load, transform) is stored rather than
				// rethrown, and ABORT is returned.
				Error = e;
				return EnumFinishState.ABORT;
            }
        }

        /// <summary>
        /// Metoda provadi itterativne provedeni transformaci dat za pomoci zadanych sablon
        /// </summary>
        /// <param name="XslTransformations">
        /// Zadane transformace
        /// </param>
        /// <returns></returns>
        public EnumFinishState ProcessTransformations(XslTransformationList XslTransformations)
        {
            // Tracks the state the loop uses to decide whether to stop.
            EnumFinishState State = EnumFinishState.UNDEFINED;
            Messages.Clear();

            // A null list makes foreach throw a NullReferenceException.
            foreach (XslTransformationData Transformation in XslTransformations)
            {
                EnumFinishState TransformationState = EnumFinishState.UNDEFINED;

                try
                {
                    bool Cancel;

                    OnBeforeTransformation(Transformation, out Cancel);
                    if (Cancel)
                        TransformationState = EnumFinishState.CANCELLED;
                    else
                        TransformationState = TransformFile(Transformation);
                }
                finally
                {
                    // Runs even if a BeforeTransformation handler throws; the state then reported
                    // is UNDEFINED, and the exception leaves this method.
                    OnAfterTransformation(TransformationState);
                }

                // Once State is WITHERRORS it is kept through later SKIPPED or SUCCESS results;
                // any other result replaces it.
                if (State != EnumFinishState.WITHERRORS || (TransformationState != EnumFinishState.SKIPPED && TransformationState != EnumFinishState.SUCCESS))
                {
                    State = TransformationState;
                }
                // ABORT or CANCELLED stops the run at once, leaving later entries untouched.
                if (State == EnumFinishState.ABORT || State == EnumFinishState.CANCELLED)
                    return State;
            }

            // Reached only when no entry aborted or was cancelled, and it then reports SUCCESS
            // regardless of the tracked State.
            return EnumFinishState.SUCCESS;
        }
        #endregion

        #region Udalosti
        /// <summary>
        /// Metoda vyvolava udalost vykonu transformace pred spustenim.
        /// </summary>
        /// <param name="Transformation">Transformace</param>
        /// <param name="Cancel">Zamezeni provedeni</param>
        private void OnBeforeTransformation(XslTransformationData Transformation, out bool Cancel)
        {
            // Without subscribers nothing can cancel, so every entry proceeds.
            if (BeforeTransformation != null)
            {
                BeforeTransformationEventArgs args = new BeforeTransformationEventArgs(Transformation.Name);

                BeforeTransformation(this, args);
                Cancel = args.Cancel;
            }
            else
                Cancel = false;
        }

        /// <summary>
        /// Metoda vyvolava udalost dokonceni transformace.
        /// </summary>
        /// <param name="State">Stav provedeni</param>
        private void OnAfterTransformation(EnumFinishState State)
        {
            if (AfterTransformation != null)
            {
                AfterTransformation(this, new AfterTransformationEventArgs(State));
            }
        }
        #endregion
    }
}
