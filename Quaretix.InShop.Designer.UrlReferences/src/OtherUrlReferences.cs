/*
 * Lists the extra URL references of the edited object in a virtual-mode grid and lets the user
 * add, edit, delete, reorder and open them, or import many images at once through a dialog or by
 * drag-and-drop. UpdateData rebuilds both the urls list and the grid rows from
 * isObjectBase.OtherUrlReferences, sorted by Ordering and then Description, so a row's index
 * equals its position in urls. Moves and additions change urls, renumber Ordering through
 * ReOrderRefs and then call UpdateData again. LoadAndParsePage copies a local reference's content
 * into the shared SQLFileSystem and records the stored names in FileList; DoDeletePage and
 * tsShowFile find those files again through the hash identity from CreateItemIndentity.
 * DataChanged is raised after adds, edits, deletions and image imports, but not after moves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.Modules;
using System.IO;
using System.Drawing;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.UrlReferences {
    public partial class OtherUrlReferences : UserControl {
        /// <summary>
        /// Supplies localized strings, the active language and the designer paths; it is set only
        /// by the two-argument constructor, so the parameterless one leaves every handler that
        /// reads it without a value.
        /// </summary>
        private DesignerInfrastructure infrastructure;

        /// <summary>
        /// Událost je vyvolána při změně dat
        /// </summary>
        public event EventHandler DataChanged;

        private bool disableEvents = false;

        /// <summary>
        /// Mirror of the grid rows in display order, rebuilt by UpdateData. The move and add
        /// handlers edit this list and then turn its order into Ordering values through
        /// ReOrderRefs, so it has to be filled by UpdateData before they run.
        /// </summary>
        List<URLReference> urls = new List<URLReference>();
        /// <summary>
        /// Owner of the references. The grid reads isObjectBase.OtherUrlReferences, while new
        /// references are created through isObjectBase.ISObject.
        /// </summary>
        private ISObjectBase isObjectBase;
        /// <summary>
        /// One file store shared by all handlers. Changes queued on it take effect at ApplyChanges,
        /// and DoDeletePage clears it before and after its immediate deletes.
        /// </summary>
        private SQLFileSystem sqlFileSystem;
        private const string DEST_FOLDER = "";
        /// <summary>
        /// Holds the timer started by the last drop until its first tick shows the import dialog.
        /// </summary>
        private Timer timer = null;


        /// <summary>
        /// Builds only the controls, with no infrastructure or data source, so the handlers that
        /// use them cannot run on an instance made this way.
        /// </summary>
        public OtherUrlReferences() {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: the controls must exist before UpdateGui writes localized texts into
        /// them, and the file store needs the infrastructure. The grid stays empty until UpdateData
        /// is called.
        /// </summary>
        public OtherUrlReferences(DesignerInfrastructure infrastructure, ISObjectBase isObjectBase) {
            InitializeComponent();
            this.infrastructure = infrastructure;
            this.isObjectBase = isObjectBase;
            sqlFileSystem = new SQLFileSystem(infrastructure);
            UpdateGui();
        }

        /// <summary>
        /// Replaces the design-time Czech captions and column headers with strings fetched by their
        /// numeric keys from the language manager.
        /// </summary>
        private void UpdateGui() {
            disableEvents = true;
            this.tsAdd.Text = this.infrastructure.LanguageManager.GetString(2423);
            this.tsEdit.Text = this.infrastructure.LanguageManager.GetString(2424);
            this.tsDelete.Text = this.infrastructure.LanguageManager.GetString(2425);
            this.Description.HeaderText = this.infrastructure.LanguageManager.GetString(2434);
            this.Link.HeaderText = this.infrastructure.LanguageManager.GetString(2435);
            this.FileType.HeaderText = this.infrastructure.LanguageManager.GetString(2436);
            this.tsDown.Text = this.infrastructure.LanguageManager.GetString(2438);
            this.tsUp.Text = this.infrastructure.LanguageManager.GetString(2437);
            this.tsShowFile.Text = this.infrastructure.LanguageManager.GetString(4077);
        }

        /// <summary>
        /// Builds the integer key under which one stored file of a reference is saved: the hash of
        /// the reference Guid plus the file name, with the active language's ExternalID inserted
        /// between them when the reference is language dependent. For a language-independent
        /// reference and item "a.css", the key is ("&lt;guid&gt;" + "a.css").GetHashCode().
        /// Storing, deleting and showing must build the key the same way, or the file will not be
        /// found.
        /// </summary>
        private int CreateItemIndentity(URLReference reference, string item) {
            if (reference.LangInDependent)
                return (reference.Guid + item).GetHashCode();
            return (reference.Guid + this.infrastructure.ActiveLanguage.ISObject.ExternalID + item).GetHashCode();
        }

        /// <summary>
        /// Fills the grid from ISObject.OtherUrlReferences in collection order without sorting,
        /// putting each reference in its row's Tag, which is where CellValueNeeded reads the cell
        /// values from.
        /// </summary>
        private void LoadReferences() {
            URLReferenceCollection refs = this.isObjectBase.ISObject.OtherUrlReferences;
            this.dgReferences.Rows.Clear();
            dgReferences.RowCount = refs.Count;
            int index;
            for (int i = 0; i < refs.Count; i++) {
                index = this.dgReferences.Rows.Add();
                dgReferences.Rows[i].Tag = refs[i];
            }
        }

        /// <summary>
        /// Data grafického objektu jsou aktualizována
        /// </summary>
        public override void Refresh() {
            // Repaints through the base class, then moves focus to the grid so keyboard shortcuts
            // reach dgReferences_KeyDown.
            base.Refresh();
            this.dgReferences.Focus();
        }
        /// <summary>
        /// Aktualizuje data v seznamu
        /// </summary>
        public void UpdateData() {
            // Clears the rows and urls together, so both are rebuilt from the same sorted list and
            // row i always shows urls[i].
            this.dgReferences.Rows.Clear();
            this.urls.Clear();
            int index;
            for (int i = 0; i < this.isObjectBase.OtherUrlReferences.Count; i++) {
                urls.Add(this.isObjectBase.OtherUrlReferences[i]);
            }
            // Sorting fixes the display order from the persisted Ordering values, so a new
            // Ordering written by ReOrderRefs takes effect only after this rebuild.
            urls.Sort(new UrlComparer());
            for (int i = 0; i < urls.Count; i++) {
                // The grid runs in virtual mode, so the rows only carry the reference in Tag and
                // the cell text comes from dgReferences_CellValueNeeded.
                index = this.dgReferences.Rows.Add();
                dgReferences.Rows[i].Tag = this.urls[i];
            }
        }
        private void urlBox_SelectedIndexChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// Orders references by Ordering, lowest first, and breaks ties with a culture-aware string
        /// comparison of Description.
        /// </summary>
        private class UrlComparer : IComparer<URLReference> {
            public int Compare(URLReference x, URLReference y) {
                // Equal Ordering, for example two references both at 100, falls back to comparing
                // descriptions, so "Alpha" sorts before "Beta".
                if (x.Ordering == y.Ordering) {
                    return x.Description.CompareTo(y.Description);
                }
                // The difference of the two values gives the sign: 100 − 200 = −100, so the
                // reference with 100 comes first.
                return x.Ordering - y.Ordering;
            }
        }

        /// <summary>
        /// Adds a new reference after the user confirms the selection dialog, and stores its
        /// content and optional icon in the file store.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e) {
            UrlReferenceSelect frm = new UrlReferenceSelect();
            frm.Infrastructure = this.infrastructure;
            frm.UpdateGui();
            if (frm.ShowDialog(this) == DialogResult.OK) {
                // The reference is created on the owner before the dialog values are copied in, so
                // it exists there even if a later step throws.
                URLReference reference = this.isObjectBase.ISObject.AddNewOtherUrlReference();
                reference.WindowType = frm.Position;
                reference.LangInDependent = true;
                SQLFile file;
                // A local reference gets type 2 and keeps only the file name as its address; the
                // file itself is copied into the file store by LoadAndParsePage. The non-local
                // branch uses type 8, which CellValueNeeded and tsShowFile treat as an address to
                // open directly.
                if (frm.IsLocal) {
                    reference.ReferenceType = 2;
                    reference.URLAddress = Path.GetFileName(frm.Url);
                    this.LoadAndParsePage(reference, frm.Url);
                    // An icon is stored at the icon level under the hash of the reference Guid,
                    // and the new file's ID is kept in IconGuid so edits and deletes can find it
                    // again.
                    if (frm.IconFile != string.Empty) {
                        file = this.sqlFileSystem.CreateFile(SQLLevels.UrlReferenceIcon, reference.Guid.GetHashCode());
                        file.AssignDataFromFile(frm.IconFile);
                        file.OriginalPath = frm.IconFile;
                        file.OriginalFileName = Path.GetFileNameWithoutExtension(frm.IconFile);
                        file.OriginalExtension = Path.GetExtension(frm.IconFile);
                        file.ImageType = 1;
                        reference.Icon = Path.GetFileName(frm.IconFile);
                        reference.IconGuid = file.ID.ToString();
                        this.sqlFileSystem.ApplyChanges();
                    }
                } else {
                    // Type 8 keeps the full address, and its ISObject TextID is set to ".url".
                    reference.ReferenceType = 8;
                    reference.ISObject.TextID = ".url";
                    reference.URLAddress = frm.Url;
                    if (frm.IconFile != string.Empty) {
                        file = this.sqlFileSystem.CreateFile(SQLLevels.UrlReferenceIcon, reference.Guid.GetHashCode());
                        file.AssignDataFromFile(frm.IconFile);
                        file.OriginalPath = frm.IconFile;
                        file.OriginalFileName = Path.GetFileNameWithoutExtension(frm.IconFile);
                        file.OriginalExtension = Path.GetExtension(frm.IconFile);
                        file.ImageType = 1;
                        reference.Icon = Path.GetFileName(frm.IconFile);
                        reference.IconGuid = file.ID.ToString();
                        this.sqlFileSystem.ApplyChanges();
                    }
                }
                // Description is set after the content is stored, so LoadAndParsePage sees the
                // reference without it.
                reference.Description = frm.Description;
                if (DataChanged != null)
                    DataChanged(this, EventArgs.Empty);

                // Appending to urls places the new reference last; ReOrderRefs gives it the
                // highest Ordering, so after UpdateData re-sorts the rows it is the last row,
                // which is then selected.
                this.urls.Add(reference);
                this.ReOrderRefs();
                UpdateData();
                this.dgReferences.Rows[this.dgReferences.Rows.Count - 1].Selected = true;
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// Supplies cell text on demand in virtual mode from the URLReference in the row's Tag;
        /// rows without a Tag and the header row (index −1) are left blank.
        /// </summary>
        private void dgReferences_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
            if (e.RowIndex > -1 && this.dgReferences.Rows[e.RowIndex].Tag != null) {
                URLReference reference = this.dgReferences.Rows[e.RowIndex].Tag as URLReference;
                switch (e.ColumnIndex) {
                    case 0:
                        e.Value = reference.Description;
                        break;
                    case 1:
                        e.Value = reference.URLAddress;
                        break;
                    case 2:
                        // Column 2 shows a fixed string for type 8; any other type shows a format
                        // string filled with the address's extension, for example ".pdf" for
                        // "report.pdf".
                        if (reference.ReferenceType == 8)
                            e.Value = infrastructure.LanguageManager.GetString(2432);
                        else
                            e.Value = string.Format(infrastructure.LanguageManager.GetString(2433), Path.GetExtension(reference.URLAddress));
                        break;
                }
            }
        }

        /// <summary>
        /// Edits the selected reference in the same dialog, preloaded from the reference and its
        /// stored icon. The grid is rebuilt and the same row index selected again whether the
        /// dialog was confirmed or cancelled.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e) {
            if (dgReferences.SelectedRows.Count > 0) {
                int index = this.dgReferences.SelectedRows[0].Index;
                UrlReferenceSelect frm = new UrlReferenceSelect();
                frm.Infrastructure = this.infrastructure;
                frm.EditMode = true;
                URLReference reference = this.dgReferences.SelectedRows[0].Tag as URLReference;
                frm.UpdateGui();
                frm.LoadUrlReference(reference, this.sqlFileSystem);
                if (frm.ShowDialog(this) == DialogResult.OK) {
                    reference.WindowType = frm.Position;
                    bool changed;
                    SQLFile file;
                    // For a local reference the page content is stored again from the chosen path;
                    // LoadAndParsePage first deletes the files listed in the old FileList.
                    if (frm.IsLocal) {
                        reference.ReferenceType = 2;
                        changed = reference.URLAddress != Path.GetFileName(frm.Url);
                        reference.URLAddress = Path.GetFileName(frm.Url);
                        this.LoadAndParsePage(reference, frm.Url);
                        if (frm.IconFile != string.Empty) {
                            // A new icon replaces the old one only when the dialog value differs
                            // from the stored Icon: the old file is deleted by IconGuid, a new one
                            // is created at the icon level, and its ID and file name are stored on
                            // the reference.
                            if (frm.IconFile != reference.Icon) {
                                if (reference.IconGuid != string.Empty) {
                                    this.sqlFileSystem.DeleteFile(reference.IconGuid);
                                }
                                file = this.sqlFileSystem.CreateFile(SQLLevels.UrlReferenceIcon, reference.Guid.GetHashCode());
                                file.AssignDataFromFile(frm.IconFile);
                                file.OriginalPath = frm.IconFile;
                                file.OriginalFileName = Path.GetFileNameWithoutExtension(frm.IconFile);
                                file.OriginalExtension = Path.GetExtension(frm.IconFile);
                                file.ImageType = 1;
                                this.sqlFileSystem.ApplyChanges();
                                reference.Icon = Path.GetFileName(frm.IconFile);
                                reference.IconGuid = file.ID.ToString();
                            }
                        } else {
                            if (reference.IconGuid != string.Empty) {
                                this.sqlFileSystem.DeleteFile(reference.IconGuid);
                                reference.IconGuid = string.Empty;
                                reference.Icon = string.Empty;
                                this.sqlFileSystem.ApplyChanges();
                            }
                        }
                    } else {
                        // A non-local reference keeps the full address as typed; its icon is
                        // handled the same way as in the local branch.
                        reference.ReferenceType = 8;
                        reference.URLAddress = frm.Url;
                        if (frm.IconFile != string.Empty) {
                            if (frm.IconFile != reference.Icon) {
                                if (reference.IconGuid != string.Empty) {
                                    this.sqlFileSystem.DeleteFile(reference.IconGuid);
                                }
                                file = this.sqlFileSystem.CreateFile(SQLLevels.UrlReferenceIcon, reference.Guid.GetHashCode());
                                file.AssignDataFromFile(frm.IconFile);
                                file.OriginalPath = frm.IconFile;
                                file.OriginalFileName = Path.GetFileNameWithoutExtension(frm.IconFile);
                                file.OriginalExtension = Path.GetExtension(frm.IconFile);
                                file.ImageType = 1;
                                this.sqlFileSystem.ApplyChanges();
                                reference.Icon = Path.GetFileName(frm.IconFile);
                                reference.IconGuid = file.ID.ToString();
                            }
                        } else {
                            if (reference.IconGuid != string.Empty) {
                                this.sqlFileSystem.DeleteFile(reference.IconGuid);
                                reference.IconGuid = string.Empty;
                                reference.Icon = string.Empty;
                                this.sqlFileSystem.ApplyChanges();
                            }
                        }
                    }
                    reference.WindowType = frm.Position;
                    reference.Description = frm.Description;
                    if (DataChanged != null)
                        DataChanged(this, EventArgs.Empty);
                }
                // The rebuild re-sorts the rows; the saved index is selected again, and since
                // edits do not change Ordering the reference normally stays at that index.
                UpdateData();
                this.dgReferences.Rows[index].Selected = true;
            }
        }

        /// <summary>
        /// Deletes the selected reference after a Yes answer to the confirmation dialog, whose text
        /// includes the description shown in column 0 of the selected row.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e) {
            if (dgReferences.SelectedRows.Count > 0) {
                if (StandardHTMLDialog.Show(this.infrastructure.LanguageManager.GetString(2440), string.Format(this.infrastructure.LanguageManager.GetString(2441), this.dgReferences[0, this.dgReferences.SelectedRows[0].Index].Value), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    return;
                for (int i = 0; i < this.dgReferences.SelectedRows.Count; i++) {
                    URLReference reference = this.dgReferences.SelectedRows[0].Tag as URLReference;
                    int index = -1;
                    // The grid holds the reference object while removal goes by position, so the
                    // position in the owner's collection is found with URLReference.Compare.
                    for (int j = 0; j < this.isObjectBase.OtherUrlReferences.Count; j++) {
                        if (reference.Compare(this.isObjectBase.OtherUrlReferences[j])) {
                            index = j;
                            break;
                        }
                    }
                    // The icon is deleted and committed before the reference is removed from the
                    // collection, and the stored page files are then deleted immediately by
                    // DoDeletePage.
                    if (reference.IconGuid != string.Empty) {
                        this.sqlFileSystem.DeleteFile(reference.IconGuid);
                        this.sqlFileSystem.ApplyChanges();
                    }
                    this.isObjectBase.OtherUrlReferences.Remove(index);
                    DoDeletePage(reference);
                }
                if (DataChanged != null)
                    DataChanged(this, EventArgs.Empty);
                UpdateData();
            }
        }

        /// <summary>
        /// Renumbers Ordering from the current urls order in steps of 100: three references get 0,
        /// 100 and 200.
        /// </summary>
        private void ReOrderRefs() {
            for (int i = 0; i < urls.Count; i++) {
                urls[i].Ordering = i * 100;
            }
        }

        /// <summary>
        /// Moves the selected reference one place up. With rows A, B, C and B selected, urls
        /// becomes B, A, C, Ordering becomes 0, 100, 200, and row 0 is selected after the rebuild.
        /// </summary>
        private void toolStripButton1_Click_1(object sender, EventArgs e) {
            if (dgReferences.SelectedRows.Count > 0) {
                int selectIndex = 0;
                // The top row cannot move up; urls is still renumbered and row 0 stays selected.
                if (dgReferences.SelectedRows[0].Index > 0) {
                    URLReference moved = this.dgReferences.SelectedRows[0].Tag as URLReference;
                    this.urls.RemoveAt(this.dgReferences.SelectedRows[0].Index);
                    this.urls.Insert(this.dgReferences.SelectedRows[0].Index - 1, moved);
                    selectIndex = this.dgReferences.SelectedRows[0].Index - 1;
                }
                // Only the new Ordering values change the display, because UpdateData rebuilds the
                // rows by sorting on them.
                this.ReOrderRefs();
                UpdateData();
                for (int i = 0; i < this.dgReferences.Rows.Count; i++) {
                    this.dgReferences.Rows[i].Selected = false;
                }
                // All rows are deselected first so that only the moved row ends up selected.
                this.dgReferences.Rows[selectIndex].Selected = true;
            }
        }

        /// <summary>
        /// Moves the selected reference one place down, the mirror of the move up: with A, B, C and
        /// B selected, urls becomes A, C, B and row 2 is selected.
        /// </summary>
        private void toolStripButton2_Click_1(object sender, EventArgs e) {
            if (dgReferences.SelectedRows.Count > 0) {
                int selectIndex = this.dgReferences.Rows.Count - 1;
                // The last row cannot move down; the selection then stays on the last index.
                if (dgReferences.SelectedRows[0].Index < this.dgReferences.Rows.Count - 1) {
                    URLReference moved = this.dgReferences.SelectedRows[0].Tag as URLReference;
                    this.urls.RemoveAt(this.dgReferences.SelectedRows[0].Index);
                    this.urls.Insert(this.dgReferences.SelectedRows[0].Index + 1, moved);
                    selectIndex = this.dgReferences.SelectedRows[0].Index + 1;
                }
                this.ReOrderRefs();
                UpdateData();
                for (int i = 0; i < this.dgReferences.Rows.Count; i++) {
                    this.dgReferences.Rows[i].Selected = false;
                }
                this.dgReferences.Rows[selectIndex].Selected = true;
            }
        }

        /// <summary>
        /// Removes a reference's stored page files at once, one for each name in its
        /// semicolon-separated FileList, with a wait cursor shown meanwhile; a null reference does
        /// nothing.
        /// </summary>
        private void DoDeletePage(URLReference reference) {
            if (reference == null)
                return;

            Cursor.Current = Cursors.WaitCursor;
            try {
                // Clearing the shared file store drops pending changes first, so the immediate
                // deletes are not mixed with earlier queued work; the second Clear does the same
                // afterwards.
                this.sqlFileSystem.Clear();
                string listFile = reference.FileList;
                // Empty entries are dropped, so "index.html;;a.css;" gives two names and an empty
                // FileList deletes nothing.
                string[] fileList = listFile.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                int itemIndentity;
                // Each name becomes its key through CreateItemIndentity, and the level follows
                // LangInDependent, the same choice LoadAndParsePage makes when storing.
                for (int i = 0; i <= fileList.Length - 1; i++) {
                    itemIndentity = CreateItemIndentity(reference, fileList[i]);
                    if (i == 0) {
                        this.sqlFileSystem.DeleteFileImmediately(reference.LangInDependent ? SQLLevels.UrlReferencesLanguageIndependent : SQLLevels.UrlReferences, itemIndentity);
                    } else {
                        this.sqlFileSystem.DeleteFileImmediately(reference.LangInDependent ? SQLLevels.UrlReferencesLanguageIndependent : SQLLevels.UrlReferences, itemIndentity);
                    }
                }
                this.sqlFileSystem.Clear();
            }
            finally {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies a local file, and for HTML pages the files it links, into the file store and
        /// records their stored names in rf.FileList. A path that does not exist leaves the
        /// reference unchanged.
        /// </summary>
        private void LoadAndParsePage(URLReference rf, string filename) {
            if (!File.Exists(filename))
                return;

            string filePath = Path.GetDirectoryName(filename);
            string htmlValue = string.Empty;
            Cursor.Current = Cursors.WaitCursor;

            // Files stored earlier for this reference are removed first, so a reload does not
            // leave copies that FileList no longer names.
            DoDeletePage(rf);

            // Any extension other than .html or .htm, images included, is stored as one unchanged
            // file at the language-independent level, and FileList holds just its file name.
            if (Path.GetExtension(filename).ToLower() != ".html" && Path.GetExtension(filename).ToLower() != ".htm") {
                byte[] data = File.ReadAllBytes(filename);
                SQLFile file = this.sqlFileSystem.CreateFile(SQLLevels.UrlReferencesLanguageIndependent, UrlReferenceControl.CreateItemIndentityForLangInDep(rf, Path.GetFileName(
                    Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), filename))));
                file.OriginalFileName = Path.GetFileNameWithoutExtension(filename);
                file.OriginalExtension = Path.GetExtension(filename);
                file.Size = 0;
                file.ImageType = 0;
                rf.FileList = Path.GetFileName(filename);

                using (MemoryStream mm = new MemoryStream()) {
                    using (BinaryWriter bw = new BinaryWriter(mm)) {
                        bw.Write(data);
                        file.AssignDataFromStream(mm);
                    }
                }
                this.sqlFileSystem.ApplyChanges();
            }
            else {
                try {
                    // The charset detected from the HTML file decides the encoding used to read
                    // it, while the rewritten page is stored as UTF-8.
                    Encoding enc = UrlReferenceControl.CheckHTMLFileCharset(filename);

                    using (StreamReader sr = new StreamReader(filename, enc)) {
                        htmlValue = sr.ReadToEnd();
                    }

                    HTMLParser parser = new HTMLParser(htmlValue);
                    parser.Filename = filename;
                    parser.bKeepRawHTML = true;
                    parser.SetChunkHashMode(false);
                    StringBuilder sb = new StringBuilder();
                    List<UrlReferenceControl.ElementInfo> list = new List<UrlReferenceControl.ElementInfo>();
                    // The case-insensitive search for "<body" decides whether DoParsePage is told
                    // to add a body to the output.
                    bool addBody = htmlValue.ToLower().IndexOf("<body") == -1;
                    UrlReferenceControl.DoParsePage(parser, sb, list, addBody, isObjectBase, this.infrastructure.ActiveLanguage.UniqueID);
                    StringBuilder sbHeader = new StringBuilder();
                    // Forced to true, so the level and key choices below always take the
                    // language-independent branch for pages parsed here.
                    rf.LangInDependent = true;
                    bool langInDependent = rf.LangInDependent;
                    Random r = new Random(DateTime.Now.Millisecond);
                    List<string> filelist = new List<string>();
                    UrlReferenceControl.ElementInfo item;
                    string headerItem, fileListItem;
                    SQLFile file;

                    // Turns each collected element into header markup and, for local files, a
                    // stored copy. Each stored copy's file name is added to filelist, which
                    // becomes FileList at the end.
                    for (int i = 0; i <= list.Count - 1; i++) {
                        item = list[i];
                        if (item.ElementInfoType == UrlReferenceControl.ElementInfoType.Css) {
                            if (item.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.Link) {
                                // A web stylesheet link is written into the header with its
                                // original href and nothing is stored for it.
                                if (item.ElementInfoLinkType == UrlReferenceControl.ElementInfoLinkType.Web) {
                                    headerItem = "<shop:Head runat=server><link ";
                                    if (item.OriginalLocation != string.Empty)
                                        headerItem = headerItem + "href=\"" + item.OriginalLocation + "\" ";
                                    if (item.StyleRel != string.Empty)
                                        headerItem = headerItem + "rel=\"" + item.StyleRel + "\" ";
                                    if (item.StyleType != string.Empty)
                                        headerItem = headerItem + "type=\"" + item.StyleType + "\"";
                                    headerItem = headerItem + "/></shop:Head>";
                                    sbHeader.Append(headerItem);
                                } else {
                                    // A local stylesheet is read from its original location
                                    // resolved against the HTML file's folder, stored under the
                                    // file name of its new location, and linked in the header by
                                    // that new location.
                                    fileListItem = Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), item.NewLocation);
                                    file = this.sqlFileSystem.CreateFile(langInDependent ? SQLLevels.UrlReferencesLanguageIndependent : SQLLevels.UrlReferences, CreateItemIndentity(rf, Path.GetFileName(item.NewLocation)));
                                    file.AssignDataFromFile(GetAbsolutePath(filePath, item.OriginalLocation));
                                    file.OriginalFileName = Path.GetFileNameWithoutExtension(fileListItem);
                                    file.OriginalExtension = Path.GetExtension(fileListItem);
                                    file.Size = 0;
                                    file.ImageType = 0;
                                    headerItem = "<shop:Head runat=server><link ";
                                    if (item.OriginalLocation != string.Empty)
                                        headerItem = headerItem + "href=\"" + item.NewLocation + "\" ";
                                    if (item.StyleRel != string.Empty)
                                        headerItem = headerItem + "rel=\"" + item.StyleRel + "\" ";
                                    if (item.StyleType != string.Empty)
                                        headerItem = headerItem + "type=\"" + item.StyleType + "\"";
                                    headerItem = headerItem + "/></shop:Head>";
                                    sbHeader.Append(headerItem);
                                    filelist.Add(Path.GetFileName(item.NewLocation));
                                }
                            } else {
                                // Inline CSS goes into a new stylesheet named by a fresh GUID, for
                                // example "3f2a…b9.css", stored as UTF-8 and linked from the
                                // header.
                                if (item.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.InnerText) {
                                    fileListItem = Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), System.Guid.NewGuid().ToString("N") + ".css");
                                    filelist.Add(Path.GetFileName(fileListItem));
                                    sbHeader.Append("<shop:Head runat=server><link href=\"" + fileListItem + "\" rel=\"StyleSheet\" type=\"text/css\"/></shop:Head>");
                                    file = this.sqlFileSystem.CreateFile(langInDependent ? SQLLevels.UrlReferencesLanguageIndependent : SQLLevels.UrlReferences, CreateItemIndentity(rf, Path.GetFileName(fileListItem)));
                                    file.OriginalFileName = Path.GetFileNameWithoutExtension(fileListItem);
                                    file.OriginalExtension = Path.GetExtension(fileListItem);
                                    file.Size = 0;
                                    file.ImageType = 0;
                                    using (MemoryStream mm = new MemoryStream()) {
                                        using (BinaryWriter bw = new BinaryWriter(mm)) {
                                            bw.Write(Encoding.UTF8.GetBytes(item.Value));
                                            file.AssignDataFromStream(mm);
                                        }
                                    }
                                }
                            }
                        } else if (item.ElementInfoType == UrlReferenceControl.ElementInfoType.Script) {
                            // Script links produce a script tag pointing to the new location. A
                            // web script is only referenced, while a local one is also copied from
                            // its original path.
                            if (item.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.Link) {
                                if (item.ElementInfoLinkType == UrlReferenceControl.ElementInfoLinkType.Web) {
                                    headerItem = "<script src=\"" + item.NewLocation + "\" ";
                                    if (item.ScriptType != string.Empty)
                                        headerItem = headerItem + "type=\"" + item.ScriptType + "\" ";
                                    if (item.ScriptLanguage != string.Empty)
                                        headerItem = headerItem + "language=\"" + item.ScriptLanguage + "\"";
                                    headerItem = headerItem + "></script>";
                                    sbHeader.Append(headerItem);
                                    filelist.Add(Path.GetFileName(item.NewLocation));
                                } else {
                                    fileListItem = Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), item.NewLocation);
                                    file = this.sqlFileSystem.CreateFile(langInDependent ? SQLLevels.UrlReferencesLanguageIndependent : SQLLevels.UrlReferences, CreateItemIndentity(rf, Path.GetFileName(item.NewLocation)));
                                    file.AssignDataFromFile(GetAbsolutePath(filePath, item.OriginalLocation));
                                    file.OriginalFileName = Path.GetFileNameWithoutExtension(fileListItem);
                                    file.OriginalExtension = Path.GetExtension(fileListItem);
                                    file.Size = 0;
                                    file.ImageType = 0;
                                    headerItem = "<script src=\"" + item.NewLocation + "\" ";
                                    if (item.ScriptType != string.Empty)
                                        headerItem = headerItem + "type=\"" + item.ScriptType + "\" ";
                                    if (item.ScriptLanguage != string.Empty)
                                        headerItem = headerItem + "language=\"" + item.ScriptLanguage + "\"";
                                    headerItem = headerItem + "></script>";
                                    sbHeader.Append(headerItem);
                                    filelist.Add(Path.GetFileName(item.NewLocation));
                                }
                            } else {
                                // Inline script is copied into the header as a script element; no
                                // file is stored for it.
                                if (item.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.InnerText) {
                                    headerItem = "<script language=\"" + item.ScriptLanguage + "\"";
                                    if (item.ScriptType != string.Empty)
                                        headerItem = headerItem + "type=\"" + item.ScriptType + "\" ";
                                    headerItem = headerItem + ">" + item.Value + "</script>";
                                    sbHeader.Append(headerItem);
                                }
                            }
                        } else if (item.ElementInfoType == UrlReferenceControl.ElementInfoType.File && item.ElementInfoLocation == UrlReferenceControl.ElementInfoLocation.Link && item.ElementInfoLinkType == UrlReferenceControl.ElementInfoLinkType.Local) {
                            // Other linked local files are copied from their original location and
                            // stored under the file name of their new location.
                            fileListItem = Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), item.NewLocation);
                            file = this.sqlFileSystem.CreateFile(langInDependent ? SQLLevels.UrlReferencesLanguageIndependent : SQLLevels.UrlReferences, CreateItemIndentity(rf, Path.GetFileName(item.NewLocation)));
                            file.OriginalFileName = Path.GetFileNameWithoutExtension(fileListItem);
                            file.OriginalExtension = Path.GetExtension(fileListItem);
                            file.Size = 0;
                            file.ImageType = 0;
                            file.AssignDataFromFile(GetAbsolutePath(filePath, item.OriginalLocation));
                            filelist.Add(Path.GetFileName(item.NewLocation));
                        }
                    }

                    // The collected header markup goes in front of the parsed page output before
                    // the page is stored.
                    sb.Insert(0, sbHeader.ToString());
                    // The page's own file name is put first, so FileList reads like
                    // "page.html;a.css;b.js" and the first entry is the page.
                    filelist.Insert(0, Path.GetFileName(filename));
                    // The page is stored under the key of its file name alone, since Path.Combine
                    // returns the second path unchanged when it is rooted.
                    file = this.sqlFileSystem.CreateFile(langInDependent ? SQLLevels.UrlReferencesLanguageIndependent : SQLLevels.UrlReferences, CreateItemIndentity(rf, Path.GetFileName(
                        Path.Combine(UrlReferenceControl.CreateDestDirForLangInDep(rf), filename))));
                    file.OriginalFileName = Path.GetFileNameWithoutExtension(filename);
                    file.OriginalExtension = Path.GetExtension(filename);
                    file.Size = 0;
                    file.ImageType = 0;
                    using (MemoryStream mm = new MemoryStream()) {
                        using (BinaryWriter bw = new BinaryWriter(mm)) {
                            bw.Write(Encoding.UTF8.GetBytes(sb.ToString()));
                            file.AssignDataFromStream(mm);
                        }
                    }

                    // Joins the names with ';' and no trailing separator, the format DoDeletePage
                    // and tsShowFile split again.
                    StringBuilder sbFileList = new StringBuilder();
                    for (int i = 0; i <= filelist.Count - 1; i++) {
                        sbFileList.Append(filelist[i]);
                        if (i < filelist.Count - 1)
                            sbFileList.Append(';');
                    }
                    rf.FileList = sbFileList.ToString();
                    this.sqlFileSystem.ApplyChanges();
                }
                finally {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// A double-click on the control itself opens the edit dialog for the selected row.
        /// </summary>
        private void OtherUrlReferences_DoubleClick(object sender, EventArgs e) {
            this.toolStripButton2_Click(sender, e);
        }

        /// <summary>
        /// Keyboard shortcuts act only while a row is selected: Insert adds, Delete deletes, and F2
        /// or Enter edits. Insert on an empty grid therefore does nothing.
        /// </summary>
        private void dgReferences_KeyDown(object sender, KeyEventArgs e) {
            if (this.dgReferences.SelectedRows.Count > 0) {
                if (e.KeyCode == Keys.Insert) {
                    this.toolStripButton1_Click(sender, e);
                    e.Handled = true;
                } else if (e.KeyCode == Keys.Delete) {
                    this.toolStripButton3_Click(sender, e);
                    e.Handled = true;
                } else if (e.KeyCode == Keys.F2) {
                    this.toolStripButton2_Click(sender, e);
                    e.Handled = true;
                } else if (e.KeyCode == Keys.Return) {
                    this.toolStripButton2_Click(sender, e);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Bezpodmínočně převede cestu na absolutní, neřeší zda existuje
        /// </summary>
        public static string GetAbsolutePath(string directory, string file) {
            // A rooted path such as "D:\x.css" is returned as it is. "css\a.css" with directory
            // "C:\site" gives "C:\site\css\a.css", and any exception, for example from invalid
            // path characters, returns the file unchanged.
            try {
                if (Path.IsPathRooted(file))
                    return file;
                return Path.Combine(directory, file);
            } catch {
                return file;
            }
        }

        private void dgReferences_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dgReferences_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking a cell opens the edit dialog for the selected row.
            if (this.dgReferences.SelectedRows.Count > 0)
            {
                toolStripButton2_Click(sender, e);
            }
        }

        private void tsShowFile_Click(object sender, EventArgs e)
        {
            // Stored files are written into an "otherfiles" subfolder of the designer's temp path
            // and opened from there.
            string tempPath = Path.Combine(infrastructure.DesignerPaths.Temp, "otherfiles");
            string path;
            ProcessStartInfo info;
            try
            {
                if (this.dgReferences.SelectedRows.Count > 0)
                {
                    URLReference reference = this.dgReferences.SelectedRows[0].Tag as URLReference;
                    // Type 8 addresses are passed straight to the shell; a failure to start is
                    // shown to the user and nothing is extracted.
                    if (reference.ReferenceType == 8)
                    {
                        info = new ProcessStartInfo(reference.URLAddress);
                        try
                        {
                            using (System.Diagnostics.Process.Start(info)) { }
                        }
                        catch (Exception exKa)
                        {
                            StandardHTMLDialog.Show(Application.ProductName, exKa.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // The page to open is the address's file name inside the temp folder; it
                        // is opened only if the extraction below actually produced it.
                        string loadedFile = Path.Combine(tempPath, reference.URLAddress);
                        string fileList = reference.FileList;
                        string[] files = fileList.Split(new char[] { ';' },StringSplitOptions.RemoveEmptyEntries);
                        List<string> toDelete = new List<string>();
                        int itemIndentity;
                        SQLFileSystem sql;
                        SQLFile file;
                        FileInfo fInfo;
                        foreach (string filex in files)
                        {
                            // Each FileList name is looked up by its CreateItemIndentity key at
                            // the language-independent level in a new file store instance; names
                            // with no stored file are skipped.
                            itemIndentity = CreateItemIndentity(reference, filex);
                            sql = new SQLFileSystem(this.infrastructure);
                            sql.LoadFilesFromLevel(SQLLevels.UrlReferencesLanguageIndependent, itemIndentity);
                            file = sql.GetFileBySubLevel(itemIndentity);
                            if (file != null)
                            {
                                path = Path.Combine(tempPath, filex);
                                // An existing copy is made writable and deleted so the new file
                                // can be created, because each extracted file is marked read-only
                                // after writing.
                                Directory.CreateDirectory(tempPath);
                                if (File.Exists(path))
                                {
                                    fInfo = new FileInfo(path);
                                    fInfo.IsReadOnly = false;
                                    File.Delete(path);
                                }
                                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                                {
                                    file.WriteDataToStream(fs);
                                    // Paths are recorded in lower case so the check below and the
                                    // clean-up match regardless of letter case.
                                    toDelete.Add(path.ToLower());
                                }
                                fInfo = new FileInfo(path);
                                fInfo.Attributes |= FileAttributes.ReadOnly;
                            }
                        }

                        // The shell opens the page with the temp folder as working directory, so
                        // relative links inside it can find the other extracted files.
                        if (toDelete.Contains(loadedFile.ToLower()))
                        {
                            info = new ProcessStartInfo(loadedFile);
                            info.WorkingDirectory = tempPath;
                            info.CreateNoWindow = false;
                            info.UseShellExecute = true;
                            try
                            {
                                using (Process process = Process.Start(info))
                                {
                                    bool hasExited = false;
                                    // With a process handle the call blocks the UI thread until
                                    // the viewer exits; without one it waits 500 ms before
                                    // cleaning up.
                                    if (process != null)
                                    {
                                        hasExited = true;
                                        process.WaitForExit();
                                    }
                                    else
                                        System.Threading.Thread.Sleep(500);
                                    foreach (string dl in toDelete)
                                    {
                                        fInfo = new FileInfo(dl);
                                        fInfo.IsReadOnly = false;
                                        // Each extracted file gets up to 5 delete attempts. An
                                        // IOException uses up one attempt and waits 100 ms only
                                        // when no process was waited for; any other exception
                                        // stops the attempts for that file.
                                        int counter = 5;
                                        while (fInfo.Exists && counter > 0)
                                        {
                                            try
                                            {
                                                File.Delete(dl);
                                                break;
                                            }
                                            catch (IOException)
                                            {
                                                counter--;
                                                if (counter > 0 && !hasExited)
                                                    System.Threading.Thread.Sleep(100);
                                            }
                                            catch (Exception)
                                            {
                                                counter = 0;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception eX)
                            {
                                StandardHTMLDialog.Show(Application.ProductName, eX.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                ProtocolSender.Instance.LogException(eX, infrastructure);
                            }
                        }
                        else
                        {
                            // The page itself was not found in the store, so an error naming the
                            // address is shown and nothing is opened.
                            StandardHTMLDialog.Show(Application.ProductName, string.Format(this.infrastructure.LanguageManager.GetString(4076), reference.URLAddress), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure during extraction or opening is shown in a dialog and logged
                // with the infrastructure.
                StandardHTMLDialog.Show(Application.ProductName, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void tsAddImages_Click(object sender, EventArgs e)
        {
            // Opens the bulk image dialog; a confirmed dialog passes to SaveImages, which creates
            // one reference for each chosen file.
            frmAddImages frm = new frmAddImages();
            frm.UpdateGui(infrastructure);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                SaveImages(frm);
            }
        }

        private void SaveImages(frmAddImages frm)
        {
            // Each file becomes its own local reference of type 2, stored through LoadAndParsePage
            // and appended as the last entry in the order.
            string[] filenames = frm.FileNames;
            foreach (string filename in filenames)
            {
                URLReference rf = this.isObjectBase.ISObject.AddNewOtherUrlReference();
                rf.LangInDependent = true;
                rf.ReferenceType = 2;

                rf.URLAddress = Path.GetFileName(filename);
                rf.WindowType = frm.Position;
                // Image files take the non-HTML branch of LoadAndParsePage, so each is stored
                // unchanged and FileList is just its name.
                this.LoadAndParsePage(rf, filename);

                // The thumbnail icon is optional, and any failure while making it is ignored,
                // leaving the reference without an icon.
                if (frm.GenerateIcon)
                {
                    try
                    {
                        Image img = Image.FromFile(filename);
                        int w;
                        int h;
                        float scale;
                        decimal scale2;
                        // With a fixed height the width follows the aspect ratio: an 800×600 image
                        // with height 100 gives scale 0.1667 and width 133, truncated.
                        if (!frm.SolidThumbnailWidth)
                        {
                            h = frm.ThumbnailHeight;
                            scale = (float)frm.ThumbnailHeight / (float)img.Height;
                            w = (int)((float)img.Width * scale);
                        }
                        else
                        {
                            // With a fixed width the height follows: width 200 on an 800×600 image
                            // gives scale 0.25 and height 150.
                            w = frm.ThumbnailWidth;
                            scale2 = (decimal)w / (decimal)img.Width;
                            h = (int)((decimal)(img.Height * scale2));
                        }
                        
                        Image tmb = GUI.Components.MKThumbnailTool.GenerateThumbnail(img, w, h);

                        // The PNG thumbnail is stored at the icon level under the hash of the
                        // reference Guid, as icons added through the dialog are.
                        SQLFile file = this.sqlFileSystem.CreateFile(SQLLevels.UrlReferenceIcon, rf.Guid.GetHashCode());
                        using (MemoryStream mm = new MemoryStream())
                        {
                            tmb.Save(mm, System.Drawing.Imaging.ImageFormat.Png);
                            file.AssignDataFromStream(mm);
                        }
                        file.OriginalFileName = Path.GetFileNameWithoutExtension(filename) + "-icon";
                        file.OriginalExtension = "png";
                        // The extension is given a leading dot when it lacks one, so "photo.jpg"
                        // yields the icon name "photo-icon.png" beside the source file.
                        string extension = file.OriginalExtension;
                        if (!string.IsNullOrEmpty(extension) && !extension.StartsWith("."))
                            extension = "." + extension;

                        string fileName = file.OriginalFileName + extension;

                        string path = Path.Combine(Path.GetDirectoryName(filename), fileName);
                        file.OriginalPath = path;
                        file.ImageType = 1;
                        rf.Icon = fileName;
                        rf.IconGuid = file.ID.ToString();
                        this.sqlFileSystem.ApplyChanges();
                    }
                    catch (Exception)
                    {
                    }
                }
                // The description is the file name without extension, for example "photo" for
                // "photo.jpg".
                rf.Description = Path.GetFileNameWithoutExtension(filename);
                if (DataChanged != null)
                    DataChanged(this, EventArgs.Empty);

                // Each file is appended to urls, renumbered and followed by a full grid rebuild,
                // so the new references keep the order of the file list.
                urls.Add(rf);
                ReOrderRefs();
                UpdateData();
            }
        }

        private void dgReferences_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted; any other data shows the no-drop cursor.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private void dgReferences_DragDrop(object sender, DragEventArgs e)
        {
            // The dropped paths are handed to the image dialog with its own file picker hidden.
            // The dialog is opened from a timer tick, after this drop handler has returned.
            string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
            frmAddImages frm = new frmAddImages();
            frm.HideOpenFileDialog = true;
            frm.UpdateGui(infrastructure);
            frm.AddFiles(filenames);

            // A new timer is started with the prepared dialog in its Tag and replaces the field's
            // previous value.
            timer = new Timer();
            timer.Tag = frm;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();

        }

        void timer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped before the modal dialog opens, so it fires once for each drop.
            timer.Stop();

            frmAddImages frm = timer.Tag as frmAddImages;
            if (frm.ShowDialog() == DialogResult.OK)
                SaveImages(frm);
        }
    }
}
