using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SQLFS;

namespace Quaretix.InShop.Designer.UrlReferences {
    /// <summary>
    /// Editor of an object's own page: the default page (DEFAULTPAGE) among the URL references of
    /// its ISObject, in the active language. The page is the standard page (WELCOME), the catalogue
    /// (CATALOGUE) or an own page imported from a local file; an HTML page is taken apart by
    /// DoParsePage, its local style sheets, scripts and linked files are stored beside it in the file
    /// store, and the page keeps its body with the head items in front. Nothing is written before
    /// SaveData.
    /// </summary>
    [Localisation(ControlName = "UrlReferenceControl")]
    public partial class UrlReferenceControl : UserControl {

        #region page elements
        public enum ElementInfoType { Css, Script, File }
        public enum ElementInfoLocation { Link, InnerText }
        public enum ElementInfoLinkType { Web, Local }

        /// <summary>
        /// One head item or linked file found by DoParsePage. For a local link NewLocation is the
        /// address under which the stored file is served (Files/&lt;ReferID&gt;[_&lt;language&gt;]/name);
        /// a web link keeps its address in both locations.
        /// </summary>
        public class ElementInfo {
            public ElementInfoType ElementInfoType;
            public ElementInfoLocation ElementInfoLocation;
            public ElementInfoLinkType ElementInfoLinkType;
            public string OriginalLocation = string.Empty;
            public string NewLocation = string.Empty;
            public string StyleRel = string.Empty;
            public string StyleType = string.Empty;
            public string ScriptType = string.Empty;
            public string ScriptLanguage = string.Empty;
            /// <summary>
            /// Body of an inline style or script.
            /// </summary>
            public string Value = string.Empty;
        }
        #endregion

        protected const string WELCOME = URLReference.STANDARDSTARTPAGE;
        protected const string CATALOGUE = URLReference.CATALOGUESTARTPAGE;

        private DesignerInfrastructure infrastructure;
        private ISObjectBase isObjectBase;
        private Language activeLanguage;
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
        private SQLFileSystem sqlFileSystem;
        private bool disableEvents = false;
        private bool changed = false;
        /// <summary>
        /// Local file chosen for the own page and not imported yet.
        /// </summary>
        private string newPageFile = null;

        /// <summary>
        /// Raised when the user changes the page.
        /// </summary>
        public event EventHandler DataChanged;

        public UrlReferenceControl() {
            InitializeComponent();
        }

        public UrlReferenceControl(DesignerInfrastructure infrastructure, ISObjectBase isObjectBase) {
            InitializeComponent();
            this.infrastructure = infrastructure;
            this.activeLanguage = infrastructure.ActiveLanguage;
            sqlFileSystem = new SQLFileSystem(infrastructure);
            UpdateGui();
            if (isObjectBase != null)
                ISObjectBase = isObjectBase;
        }

        private void UpdateGui() {
            rbCatalogue.Visible = CatalogueChoice;
            if (!CatalogueChoice)
                rbStandard.Text = rbCatalogue.Text;
            infrastructure.LanguageManager.LocalizeControl(this);
        }

        /// <summary>
        /// The page shown when no own page is set: the standard welcome page.
        /// </summary>
        protected virtual string StandardPage {
            get { return WELCOME; }
        }

        /// <summary>
        /// The catalogue is offered as a page of its own.
        /// </summary>
        protected virtual bool CatalogueChoice {
            get { return true; }
        }

        #region properties
        public ISObjectBase ISObjectBase {
            get { return isObjectBase; }
            set {
                isObjectBase = value;
                LoadData();
            }
        }

        public Language ActiveLanguage {
            get { return activeLanguage; }
            set {
                activeLanguage = value;
                if (isObjectBase != null)
                    LoadData();
            }
        }

        /// <summary>
        /// Layout module of the edited shop (the profile's welcome page).
        /// </summary>
        public Quaretix.InShop.LayoutModule.LayoutModule LayoutModule {
            get { return layoutModule; }
            set { layoutModule = value; }
        }

        public bool SliderButtonVisible {
            get { return btnSlider.Visible; }
            set { btnSlider.Visible = value; }
        }
        #endregion

        private static bool IsOwnPage(string url) {
            return string.Compare(url, WELCOME, true) != 0 && string.Compare(url, CATALOGUE, true) != 0;
        }

        /// <summary>
        /// The object's default page; null also for an object that has no ISObject yet (not saved).
        /// </summary>
        private URLReference DefaultPage {
            get { return isObjectBase == null || isObjectBase.ISObject == null ? null : isObjectBase.ISObject.GetDefaultPage(); }
        }

        /// <summary>
        /// Address of the page in the active language: that of a language-independent reference,
        /// else that of the language's entry; empty when there is none.
        /// </summary>
        private string currentAddress(URLReference reference) {
            if (reference == null)
                return string.Empty;
            if (reference.LangInDependent)
                return reference.URLAddress;
            URLReferenceLangAttrs attrs = reference.URLReferenceLangAttrs.FindAttrsByLang(activeLanguage);
            return attrs == null ? string.Empty : attrs.URLAddress;
        }

        private void LoadData() {
            disableEvents = true;
            try {
                changed = false;
                newPageFile = null;
                URLReference reference = DefaultPage;
                string address = currentAddress(reference);
                if (string.IsNullOrEmpty(address))
                    address = StandardPage;
                txtFile.Text = string.Empty;
                if (IsOwnPage(address)) {
                    rbOwnPage.Checked = true;
                    txtFile.Text = address;
                } else if (CatalogueChoice && string.Compare(address, CATALOGUE, true) == 0)
                    rbCatalogue.Checked = true;
                else
                    rbStandard.Checked = true;
                int window = reference == null ? 0 : reference.WindowType;
                cbPosition.SelectedIndex = window >= 1 && window <= cbPosition.Items.Count ? window - 1 : 0;
                updateEnabled();
            } finally {
                disableEvents = false;
            }
        }

        private void updateEnabled() {
            txtFile.Enabled = btnBrowse.Enabled = rbOwnPage.Checked;
            btnShow.Enabled = rbOwnPage.Checked && txtFile.Text != string.Empty;
        }

        private void setChanged() {
            updateEnabled();
            if (disableEvents)
                return;
            changed = true;
            if (DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }

        private void rbPage_CheckedChanged(object sender, EventArgs e) {
            if (((RadioButton)sender).Checked)
                setChanged();
        }

        private void cbPosition_SelectedIndexChanged(object sender, EventArgs e) {
            setChanged();
        }

        private void btnBrowse_Click(object sender, EventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Filter = "HTML (*.htm;*.html)|*.htm;*.html|*.*|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    newPageFile = dialog.FileName;
                    txtFile.Text = dialog.FileName;
                    rbOwnPage.Checked = true;
                    setChanged();
                }
            }
        }

        /// <summary>
        /// Opens the own page: the chosen file, or the stored page written with its files to the
        /// temp folder "ownpage".
        /// </summary>
        private void btnShow_Click(object sender, EventArgs e) {
            try {
                string page = newPageFile;
                URLReference reference = DefaultPage;
                if (page == null && reference != null) {
                    string tempPath = Path.Combine(infrastructure.DesignerPaths.Temp, "ownpage");
                    Directory.CreateDirectory(tempPath);
                    bool langIndep = reference.LangInDependent;
                    string address = currentAddress(reference);
                    foreach (string item in fileList(reference).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
                        int identity = itemIdentity(reference, langIndep, item);
                        SQLFileSystem sql = new SQLFileSystem(infrastructure);
                        sql.LoadFilesFromLevel(langIndep ? SQLLevels.UrlReferencesLanguageIndependent : SQLLevels.UrlReferences, identity);
                        SQLFile file = sql.GetFileBySubLevel(identity);
                        if (file == null)
                            continue;
                        string path = Path.Combine(tempPath, item);
                        using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                            file.WriteDataToStream(fs);
                        if (string.Compare(item, address, true) == 0)
                            page = path;
                    }
                }
                if (page == null || !File.Exists(page)) {
                    StandardHTMLDialog.Show(Application.ProductName, string.Format(infrastructure.LanguageManager.GetString(4076), txtFile.Text), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                ProcessStartInfo info = new ProcessStartInfo(page);
                info.UseShellExecute = true;
                using (Process.Start(info)) { }
            } catch (Exception ex) {
                StandardHTMLDialog.Show(Application.ProductName, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private string fileList(URLReference reference) {
            if (reference.LangInDependent)
                return reference.FileList ?? string.Empty;
            URLReferenceLangAttrs attrs = reference.URLReferenceLangAttrs.FindAttrsByLang(activeLanguage);
            return attrs == null ? string.Empty : (attrs.FileList ?? string.Empty);
        }

        private int itemIdentity(URLReference reference, bool langIndep, string item) {
            return langIndep ? CreateItemIndentityForLangInDep(reference, item) : CreateItemIndentityForLang(reference, activeLanguage, item);
        }

        /// <summary>
        /// Writes the page chosen in the active language: the reference (created when missing,
        /// language-dependent), its entry for the language, the imported files (the files of the
        /// page it replaces are deleted), and the object's URL references. Does nothing when the
        /// user changed nothing since the last load or save.
        /// </summary>
        public void SaveData() {
            if (!changed || isObjectBase == null || isObjectBase.ISObject == null)
                return;
            Cursor.Current = Cursors.WaitCursor;
            try {
                ISObject isObject = isObjectBase.ISObject;
                URLReference reference = isObject.GetDefaultPage();
                if (reference == null) {
                    reference = isObject.AddNewUrlReference();
                    reference.ReferenceType = (short)URLReference.EnumUrlReferenceType.DEFAULTPAGE;
                    reference.LangInDependent = false;
                }
                reference.WindowType = (short)(cbPosition.SelectedIndex + 1);
                bool langIndep = reference.LangInDependent;
                URLReferenceLangAttrs attrs = langIndep ? null : reference.AddURLReferenceLangAttrs(activeLanguage);

                string address;
                string files = fileList(reference);
                if (rbOwnPage.Checked && newPageFile == null) {
                    address = currentAddress(reference);
                } else {
                    // The files of the page being replaced go first.
                    SQLLevels level = langIndep ? SQLLevels.UrlReferencesLanguageIndependent : SQLLevels.UrlReferences;
                    foreach (string item in files.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        sqlFileSystem.DeleteFileImmediately(level, itemIdentity(reference, langIndep, item));
                    files = string.Empty;
                    if (rbOwnPage.Checked) {
                        files = ImportPage(reference, langIndep, newPageFile);
                        address = Path.GetFileName(newPageFile);
                    } else
                        address = rbCatalogue.Checked ? CATALOGUE : StandardPage;
                }
                if (langIndep) {
                    reference.URLAddress = address;
                    reference.FileList = files;
                } else {
                    attrs.URLAddress = address;
                    attrs.FileList = files;
                }
                sqlFileSystem.ApplyChanges();
                isObject.UrlReferences.SaveCollection(false);
                changed = false;
                newPageFile = null;
                txtFile.Text = IsOwnPage(address) ? address : string.Empty;
            } finally {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Puts a local file into the file store as the page of the reference and returns the
        /// file list ("page.html;style.css;..."). A file that is not HTML is stored as it is; an
        /// HTML page is parsed, its local files are stored beside it and the page is stored with
        /// the head items in front of its body. Changes are applied by the caller.
        /// </summary>
        private string ImportPage(URLReference rf, bool langIndep, string filename) {
            SQLLevels level = langIndep ? SQLLevels.UrlReferencesLanguageIndependent : SQLLevels.UrlReferences;
            List<string> filelist = new List<string>();
            string extension = Path.GetExtension(filename).ToLower();
            if (extension != ".html" && extension != ".htm") {
                storeFile(rf, langIndep, level, Path.GetFileName(filename), File.ReadAllBytes(filename));
                return Path.GetFileName(filename);
            }

            string filePath = Path.GetDirectoryName(filename);
            string htmlValue;
            using (StreamReader sr = new StreamReader(filename, CheckHTMLFileCharset(filename)))
                htmlValue = sr.ReadToEnd();

            HTMLParser parser = new HTMLParser(htmlValue);
            parser.Filename = filename;
            parser.bKeepRawHTML = true;
            parser.SetChunkHashMode(false);
            StringBuilder sb = new StringBuilder();
            List<ElementInfo> list = new List<ElementInfo>();
            bool addBody = htmlValue.ToLower().IndexOf("<body") == -1;
            DoParsePage(parser, sb, list, addBody, isObjectBase, langIndep ? null : activeLanguage.UniqueID);

            string destDir = CreateDestDir(isObjectBase, langIndep ? null : activeLanguage.UniqueID);
            StringBuilder sbHeader = new StringBuilder();
            foreach (ElementInfo item in list) {
                bool local = item.ElementInfoLocation == ElementInfoLocation.Link && item.ElementInfoLinkType == ElementInfoLinkType.Local;
                string name = Path.GetFileName(item.NewLocation);
                if (local && filelist.Contains(name))
                    continue;
                if (local) {
                    storeFile(rf, langIndep, level, name, File.ReadAllBytes(OtherUrlReferences.GetAbsolutePath(filePath, item.OriginalLocation)));
                    filelist.Add(name);
                }
                if (item.ElementInfoType == ElementInfoType.Css) {
                    string href = item.NewLocation;
                    if (item.ElementInfoLocation == ElementInfoLocation.InnerText) {
                        // An inline style sheet becomes a file of its own.
                        name = Guid.NewGuid().ToString("N") + ".css";
                        href = destDir + "/" + name;
                        storeFile(rf, langIndep, level, name, Encoding.UTF8.GetBytes(item.Value));
                        filelist.Add(name);
                    }
                    sbHeader.Append("<shop:Head runat=server><link href=\"" + href + "\" rel=\""
                        + (item.StyleRel != string.Empty ? item.StyleRel : "StyleSheet") + "\" type=\""
                        + (item.StyleType != string.Empty ? item.StyleType : "text/css") + "\"/></shop:Head>");
                } else if (item.ElementInfoType == ElementInfoType.Script) {
                    string script = "<script";
                    if (item.ElementInfoLocation == ElementInfoLocation.Link)
                        script += " src=\"" + item.NewLocation + "\"";
                    if (item.ScriptType != string.Empty)
                        script += " type=\"" + item.ScriptType + "\"";
                    if (item.ScriptLanguage != string.Empty)
                        script += " language=\"" + item.ScriptLanguage + "\"";
                    sbHeader.Append(script + ">" + item.Value + "</script>");
                }
            }
            sb.Insert(0, sbHeader.ToString());
            // The page itself is the first entry of the list.
            filelist.Insert(0, Path.GetFileName(filename));
            storeFile(rf, langIndep, level, Path.GetFileName(filename), Encoding.UTF8.GetBytes(sb.ToString()));
            return string.Join(";", filelist.ToArray());
        }

        private void storeFile(URLReference rf, bool langIndep, SQLLevels level, string name, byte[] data) {
            SQLFile file = sqlFileSystem.CreateFile(level, itemIdentity(rf, langIndep, name));
            file.OriginalFileName = Path.GetFileNameWithoutExtension(name);
            file.OriginalExtension = Path.GetExtension(name);
            file.ImageType = (int)SQLFileImageType.ImageFile;
            file.AssignDataFromArray(data);
        }

        #region static helpers
        /// <summary>
        /// Sub-level of a file of a language-independent reference: the hash of the reference Guid
        /// and the file name (as the business layer reads level 5).
        /// </summary>
        public static int CreateItemIndentityForLangInDep(URLReference reference, string item) {
            return (reference.Guid + item).GetHashCode();
        }

        /// <summary>
        /// Sub-level of a file of a language-dependent reference: the hash of the reference Guid,
        /// the language's ExternalID and the file name (as the business layer reads level 6).
        /// </summary>
        public static int CreateItemIndentityForLang(URLReference reference, Language language, string item) {
            return (reference.Guid + language.ISObject.ExternalID + item).GetHashCode();
        }

        /// <summary>
        /// Folder of the files of a language-independent reference: Files\&lt;ExternalID of its
        /// object&gt;.
        /// </summary>
        public static string CreateDestDirForLangInDep(URLReference reference) {
            return Path.Combine("Files", reference.ISObject.ExternalID);
        }

        /// <summary>
        /// Web folder of an object's page files: Files/&lt;ReferID&gt;, with "_&lt;language&gt;" for a
        /// language's own files.
        /// </summary>
        private static string CreateDestDir(ISObjectBase isObjectBase, string langUniqueID) {
            string dir = "Files/" + isObjectBase.ReferID;
            if (!string.IsNullOrEmpty(langUniqueID))
                dir += "_" + langUniqueID;
            return dir;
        }

        /// <summary>
        /// Encoding of an HTML file: its byte order mark, else the charset its head declares
        /// (meta charset or content type), else the system's default code page.
        /// </summary>
        public static Encoding CheckHTMLFileCharset(string fileName) {
            byte[] head = new byte[4096];
            int read;
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                read = fs.Read(head, 0, head.Length);
            if (read >= 3 && head[0] == 0xEF && head[1] == 0xBB && head[2] == 0xBF)
                return Encoding.UTF8;
            if (read >= 2 && head[0] == 0xFF && head[1] == 0xFE)
                return Encoding.Unicode;
            if (read >= 2 && head[0] == 0xFE && head[1] == 0xFF)
                return Encoding.BigEndianUnicode;
            Match m = Regex.Match(Encoding.ASCII.GetString(head, 0, read), @"<meta[^>]*charset\s*=\s*[""']?\s*([A-Za-z0-9_\-:.]+)", RegexOptions.IgnoreCase);
            if (m.Success) {
                try {
                    return Encoding.GetEncoding(m.Groups[1].Value);
                } catch (ArgumentException) {
                }
            }
            return Encoding.Default;
        }

        /// <summary>
        /// Tags whose attribute may link a local file that is stored with the page.
        /// </summary>
        private static readonly string[][] fileAttributes = new string[][] {
            new string[] { "img", "src" }, new string[] { "input", "src" }, new string[] { "embed", "src" },
            new string[] { "source", "src" }, new string[] { "iframe", "src" }, new string[] { "object", "data" },
            new string[] { "a", "href" }, new string[] { "area", "href" }, new string[] { "body", "background" },
            new string[] { "table", "background" }, new string[] { "td", "background" }, new string[] { "th", "background" }
        };

        /// <summary>
        /// Head elements that the stored page leaves out.
        /// </summary>
        private static readonly string[] droppedTags = new string[] { "html", "head", "title", "meta", "base" };

        /// <summary>
        /// Takes a page apart. Style sheets (linked or inline) and scripts go to list, in page
        /// order, and leave the page; the head is dropped; the body goes to sb, with links to local
        /// files that exist beside parser.Filename pointed at their new location and listed as
        /// files. With addBody the page has no body tag and the result is wrapped in one. Links are
        /// local when they are relative paths (no scheme, no leading "/", "#" or "//").
        /// </summary>
        public static void DoParsePage(HTMLParser parser, StringBuilder sb, List<ElementInfo> list, bool addBody, ISObjectBase isObjectBase, string langUniqueID) {
            string destDir = CreateDestDir(isObjectBase, langUniqueID);
            string pageDir = string.IsNullOrEmpty(parser.Filename) ? string.Empty : Path.GetDirectoryName(parser.Filename);
            bool inHead = false;
            if (addBody)
                sb.Append("<body>");

            HTMLchunk chunk;
            while ((chunk = parser.ParseNext()) != null) {
                switch (chunk.oType) {
                    case HTMLchunkType.OpenTag:
                        if (chunk.sTag == "head") {
                            inHead = true;
                            continue;
                        }
                        if (chunk.sTag == "body")
                            inHead = false;
                        if (Array.IndexOf(droppedTags, chunk.sTag) >= 0)
                            continue;
                        if (chunk.sTag == "style" || chunk.sTag == "script") {
                            list.Add(readElement(parser, chunk, pageDir, destDir));
                            continue;
                        }
                        if (chunk.sTag == "link") {
                            string rel = chunk.GetParamValue("rel") ?? string.Empty;
                            if (rel.ToLower().Contains("stylesheet") && !string.IsNullOrEmpty(chunk.GetParamValue("href"))) {
                                ElementInfo info = linkInfo(ElementInfoType.Css, chunk.GetParamValue("href"), pageDir, destDir);
                                info.StyleRel = rel;
                                info.StyleType = chunk.GetParamValue("type") ?? string.Empty;
                                list.Add(info);
                                continue;
                            }
                        }
                        if (inHead)
                            continue;
                        sb.Append(rewriteFileLinks(chunk, list, pageDir, destDir));
                        break;
                    case HTMLchunkType.CloseTag:
                        if (chunk.sTag == "head")
                            inHead = false;
                        if (inHead || Array.IndexOf(droppedTags, chunk.sTag) >= 0)
                            continue;
                        sb.Append(chunk.oHTML != string.Empty ? chunk.oHTML : chunk.GenerateHTML());
                        break;
                    default:
                        if (!inHead)
                            sb.Append(chunk.oHTML);
                        break;
                }
            }
            if (addBody)
                sb.Append("</body>");
        }

        /// <summary>
        /// A style or script element whose open tag was just read: its body (up to the close tag)
        /// becomes the item's Value; a script with src is a link.
        /// </summary>
        private static ElementInfo readElement(HTMLParser parser, HTMLchunk openTag, string pageDir, string destDir) {
            StringBuilder body = new StringBuilder();
            if (!openTag.bEndClosure) {
                HTMLchunk chunk;
                while ((chunk = parser.ParseNext()) != null && !(chunk.oType == HTMLchunkType.CloseTag && chunk.sTag == openTag.sTag))
                    body.Append(chunk.oHTML != string.Empty ? chunk.oHTML : chunk.GenerateHTML());
            }
            ElementInfo info;
            string src = openTag.sTag == "script" ? openTag.GetParamValue("src") : null;
            if (!string.IsNullOrEmpty(src))
                info = linkInfo(ElementInfoType.Script, src, pageDir, destDir);
            else {
                info = new ElementInfo();
                info.ElementInfoType = openTag.sTag == "script" ? ElementInfoType.Script : ElementInfoType.Css;
                info.ElementInfoLocation = ElementInfoLocation.InnerText;
                info.Value = body.ToString();
            }
            if (openTag.sTag == "script") {
                info.ScriptType = openTag.GetParamValue("type") ?? string.Empty;
                info.ScriptLanguage = openTag.GetParamValue("language") ?? string.Empty;
            } else
                info.StyleType = openTag.GetParamValue("type") ?? string.Empty;
            return info;
        }

        private static ElementInfo linkInfo(ElementInfoType type, string location, string pageDir, string destDir) {
            ElementInfo info = new ElementInfo();
            info.ElementInfoType = type;
            info.ElementInfoLocation = ElementInfoLocation.Link;
            info.OriginalLocation = location;
            string localPath = localFile(location, pageDir);
            if (localPath != null) {
                info.ElementInfoLinkType = ElementInfoLinkType.Local;
                info.OriginalLocation = localPath;
                info.NewLocation = destDir + "/" + Path.GetFileName(localPath);
            } else {
                info.ElementInfoLinkType = ElementInfoLinkType.Web;
                info.NewLocation = location;
            }
            return info;
        }

        /// <summary>
        /// The path (relative to the page) of a link to a local file that exists, without its
        /// query and fragment and with %-escapes decoded; null for any other link.
        /// </summary>
        private static string localFile(string location, string pageDir) {
            if (string.IsNullOrEmpty(location))
                return null;
            string link = location.Trim();
            if (link.StartsWith("/") || link.StartsWith("#") || link.StartsWith("\\") || Regex.IsMatch(link, @"^[A-Za-z][A-Za-z0-9+.\-]*:") )
                return null;
            int cut = link.IndexOfAny(new char[] { '?', '#' });
            if (cut >= 0)
                link = link.Substring(0, cut);
            if (link.Length == 0)
                return null;
            try {
                link = Uri.UnescapeDataString(link).Replace('/', Path.DirectorySeparatorChar);
                return File.Exists(OtherUrlReferences.GetAbsolutePath(pageDir, link)) ? link : null;
            } catch (ArgumentException) {
                return null;
            }
        }

        /// <summary>
        /// Writes a body tag, pointing its links to local files at their stored copies.
        /// </summary>
        private static string rewriteFileLinks(HTMLchunk chunk, List<ElementInfo> list, string pageDir, string destDir) {
            bool rewritten = false;
            foreach (string[] pair in fileAttributes) {
                if (pair[0] != chunk.sTag)
                    continue;
                string value = chunk.GetParamValue(pair[1]);
                ElementInfo info = linkInfo(ElementInfoType.File, value, pageDir, destDir);
                if (info.ElementInfoLinkType != ElementInfoLinkType.Local)
                    continue;
                list.Add(info);
                chunk.SetParamValue(pair[1], info.NewLocation);
                rewritten = true;
            }
            return rewritten || chunk.oHTML == string.Empty ? chunk.GenerateHTML() : chunk.oHTML;
        }
        #endregion
    }
}
