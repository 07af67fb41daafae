/*
 * Presents catalog levels (departments, categorizations, categories) as a grid with a detail
 * panel, and handles their editing, deletion, painting and adding. PrepareData picks which levels
 * fill DataCollection: the children of SourceLevel, the root's children in full view, or the
 * children of the category selected in the tree. Each data load or selection change ends in
 * ShowCategoryDetail. Deletion marks rows, saves the whole collection once, turns known server
 * error codes into messages, reloads the data and then refreshes the tree. CellValueNeeded writes
 * langAttrState and PaintCellBitmap reads it, so the two rely on being called in that order for
 * the same row.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Properties;

namespace Quaretix.InShop.Designer.Modules
{
  public class CategoriesCodebook : BaseCodebook
  {
    /// <summary>
    /// Type created through Activator for every edit form; it must be a UserControl that can be
    /// cast to CategoriesCodebookEdit.
    /// </summary>
    private Type CLIENT_USER_CONTROL_TYPE = typeof(CategoriesCodebookEdit);
    /// <summary>
    /// 0 means the name came from the selected language, 1 from the default language, 2 neither. It
    /// is one value for the whole grid, holding the result of the last resolved name cell.
    /// </summary>
    private int langAttrState = 0;

    /// <summary>
    /// When set, the grid lists this level's children and ignores the tree's view mode and
    /// selection.
    /// </summary>
    private Level sourceLevel;
    public  Level SourceLevel
    {
      get { return sourceLevel; }
      set { sourceLevel = value; }
    }
    private AVCategoryTreeView categoryTreeView;
    public AVCategoryTreeView CategoryTreeView
    {
      get { return categoryTreeView; }
      set { categoryTreeView = value; }
    }

    public CategoriesCodebook()
      : base()
    {
      base.ExportFileName = "LEVEL";
      base.ImportFileName = "LEVEL";//Importujeme do atributu Level
      base.InfoPanelPosition = InfoPanelPositionEnum.BOTTOM;
      base.InfoPanelVisible = true;
      base.HelpTopic = "katalog\\oddeleni.html";
    }

    #region gui methods

    /// <summary>
    /// In Edit mode, an edit form already open for the same primary key is restored and activated
    /// instead, and null is returned so callers such as AddItem stop.
    /// </summary>
    public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
    {
      if (editorMode == EditorModes.Edit)
      {
        MasterEditForm frm = GetOpenedMasterForm(((BaseBusinessObject)base.DataCollection[index]).PrimaryKey);
        if (frm != null)
        {
          if (frm.WindowState == FormWindowState.Minimized)
            frm.WindowState = FormWindowState.Normal;
          frm.Activate();
          return null;
        }
      }
      MasterEditForm result = new MasterEditForm(base.GetType().Name, base.Infrastructure, base.Infrastructure.InterModuleMethodInvoker, editorMode);
      result.Codebook = this;
      result.DataCollection = base.DataCollection;
      // In Add mode no Index is set, so the index argument is not used.
      if (editorMode != EditorModes.Add)
        result.Index = index;
      result.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);
      ((CategoriesCodebookEdit)result.ClientUserControl).CategoryTreeView = categoryTreeView;
      return result;
    }

    public override void PrepareGUI()
    {
      base.PrepareGUI();

      base.HeaderText = base.Infrastructure.LanguageManager.GetString(StringId.Categories);

      // The order of these images sets the indices PaintCellBitmap uses: 0 department, 1
      // categorization, 2 category, 3 hidden, 4 sale forbidden, 5 missing language name.
      base.ImageList.Images.Add(global::Quaretix.InShop.Designer.Modules.Properties.Resources.shadow_cube_red);
      base.ImageList.Images.Add(global::Quaretix.InShop.Designer.Modules.Properties.Resources.shadow_cube_orange);
      base.ImageList.Images.Add(global::Quaretix.InShop.Designer.Modules.Properties.Resources.folder);      
      base.ImageList.Images.Add(global::Quaretix.InShop.Designer.Modules.Properties.Resources.folder_red);
      base.ImageList.Images.Add(global::Quaretix.InShop.Designer.Modules.Properties.Resources.folder_blue);
      base.ImageList.Images.Add(global::Quaretix.InShop.Designer.Modules.Properties.Resources.folder_bw);
    }

    public override void Refresh()
    {
      base.Refresh();
    }

    public override void RefreshGrid()
    {
      try
      {
        // The cache is cleared first so that the tree and grid reload below read fresh data rather
        // than cached levels.
        InstanceInfo.Infrastructure.CacheManager.ClearCache();
        if (InstanceInfo.Instance != null)
        {
          InstanceInfo.Instance.CategoryTreeViewControl.CategoryTreeView.RefreshTree(true);
        }
        base.Refresh();
        base.RefreshGrid();
        PrepareData();
      }
      catch (Exception exp)
      {
        // Failures are logged and not rethrown, so a failed refresh leaves the grid as it was.
        ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
      }
    }

    public override void PrepareData()
    {
      if (sourceLevel != null)
      {
        //zobraz podkategorie v codebooku - tak jako to je implementovano v customer/publisher/manufacturer codebook
        sourceLevel.ChildLevels.Refresh();
        base.DataCollection = new SortedCollection(sourceLevel.ChildLevels);
      }
      else if (categoryTreeView.ViewMode == CategoryTreeViewMode.FullView)
      {
        base.DataCollection = new SortedCollection(base.Infrastructure.BusinessCore.GetLevelRoot().ChildLevels);
      }
      else
      {
        Level selectedCategory;
        // For example, a tree showing only selected nodes with category 12 selected lists the
        // children of level 12. If that level is not found, null is passed to the collection.
        selectedCategory = base.Infrastructure.BusinessCore.GetLevel(categoryTreeView.SelectedCategoryID, true);
        base.DataCollection = new SortedCollection(selectedCategory != null ? selectedCategory.ChildLevels : null);
      }
      // Runs after every reload so the detail panel matches the new selection.
      ShowCategoryDetail();
    }



    public override string ModalWindowCaption
    {
      get
      {
        if (base.Infrastructure != null)
          return base.Infrastructure.LanguageManager.GetString(StringId.Category);
        else
          return string.Empty;
      }
    }

    public override void GridSelectionChanged()
    {
      // The finally block restores the cursor even when loading the detail throws.
      System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
      try
      {
        ShowCategoryDetail();
      }
      finally
      {
        System.Windows.Forms.Cursor.Current = Cursors.Default;
      }
    }

    private CategoryDetail categoryDetail;
    private void ShowCategoryDetail()
    {
      // The detail control is created once, on first use, and reused afterwards.
      if (categoryDetail == null)
      {
        categoryDetail = new CategoryDetail(base.Infrastructure);
        base.DetailClientArea.Controls.Add(categoryDetail);
        categoryDetail.Dock = DockStyle.Fill;
      }

      // Only the first selected row is shown in detail; null clears the panel when nothing is
      // selected.
      if (DataGrid.SelectedRows.Count > 0)
        categoryDetail.ShowLevelDetails((Level)GetItemFromCollection(DataGrid.SelectedRows[0].Index), categoryTreeView);
      else
        categoryDetail.ShowLevelDetails(null, categoryTreeView);
    }
    #endregion
    #region CRUD
    public override void DeleteItem(string message)
    {
      if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.Confirmation), message, MessageBoxButtons.YesNo, MessageBoxIcon.Question, InstanceInfo.Infrastructure.LanguageManager) != DialogResult.Yes)
        return;
      System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
      WaitForm.WaitFormHelper whelper = new WaitForm.WaitFormHelper(
        InstanceInfo.Infrastructure,
        false);
      try
      {
        try
        {
          whelper.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.WaitFormDeletingItems));
          whelper.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
          whelper.Show();
          for (int i = 0; i <= DataGrid.SelectedRows.Count - 1; i++)
          {
            // Rows are read from the grid's current selection on each pass, and the progress bar
            // maximum is that selection count.
            BaseBusinessObject bbo = ((BaseBusinessObject)DataCollection[DataGrid.SelectedRows[i].Index]);
            DialogResult dlgRes = DialogResult.Yes;
            // Only levels that have children get a second prompt. No skips that level without
            // moving the progress bar. Cancel ends the loop, but levels already marked are still
            // saved below.
            if ((bbo as Level).ChildLevels.Count > 0)
            {
              dlgRes = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DeleteConfirmation),
                string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ConfirmationText055), (bbo as Level).Name), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            }
            if (dlgRes == DialogResult.Cancel)
              break;

            if (dlgRes == DialogResult.Yes)
            {
              // When CanDeleteItem refuses, the level is skipped and the progress bar still
              // advances.
              if (CanDeleteItem(bbo))
              {
                DeletingItem(bbo);
                // Deletion is only marked here; it reaches storage in the single SaveCollection
                // call after the loop.
                bbo.SignedAsDeleted(false);

                Codebooks.MasterEditForm frmMaster = base.GetOpenedMasterForm(bbo.PrimaryKey);
                // A form still editing the deleted level is forced closed.
                if (frmMaster != null)
                  frmMaster.ForceClose();
              }
              whelper.SetProgressBarValue(i + 1);
            }
          }
          base.DataCollection.SaveCollection(false);
        }
        catch (Quaretix.InShop.Misc.Exceptions.ESQLError err)
        {
          // Server error codes are matched as text in the message or the inner message. An
          // unmatched error is rethrown, which skips the reload and OnItemDeleted; the finally
          // block still runs.
          if (err.Message.Contains("EDELETELASTCATEGORIZATION") || (err.InnerException != null && err.InnerException.Message.Contains("EDELETELASTCATEGORIZATION")))
          {
            StandardHTMLDialog.Show(
              InstanceInfo.Infrastructure.LanguageManager.GetString(Quaretix.InShop.Designer.StringId.MessageBoxCaption_Error),
              InstanceInfo.Infrastructure.LanguageManager.GetString(Quaretix.InShop.Designer.StringId.CategoryWillNotBeDeletedAsItIsLastCategorization),
              MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
          else if (err.Message.Contains("EDELETELASTDEPARTMENT") || (err.InnerException != null && err.InnerException.Message.Contains("EDELETELASTDEPARTMENT")))
          {
            StandardHTMLDialog.Show(
              InstanceInfo.Infrastructure.LanguageManager.GetString(Quaretix.InShop.Designer.StringId.MessageBoxCaption_Error),
              InstanceInfo.Infrastructure.LanguageManager.GetString(Quaretix.InShop.Designer.StringId.CategoryWillNotBeDeletedAsItIsLastDepartment),
              MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
          else if (err.Message.Contains("EDELETEPROFILELEVEL") || (err.InnerException != null && err.InnerException.Message.Contains("EDELETEPROFILELEVEL")))
          {
            StandardHTMLDialog.Show(
              InstanceInfo.Infrastructure.LanguageManager.GetString(Quaretix.InShop.Designer.StringId.MessageBoxCaption_Error),
              InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.CategoryWillNotBeDeletedAsItIsLastCheckoutDepartment),
              MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
          else
            throw err;
        }
        catch (Quaretix.InShop.Misc.Exceptions.EDeleteBuiltInObject)
        {
          base.ShowMessageEDeleteBuiltIn();
        }
        whelper.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.WaitFormWaitUntilGridRebuilds));

        // The data is reloaded even after a handled error, so the grid shows what was really
        // saved.
        base.DoPrepareData();
        DataGrid.Refresh();
        base.DoGridSelectionChanged();
      }
      finally
      {
        System.Windows.Forms.Cursor.Current = Cursors.Default;
        whelper.Dispose();
      }

      OnItemDeleted();
    }

    public override void OnItemDeleted()
    {
      // With the root selected, the whole tree is rebuilt; otherwise only the selected node is
      // reloaded.
      if (categoryTreeView.IsRootSelected())
        categoryTreeView.RefreshTree(false);
      else
        categoryTreeView.RefreshLevel(categoryTreeView.SelectedNode, new int[] { });
    }



    public override void AddItem()
    {
      MasterEditForm frm;
      // In Add mode the index argument is ignored, so 0 is used.
      frm = GetMasterEditFormForEdit(EditorModes.Add, 0);
      if (frm == null)
        return;
      PrepareMasterEditForm(frm);
      // A new department gets a default child category through this handler.
      frm.ObjectAddedEvent += new ObjectAddedDelegate(frm_ObjectAddedEvent);
      // The form is shown modeless and owned by the parent form, so this method returns before the
      // user saves.
      frm.Show(base.ParentForm);
    }
    #endregion
    #region kresleni

    protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
    {
      try
      {
        base.PaintCellBitmap(sender, e);

        Level level = (Level)GetItemFromCollection(e.GridViewCellPaintingEventArgs.RowIndex);
        if (level != null)
        {
          // The type icon is drawn only in the column displayed first, at x = 6, next to the
          // padding added in CellValueNeeded.
          if (DataGrid.GridDefinition.Columns[e.GridViewCellPaintingEventArgs.ColumnIndex].DisplayIndex == 0)
          {
            switch (level.Type)
            {
              case (int)EnumLevelType.DEPARTMENT:
                e.ImageIndex = 0;
                e.ImageXPos = 6;
                break;
              case (int)EnumLevelType.CATEGORIZATION:
                e.ImageIndex = 1;
                e.ImageXPos = 6;
                break;
              case (int)EnumLevelType.CATEGORY:
                {
                  // Hidden is checked before SaleForbidden, so a level that is both gets the
                  // hidden icon (3).
                  if (level.Hidden)
                    e.ImageIndex = 3;
                  else if (level.SaleForbidden)
                    e.ImageIndex = 4;
                  else
                    e.ImageIndex = 2;
                  e.ImageXPos = 6;
                }
                break;
            }
          }

          // Any nonzero state greys the text and uses icon 5 in every column of the row,
          // overriding the type icon and the hidden or sale-forbidden styling.
          if (langAttrState != 0) //nikdo nemá atribut v jazyku
          {
            e.GridViewCellPaintingEventArgs.CellStyle.ForeColor = Color.FromArgb(90, 90, 90);
            e.ImageIndex = 5;
            e.ImageXPos = 6;
          }
          else
          {
            if (level.Hidden)
            {
              // For example, a hidden level's row gets a pale red background with bold red text.
              e.GridViewCellPaintingEventArgs.CellStyle.BackColor = Color.FromArgb(255, 240, 240);
              e.GridViewCellPaintingEventArgs.CellStyle.ForeColor = Color.Red;              
              // A new bold Font is built from the current one on every paint of such a cell.
              e.GridViewCellPaintingEventArgs.CellStyle.Font = new Font(e.GridViewCellPaintingEventArgs.CellStyle.Font, FontStyle.Bold);
            }
            else if (level.SaleForbidden)
            {
              e.GridViewCellPaintingEventArgs.CellStyle.BackColor = Color.FromArgb(248, 248, 248);
              e.GridViewCellPaintingEventArgs.CellStyle.ForeColor = Color.Navy;
              e.GridViewCellPaintingEventArgs.CellStyle.Font = new Font(e.GridViewCellPaintingEventArgs.CellStyle.Font, FontStyle.Bold);
            }
          }
        }
      }
      catch (Exception exp)
      {
        ProtocolSender.Instance.LogException(exp, base.Infrastructure);
      }
    }

    protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      try
      {
        // Nothing is supplied for the header row or when the collection is empty.
        if (e.RowIndex >= 0 && base.DataCollection != null && base.DataCollection.Count > 0)
        {
          string value = string.Empty;
          Level level = null;
          // Only the "name" column is resolved here; every other column is left to the base class.
          if (base.DataGrid.GridDefinition.Columns[e.ColumnIndex].Name.CompareTo("name") == 0)
          {
            value = string.Empty;
            level = (Level)GetItemFromCollection(e.RowIndex);
            // The name is looked up in this order: the selected language, then the default
            // language, then a localized "not defined" text. Each step also records langAttrState
            // for painting.
            if (level.SelectedLevelLangAttrs != null)
            {
              value = level.Name;
              langAttrState = 0;
            }
            else
            {
              LevelLangAttrs levelLangAttrs = level.GetLevelLangAttrs(base.Infrastructure.DefaultLanguage.IDLanguage);
              if (levelLangAttrs != null)
              {
                value = levelLangAttrs.Name;
                langAttrState = 1;
              }
              else
              {
                value = base.Infrastructure.LanguageManager.GetString(StringId.NotDefined);
                langAttrState = 2;
              }
            }
            e.Value = value;
          }
          else
          {
            base.CellValueNeeded(sender, e);
          }
          // Eight leading spaces in the first displayed column leave room for the icon.
          if (DataGrid.Columns[e.ColumnIndex].DisplayIndex == 0)
            e.Value = "        " + e.Value;
        }
      }
      catch (Exception exp)
      {
        ProtocolSender.Instance.LogException(exp, base.Infrastructure);
      }
    }
    #endregion

    #region udalosti
    public override void btnAdd_Click(object sender, EventArgs e)
    {
      try
      {
        AddItem();
        //Po pridani kategorie se refreshne tree view kategorii
        InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("1D518F87-CD77-405d-97EE-C0621487B75A"), "RefreshCategory");
      }
      catch (Quaretix.InShop.Misc.Exceptions.EAccountHasNotRight)
      {
        // Without the right to add, the button stays disabled for the rest of the session.
        btnAdd.Enabled = false;
        ShowMessageEAccountHasNotRight();
      }
      catch (Exception exp)
      {
        ProtocolSender.Instance.LogException(exp, base.Infrastructure);
      }
    }
    private void frm_ObjectAddedEvent(BaseBusinessObject bbo)
    {
      try
      {
        if (bbo is Level)
        {
          Level level = bbo as Level;
          if (level.Type == (int)EnumLevelType.DEPARTMENT)
          {
            // The child level is saved at once with a localized default name.
            Level childLevel = level.CreateSubLevel();
            childLevel.Name = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DefaultCategoryName);
            childLevel.Save();

            // The tree is refreshed so the new child appears under its department.
            CategoryTreeView.Refresh();
          }
        }
      }
      catch (Exception exp)
      {
        ProtocolSender.Instance.LogException(exp, base.Infrastructure);
      }
    }
    #endregion
  }
}
