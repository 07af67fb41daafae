/*
 * A modal dialog that lets the user pick a level from a category tree, plus static helpers that
 * open it and return the choice. Each selection in the tree stores the level and enables OK only
 * if a level is selected and its type is not in ForbiddenLevels. The helper sets ForbiddenLevels
 * before showing the dialog. It returns the stored level only when the dialog closes with OK.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;
  using System.Windows.Forms;

  public class CategorySelector : Form
  {

    private CategoryTreeViewControl categoryTreeView;
    private Button btnOK;
    private Button btnCancel;
    /// <summary>
    /// A null list means no level type is forbidden.
    /// </summary>
    private List<EnumLevelType> forbiddenLevels;
    // The level the user last selected: Mono's tree loses its selection when the dialog closes.
    private Level selectedLevel;
    public List<EnumLevelType> ForbiddenLevels
    {
      get { return forbiddenLevels; }
      set { forbiddenLevels = value; }
    }

    public CategorySelector()
      : this(null)
    {
    }

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Initial selection is applied before the AfterSelect handler is attached, and the OK button
    /// is disabled afterwards. OK stays disabled until the user selects a node.
    /// </summary>
    public CategorySelector(Level initialLevel)      
    {
      this.InitializeComponent();
      this.categoryTreeView = new CategoryTreeViewControl();
      this.Controls.Add(this.categoryTreeView);
      // Fill docking respects the form's bottom padding of 35. That leaves 427 − 35 = 392 pixels
      // for the tree, so the buttons at y = 401 stay visible.
      this.categoryTreeView.Dock = DockStyle.Fill;

      this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.CategorySelection);

      this.categoryTreeView.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.CategorySelection);
      this.categoryTreeView.SlimHeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.OnlyCategoriesForSellingHint);

      if (initialLevel != null)
        this.categoryTreeView.CategoryTreeView.SetSelectedLevel(initialLevel.IDLevel);

      // Because the handler is attached only now, selectedLevel stays null for a pre-selected
      // initial level until the user selects a node.
      this.categoryTreeView.CategoryTreeView.AfterSelect += new TreeViewEventHandler(CategoryTreeView_AfterSelect);
      
      this.categoryTreeView.HideToolBarButtons();

      this.btnOK.Enabled = false;
      
      this.btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.Confirm);
      this.btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.Cancel);
      
      ThemeColorManager.ThemeForm(this);
    }

    /// <summary>
    /// Returns the field stored by the last AfterSelect rather than reading the tree, so the result
    /// is still available after the dialog has closed. It is null if the user never selected a
    /// node.
    /// </summary>
    public Level GetSelectedLevel()
    {
      return selectedLevel;
    }

    private void CategoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
      try
      {
        Level level = this.categoryTreeView.CategoryTreeView.GetSelectedLevel();
        selectedLevel = level;

        // With no ForbiddenLevels list, any selected level is accepted. With no selection, OK is
        // disabled.
        if (level != null)
        {
          if (this.ForbiddenLevels != null)
          {
            // Level.Type is an int cast to the enum for the lookup. For example, with
            // ForbiddenLevels = { DEPARTMENT }, selecting a department disables OK, while
            // selecting a category enables it.
            if (this.ForbiddenLevels.Contains((EnumLevelType)level.Type))
            {
              btnOK.Enabled = false;
            }
            else
              btnOK.Enabled = true;
          }
          else
            btnOK.Enabled = true;
        }
        else
          btnOK.Enabled = false;        
      }
      catch (Exception exp)
      {
        // If the tree lookup throws, selectedLevel and the OK button keep their previous state.
        ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// Both buttons carry a DialogResult, so clicking either one closes the modal dialog with that
    /// result. AcceptButton and CancelButton map Enter and Esc to them.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Location = new System.Drawing.Point(410, 401);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 21);
      this.btnOK.TabIndex = 1;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(488, 401);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 21);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // CategorySelector
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(568, 427);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "CategorySelector";
      this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 35);
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "CategorySelector";
      this.ResumeLayout(false);

    }

  }

  public static class CategorySelectorHelper
  {    
    /// <summary>
    /// The shorter overloads pass null for the missing arguments, meaning no owner, no initial
    /// selection and no forbidden types.
    /// </summary>
    public static Level ShowDialog()
    {
      return ShowDialog(null, null, null);
    }

    public static Level ShowDialog(Form parent)
    {
      return ShowDialog(parent, null, null);
    }

    public static Level ShowDialog(List<EnumLevelType> forbiddenLevels)
    {
      return ShowDialog(null, null, forbiddenLevels);
    }

    /// <summary>
    /// Returns null both on Cancel and on any exception, which is logged. The form is disposed when
    /// the using block ends.
    /// </summary>
    public static Level ShowDialog(Form parent, Level initialLevel, List<EnumLevelType> forbiddenLevels)
    {
      try
      {
        using (CategorySelector selector = new CategorySelector(initialLevel))
        {
          // This is set after construction but before the dialog is shown, so every user selection
          // is checked against it.
          selector.ForbiddenLevels = forbiddenLevels;
          // Closing the window any other way also gives Cancel, so it returns null as well.
          if (selector.ShowDialog(parent) != DialogResult.OK)
            return null;
          return selector.GetSelectedLevel();        
        }
      }
      catch (Exception exp)
      {
        ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
        return null;
      }
    }

  }
}
