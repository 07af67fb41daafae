/*
 * Hosts a category tree in the left panel and a CategoriesCodebook in the fill area, and keeps the
 * codebook in step with the tree. The constructor lays out the designer panels, then
 * CreateComponents adds the tree, hands its view to the codebook, places the codebook with the
 * currently selected level and subscribes to selection and label-edit events. On each selection
 * the handler works out a Level, gives it and a header name to the codebook, and reloads the
 * codebook's data. SaveSettings stores the tree's node states and the grid definition.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules
{
  public partial class ModuleControl : UserControl
  {
    #region Fields

    /// <summary>
    /// Created in CreateComponents rather than in the designer code, and docked to fill
    /// categoryControlPanel.
    /// </summary>
    private CategoryTreeViewControl categoryTreeViewControl;
    private CategoriesCodebook categoriesCodebook;

    #endregion

    #region Properties

    public CategoriesCodebook CategoriesCodebook
    {
      get
      {
        return this.categoriesCodebook;
      }
    }

    #endregion // Properties

    #region Constructors

    public ModuleControl()
    {
      InitializeComponent();
      // Must follow InitializeComponent, because it adds controls into the panels that call
      // creates; before it, those panel fields are null.
      CreateComponents();

      // Applied only after the tree and codebook have become child controls.
      Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);
    }

    #endregion

    public CategoryTreeViewControl CategoryTreeViewControl
    {
      get { return categoryTreeViewControl; }
    }

    #region Methods

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void CreateComponents()
    {
      this.categoryTreeViewControl = new CategoryTreeViewControl();
      this.categoryControlPanel.Controls.Add(this.categoryTreeViewControl);
      this.categoryTreeViewControl.Dock = DockStyle.Fill;

      this.categoriesCodebook = new CategoriesCodebook();
      // propojime property "CategoryTreeView" codebooku "CategoriesCodebook" s prohlizecem "categoryTreeView".
      this.categoriesCodebook.CategoryTreeView = this.categoryTreeViewControl.CategoryTreeView;

      // Places the codebook inside categoryCodebookArea, starting from the level selected in the
      // tree at construction time.
      CodebookHelper.InstantiateCodebook(
        this.categoryCodebookArea, true, this.categoriesCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker,
        new CodebookParameter("SourceLevel", this.categoryTreeViewControl.CategoryTreeView.GetSelectedLevel()),
        new CodebookParameter("ShowDetailClientArea", true)
      );

      // byl vybran jiny uzel
      this.categoryTreeViewControl.CategoryTreeView.AfterSelect += new TreeViewEventHandler(CategoryTreeView_AfterSelect);

      // byl prejmenovan uzel
      this.categoryTreeViewControl.CategoryTreeView.AfterLabelEdit += new NodeLabelEditEventHandler(CategoryTreeView_AfterLabelEdit);
    }

    /// <summary>
    /// Byl zmenen text stromu, musi se zmenit i v komponente CategoriesCodebook.
    /// </summary>
    private void CategoryTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
      // Only a committed edit refreshes the grid; a cancelled edit leaves it as it is.
      if (!e.CancelEdit)
        this.categoriesCodebook.RefreshGrid();
    }

    /// <summary>
    /// Vybral se nejaky jiny uzel.
    /// </summary>
    private void CategoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
      try
      {
        // Blocks further selection while the codebook reloads. The finally block sets it back even
        // when an exception is thrown.
        this.categoryTreeViewControl.CategoryTreeView.CanSelectItem = false;

        Level level = null;
        // In FullView the tree's selected level is used. Otherwise, when the root is selected and
        // SelectedCategoryID is positive, the level is fetched by that ID from BusinessCore. For
        // example, root selected with ID 0 falls back to GetSelectedLevel.
        if (this.categoryTreeViewControl.CategoryTreeView.ViewMode == GUI.Components.CategoryTreeViewMode.FullView)
          level = this.categoryTreeViewControl.CategoryTreeView.GetSelectedLevel();
        else if (this.categoryTreeViewControl.CategoryTreeView.IsRootSelected())
        {
          if (this.categoryTreeViewControl.CategoryTreeView.SelectedCategoryID > 0)
            level = InstanceInfo.Infrastructure.BusinessCore.GetLevel(this.categoryTreeViewControl.CategoryTreeView.SelectedCategoryID, false);
          else
            level = this.categoryTreeViewControl.CategoryTreeView.GetSelectedLevel();
        }
        else
          level = this.categoryTreeViewControl.CategoryTreeView.GetSelectedLevel();

        // With a null level, the codebook keeps its previous source, header and data.
        if (level != null)
        {
          this.categoriesCodebook.SourceLevel = level;

          String categoryName = String.Empty;

          // If reading Name throws, the header falls back to the name for the default language.
          // Failing that, it uses the localized generic category name string.
          try { categoryName = level.Name; }
          catch
          {
            LevelLangAttrs attr = level.GetLevelLangAttrs(InstanceInfo.Infrastructure.DefaultLanguage.IDLanguage);

            if (attr != null)
            {
              categoryName = attr.Name;
            }
            else
              categoryName = InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.CategoryName);
          }

          this.categoriesCodebook.HeaderText = categoryName;
          // Runs after SourceLevel and HeaderText are set, so the data is loaded for the new
          // level.
          this.categoriesCodebook.PrepareData();
        }

        this.categoryTreeViewControl.CategoryTreeView.CanSelectItem = true;
      }
      catch (Misc.Exceptions.EdbItmNotExists edbEx)
      {
        // When the item no longer exists, the error is logged and the user is warned, then the
        // tree is reloaded.
        ProtocolSender.Instance.LogException(edbEx);
        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.Error), InstanceInfo.Infrastructure.LanguageManager.GetString(LangID.ItemNotExistsErrWarning), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        if (this.categoryTreeViewControl != null && this.categoryTreeViewControl.CategoryTreeView != null)
        {
          this.categoryTreeViewControl.CategoryTreeView.RefreshTree(false);
        }
      }
      catch (Exception ex)
      {
        // Any other exception is only logged, with no message shown to the user.
        ProtocolSender.Instance.LogException(ex);
      }
      finally
      {
        if (this.categoryTreeViewControl != null && this.categoryTreeViewControl.CategoryTreeView != null)
          this.categoryTreeViewControl.CategoryTreeView.CanSelectItem = true;
      }
    }

    public void LoadSettings()
    {
    }

    /// <summary>
    /// Ulozi aktualni nastaveni prohlizece kategorii a gridu CategoriesCodebook do konfigurace.
    /// </summary>
    public void SaveSettings()
    {
      // Depends on both controls created by CreateComponents, which the constructor always runs.
      categoryTreeViewControl.CategoryTreeView.DoSaveNodeStates();
      categoriesCodebook.DataGrid.GridDefinition.SaveDefinition();
    }

    #endregion // Methods
  }
}
