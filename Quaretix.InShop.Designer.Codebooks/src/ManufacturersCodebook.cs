/*
 * Shows the manufacturers list as a codebook grid and opens MasterEditForm windows that host a
 * ManufacturersCodebookEdit control for adding or editing entries. AddItem and EditItem build a
 * form through GetMasterEditFormForEdit, prepare it, place it with SetPositionOfMasterEditForm and
 * show it owned by the parent form. The last position and size of these windows are kept in
 * SQLConfig under keys built from the machine name and user name. They are read back when the next
 * form opens and rewritten by the LocationChanged and SizeChanged handlers, which the
 * eventsEnabled flag can silence.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Codebooks {
  public class ManufacturersCodebook : BaseCodebook {
    /// <summary>
    /// Each format takes the machine name and the user name, so on machine PC1 for user USER1 the
    /// left key becomes "Supliers_Left_PC1_USER1" and every machine and user pair keeps its own
    /// window geometry.
    /// </summary>
    private const string MANUFACTURER_LEFT_COMPUTER_USER_KEY = "Supliers_Left_{0}_{1}";
    private const string MANUFACTURER_TOP_COMPUTER_USER_KEY = "Supliers_Top_{0}_{1}";
    private const string MANUFACTURER_WIDTH_COMPUTER_USER_KEY = "Supliers_Width_{0}_{1}";
    private const string MANUFACTURER_HEIGHT_COMPUTER_USER_KEY = "Supliers_Height_{0}_{1}";

    public override string ModalWindowCaption {
      get {
        // Returns an empty caption while no Infrastructure is assigned, since the language manager
        // is reached through it.
        if (Infrastructure != null)
          return Infrastructure.LanguageManager.GetString(351);
        else
          return string.Empty;
      }
    }

    private Type CLIENT_USER_CONTROL_TYPE = typeof(ManufacturersCodebookEdit);
    
    /// <summary>
    /// While false, the position and size handlers skip their writes to SQLConfig; AddItem clears
    /// it around building and showing a new form.
    /// </summary>
    bool eventsEnabled = true;

    public ManufacturersCodebook() {
      ExportFileName = "MANUFACTURER";
      ImportFileName = "MANUFACTURER";
    }

    /// <summary>
    /// Returns null when an Edit request hits an item that already has an open form, so callers
    /// must treat null as "nothing to show".
    /// </summary>
    public override MasterEditForm GetMasterEditFormForEdit(Quaretix.InShop.Designer.Modules.EditorModes editorMode, int index) {
      MasterEditForm result;
      if (editorMode == EditorModes.Edit) {
        // Looks up an open form by the item's primary key, so one manufacturer gets at most one
        // edit window through this path.
        result = GetOpenedMasterForm(((BaseBusinessObject)DataCollection[index]).PrimaryKey);

        if (result != null) {
          // A minimized window is restored first, otherwise Activate would leave it out of sight.
          if (result.WindowState == FormWindowState.Minimized)
            result.WindowState = FormWindowState.Normal;

          result.Activate();
          return null;
        }//if
      }//if

      MasterEditForm tmpform = new MasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
      tmpform.Codebook = this;
      tmpform.DataCollection = this.DataCollection;
      // In Add mode the index is not assigned, which is why AddItem can pass 0.
      if (editorMode != Quaretix.InShop.Designer.Modules.EditorModes.Add)
        tmpform.Index = index;
      
      tmpform.ClientUserControl = (UserControl)Activator.CreateInstance(this.CLIENT_USER_CONTROL_TYPE);


      return tmpform;
    }

    public override void DeleteItem() {
      DeleteItem(Infrastructure.LanguageManager.GetString(352));
    }

    public override void PrepareGUI() {
      base.PrepareGUI();

      this.HeaderText = Infrastructure.LanguageManager.GetString(350);
      this.InfoPanelPosition = BaseCodebook.InfoPanelPositionEnum.RIGHT;
      this.ImageList.Images.Add(Quaretix.InShop.Designer.Codebooks.Properties.Resources.kostka);
    }

    public override void PrepareData() {
      // Edit indexes taken from grid rows are later used against this collection in
      // GetMasterEditFormForEdit.
      this.DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetManufacturers());
    }

    private void InitializeComponent() {
      this.SuspendLayout();
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Name = "ManufacturersCodebook";
      this.ResumeLayout(false);
    }

    public override void AddItem() {
      try {
        eventsEnabled = false;
        MasterEditForm tmpform;

        // A null result is checked even in Add mode, where the duplicate-window lookup is not
        // done.
        tmpform = this.GetMasterEditFormForEdit(Quaretix.InShop.Designer.Modules.EditorModes.Add, 0);
        if (tmpform == null)
          return;

        #region Init Client UserControl
        PrepareMasterEditForm(tmpform);
        #endregion <Inits>

        #region Position and Size
        SetPositionOfMasterEditForm(ref tmpform);
        #endregion <Position and Size>

        #region Show Form
        // Show can move or resize the form, and with eventsEnabled false those changes are not
        // saved as the stored geometry.
        tmpform.Show(this.ParentForm);
        #endregion <Form Show>
        // From here on, moving or resizing this form writes its geometry to SQLConfig.
        eventsEnabled = true;
      } catch (Exception Exc) {
        ProtocolSender.Instance.LogException(Exc, Infrastructure);
      }

    }

    public override void EditItem() {
      try {
        List<int> selectedIndecies = new List<int>();

        // Row indexes are gathered first, then one edit form is opened per selected row.
        foreach (DataGridViewRow selectedRow in this.DataGrid.SelectedRows)
          selectedIndecies.Add(selectedRow.Index);
        
        for (int cntr = 0; cntr < selectedIndecies.Count; cntr ++) {
          // Each call catches and logs its own exceptions, so a failure on one row does not stop
          // forms for the remaining rows.
          ProcessEditOneItem(selectedIndecies[cntr], cntr * 20, cntr * 20);
        }
      } catch (Exception Exc) {
        ProtocolSender.Instance.LogException(Exc, Infrastructure);
      }
    }

    private void ProcessEditOneItem(int index, int xoffset, int yoffset) {
      try {
        MasterEditForm tmpform;
        tmpform = this.GetMasterEditFormForEdit(Quaretix.InShop.Designer.Modules.EditorModes.Edit, index);
        if (tmpform == null)
          return;

        #region Init Client UserControl
        PrepareMasterEditForm(tmpform);
        // Makes the edit form a top-level window rather than a child control.
        tmpform.TopLevel = true;

        #endregion <Inits>

        #region Position and Size
        SetPositionOfMasterEditForm(ref tmpform);
        #endregion <Position and Size>

        #region Show Form
        tmpform.Show(this.ParentForm);
        #endregion <Form Show>

      } catch (Exception exc) {
        ProtocolSender.Instance.LogException(exc, Infrastructure, "index: " + index.ToString() + ", xoffset: " + xoffset + ", yoffset:" + yoffset.ToString());
      }
    }

    private void SetPositionOfMasterEditForm(ref MasterEditForm frm) {
      try {
        string sectionName = string.Format(CONFIG_SECTION_NAME, this.GetType().Name);
        string left_key = string.Format(MANUFACTURER_LEFT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
        string top_key = string.Format(MANUFACTURER_TOP_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);

        #region Position
        // Position is restored only when both left and top were saved; a single saved value is
        // ignored and the form centres on its parent.
        if (Infrastructure.SQLConfig.ValueExists(sectionName, left_key) &&
          Infrastructure.SQLConfig.ValueExists(sectionName, top_key)) {
          int lastLeft;
          int lastTop;

          lastLeft = Infrastructure.SQLConfig.ReadInteger(sectionName, left_key);
          lastTop = Infrastructure.SQLConfig.ReadInteger(sectionName, top_key);

          frm.StartPosition = FormStartPosition.Manual;
          frm.Location = new System.Drawing.Point(lastLeft, lastTop);
        } else {
          frm.StartPosition = FormStartPosition.CenterParent;
        }
        #endregion <Position>

        #region Size
        string width_key = string.Format(MANUFACTURER_WIDTH_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
        string height_key = string.Format(MANUFACTURER_HEIGHT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);

        // Size is restored only when both width and height exist; otherwise the form keeps its
        // default size.
        if (Infrastructure.SQLConfig.ValueExists(sectionName, width_key) &&
          Infrastructure.SQLConfig.ValueExists(sectionName, height_key)) {
          int lastWidth;
          int lastHeight;

          lastWidth = Infrastructure.SQLConfig.ReadInteger(sectionName, width_key);
          lastHeight = Infrastructure.SQLConfig.ReadInteger(sectionName, height_key);

          frm.Size = new System.Drawing.Size(lastWidth, lastHeight);
        }
        #endregion <Size>

        #region Events Binding
        // Handlers are attached only after Location and Size were set above, so restoring the
        // saved geometry does not write it straight back.
        frm.SizeChanged += new EventHandler(frm_SizeChanged);
        frm.LocationChanged += new EventHandler(frm_LocationChanged);
        #endregion <Events Binding>
      } catch (Exception Exc) {
        ProtocolSender.Instance.LogException(Exc, Infrastructure);
      }
    }

    protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e) {
      try {
        base.PaintCellBitmap(sender, e);
        // Every row shows the image list's first entry, whatever the base method chose.
        e.ImageIndex = 0;
      } catch (Exception Exc) {
        ProtocolSender.Instance.LogException(Exc, Infrastructure);
      }
    }

    protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
      try {
        base.CellValueNeeded(sender, e);
        // Prefixes the base value with seven spaces, which pushes the text to the right inside the
        // cell.
        e.Value = "       " + e.Value;
      } catch (Exception Exc) {
        ProtocolSender.Instance.LogException(Exc, Infrastructure);
      }
    }

    #region Pozice masteru
    /// <summary>
    /// Ulozeni pozice masteru, po zmene jeho polohy
    /// </summary>
    private void frm_LocationChanged(object sender, EventArgs e) {
      try {
        // All manufacturer edit forms share these keys, so the last window moved decides where the
        // next one opens.
        if (eventsEnabled) {
          string sectionName = string.Format(CONFIG_SECTION_NAME, this.GetType().Name);
          string left_key = string.Format(MANUFACTURER_LEFT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
          string top_key = string.Format(MANUFACTURER_TOP_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);

          Infrastructure.SQLConfig.WriteValue(sectionName, left_key, ((Form)sender).Left);
          Infrastructure.SQLConfig.WriteValue(sectionName, top_key, ((Form)sender).Top);
          // Changes are applied on every move event rather than when the form closes.
          Infrastructure.SQLConfig.ApplyChanges();
        }
      } catch (Exception Exc) {
        ProtocolSender.Instance.LogException(Exc, Infrastructure);
      }
    }
    /// <summary>
    /// Ulozeni velikosti masteru, po zmene jeho velikosti
    /// </summary>
    private void frm_SizeChanged(object sender, EventArgs e) {
      try {
        // Like the location handler, the last form resized sets the size used by the next form.
        if (eventsEnabled) {
          string sectionName = string.Format(CONFIG_SECTION_NAME, this.GetType().Name);
          string width_key = string.Format(MANUFACTURER_WIDTH_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
          string height_key = string.Format(MANUFACTURER_HEIGHT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);

          Infrastructure.SQLConfig.WriteValue(sectionName, width_key, ((Form)sender).Width);
          Infrastructure.SQLConfig.WriteValue(sectionName, height_key, ((Form)sender).Height);
          Infrastructure.SQLConfig.ApplyChanges();
        }
      } catch (Exception Exc) {
        ProtocolSender.Instance.LogException(Exc, Infrastructure);
      }
    }
    #endregion <Pozice masteru>
  }
}
