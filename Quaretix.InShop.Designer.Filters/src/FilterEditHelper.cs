/*
 * Static entry points that open FilterEdit modally and persist the result through the
 * FilterManager taken from the infrastructure. CreateFilter starts from a new filter and can ask
 * for its name and whether to activate it at once. EditFilter works on a fresh copy and writes it
 * back into the caller's filter only on OK.
 */
using System;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer
{
  /// <summary>
  /// Helper pro nasinicování a používání třídy FilterEdit
  /// </summary>
  public class FilterEditHelper
  {
    /// <summary>
    /// Metoda pro vytvoření filtru a jeho okamžité uložení.
    /// </summary>
    /// <param name="infrastructure"></param>
    /// <param name="moduleID"></param>
    /// <param name="newIndex"></param>
    /// <returns></returns>
    public static Filter CreateFilter(DesignerInfrastructure infrastructure, Guid moduleID, Int32 newIndex)
    {
      // Takes the path without the name prompt and discards the activation flag.
      Boolean qurey = false;
      Boolean activate;
      return FilterEditHelper.CreateFilter(infrastructure, moduleID, newIndex, qurey, out activate);
    }

    public static Filter CreateFilter(DesignerInfrastructure infrastructure, Guid moduleID, Int32 newIndex, Boolean queryName, out Boolean activateImmediately)
    {
      activateImmediately = false;
      using (FilterEdit dialog = new FilterEdit(infrastructure, moduleID, null, newIndex))
      {
        dialog.Mode = FilterEdit.EditingMode.New;
        // Without the name prompt the dialog does not save and the helper saves after ShowDialog
        // instead. With the prompt the dialog saves on OK, and the chosen name is saved again
        // below.
        if (!queryName) dialog.SaveOnExit = false;
        FilterManager manager = (FilterManager)infrastructure.GetObjectFromHashtable(DesignerInfrastructure.ObjectIdentifier.FilterManager);
        dialog.filterManager = manager;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          if (queryName)
          {
            String caption = infrastructure.LanguageManager.GetString("FilterEdit.QueryNewFilter.WindowCaption");
            String panelCaption = infrastructure.LanguageManager.GetString("FilterEdit.QueryNewFilter.PanelCaption");
            String queryCaption = infrastructure.LanguageManager.GetString("FilterEdit.QueryNewFilter.PanelCaption");
            String editCaption = infrastructure.LanguageManager.GetString("FilterEdit.QueryNewFilter.EditCaption");
            String checkCaption = infrastructure.LanguageManager.GetString("FilterEdit.QueryNewFilter.CheckCaption");
            // Starts checked; InputQuery may change it, and its final value becomes
            // activateImmediately.
            Boolean useFilter = true;

            String name;
            if (InputQuery.Show(caption, panelCaption, queryCaption, editCaption, dialog.FilterConstructor.Filter.Name, checkCaption, infrastructure, out name, ref useFilter))
            {
              dialog.FilterConstructor.Filter.Name = name;
              manager.SaveFilter(dialog.FilterConstructor.Filter);
              activateImmediately = useFilter;
              return dialog.FilterConstructor.Filter;
            }
            // Cancelling the name prompt returns null and leaves activateImmediately false.
            return null;
          }
          else
          {
            manager.SaveFilter(dialog.FilterConstructor.Filter);
            return dialog.FilterConstructor.Filter;
          }
        }
      }
      return null;
    }


    public static Boolean EditFilter(DesignerInfrastructure infrastructure, Guid moduleID, Filter filter)
    {
      FilterManager manager = (FilterManager)infrastructure.GetObjectFromHashtable(DesignerInfrastructure.ObjectIdentifier.FilterManager);
      // Editing a copy loaded by ID keeps the caller's filter unchanged on Cancel. On OK the
      // dialog has already saved the copy in FormClosing, and CopyTo then moves the edited values
      // into the caller's filter.
      Filter dataCopy = manager.GetFilter(filter.ID);
      using (FilterEdit dialog = new FilterEdit(infrastructure, moduleID, dataCopy))
      {
        dialog.Mode = FilterEdit.EditingMode.Edit;
        dialog.filterManager = manager;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          dataCopy.CopyTo(filter);
          return true;
        }
        return false;
      }
    }
  }
}
