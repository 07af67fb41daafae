/*
 * Lists suppliers in a grid, filling the non-name columns with the supplier's price lists, and
 * opens editor forms for them. GetMasterEditFormForEdit either brings an already open editor
 * forward or builds a new one sharing DataCollection. AddItem and ProcessEditOneItem then call
 * PrepareMasterEditForm and SetPositionOfMasterEditForm before showing it. The move and resize
 * handlers store the form's bounds in SQLConfig under keys built from the machine and user names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Designer.Codebooks
{
  public class SuppliersCodebook : BaseCodebook
  {
    private const string LEFT_COMPUTER_USER_KEY = "Left_{0}_{1}";
    private const string TOP_COMPUTER_USER_KEY = "Top_{0}_{1}";
    private const string WIDTH_COMPUTER_USER_KEY = "Width_{0}_{1}";
    private const string HEIGHT_COMPUTER_USER_KEY = "Height_{0}_{1}";
    /// <summary>
    /// A new instance of this edit control type is created through Activator for every editor.
    /// </summary>
    private Type CLIENT_USER_CONTROL_TYPE = typeof(SuppliersCodebookEdit);
    /// <summary>
    /// While false, the move and resize handlers store nothing; AddItem clears it while placing and
    /// showing a new form.
    /// </summary>
    private bool eventsEnabled = true;

    public override string ModalWindowCaption
    {
      // Caption is empty until Infrastructure is set.
      get { return this.Infrastructure != null ? this.Infrastructure.LanguageManager.GetString(331) : string.Empty; }
    }

    /// <summary>
    /// In Edit mode, an editor already open for the same primary key is restored and activated, and
    /// null is returned so the caller stops. Index is set only when not adding.
    /// </summary>
    public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
    {
      if (editorMode == EditorModes.Edit)
      {
        MasterEditForm masterEditFormOpen = this.GetOpenedMasterForm(((BaseBusinessObject) this.DataCollection[index]).PrimaryKey);
        if (masterEditFormOpen != null)
        {
          if (masterEditFormOpen.WindowState == FormWindowState.Minimized)
            masterEditFormOpen.WindowState = FormWindowState.Normal;
          masterEditFormOpen.Activate();
          return null;
        }
      }

      MasterEditForm frmMasterEdit = new MasterEditForm(this.GetType().Name, this.Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
      frmMasterEdit.Codebook = this;
      frmMasterEdit.DataCollection = this.DataCollection;
      if (editorMode != EditorModes.Add)
        frmMasterEdit.Index = index;

      frmMasterEdit.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);

      return frmMasterEdit;
    }

    public override void DeleteItem()
    {
      // Deletion goes through the base overload, passing language string 332 as its text.
      this.DeleteItem(Infrastructure.LanguageManager.GetString(332));
    }

    public override void PrepareGUI()
    {
      base.PrepareGUI();

      this.HeaderText = this.Infrastructure.LanguageManager.GetString(330);
      this.InfoPanelPosition = InfoPanelPositionEnum.RIGHT;
      // Icon 0 in the image list, used by PaintCellBitmap for the name column.
      this.ImageList.Images.Add(Codebooks.Properties.Resources.kostka);
    }

    public override void PrepareData()
    {
      // The whole supplier list is reloaded into a sorted collection each time.
      this.DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetSuppliers());
    }

    /// <summary>
    /// Joins the TextIDs of the supplier's price lists with ", "; for example, lists P1 and P2 give
    /// "P1, P2". No price lists, or a null collection, give an empty string.
    /// </summary>
    private string GetPriceLists(Supplier supplier)
    {
      if (supplier.PriceLists == null || (supplier.PriceLists != null && supplier.PriceLists.Count == 0))
        return String.Empty;

      StringBuilder sb = new StringBuilder();
      for (int puc = 0; puc <= supplier.PriceLists.Count - 1; puc++)
      {
        sb.Append(supplier.PriceLists[puc].ISObject.TextID);
        // The separator is added after every entry except the last.
        if (puc < supplier.PriceLists.Count - 1)
          sb.Append(", ");
      }

      return sb.ToString();
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // SuppliersCodebook
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Name = "SuppliersCodebook";
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Stored bounds are applied to the new form, but saving is off until it has been shown.
    /// </summary>
    public override void AddItem()
    {
      try
      {
        this.eventsEnabled = false;
        MasterEditForm frmMasterEdit = this.GetMasterEditFormForEdit(EditorModes.Add, 0);
        if (frmMasterEdit == null)
          return;

        this.PrepareMasterEditForm(frmMasterEdit);

        this.SetPositionOfMasterEditForm(ref frmMasterEdit);
        frmMasterEdit.Show(this.ParentForm);

        this.eventsEnabled = true;
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, this.Infrastructure);
      }
    }

    /// <summary>
    /// Opens one editor per selected row; ProcessEditOneItem logs its own failures, so the loop
    /// goes on to the next row.
    /// </summary>
    public override void EditItem()
    {
      try
      {
        List<int> rowIndexes = new List<int>();
        foreach (DataGridViewRow dr in this.DataGrid.SelectedRows)
          rowIndexes.Add(dr.Index);

        for (int i = 0; i < rowIndexes.Count; i++)
          this.ProcessEditOneItem(rowIndexes[i], i * 20, i * 20);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, this.Infrastructure);
      }
    }

    private void ProcessEditOneItem(int index, int xoffset, int yoffset)
    {
      try
      {
        MasterEditForm frmMasterEdit = this.GetMasterEditFormForEdit(EditorModes.Edit, index);
        if (frmMasterEdit == null)
          return;

        this.PrepareMasterEditForm(frmMasterEdit);

        this.SetPositionOfMasterEditForm(ref frmMasterEdit);
        frmMasterEdit.TopLevel = true;
        frmMasterEdit.Show(this.ParentForm);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, this.Infrastructure, "index: " + index.ToString() + ", xoffset: " + xoffset + ", yoffset:" + yoffset.ToString());
      }
    }

    /// <summary>
    /// Left/Top is used only when both keys exist; otherwise the form is centered on its parent.
    /// Width/Height is read as a separate pair.
    /// </summary>
    private void SetPositionOfMasterEditForm(ref MasterEditForm frm)
    {
      try
      {
        string sectionName = string.Format(CONFIG_SECTION_NAME, this.GetType().Name);

        string varKey = string.Format(LEFT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
        string varKey2 = string.Format(TOP_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
        if (
            this.Infrastructure.SQLConfig.ValueExists(sectionName, varKey)
            &&
            this.Infrastructure.SQLConfig.ValueExists(sectionName, varKey2)
            )
        {
          int x = this.Infrastructure.SQLConfig.ReadInteger(sectionName, varKey);
          int y = this.Infrastructure.SQLConfig.ReadInteger(sectionName, varKey2);

          frm.StartPosition = FormStartPosition.Manual;
          frm.Location = new Point(x, y);
        }
        else frm.StartPosition = FormStartPosition.CenterParent;

        varKey = string.Format(WIDTH_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
        varKey2 = string.Format(HEIGHT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
        if (this.Infrastructure.SQLConfig.ValueExists(sectionName, varKey) && this.Infrastructure.SQLConfig.ValueExists(sectionName, varKey2))
        {
          int x = this.Infrastructure.SQLConfig.ReadInteger(sectionName, varKey);
          int y = this.Infrastructure.SQLConfig.ReadInteger(sectionName, varKey2);
          frm.Size = new Size(x, y);
        }
        // Attached after the stored bounds are set, so applying them does not write them straight
        // back.
        frm.SizeChanged += new EventHandler(frm_SizeChanged);
        frm.LocationChanged += new EventHandler(frm_LocationChanged);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, Infrastructure);
      }
    }

    protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
    {
      try
      {
        base.PaintCellBitmap(sender, e);

        // The icon goes only into the column named "name".
        if (this.DataGrid.GridDefinition.Columns[e.GridViewCellPaintingEventArgs.ColumnIndex].Name == "name")
          e.ImageIndex = 0;
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, Infrastructure);
      }
    }

    protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      try
      {
        // The base class fills the value first. The name column then gets seven leading spaces for
        // the icon, and every other column is replaced with the supplier's price lists.
        base.CellValueNeeded(sender, e);

        // Specialni zpracovani nekterych hodnot
        if (this.DataGrid.GridDefinition.Columns[e.ColumnIndex].Name == "name")
          e.Value = "       " + e.Value;
        else
          e.Value = this.GetPriceLists((Supplier)this.DataCollection[e.RowIndex]);

      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, Infrastructure);
      }
    }

    private void frm_LocationChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.eventsEnabled)
        {
          string sectionName = string.Format(CONFIG_SECTION_NAME, this.GetType().Name);

          string varKey = string.Format(LEFT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
          string varKey2 = string.Format(TOP_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
          // Every move is written and applied at once while eventsEnabled is true.
          Infrastructure.SQLConfig.WriteValue(sectionName, varKey, ((Form)sender).Left);
          Infrastructure.SQLConfig.WriteValue(sectionName, varKey2, ((Form)sender).Top);

          Infrastructure.SQLConfig.ApplyChanges();
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, Infrastructure);
      }
    }

    private void frm_SizeChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.eventsEnabled)
        {
          string sectionName = string.Format(CONFIG_SECTION_NAME, this.GetType().Name);

          string varKey = string.Format(WIDTH_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
          string varKey2 = string.Format(HEIGHT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
          // Every resize is written and applied at once while eventsEnabled is true.
          Infrastructure.SQLConfig.WriteValue(sectionName, varKey, ((Form)sender).Width);
          Infrastructure.SQLConfig.WriteValue(sectionName, varKey2, ((Form)sender).Height);

          Infrastructure.SQLConfig.ApplyChanges();
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, Infrastructure);
      }
    }
  }
}
