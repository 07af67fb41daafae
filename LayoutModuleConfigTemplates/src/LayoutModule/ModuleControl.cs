/*
 * Lists the shop's templates in a two-column details view (path, template set) and keeps the path
 * column width in the module's SQL config section. LoadSettings restores that width and rebuilds
 * the rows. SaveSettings writes the width back and applies the change. Both read
 * Templates.InstanceInfo.Infrastructure, which must be set first, and both log any exception
 * instead of throwing it. The template-set column always starts at 200 and is not saved.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
  /// <summary>
  /// Seznam sablon obchodu (soubor sablony, sada sablon).
  /// </summary>
  public class ModuleControl : UserControl
  {
    private ListView lvTemplates;
    private ColumnHeader chPath;
    private ColumnHeader chTemplateSet;

    public ModuleControl()
    {
      lvTemplates = new ListView();
      chPath = new ColumnHeader();
      chTemplateSet = new ColumnHeader();
      chPath.Text = "Path";
      chPath.Width = 300;
      chTemplateSet.Text = "TemplateSet";
      chTemplateSet.Width = 200;
      lvTemplates.Columns.AddRange(new ColumnHeader[] { chPath, chTemplateSet });
      lvTemplates.View = View.Details;
      lvTemplates.FullRowSelect = true;
      lvTemplates.Dock = DockStyle.Fill;
      Controls.Add(lvTemplates);
    }

    public ListView TemplatesList
    {
      get { return lvTemplates; }
    }

    /// <summary>
    /// Nacte sablony a sirky sloupcu ulozene v konfiguraci modulu.
    /// </summary>
    public void LoadSettings()
    {
      try
      {
        DesignerInfrastructure infrastructure = Templates.InstanceInfo.Infrastructure;
        string section = Templates.InstanceInfo.GetSQLConfigModuleSectionName();
        // The width is only replaced when the key exists, so on a first run the column keeps its
        // width of 300.
        if (infrastructure.SQLConfig.ValueExists(section, "PathWidth"))
          chPath.Width = infrastructure.SQLConfig.ReadInteger(section, "PathWidth");

        lvTemplates.BeginUpdate();
        // The finally block makes EndUpdate run even if loading the collection throws, so the list
        // is never left with redraw suspended.
        try
        {
          // Clearing first means repeated calls replace the rows instead of appending duplicates.
          lvTemplates.Items.Clear();
          TemplateCollection templates = new TemplateCollection(infrastructure.BusinessCore, "TemplateCollection");
          for (int i = 0; i < templates.Count; i++)
          {
            Template template = (Template)templates[i];
            ListViewItem item = new ListViewItem(template.Path);
            // A template without a set gets an empty cell, so every row still fills both columns.
            item.SubItems.Add(template.TemplateSet != null ? template.TemplateSet.ISObject.TextID : string.Empty);
            // The row keeps its Template object, so callers going through TemplatesList can reach
            // the object behind a selected row.
            item.Tag = template;
            lvTemplates.Items.Add(item);
          }
        }
        finally
        {
          lvTemplates.EndUpdate();
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, Templates.InstanceInfo.Infrastructure);
      }
    }

    public void SaveSettings()
    {
      try
      {
        Templates.InstanceInfo.Infrastructure.SQLConfig.WriteValue(Templates.InstanceInfo.GetSQLConfigModuleSectionName(), "PathWidth", (long)chPath.Width);
        Templates.InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, Templates.InstanceInfo.Infrastructure);
      }
    }
  }
}
