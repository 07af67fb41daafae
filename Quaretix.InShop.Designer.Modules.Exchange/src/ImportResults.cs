/*
 * Shows per-object-type import counts as rows in a property grid. For each object type,
 * ShowResults adds a header, a total row, a success row with indented add, edit, delete and
 * unchanged breakdowns, and ignored and failed totals. Each caption is looked up through
 * LanguageManager and falls back to the Czech default text passed in.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
  public partial class ImportResults : UserControl
  {
    public ImportResults()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Nothing here clears the grid first, so each call appends more rows.
    /// </summary>
    public void ShowResults(RecordCountsByObjectType results)
    {
      showResults(results);
    }

    private void avPropertyGrid1_Paint(object sender, PaintEventArgs e)
    {

    }


    private void showResults(RecordCountsByObjectType results)
    {

      foreach (int IDISObjectType in results.Keys)
      {
        showResults(IDISObjectType, results[IDISObjectType]);
      }

    }

    private void showResults(int IDISObjectType, RecordCounts results)
    {

      addObjectHeader(IDISObjectType);

      AddRow("totalcountinfile", "Z celkového počtu", results.TotalCountInFile);

      // Success is the sum of four outcomes. For example, 5 added, 3 edited, 0 deleted and 2
      // unchanged give 10.
      AddRow("successimported", "Naimportováno", results.AddedCount + results.EditedCount + results.DeletedCount + results.UnchangedCount);

      AddText("fromthat", getText("fromthat", "z toho:"));

      AddRow("addedcount", "přidáno", results.AddedCount, 20);

      AddRow("editedcount", "opraveno", results.EditedCount, 20);

      AddRow("deletedcount", "smazáno", results.DeletedCount, 20);

      AddRow("unchangedcount", "beze změny", results.UnchangedCount, 20);

      // Ignored and failed rows each sum their three per-operation counts and are not indented.
      AddRow("ignoredcount", "ignorováno", results.IgnoredNewCount + results.IgnoredEditingCount + results.IgnoredDeletingCount);

      AddRow("errorneouscount", "neúspěných", results.FailedAddCount + results.FailedDeleteCount + results.FailedEditCount);

    }


    private void addObjectHeader(int IDISObjectType)
    {
      ISObjectType objecttypelist = new ISObjectType(InstanceInfo.Infrastructure.BusinessCore, IDISObjectType);

      ISObjectTypeEnum objecttype = (ISObjectTypeEnum)IDISObjectType;

      // For PRODUCT the key is "Object.PRODUCT", which getText looks up as
      // "ImportResult.Object.PRODUCT".
      string key = "Object." + objecttype.ToString();
      string defheader = getDefResultHeader(objecttype);
      string title = getText(key, defheader );
      AddHeader(key, title);
    }


    /// <summary>
    /// Object types without a case use the enum name. An integer that is not a defined member
    /// prints as its number.
    /// </summary>
    private string getDefResultHeader(ISObjectTypeEnum objecttype)
    {
      switch (objecttype)
      {
        case ISObjectTypeEnum.PRODUCT: return "Zboží";
        case ISObjectTypeEnum.LEVEL: return "Kategorie";
        case ISObjectTypeEnum.MANUFACTURER: return "Výrobci";

        case ISObjectTypeEnum.PRICELIST: return "Ceníky";

        case ISObjectTypeEnum.PROPERTY: return "Vlastnosti";
        case ISObjectTypeEnum.PROPERTYGROUP: return "Skupiny vlastností";
        case ISObjectTypeEnum.PROPERTYTEXTVALUE: return "Hodnoty vlastností";

        case ISObjectTypeEnum.ACCOUNT: return "Zákazníci";



        case ISObjectTypeEnum.ORDER: return "Objednávky";
        case ISObjectTypeEnum.ORDEREDPRODUCT: return "Položky objednávek";
        case ISObjectTypeEnum.ACCOUNTGROUP: return "Skupiny zákazníků";

        case ISObjectTypeEnum.COMPONENTGROUP: return "Skupiny komponent";
        case ISObjectTypeEnum.COMPONENTOFORDEREDPRODUCT: return "Komponenty v objednávkách";

        case ISObjectTypeEnum.COUNTRY: return "Země";
        case ISObjectTypeEnum.CURRENCY: return "Měny";

        case ISObjectTypeEnum.SUPPLIER: return "Dodavatelé";

        case ISObjectTypeEnum.VATRATE: return "Sazby DPH";

        default: return objecttype.ToString();
      }
    }

    private void AddHeader(string key, string header)
    {
      grid.AddHeader(key, header, true, 0);
    }

    private void AddText(string key, string header)
    {
      grid.AddStringPropertyItemReadOnly(key, header, string.Empty, false);
    }

    private void AddRow(string key, string defCaption, int value)
    {
      AddRow(key, defCaption, value, 0);
    }


    /// <summary>
    /// A leftMargin of 20 indents the breakdown rows under the "z toho:" text row.
    /// </summary>
    private void AddRow(string key, string defCaption, int value, int leftMargin)
    {
      grid.AddIntegerPropertyItem(key, getText(key, defCaption), value, false, leftMargin);
    }


    /// <summary>
    /// Reads "ImportResult." + key from the "Exchanges" section. It uses def when there is no
    /// LanguageManager or the lookup returns null or empty.
    /// </summary>
    private string getText(string key, string def)
    {

      if (InstanceInfo.Infrastructure.LanguageManager != null)
      {
        string result = InstanceInfo.Infrastructure.LanguageManager.GetString("Exchanges", "ImportResult." + key);
        if (string.IsNullOrEmpty(result)) result = def;
        return result;

      }
      else
        return def;
    }
  }
}
