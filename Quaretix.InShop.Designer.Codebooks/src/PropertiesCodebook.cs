/*
 * Shows properties in a grid, filtered by the property group picked in a toolbar combo box, and
 * opens editor windows for them. The combo box's Tag holds a List<int> of group IDs kept parallel
 * to its items. Changing the selection runs PrepareData, which refills DataCollection with all
 * properties or with one group's properties. AddItem and ProcessEditOneItem both get a form from
 * GetMasterEditFormForEdit, then call PrepareMasterEditForm and SetPositionOfMasterEditForm before
 * showing it. The move and resize handlers write the form's bounds to SQLConfig per machine and
 * user. The langtype field is written while names are produced and read while cells are painted.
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
  public class PropertiesCodebook : BaseCodebook
  {
    /// <summary>
    /// Key formats for stored editor bounds: {0} is the machine name and {1} the user name, so
    /// machine "WS1" and user "admin" give "Left_WS1_admin".
    /// </summary>
    private const string LEFT_COMPUTER_USER_KEY = "Left_{0}_{1}";
    private const string TOP_COMPUTER_USER_KEY = "Top_{0}_{1}";
    private const string WIDTH_COMPUTER_USER_KEY = "Width_{0}_{1}";
    private const string HEIGHT_COMPUTER_USER_KEY = "Height_{0}_{1}";

    /// <summary>
    /// Caption shown before the group combo box; its text is set in PrepareGUI.
    /// </summary>
    private ToolStripLabel lblPropertyGroups;
    /// <summary>
    /// Group filter; its Tag list holds, at each index, the group ID of the item at that index.
    /// </summary>
    private ToolStripComboBox cbPropertyGroups;
    /// <summary>
    /// Each editor gets a fresh instance of this control type, created through Activator.
    /// </summary>
    private Type CLIENT_USER_CONTROL_TYPE = typeof(PropertiesCodebookEdit);
    /// <summary>
    /// While false, the move and resize handlers store nothing; AddItem clears it while the new
    /// form is placed and shown.
    /// </summary>
    private bool eventsEnabled = true;
    /// <summary>
    /// Set to 0 when a name came from language attributes and to 1 when it fell back to the TextID;
    /// it keeps the value from the latest write and is read by PaintCellBitmap.
    /// </summary>
    private int langtype;

    public override string ModalWindowCaption
    {
      // Falls back to an empty caption while Infrastructure is not yet set.
      get { return this.Infrastructure != null ? this.Infrastructure.LanguageManager.GetString(801) : string.Empty; }
    }

    public PropertiesCodebook()
    {
      this.lblPropertyGroups = new ToolStripLabel();
      this.cbPropertyGroups = new ToolStripComboBox();
      // DropDownList lets the user only pick an existing group, so the selected index always maps
      // into the Tag list.
      this.cbPropertyGroups.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbPropertyGroups.SelectedIndexChanged += new EventHandler(this.cbPropertyGroups_SelectedIndexChanged);
      this.cbPropertyGroups.Click += new EventHandler(this.cbPropertyGroups_Click);
      this.UserToolStrip.Items.Add(this.lblPropertyGroups);
      this.UserToolStrip.Items.Add(this.cbPropertyGroups);
      // AutoSize is turned off so the fixed width set next is kept.
      this.cbPropertyGroups.AutoSize = false;
      this.cbPropertyGroups.Width = 250;
      this.UserToolStrip.Visible = true;

      //Import/export
      this.ExportFileName = "PROPERTY";
      this.ImportFileName = "PROPERTY";
      this.HelpTopic = "katalog\\vlastnosti.html";
    }

    public override Guid[] DependentModules
    {
      get
      {
        Guid[] result = new Guid[1];
        // The single module this codebook declares as a dependency, identified by a fixed GUID.
        result[0] = new Guid("{1D518F87-CD77-405d-97EE-C0621487B75A}");
        return result;
      }
    }

    /// <summary>
    /// In Edit mode, if a form for the item's primary key is already open, it is restored from
    /// minimized, activated and null is returned; callers treat null as nothing more to do.
    /// Otherwise a new form is built that shares this codebook's DataCollection. Index is set only
    /// outside Add mode, so the index passed with Add is ignored.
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

    public override void PrepareGUI()
    {
      base.PrepareGUI();

      this.HeaderText = this.Infrastructure.LanguageManager.GetString(800);
      this.lblPropertyGroups.Text = this.Infrastructure.LanguageManager.GetString(815);
      this.InfoPanelPosition = InfoPanelPositionEnum.RIGHT;

      // The icon is in the list before ShowPropertyGroups selects the first group, which loads and
      // paints the rows.
      this.ImageList.Images.Add(Codebooks.Properties.Resources.kostka);
      // Fills the combo box and, by selecting its first entry, raises SelectedIndexChanged, which
      // loads the data.
      this.ShowPropertyGroups();
    }

    private void ShowPropertyGroups() { this.ShowPropertyGroups(true); }

    /// <summary>
    /// Rebuilds the items and the Tag list in step: entry 0 is string 816 with ID -1, then one
    /// entry per group. For example, groups with IDs 7 and 12 give Tag [-1, 7, 12].
    /// </summary>
    private void ShowPropertyGroups(bool SetSelected)
    {
      // BeginUpdate is paired with EndUpdate in the finally block, so redrawing resumes even if
      // loading the groups throws.
      this.cbPropertyGroups.BeginUpdate();
      try
      {
        // The Tag list is created on the first call and reused afterwards.
        if (this.cbPropertyGroups.Tag == null) this.cbPropertyGroups.Tag = new List<int>();

        this.cbPropertyGroups.Items.Clear();
        ((List<int>)this.cbPropertyGroups.Tag).Clear();

        PropertyGroupCollection propertyGroups = this.Infrastructure.BusinessCore.GetPropertyGroups(true);

        this.cbPropertyGroups.Items.Add(this.Infrastructure.LanguageManager.GetString(816));
        ((List<int>)this.cbPropertyGroups.Tag).Add(-1);

        for (int puc = 0; puc <= propertyGroups.Count - 1; puc++)
        {
          string value = string.Empty;
          // A group without language attributes is shown by its TextID; langtype ends up holding
          // the value for the last group in the list.
          if (propertyGroups[puc].SelectedLangAttrs != null)
          {
            value = propertyGroups[puc].SelectedLangAttrs.Name;
            this.langtype = 0;
          }
          else
          {
            value = propertyGroups[puc].ISObject.TextID;
            this.langtype = 1;
          }

          this.cbPropertyGroups.Items.Add(value);
          ((List<int>)this.cbPropertyGroups.Tag).Add(propertyGroups[puc].IDPropertyGroup);
        }

        // Rebuilding clears the items, so when SetSelected is false the selection is left at none;
        // the caller then restores it.
        if (SetSelected)
          this.cbPropertyGroups.SelectedIndex = 0;
      }
      finally
      {
        this.cbPropertyGroups.EndUpdate();
      }
    }

    protected override Type[] getAllDataTypes()
    {
      Type[] types = new Type[6];
      types[0] = typeof(Property);
      types[1] = typeof(PropertyBase);
      types[2] = typeof(PropertyCollectionInGroup);
      types[3] = typeof(PropertyTextValue);
      types[4] = typeof(PropertyTextValueForPropertyCollection);
      types[5] = typeof(PropertyTextValueLangAttrs);
      return types;
    }
    /// <summary>
    /// Loads the grid data for the current group. A negative index is first moved to 0, which is
    /// the all-properties entry.
    /// </summary>
    public override void PrepareData()
    {
      if (this.cbPropertyGroups.SelectedIndex < 0)
        this.cbPropertyGroups.SelectedIndex = 0;

      if (this.cbPropertyGroups.SelectedIndex == 0)
        this.DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetProperties(true));
      else
      {
        // The group ID is taken from the Tag list at the selected index; with Tag [-1, 7, 12] and
        // index 2, group 12 is loaded.
        PropertyGroup temp = Infrastructure.BusinessCore.GetPropertyGroup(((List<int>)this.cbPropertyGroups.Tag)[this.cbPropertyGroups.SelectedIndex]);
        if (temp == null)
          this.DataCollection = null;
        else
        {
          this.DataCollection = new SortedCollection(temp.Properties);
          // Only group-based loads ask for current-language data.
          this.DataCollection.DynamicSql.ForCurrentLang = true;
        }
      }
    }

    /// <summary>
    /// Opens an editor for a new item; stored bounds are applied, but saving is off until the form
    /// has been shown.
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
        ProtocolSender.Instance.LogException(ex, Infrastructure);
      }
    }

    /// <summary>
    /// Opens one editor per selected grid row; rows whose editor is already open are only brought
    /// forward.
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
        ProtocolSender.Instance.LogException(ex, Infrastructure);
      }
    }

    /// <summary>
    /// Exceptions are logged here along with the row index, so one failing row does not stop
    /// EditItem from opening the remaining rows.
    /// </summary>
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
        ProtocolSender.Instance.LogException(ex, Infrastructure, "index: " + index.ToString() + ", xoffset: " + xoffset + ", yoffset:" + yoffset.ToString());
      }
    }

    /// <summary>
    /// The stored Left/Top pair is used only when both values exist; otherwise the form is centered
    /// on its parent. Width/Height is checked as a separate pair. CONFIG_SECTION_NAME is formatted
    /// with the class name, so each codebook keeps its own section.
    /// </summary>
    private void SetPositionOfMasterEditForm(ref MasterEditForm frm)
    {
      try
      {
        string sectionName = string.Format(CONFIG_SECTION_NAME, this.GetType().Name);

        string varKey = string.Format(LEFT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
        string varKey2 = string.Format(TOP_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
        if (this.Infrastructure.SQLConfig.ValueExists(sectionName, varKey) && this.Infrastructure.SQLConfig.ValueExists(sectionName, varKey2))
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
        // The handlers are attached only after the stored bounds are applied, so those assignments
        // are not written straight back.
        frm.SizeChanged += new EventHandler(frm_SizeChanged);
        frm.LocationChanged += new EventHandler(frm_LocationChanged);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, Infrastructure);
      }
    }

    /// <summary>
    /// Each click rebuilds the group list and keeps the current group by ID rather than by
    /// position. For example, if ID 12 moves from index 2 to 1, index 1 is reselected without
    /// reloading the grid.
    /// </summary>
    private void cbPropertyGroups_Click(object Sender, EventArgs Args)
    {
      try
      {
        int selected = this.cbPropertyGroups.SelectedIndex;
        int selectedID = selected >= 0 ? ((List<int>)this.cbPropertyGroups.Tag)[selected] : -1;
        // SelectedIndexChanged is detached during the rebuild, so clearing and reselecting do not
        // call PrepareData; a new delegate for the same method and target matches the attached
        // one.
        this.cbPropertyGroups.SelectedIndexChanged -= new EventHandler(this.cbPropertyGroups_SelectedIndexChanged);
        try
        {
          this.ShowPropertyGroups(false);
          int idx = ((List<int>)this.cbPropertyGroups.Tag).IndexOf(selectedID);
          if (idx >= 0)
            this.cbPropertyGroups.SelectedIndex = idx;
        }
        finally
        {
          this.cbPropertyGroups.SelectedIndexChanged += new EventHandler(this.cbPropertyGroups_SelectedIndexChanged);
        }
        // If the previous group is gone, entry 0 is selected after the handler is reattached, so
        // the grid reloads with all properties.
        if (this.cbPropertyGroups.SelectedIndex < 0 && this.cbPropertyGroups.Items.Count > 0)
          this.cbPropertyGroups.SelectedIndex = 0;
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, this.Infrastructure);
      }
    }

    /// <summary>
    /// The combo box is disabled while data loads. A negative index is set to 0, which re-enters
    /// this handler, and that nested call loads the data and enables the box again.
    /// </summary>
    private void cbPropertyGroups_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        this.cbPropertyGroups.Enabled = false;

        if (this.cbPropertyGroups.SelectedIndex < 0)
        {
          this.cbPropertyGroups.SelectedIndex = 0;
        }
        else
        {
          try
          {
            this.PrepareData();
          }
          finally
          {
            this.cbPropertyGroups.Enabled = true;
          }
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, Infrastructure);
      }
    }

    /// <summary>
    /// Draws icon 0, the one added in PrepareGUI, in the column whose definition Index is 0.
    /// </summary>
    protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
    {
      try
      {
        base.PaintCellBitmap(sender, e);

        // Text is drawn in gray whenever the latest value produced by CellValueNeeded or
        // ShowPropertyGroups set langtype to 1.
        if (this.langtype != 0)
        {
          e.GridViewCellPaintingEventArgs.CellStyle.ForeColor = Color.FromArgb(90, 90, 90);
        }

        if (this.DataGrid.GridDefinition.Columns[e.GridViewCellPaintingEventArgs.ColumnIndex].Index == 0)
          e.ImageIndex = 0;
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, Infrastructure);
      }
    }

    /// <summary>
    /// Supplies cell text by lower-cased column name: name, type, defaultvalue and groups are built
    /// here, and any other column comes from the base class.
    /// </summary>
    protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      try
      {
        string columnName = this.DataGrid.GridDefinition.Columns[e.ColumnIndex].Name.ToLower();

        if (columnName == "name")
        {
          try
          {
            // If reading Name throws, the TextID is shown instead and langtype is set to 1 for the
            // painting step.
            try
            {
              e.Value = ((Property)this.GetItemFromCollection(e.RowIndex)).Name;
              this.langtype = 0;
            }
            catch (Exception)
            {
              e.Value = ((Property)this.GetItemFromCollection(e.RowIndex)).ISObject.TextID;
              this.langtype = 1;
            }
          }
          catch
          {
            e.Value = ((Property)this.GetItemFromCollection(e.RowIndex)).ISObject.TextID;
            this.langtype = 1;
          }
        }
        else if (columnName == "type")
        {
          // Type codes map to language strings 806 to 812; a code not listed leaves the cell value
          // as it was.
          switch (((Property)this.GetItemFromCollection(e.RowIndex)).Type)
          {
            case (int)CollumnDataType.Text:
              e.Value = this.Infrastructure.LanguageManager.GetString(806);
              break;
            case (int)CollumnDataType.StaticTextLang:
              e.Value = this.Infrastructure.LanguageManager.GetString(807);
              break;
            case (int)CollumnDataType.Integer:
              e.Value = this.Infrastructure.LanguageManager.GetString(808);
              break;
            case (int)CollumnDataType.Float:
              e.Value = this.Infrastructure.LanguageManager.GetString(809);
              break;
            case (int)CollumnDataType.DateTime:
              e.Value = this.Infrastructure.LanguageManager.GetString(810);
              break;
            case (int)CollumnDataType.File:
              e.Value = this.Infrastructure.LanguageManager.GetString(811);
              break;
            case (int)CollumnDataType.Bool:
              e.Value = this.Infrastructure.LanguageManager.GetString(812);
              break;
          }
        }
        else if (columnName == "defaultvalue")
        {
          // Null and the empty markers (DATETIME_NULL_VALUE, int.MinValue) all show string 2369.
          // For example, int.MinValue shows 2369 while 5 shows "5", and a bool shows Yes or No.
          object val = ((Property)this.GetItemFromCollection(e.RowIndex)).DefaultValue;
          if (val == null)
            e.Value = this.Infrastructure.LanguageManager.GetString(2369);
          else if (val.GetType() == typeof(System.Boolean))
          {
            e.Value = (bool)val ? this.Infrastructure.LanguageManager.GetString(LanguageConstants.Yes) : this.Infrastructure.LanguageManager.GetString(LanguageConstants.No);
          }
          else if (val.GetType() == typeof(DateTime))
          {
            e.Value = (DateTime)val == DBEngine.DATETIME_NULL_VALUE ? this.Infrastructure.LanguageManager.GetString(2369) : val.ToString();
          }
          else if (val.GetType() == typeof(int))
          {
            e.Value = (int)val == int.MinValue ? this.Infrastructure.LanguageManager.GetString(2369) : val.ToString();
          }
          else if (val.GetType() == typeof(double))
          {
            e.Value = (double)val == int.MinValue ? this.Infrastructure.LanguageManager.GetString(2369) : val.ToString();
          }
          else e.Value = val.ToString();

        }
        else if (columnName == "groups")
        {

          Property prop = this.GetItemFromCollection(e.RowIndex) as Property;

          string propertyList = string.Empty;
          // Joins the names of the item's groups with ", ", so groups A and B give "A, B", and no
          // groups give an empty cell.
          for (int puc = 0; puc < prop.PropertyInPropertyGroups.Count; puc++)
          {
            if (!string.IsNullOrEmpty(propertyList)) propertyList += ", ";
            propertyList += prop.PropertyInPropertyGroups[puc].PropertyGroup.Name;

          }
          e.Value = propertyList;
        }
        else base.CellValueNeeded(sender, e);

        // The first column is padded with seven spaces to leave room for the icon; the bounds
        // check skips this for indexes past the column definitions.
        if ((e.ColumnIndex < this.DataGrid.GridDefinition.Columns.Count) && (this.DataGrid.GridDefinition.Columns[e.ColumnIndex].Index == 0))
          e.Value = "       " + e.Value;
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, Infrastructure);
      }
    }

    /// <summary>
    /// Every move of an editor is written and applied at once to the per-machine, per-user Left/Top
    /// keys, unless eventsEnabled is false.
    /// </summary>
    private void frm_LocationChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.eventsEnabled)
        {
          string sectionName = string.Format(CONFIG_SECTION_NAME, this.GetType().Name);

          string varKey = string.Format(LEFT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
          string varKey2 = string.Format(TOP_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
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

    /// <summary>
    /// Every resize is stored the same way under the Width/Height keys.
    /// </summary>
    private void frm_SizeChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.eventsEnabled)
        {
          string sectionName = string.Format(CONFIG_SECTION_NAME, this.GetType().Name);

          string varKey = string.Format(WIDTH_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
          string varKey2 = string.Format(HEIGHT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName);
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
