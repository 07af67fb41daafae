/*
 * Pulls the img tags out of description HTML, copies each relatively referenced image into the SQL
 * file system, and rewrites its src to a per-holder, per-language "Files/<ReferID>_<ExternalID>/"
 * path. The list of stored file names is saved, joined by semicolons, in the URL reference's
 * attributes for the language. Each stored file sits at the UrlReferences level under a sublevel
 * key. UrlReferenceControl.CreateItemIndentityForLang builds that key from the reference, a
 * language and the file name without its extension. The other public methods read that list back
 * to export files, build picture paths, delete files that are no longer referenced or drop a
 * language's attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaretix.InShop.Designer.SQLFS;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Modules.HtmlParser.Parser;
using Quaretix.InShop.Modules.HtmlParser.HtmlDoc;
using System.Drawing.Imaging;
using System.Web;


namespace Quaretix.InShop.Designer.UrlReferences
{
    public class HtmlImageHelper
    {
        /// <summary>
        /// Supplies the ISObject that owns the description URL references, and the ReferID used in
        /// every folder and src path.
        /// </summary>
        private ISObjectBase _holder;
        private int _sublevel;
        /// <summary>
        /// One working set shared by all methods; loops Clear it and load a single sublevel before
        /// reading, so files loaded for an earlier image are not seen again.
        /// </summary>
        private SQLFileSystem sqlFileSystem;
        private DesignerInfrastructure _infrastructure;
        /// <summary>
        /// Language used for sublevel keys, folder names and attribute lookup, except in
        /// RemoveUnusedDescriptionImages, which takes each entry's own language.
        /// </summary>
        private Language activeLanguage;

        public HtmlImageHelper(ISObjectBase holder, DesignerInfrastructure infrastructure, Language activeLanguage)
        {
            _holder = holder;
            _infrastructure = infrastructure;
            sqlFileSystem = new SQLFileSystem(infrastructure);
            this.activeLanguage = activeLanguage;
        }
        /// <summary>
        /// Stores new images, rewrites the file list and optionally deletes dropped files. For
        /// example, with a previous list "a.png;b.png" and HTML using b.png and c.png, only c.png
        /// is stored, the list becomes "b.png;c.png", and with deleteUnused the a.png file is
        /// deleted. insertedFiles is created only when needed and gets the IDs of newly created
        /// files only.
        /// </summary>
        public string ParseAndSaveImages(URLReference.EnumUrlReferenceType refType, string htmlSource, bool onlyBody, ref List<Guid> insertedFiles, bool deleteUnused)
        {
            HtmlParser parser = new HtmlParser();
            HtmlDocument doc = parser.parse(htmlSource);
            // With onlyRelative and replaceSrc both true, absolute images are left out of the list
            // and untouched, while relative src values in doc are rewritten in place.
            List<ImgFileInfo> imgList = retrieveImageList(doc, true, true);
            List<string> prevFileList = null;
            URLReference urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(refType);

            // A reference is created only when there are images to record, and it is marked
            // language-dependent.
            if (urlReference == null)
            {
                if (imgList.Count > 0)
                {
                    urlReference = _holder.ISObject.AddNewDescriptionFile();
                    urlReference.ReferenceType = (short)refType;
                    urlReference.LangInDependent = false;
                }
            }
            else
            {
                URLReferenceLangAttrs urlReferenceLangAttrs = urlReference.URLReferenceLangAttrs.FindAttrsByLang(activeLanguage);
                if (urlReferenceLangAttrs != null && !string.IsNullOrEmpty(urlReferenceLangAttrs.FileList))
                    prevFileList = urlReferenceLangAttrs.FileList.Split(';').ToList<string>();
            }
            if (urlReference != null)
            {
                // Matching is by bare file name; with no previous list every image counts as
                // added.
                List<ImgFileInfo> addedFileList = getAddedFiles(imgList, prevFileList);

                if (addedFileList.Count > 0)
                {
                    if (insertedFiles == null)
                        insertedFiles = new List<Guid>();

                    foreach (ImgFileInfo imgFileInfo in addedFileList)
                    {
                        string fileName = Path.GetFileNameWithoutExtension(imgFileInfo.fileName);
                        // The key drops the extension, so "pic.png" and "pic.jpg" map to the same
                        // sublevel and thus to the same stored file.
                        int sublevel = getSublevel(urlReference, fileName);

                        sqlFileSystem.Clear();
                        sqlFileSystem.LoadFilesFromLevel(SQLLevels.UrlReferences, sublevel);

                        SQLFile file = sqlFileSystem.GetFileBySubLevel(sublevel);
                        // An existing file at the sublevel is reused and its data replaced below;
                        // only a new file is reported in insertedFiles.
                        if (file == null)
                        {
                            file = sqlFileSystem.CreateFile(fileName, Path.GetExtension(imgFileInfo.fileName), imgFileInfo.localPath, SQLLevels.UrlReferences, sublevel);
                            insertedFiles.Add(file.ID);
                        }
                        // localPath comes from the rewritten relative src, so it is set for every
                        // image that reaches this point.
                        file.AssignDataFromFile(imgFileInfo.localPath);
                        sqlFileSystem.ApplyChanges();
                    }
                }
                List<string> fileList = getFileList(imgList);
                URLReferenceLangAttrs urlReferenceLangAttrs = urlReference.URLReferenceLangAttrs.FindAttrsByLang(activeLanguage);
                // fileList is never null, since getFileList always returns a list. Existing
                // attributes get an empty string when the HTML has no relative images, but new
                // attributes are created only when there are names to store.
                if (urlReferenceLangAttrs == null && (fileList != null && fileList.Count > 0))
                    urlReferenceLangAttrs = urlReference.AddURLReferenceLangAttrs(activeLanguage);
                if (urlReferenceLangAttrs != null)
                    urlReferenceLangAttrs.FileList = string.Join(";", fileList.ToArray());
                // Names are compared exactly and with case, and nothing is deleted on the first
                // save, when there is no previous list.
                if (deleteUnused && prevFileList != null)
                {
                    foreach (string item in prevFileList)
                    {
                        int index = fileList.IndexOf(item);
                        if (index == -1)
                        {
                            string fileName = Path.GetFileNameWithoutExtension(item);
                            int sublevel = getSublevel(urlReference, fileName);
                            sqlFileSystem.DeleteFileImmediately(SQLLevels.UrlReferences, sublevel);
                        }
                    }
                }
            }
            // HTML without relative images is returned as it was given. Otherwise the document is
            // written out again in strict XHTML, carrying the rewritten src values.
            if (imgList.Count == 0)
                return htmlSource;
            doc.XhtmlStrict = true;
            return doc.getSource(onlyBody);
        }
        /// <summary>
        /// Exports both description types into rootDir/Files/&lt;ReferID&gt;_&lt;ExternalID&gt;/,
        /// the same relative layout the rewritten src values point to.
        /// </summary>
        public void SaveImagesToDir(string rootDir)
        {
            SaveImagesToDir(rootDir, URLReference.EnumUrlReferenceType.DESCRIPTIONFILES);
            SaveImagesToDir(rootDir, URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES);
        }
        /// <summary>
        /// Any exception is swallowed, so the remaining files of this type are skipped, while the
        /// other type is still tried by the caller.
        /// </summary>
        private void SaveImagesToDir(string rootDir, URLReference.EnumUrlReferenceType refType)
        {
            try
            {
                URLReference urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(refType);
                if (urlReference != null)
                {
                    URLReferenceLangAttrs urlReferenceLangAttrs = urlReference.URLReferenceLangAttrs.FindAttrsByLang(activeLanguage);
                    if (urlReferenceLangAttrs != null)
                    {
                        if (!string.IsNullOrEmpty(urlReferenceLangAttrs.FileList))
                        {

                            // The attributes were found for activeLanguage, so the folder uses
                            // that language's ExternalID.
                            string path = Path.Combine(rootDir, Path.Combine("Files", _holder.ReferID + "_" + urlReferenceLangAttrs.Language.ISObject.ExternalID));
                            if (!Directory.Exists(path))
                                Directory.CreateDirectory(path);

                            string[] fileArray = urlReferenceLangAttrs.FileList.Split(';');
                            foreach (string item in fileArray)
                            {
                                string fileName = Path.GetFileNameWithoutExtension(item);
                                int sublevel = getSublevel(urlReference, fileName);
                                sqlFileSystem.Clear();
                                // Both reference types are kept in the language-dependent level,
                                // so the sublevel alone tells their files apart.
                                sqlFileSystem.LoadFilesFromLevel(SQLLevels.UrlReferences, sublevel);
                                // Each loaded file is written to the same target name, and
                                // FileMode.Create truncates, so when a sublevel holds several
                                // files the last one written remains.
                                foreach (SQLFile file in sqlFileSystem.Files)
                                {
                                    string fullpath = Path.Combine(path, item);
                                    using (FileStream fileStream = new FileStream(fullpath, FileMode.Create))
                                    {
                                        file.WriteDataToStream(fileStream);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns null when the holder has no such reference or no file list for the active
        /// language.
        /// </summary>
        public List<string> GetDescriptionPictures()
        {
            return GetPictures(URLReference.EnumUrlReferenceType.DESCRIPTIONFILES);
        }

        public List<string> GetEnhancedDescriptionPictures()
        {
            return GetPictures(URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES);
        }
        private List<string> GetPictures(URLReference.EnumUrlReferenceType refType)
        {
            return GetPictures(refType, activeLanguage);
        }
        /// <summary>
        /// Builds backslash paths from the stored names. For example, ReferID 42, ExternalID "EN"
        /// and item "a.png" give "Files\42_EN\a.png".
        /// </summary>
        private List<string> GetPictures(URLReference.EnumUrlReferenceType refType, Language lang)
        {
            URLReference urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(refType);
            if (urlReference != null)
            {
                URLReferenceLangAttrs urlReferenceLangAttrs = urlReference.URLReferenceLangAttrs.FindAttrsByLang(lang);
                if (urlReferenceLangAttrs != null && !string.IsNullOrEmpty(urlReferenceLangAttrs.FileList))
                {
                    List<string> files = urlReferenceLangAttrs.FileList.Split(';').ToList<string>();
                    for (int i = 0; i < files.Count; i++)
                    {
                        string item = files[i];
                        files[i] = @"Files\" + _holder.ReferID + "_" + "" + lang.ISObject.ExternalID + @"\" + item;
                    }
                    return files;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns pairs of IDLanguage and bare file name; Path.GetFileName strips the folder
        /// prefix that GetPictures added. Languages without a list add nothing.
        /// </summary>
        public List<KeyValuePair<int, string>> getDescriptionFiles(URLReference.EnumUrlReferenceType refType, List<Language> allLanguages)
        {
            List<KeyValuePair<int, string>> retval = new List<KeyValuePair<int, string>>();
            foreach (Language lang in allLanguages)
            {
                List<string> filelist = GetPictures(refType, lang);
                if (filelist != null)
                {
                    foreach (string file in filelist)
                    {
                        retval.Add(new KeyValuePair<int, string>(lang.IDLanguage, Path.GetFileName(file)));
                    }
                }
            }
            return retval;
        }
        /// <summary>
        /// For each description type, compares the caller's earlier snapshot with the current lists
        /// across allLanguages. Any pair that is gone has its stored file deleted under that pair's
        /// own language key. The ref list is then replaced by the current snapshot, ready for the
        /// next call. If the reference no longer exists, the snapshot is cleared and nothing is
        /// deleted. Null or empty snapshots are left as they are.
        /// </summary>
        public void RemoveUnusedDescriptionImages(ref List<KeyValuePair<int, string>> prevDescriptionImages, ref List<KeyValuePair<int, string>> prevEnhDescriptionImages, List<Language> allLanguages)
        {
            if (prevDescriptionImages != null)
            {
                if (prevDescriptionImages.Count > 0)
                {
                    URLReference urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(URLReference.EnumUrlReferenceType.DESCRIPTIONFILES);
                    if (urlReference != null)
                    {
                        List<KeyValuePair<int, string>> list = getDescriptionFiles(URLReference.EnumUrlReferenceType.DESCRIPTIONFILES, allLanguages);
                        foreach (KeyValuePair<int, string> item in prevDescriptionImages)
                        {
                            KeyValuePair<int, string> kvp = item;
                            Language lang = _infrastructure.BusinessCore.GetLanguage(kvp.Key);
                            // KeyValuePair is a struct, so IndexOf matches on both language ID and
                            // file name; the same name kept in another language does not save this
                            // entry.
                            if (list.IndexOf(kvp) == -1)
                            {
                                string itemURL = Path.GetFileNameWithoutExtension(kvp.Value);
                                int identity = UrlReferenceControl.CreateItemIndentityForLang(urlReference, lang, itemURL);
                                sqlFileSystem.DeleteFileImmediately(SQLLevels.UrlReferences, identity);
                            }
                        }
                        prevDescriptionImages = list;
                    }
                    else
                        prevDescriptionImages.Clear();
                }
            }
            // Same steps as above, for the enhanced description reference.
            if (prevEnhDescriptionImages != null)
            {
                if (prevEnhDescriptionImages.Count > 0)
                {
                    URLReference urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES);
                    if (urlReference != null)
                    {
                        List<KeyValuePair<int, string>> list = getDescriptionFiles(URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES, allLanguages);
                        foreach (KeyValuePair<int, string> item in prevEnhDescriptionImages)
                        {
                            KeyValuePair<int, string> kvp = item;
                            Language lang = _infrastructure.BusinessCore.GetLanguage(kvp.Key);
                            if (list.IndexOf(kvp) == -1)
                            {
                                string itemURL = Path.GetFileNameWithoutExtension(kvp.Value);
                                int identity = UrlReferenceControl.CreateItemIndentityForLang(urlReference, lang, itemURL);
                                sqlFileSystem.DeleteFileImmediately(SQLLevels.UrlReferences, identity);
                            }
                        }
                        prevEnhDescriptionImages = list;
                    }
                    else
                        prevEnhDescriptionImages.Clear();
                }
            }
        }


        /// <summary>
        /// Always keys by activeLanguage, so files handled through this helper belong to the active
        /// language only.
        /// </summary>
        private int getSublevel(URLReference urlReference, string url)
        {
            return UrlReferenceControl.CreateItemIndentityForLang(urlReference, activeLanguage, url);
        }
        /// <summary>
        /// With no previous list the input list itself is returned, not a copy.
        /// </summary>
        private List<ImgFileInfo> getAddedFiles(List<ImgFileInfo> list, List<string> prevFileList)
        {
            if (prevFileList == null || prevFileList.Count == 0)
                return list;
            else
            {
                List<ImgFileInfo> addedItems = new List<ImgFileInfo>();
                foreach (ImgFileInfo item in list)
                {
                    if (prevFileList.IndexOf(item.fileName) == -1)
                        addedItems.Add(item);
                }
                return addedItems;
            }
        }
        private List<string> getFileList(List<ImgFileInfo> imgList)
        {
            List<string> ret = new List<string>();
            foreach (ImgFileInfo imgFileInfo in imgList)
            {
                ret.Add(imgFileInfo.fileName);
            }
            return ret;
        }
        /// <summary>
        /// An image is collected when it has a src and is either relative or onlyRelative is false.
        /// Only relative images get their src replaced with the built url, so absolute src values
        /// stay as written.
        /// </summary>
        private List<ImgFileInfo> retrieveImageList(HtmlDocument doc, bool onlyRelative, bool replaceSrc)
        {
            HtmlNodeList imgs = doc.SelectTags("img");
            List<ImgFileInfo> imgList = new List<ImgFileInfo>();
            foreach (HtmlNode item in imgs)
            {
                HtmlTag imgTag = (HtmlTag)item;
                ImgFileInfo imgInfo = getImgFileInfo(imgTag);
                if (replaceSrc && (imgInfo != null) && (!(imgInfo.isAbsoluteUrl && onlyRelative)))
                {
                    Quaretix.InShop.Modules.HtmlParser.HtmlDoc.Attribute attr = imgTag.attributes["src"];
                    if (attr != null && !imgInfo.isAbsoluteUrl)
                        attr.value = imgInfo.url;
                    imgList.Add(imgInfo);
                }
            }
            return imgList;
        }
        private string urlToLocalPath(string url)
        {
            if (url.StartsWith("about:"))
                url = url.Substring(6);
            if (!url.StartsWith("/") && !url.StartsWith("file:") && !url.StartsWith("http"))
                return url.Replace('/', System.IO.Path.DirectorySeparatorChar);
            else if (url.StartsWith("file:"))
            {
                url = url.Substring(5); //file:
                string ret = url;
                while (ret.StartsWith("/"))
                    ret = ret.Substring(1);
                return ret.Replace('/', System.IO.Path.DirectorySeparatorChar);
            }
            else
                return url;
        }
        private bool isAbsUrl(string url)
        {
            if (url == null)
                return false;
            if (url.ToLower().StartsWith("http://") || url.ToLower().StartsWith("https://") || url.StartsWith("/"))
                return true;
            return false;
        }

        /// <summary>
        /// For a relative src "images/a.png" with ReferID 42 and ExternalID "EN", this gives
        /// localPath "images\a.png" on Windows, url "Files/42_EN/a.png" and fileName "a.png". An
        /// absolute src keeps its url, and its fileName is the last path segment, so one ending in
        /// /p/b.gif gives "b.gif".
        /// </summary>
        private ImgFileInfo getImgFileInfo(HtmlTag imgTag)
        {
            ImgFileInfo fileInfo = new ImgFileInfo();

            // A missing src (read as an empty string) yields no image info.
            string src = imgTag.getAttribute("src");
            if (string.IsNullOrEmpty(src))
                return null;
            fileInfo.originalUrl = src;

            if (isAbsUrl(src))
            {
                fileInfo.url = src;
                fileInfo.isAbsoluteUrl = true;
                fileInfo.fileName = Path.GetFileName(fileInfo.url);
            }
            else
            {
                fileInfo.localPath = urlToLocalPath(src);
                fileInfo.url = @"Files/" + _holder.ReferID + "_" + "" + activeLanguage.ISObject.ExternalID + @"/" + Path.GetFileName(fileInfo.localPath);
                fileInfo.fileName = Path.GetFileName(fileInfo.localPath);
            }
            fileInfo.width = asInteger(imgTag.getAttribute("width"));
            fileInfo.height = asInteger(imgTag.getAttribute("height"));
            return fileInfo;
        }
        /// <summary>
        /// Values parsed from one img tag; localPath is set only for relative images.
        /// </summary>
        private class ImgFileInfo
        {
            public string fileName;
            public string localPath;
            public string url;
            public string originalUrl;
            public int width;
            public int height;
            public bool isAbsoluteUrl = false;
        }
        /// <summary>
        /// Reads a size attribute as a whole number. "120px" gives 120; empty text, "50%" or any
        /// other unparsable value gives 0, because a failed TryParse leaves ret at 0.
        /// </summary>
        private int asInteger(string value)
        {
            if (string.IsNullOrEmpty(value))
                return 0;
            else
            {
                if (value.EndsWith("px"))
                {
                    value = value.Substring(0, value.Length - 2);
                }

                int ret = 0;
                int.TryParse(value, out ret);

                return ret;
            }
        }


        /// <summary>
        /// Removes only the first attributes entry for the language from each description
        /// reference. The stored files stay where they are, and so does the reference itself.
        /// </summary>
        public void DeleteLangAttrs(int IDLanguage)
        {
            URLReference urlReference = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(URLReference.EnumUrlReferenceType.DESCRIPTIONFILES);
            if (urlReference != null)
            {
                for (int i = 0; i < urlReference.URLReferenceLangAttrs.Count; i++)
                {
                    URLReferenceLangAttrs curItem = urlReference.URLReferenceLangAttrs[i];
                    if (curItem.IDLanguage == IDLanguage)
                    {
                        urlReference.URLReferenceLangAttrs.Remove(i);
                        break;
                    }
                }
            }
            URLReference urlReference2 = _holder.ISObject.DescriptionFiles.FindFirstUrlReference(URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES);
            if (urlReference2 != null)
            {
                for (int i = 0; i < urlReference2.URLReferenceLangAttrs.Count; i++)
                {
                    URLReferenceLangAttrs curItem = urlReference2.URLReferenceLangAttrs[i];
                    if (curItem.IDLanguage == IDLanguage)
                    {
                        urlReference2.URLReferenceLangAttrs.Remove(i);
                        break;
                    }
                }
            }
        }

    }
}
