/*
 * Lists enquiries in a grid codebook with a detail pane, toolbar filter buttons and row styling by
 * availability state. ShowActive holds the filter: setting it restyles the two filter buttons, and
 * SetCollectionParameters hands it to the EnquiryCollection as ValidEnquiry. A filter button click
 * sets the flag, rebuilds the data through PrepareData and redraws the grid. Selecting a row fills
 * a lazily created EnquiryDetail, and editing opens a MasterEditForm hosting an
 * EnquiryCodebookEdit, or reactivates the form already open for that record.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.EnquiryModule.Properties;
using Quaretix.InShop.Modules.Enquiry;
namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    public partial class EnquiryCodebook : BaseCodebook
    {
        /// <summary>
        /// Created through Activator in GetMasterEditFormForEdit, so the type needs a public
        /// parameterless constructor and must be a UserControl for the cast there.
        /// </summary>
        private Type CLIENT_USER_CONTROL_TYPE = typeof(EnquiryCodebookEdit);

        /// <summary>
        /// Public so ModuleControl can dispose it when rebuilding the codebook; null until the
        /// first selection change creates it.
        /// </summary>
        public EnquiryDetail enquiryDetail;
        private Quaretix.InShop.Modules.Enquiry.EnquiryModule _Module;

        public EnquiryCodebook()
        {
        }

        public Quaretix.InShop.Modules.Enquiry.EnquiryModule Module
        {
            get
            {
                return _Module;
            }
            set
            {
                _Module = value;
            }
        }

        private bool _ShowActive;
        /// <summary>
        /// Filter flag passed to the collection as ValidEnquiry. The setter restyles the buttons at
        /// once but does not reload data; the button handlers call PrepareData themselves.
        /// </summary>
        public bool ShowActive {
            get { return _ShowActive; }
            set
            {
                _ShowActive = value;
                SetShowActive();
            }
        }

        private System.Windows.Forms.ToolStripButton btnEnqActual;
        private System.Windows.Forms.ToolStripButton btnEnqAll;
        /// <summary>
        /// Background the filter buttons had before either was highlighted, used to restore the
        /// unselected one.
        /// </summary>
        private Color oldColor;

        /// <summary>
        /// Highlights and checks the button matching _ShowActive and unchecks the other. Before
        /// PrepareGUI creates the buttons it does nothing, so ModuleControl can set ShowActive
        /// early; PrepareGUI calls it again once the buttons exist.
        /// </summary>
        private void SetShowActive()
        {
            if (_ShowActive)
            {
                if (btnEnqActual != null)
                {
                    btnEnqActual.BackColor = SystemColors.ControlLightLight;
                    btnEnqAll.BackColor = oldColor;
                    btnEnqAll.Checked = false;
                    btnEnqActual.Checked = true;
                }
            }
            else
            {
                if (btnEnqActual != null)
                {
                    btnEnqAll.BackColor = SystemColors.ControlLightLight;
                    btnEnqActual.BackColor = oldColor;
                    btnEnqAll.Checked = true;
                    btnEnqActual.Checked = false;
                }
            }
        }

        #region IGuiHandler interface

        /// <summary>
        /// The finally block puts the default cursor back even if loading the detail throws.
        /// </summary>
        public override void GridSelectionChanged()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                ShowEnquiryDetail();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Rows whose Enabled is not ACTUAL get a pale red background, bold font and maroon text in
        /// every cell. In the column shown first, the icon index follows the order images were
        /// added in PrepareGUI: ACTUAL picks 0, PREPARE 1, anything else 2; an ALREADYDISPLAYED row
        /// is therefore highlighted and gets image 2.
        /// </summary>
        protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            base.PaintCellBitmap(sender, e);

            if (((Quaretix.InShop.Modules.Enquiry.Enquiry)DataCollection[e.GridViewCellPaintingEventArgs.RowIndex]).Enabled != Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.ACTUAL)
            {
                e.GridViewCellPaintingEventArgs.CellStyle.BackColor = Color.FromArgb(255, 230, 230);
                e.GridViewCellPaintingEventArgs.CellStyle.Font = new Font(e.GridViewCellPaintingEventArgs.CellStyle.Font, FontStyle.Bold);
                e.GridViewCellPaintingEventArgs.CellStyle.ForeColor = Color.Maroon;
            }
            
            // DisplayIndex rather than the column index, so the icon stays on the leftmost visible
            // column if columns are reordered.
            if(DataGrid.Columns[e.GridViewCellPaintingEventArgs.ColumnIndex].DisplayIndex == 0)
            {
                switch (((Quaretix.InShop.Modules.Enquiry.Enquiry)DataCollection[e.GridViewCellPaintingEventArgs.RowIndex]).Enabled)
                {
                    case Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.ACTUAL:
                        e.ImageIndex = 0;
                        break;
                    case Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.PREPARE:
                        e.ImageIndex = 1;
                        break;
                    default:
                        e.ImageIndex = 2;
                        break;
                }
            }

        }

        /// <summary>
        /// The detail control is created and docked on the first call and reused afterwards. The
        /// first selected row's item is shown, or null is passed when nothing is selected.
        /// </summary>
        private void ShowEnquiryDetail()
        {
            if (enquiryDetail == null)
            {
                enquiryDetail = new EnquiryDetail(InstanceInfo.Infrastructure);
                DetailClientArea.Controls.Add(enquiryDetail);
                enquiryDetail.Dock = DockStyle.Fill;
            }

            if (DataGrid.SelectedRows.Count > 0)
            {
                enquiryDetail.UpdateGuiData((Quaretix.InShop.Modules.Enquiry.Enquiry)GetItemFromCollection(DataGrid.SelectedRows[0].Index));
            }
            else
            {
                enquiryDetail.UpdateGuiData(null);
            }
        }

        /// <summary>
        /// In Edit mode, a form already open for the row's primary key is restored if minimized and
        /// brought forward, and null is returned so no second form opens. Otherwise a new form
        /// shares this codebook's DataCollection; Add mode leaves Index unset since there is no
        /// existing row.
        /// </summary>
        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            if (editorMode == EditorModes.Edit)
            {
                MasterEditForm result = GetOpenedMasterForm(((BaseBusinessObject)DataCollection[index]).PrimaryKey);
                if (result != null)
                {
                    if (result.WindowState == FormWindowState.Minimized)
                        result.WindowState = FormWindowState.Normal;

                    result.Activate();
                    return null;
                }
            }
            MasterEditForm masterForm = new MasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
            masterForm.Codebook = this;
            masterForm.DataCollection = DataCollection;

            if (editorMode != EditorModes.Add)
                masterForm.Index = index;

            masterForm.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);

            return masterForm;
        }

        /// <summary>
        /// The cast expects BasicCollection to be an EnquiryCollection, which is what PrepareData
        /// creates.
        /// </summary>
        public override void SetCollectionParameters(SortedCollection collection)
        {
            ((Quaretix.InShop.Modules.Enquiry.EnquiryCollection)collection.BasicCollection).ValidEnquiry = this.ShowActive;
        }

        /// <summary>
        /// Replaces DataCollection with a fresh collection over "enquiries", so a filter change
        /// takes effect through a full rebuild.
        /// </summary>
        public override void PrepareData()
        {
            DataGrid.Rows.Clear();
            EnquiryCollection collection = new EnquiryCollection(InstanceInfo.Infrastructure.BusinessCore, "enquiries");
            DataCollection = new SortedCollection(collection);
        }

        /// <summary>
        /// Images go in before base.PrepareGUI, in the order PaintCellBitmap relies on for indices
        /// 0, 1 and 2.
        /// </summary>
        public override void PrepareGUI()
        {
            HeaderText = Infrastructure.LanguageManager.GetString(3220);

            ImageList.Images.Add(Resources.cube);
            ImageList.Images.Add(Resources.shadow_cube_orange);
            ImageList.Images.Add(Resources.shadow_cube_red);

            base.PrepareGUI();

            // The separator's name marks that the custom buttons exist, so another call does not
            // add a second set.
            if (ToolStrip.Items.IndexOfKey("sepEnquiry") == -1)
            {
                System.Windows.Forms.ToolStripSeparator sep = new System.Windows.Forms.ToolStripSeparator();
                sep.Name = "sepEnquiry";
                ToolStrip.Items.Add(sep);

                btnEnqActual = new System.Windows.Forms.ToolStripButton();
                btnEnqActual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
                btnEnqActual.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3229);
                btnEnqActual.Image = Resources.anketa_aktualni;
                btnEnqActual.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString("EnquiryCodebook.btnEnqActual.ToolTip");

                ToolStrip.Items.Add(btnEnqActual);
                btnEnqActual.Click += new EventHandler(btnEnqActual_Click);
                btnEnqActual.CheckOnClick = true;

                btnEnqAll = new System.Windows.Forms.ToolStripButton();
                btnEnqAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
                btnEnqAll.Image = Resources.anketa_vsechny;
                btnEnqAll.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3228);
                btnEnqAll.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString("EnquiryCodebook.btnEnqAll.ToolTip");

                ToolStrip.Items.Add(btnEnqAll);
                btnEnqAll.Click += new EventHandler(btnEnqAll_Click);
                btnEnqAll.CheckOnClick = true;

                // Read before SetShowActive paints either button, so it holds the untouched
                // toolbar color.
                oldColor = btnEnqAll.BackColor;
                SetShowActive();

                System.Windows.Forms.ToolStripButton btn = new System.Windows.Forms.ToolStripButton();
                btn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
                btn.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3182);
                btn.Image = Resources.anketa_obecna_nastaveni;
                btn.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString("EnquiryCodebook.btnSetting.ToolTip");

                ToolStrip.Items.Add(btn);
                btn.Click += new System.EventHandler(sett_Click);

            }
        }

        void sett_Click(object Sender, EventArgs e)
        {
            EnquirySettings frm = new EnquirySettings();
            frm.ShowDialog(this);
        }

        /// <summary>
        /// Setting ShowActive restyles both buttons; PrepareData then rebuilds the collection and
        /// Refresh redraws the grid.
        /// </summary>
        void btnEnqActual_Click(object Sender, EventArgs e)
        {
            btnEnqActual.Checked = true;
            ShowActive = true;
            PrepareData();
            DataGrid.Refresh();
        }
        /// <summary>
        /// Same sequence with the flag cleared; SetShowActive checks this button and unchecks the
        /// other.
        /// </summary>
        void btnEnqAll_Click(object Sender, EventArgs e)
        {
            ShowActive = false;
            PrepareData();
            DataGrid.Refresh();
        }

        /// <summary>
        /// Empty caption while no infrastructure is attached.
        /// </summary>
        public override string ModalWindowCaption
        {
            get
            {
                if (Infrastructure != null)
                    return Infrastructure.LanguageManager.GetString(3220);
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// The column named "enabled", compared case-insensitively, shows localized state text
        /// instead of the raw value; other columns use the base lookup. The value of column index 0
        /// is then prefixed with seven spaces, whatever its display position.
        /// </summary>
        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            GridColumn column = DataGrid.GridDefinition.Columns[e.ColumnIndex];
            if(column.Name.ToLower() == "enabled")
            {
                e.Value = GetEnquiryState((DataCollection[e.RowIndex] as Quaretix.InShop.Modules.Enquiry.Enquiry).Enabled);
            }
            else
                base.CellValueNeeded(sender, e);

            if (e.ColumnIndex == 0)
                e.Value = "       " + e.Value;
        }

        /// <summary>
        /// Overrides the base sync setup: type LAYOUT, sync off, full download without change
        /// download, and upload of both changes and everything.
        /// </summary>
        protected override void SetSyncStructure()
        {
            base.SetSyncStructure();
            syncStructure.SyncType = "LAYOUT";
            syncStructure.SyncEnabled = false;
            syncStructure.DownloadAll = true;
            syncStructure.DownloadChanges = false;
            syncStructure.UploadChanges = true;
            syncStructure.UploadAll = true;
        }


        
        #endregion
        
        #region public static functions

        /// <summary>
        /// Maps each of the four availability values to its localized label; any other value yields
        /// an empty string. Being static, it reads the language manager through InstanceInfo.
        /// </summary>
        public static string GetEnquiryState(Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability enquiryEnabled)
        {
            string result = string.Empty;

            switch (enquiryEnabled)
            {
                case Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.ACTUAL:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(3216);
                    break;

                case Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.ALREADYDISPLAYED:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(3218);
                    break;

                case Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.PREPARE:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(3217);
                    break;

                case Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.NOTDISPLAY:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(3219);
                    break;
            }
            return result;
        }

        #endregion
    }
}
