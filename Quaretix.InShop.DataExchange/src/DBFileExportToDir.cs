/*
 * Exports picture files held in the database into a FILES folder under the user's output
 * directory, then writes an XML index of them. ProcessAction drives the run: it announces the step
 * count and calls SaveFile for each entry that is not a web reference. SaveFile builds the target
 * location, creates its folder, writes the data through SaveFileData and reports progress. After
 * the loop, CreatePicureInfoList merges one element per entry into fileinfos.xml, and the run ends
 * as success, with errors, or cancelled. The AllowLongPathNames flag chooses between the long-path
 * helpers and the plain framework calls throughout.
 */
using System;
using System.IO;
using System.IO.Win32;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.DataTransfer;
using System.Web.Services.Description;
using System.Xml;

namespace Quaretix.InShop.DataExchange
{
    public class DBFileExportToDir : DBFileExportAction
    {
        /// <summary>
        /// Keeps the user data and core passed to the base for use by the export, and leaves
        /// _Transfer null.
        /// </summary>
        public DBFileExportToDir(UserData userData, BusinessLayer.BusinessCore Core) : base(userData, Core)
        {
            _UserData = userData;
            _Core = Core;
            _Transfer = null;
        }

        protected override void Load()
        {
            _Count = 1;
            BaseLoad();
        }

        /// <summary>
        /// Builds OutputDir\FILES\ObjectDef, adds Property as a further folder only when
        /// PropertyInPath is set, creates that folder, and then appends the entry's Path as the
        /// file name. For example, OutputDir C:\Out, ObjectDef Product, Property Image,
        /// PropertyInPath true and Path a.jpg give C:\Out\FILES\Product\Image\a.jpg. Progress can
        /// set _Cancel, and ProcessAction checks it after each call.
        /// </summary>
        protected override string SaveFile(List<Quaretix.InShop.BusinessLayer.PictureInfo> _Files, int i)
        {
            string exportPath = Path.Combine(this._UserData.OutputDir, "FILES");
            exportPath = Path.Combine(exportPath, _Files[i].ObjectDef);
            if (_Files[i].PropertyInPath) exportPath = Path.Combine(exportPath, _Files[i].Property);

            // The folder must exist before SaveFileData writes into it, which is why Path is
            // appended only afterwards.
            DirectoryFunctions.CreateDirectory(exportPath, this._UserData.AllowLongPathNames);

            exportPath = Path.Combine(exportPath, _Files[i].Path);

            SaveFileData(exportPath, _Files[i].PictureID);
            Progress(i, _Files[i].Path, out this._Cancel);
            return exportPath;
        }

        /// <summary>
        /// Loads the index at XmlPath if it exists, or starts a new document with a FILES root, so
        /// repeated exports append to the same index. The Path element is built from XmlPath's
        /// directory using the same ObjectDef, optional Property and Path layout as SaveFile. That
        /// makes it match the written file when XmlPath sits directly in the FILES folder. Every
        /// non-web entry is listed, including any whose export raised a FileExportException.
        /// </summary>
        private void CreatePicureInfoList(List<Quaretix.InShop.BusinessLayer.PictureInfo> pictureInfos, string XmlPath)
        {
            XmlDocument xml = new XmlDocument();
            // With no resolver, external resources referenced by a loaded index, such as DTDs, are
            // not fetched.
            xml.XmlResolver = null;
            if (!FileFunctions.Exists(XmlPath, this._UserData.AllowLongPathNames))
                xml.AppendChild(xml.CreateElement("FILES"));
            else
            { 
                // For long paths the file is opened through FileFunctions and passed as a stream,
                // instead of letting XmlDocument.Load resolve the path string itself.
                if (this._UserData.AllowLongPathNames)
                {
                    using (FileStream fs = FileFunctions.OpenRead(XmlPath, this._UserData.AllowLongPathNames))
                    {
                        xml.Load(fs);
                    }
                }
                else
                    xml.Load(XmlPath);
            }

            string path;
            XmlNode node, subnode;

            for (int i = 0; i < pictureInfos.Count; i++)
            {
                // dealing with files only
                if (! pictureInfos[i].IsWebRef)
                { 
                    path = Path.GetDirectoryName(XmlPath);
                    path = Path.Combine(path, pictureInfos[i].ObjectDef);
                    if (pictureInfos[i].PropertyInPath) path = Path.Combine(path, pictureInfos[i].Property);
                    path = Path.Combine(path, pictureInfos[i].Path);

                    node = xml.CreateElement("FILE");

                    subnode = xml.CreateElement("Path");
                    subnode.InnerText = path;
                    node.AppendChild(subnode);

                    subnode = xml.CreateElement("Name");
                    subnode.InnerText = pictureInfos[i].Path;
                    node.AppendChild(subnode);

                    subnode = xml.CreateElement("ExternalID");
                    subnode.InnerText = pictureInfos[i].ExternalID;
                    node.AppendChild(subnode);

                    subnode = xml.CreateElement("ISObjectType");
                    subnode.InnerText = pictureInfos[i].IDISObjectType.ToString();
                    node.AppendChild(subnode);

                    subnode = xml.CreateElement("Property");
                    subnode.InnerText = pictureInfos[i].Property;
                    node.AppendChild(subnode);

                    // New FILE elements go under the document element, which is the new FILES root
                    // or the root of the loaded index.
                    xml.DocumentElement.AppendChild(node);
                }
            }

            // The folder may not exist yet, for example when every entry was a web reference and
            // SaveFile never ran.
            DirectoryFunctions.CreateDirectory(Path.GetDirectoryName(XmlPath), this._UserData.AllowLongPathNames);

            if (this._UserData.AllowLongPathNames)
            {
                using (FileStream fs = FileFunctions.OpenWrite(XmlPath, this._UserData.AllowLongPathNames))
                {
                    xml.Save(fs);
                }
            }
            else
                xml.Save(XmlPath);

        }
        
        /// <summary>
        /// Reads the entries from DBFileInfos, announces their count, and exports them one by one.
        /// A FileExportException is logged through Protocol when one is set, marks the run as
        /// having errors, and lets the loop continue. Any other exception is wrapped with the
        /// entry's details and rethrown, which ends the run without writing the index.
        /// </summary>
        protected override EnumFinishState ProcessAction()
        {
            List<Quaretix.InShop.BusinessLayer.PictureInfo> _Files = this._UserData.DBFileInfos as List<Quaretix.InShop.BusinessLayer.PictureInfo>;
            this.Next(EnumAction.EXPORTPICTURESFROMDB.ToString(), _Files.Count, out this._Cancel, EnumFinishState.UNDEFINED);
            if (!this.Cancel)
            {
                String path;
                bool withErrors = false;
                for (int i = 0; i < _Files.Count; i++)
                {
                    try
                    {
                        // dealing with files only
                        if (_Files[i].IsWebRef) continue;
                        path = SaveFile(_Files, i);
                        // Returning here also skips writing fileinfos.xml, so files exported
                        // before cancelling have no index entry.
                        if (this.Cancel) return EnumFinishState.CANCELLED;
                    }
                    catch (FileExportException fe)
                    {
                        if (Protocol != null)
                        {
                            Exception e = PrepareException(_Files, i, fe);
                            Protocol.WriteException(e);
                        }
                        withErrors = true;
                    }
                    catch (Exception e)
                    {
                        // The Data entries record the index, the count and the entry's fields as
                        // strings, so a logged failure shows which picture broke.
                        System.Exception wrapped = new System.Exception("Export picture failed.", e);
                        wrapped.Data.Add("_Files.Count", _Files.Count.ToString());
                        wrapped.Data.Add("i", i.ToString());
                        wrapped.Data.Add("File.ExternalID", _Files[i].ExternalID);
                        wrapped.Data.Add("File.ObjectDef", _Files[i].ObjectDef);
                        wrapped.Data.Add("File.Path", _Files[i].Path);
                        wrapped.Data.Add("File.PictureID", _Files[i].PictureID);
                        wrapped.Data.Add("File.Property", _Files[i].Property);
                        wrapped.Data.Add("File.PropertyInPath", _Files[i].PropertyInPath.ToString());
                        wrapped.Data.Add("File.ThubsEnabled", _Files[i].ThubsEnabled.ToString());
                        throw wrapped;
                    }
                }

                // Places the index in the same FILES root SaveFile writes under, so the Path
                // values computed in CreatePicureInfoList point at the exported files.
                path = Path.Combine(_UserData.OutputDir, "FILES");
                CreatePicureInfoList(_Files, Path.Combine(path, "fileinfos.xml"));


                // In both branches the finish sub-action receives the same state that the method
                // returns.
                if (withErrors)
                {
                    RunFinishSubAction(EnumFinishState.WITHERRORS);
                    return EnumFinishState.WITHERRORS;
                }
                else
                {
                    RunFinishSubAction(EnumFinishState.SUCCESS); 
                    return EnumFinishState.SUCCESS;
                }
            }
            else
                return EnumFinishState.CANCELLED;

        }


    }

}
