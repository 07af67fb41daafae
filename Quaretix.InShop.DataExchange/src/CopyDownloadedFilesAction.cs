/*
 * Copies each downloaded XML file named by the exchange configuration from the local input folder
 * into a separate destination folder, reporting progress per file. Load sizes the progress count
 * to the number of configuration child nodes, and ProcessAction then walks those same nodes in
 * order. For each file, RunNext announces the step, the copy runs, and RunFinishSubAction closes
 * it. A missing destination setting, a cancel, or a failed copy stops the loop early with ABORT or
 * CANCELLED.
 */
using System;
using System.IO.Win32;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Misc.General;
using System.Xml;
using System.IO;


namespace Quaretix.InShop.DataExchange
{
    internal class CopyDownloadedFilesAction : BaseExchangeAction
    {
        protected UserData _UserData;
        ExchangeConfig _ExchCfg;

        public CopyDownloadedFilesAction(UserData userData, ExchangeConfig exchCfg)
        {
            _UserData = userData;
            _ExchCfg = exchCfg;
        }
        protected override void Load()
        {
            // One progress step per configuration child node; this must match the number of
            // RunNext calls that ProcessAction makes for the same nodes.
            _Count = _ExchCfg.Configuration.ChildNodes.Count;
            base.Load();
        }
        protected override EnumFinishState ProcessAction()
        {
            // With no destination configured, the pending sub-action is closed as aborted before
            // returning, so the progress display is not left open.
            if (String.IsNullOrEmpty(_UserData.CopyDownloadedXMLsDestDir))
            {
                RunFinishSubAction(EnumFinishState.ABORT);
                return EnumFinishState.ABORT;
            }
            if (!DirectoryFunctions.Exists(_UserData.CopyDownloadedXMLsDestDir, _UserData.AllowLongPathNames))
                DirectoryFunctions.CreateDirectory(_UserData.CopyDownloadedXMLsDestDir, _UserData.AllowLongPathNames);

            string fileName, fileSrcPath, fileDestPath;
            long length;
            int ChildNodesCounter = 0;
            foreach (XmlNode node in _ExchCfg.Configuration.ChildNodes)
            {
                ChildNodesCounter++;
                // The file name comes from the node's IMPORTFile attribute, with node.Name passed
                // as the fourth argument, and its extension is always replaced by ".xml". For
                // example, an attribute value "orders.csv" gives "orders.xml".
                fileName = Path.GetFileNameWithoutExtension((string)StaticFunctions.GetAttributeValue(node, "IMPORTFile", typeof(string), node.Name)) + ".xml";
                fileSrcPath = Path.Combine(_UserData.LocalInDir, fileName);
                fileDestPath = Path.Combine(_UserData.CopyDownloadedXMLsDestDir, fileName);

                // The size is read before the copy so that it can be passed to RunNext and then
                // reported by Progress once the copy succeeds.
                length = FileFunctions.FileSize(fileSrcPath, _UserData.AllowLongPathNames);

                RunNext(fileName, length, out _Cancel, EnumFinishState.SUCCESS);

                // A cancel requested while the step is announced stops the loop before the copy;
                // files copied by earlier iterations stay in the destination.
                if (Cancel)
                {
                    Progress(0, string.Empty, out _Cancel);
                    return EnumFinishState.CANCELLED;
                }
                try
                {
                    FileFunctions.Copy(fileSrcPath, fileDestPath, true, _UserData.AllowLongPathNames);
                }
                catch (Exception ex)
                {
                    // Progress is pushed to 100 and the sub-action is closed as aborted before the
                    // error is built, so the step is finished even on failure.
                    Progress(100, String.Empty, out _Cancel);
                    RunFinishSubAction(EnumFinishState.ABORT);
                    Error = new Exception("File copy failed.", ex);
                    // Each key here is distinct; Exception.Data.Add throws on a duplicate key, so
                    // any new entry needs a new name. NodeCounter is 1-based, so a failure on the
                    // third node records "3".
                    Error.Data.Add("node.Name", node.Name);
                    Error.Data.Add("Node.Count", _ExchCfg.Configuration.ChildNodes.Count.ToString());
                    Error.Data.Add("NodeCounter", ChildNodesCounter.ToString());
                    Error.Data.Add("FileName", fileName);
                    Error.Data.Add("Source", fileSrcPath);
                    Error.Data.Add("Destination", fileDestPath);
                    Error.Data.Add("FileSize", length.ToString());
                    Error.Data.Add("AllowLongPathNames", _UserData.AllowLongPathNames);

                    return EnumFinishState.ABORT;
                }

                Progress(length, string.Empty, out _Cancel);
                RunFinishSubAction(EnumFinishState.SUCCESS); 
            }

            // An empty configuration runs no loop iterations, so this single Progress call is the
            // only progress reported.
            if (_ExchCfg.Configuration.ChildNodes.Count == 0)
                Progress(100, String.Empty, out _Cancel);
            return EnumFinishState.SUCCESS;
        }
    }
}
