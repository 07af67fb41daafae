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
    /// Adds rows to the grid without clearing it, so calling this twice shows every object type
    /// twice.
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

      // One block is shown for each object type key, in the order the dictionary gives them back.
      foreach (int IDISObjectType in results.Keys)
      {
        showResults(IDISObjectType, results[IDISObjectType]);
      }

    }

    private void showResults(int IDISObjectType, RecordCounts results)
    {

      addObjectHeader(IDISObjectType);

      // Each caption is looked up by key, and the Czech text passed in is used when no translation
      // is found.
      AddRow("totalcountinfile", "Z celkového počtu", results.TotalCountInFile);

      // Imported counts added, edited, deleted and unchanged records. Example: 5 + 3 + 0 + 12 =
      // 20.
      AddRow("successimported", "Naimportováno", results.AddedCount + results.EditedCount + results.DeletedCount + results.UnchangedCount);

      AddText("fromthat", getText("fromthat", "z toho:"));

      // The indent of 20 shows these four rows as the breakdown of the imported total.
      AddRow("addedcount", "přidáno", results.AddedCount, 20);

      AddRow("editedcount", "opraveno", results.EditedCount, 20);

      AddRow("deletedcount", "smazáno", results.DeletedCount, 20);

      AddRow("unchangedcount", "beze změny", results.UnchangedCount, 20);

      // Ignored and failed rows each add up their three kinds: new, edit and delete.
      AddRow("ignoredcount", "ignorováno", results.IgnoredNewCount + results.IgnoredEditingCount + results.IgnoredDeletingCount);

      AddRow("errorneouscount", "neúspěných", results.FailedAddCount + results.FailedDeleteCount + results.FailedEditCount);

    }


    private void addObjectHeader(int IDISObjectType)
    {
      // This object is built but never read again in the code shown.
      ISObjectType objecttypelist = new ISObjectType(InstanceInfo.Infrastructure.BusinessCore, IDISObjectType);

      // Assumes the integer key is a value of ISObjectTypeEnum. An unknown value prints as its
      // number, which then becomes the header key and the default text.
      ISObjectTypeEnum objecttype = (ISObjectTypeEnum)IDISObjectType;

      string key = "Object." + objecttype.ToString();
      string defheader = getDefResultHeader(objecttype);
      string title = getText(key, defheader );
      AddHeader(key, title);
    }


    private string getDefResultHeader(ISObjectTypeEnum objecttype)
    {
      switch (objecttype)
      {
        case ISObjectTypeEnum.isotProducts: return "Zboží";
        case ISObjectTypeEnum.isotProductGroups: return "Kategorie";
        case ISObjectTypeEnum.isotProductVendors: return "Výrobci";

        case ISObjectTypeEnum.isotPriceLevels: return "Ceníky";

        case ISObjectTypeEnum.isotProperties: return "Vlastnosti";
        case ISObjectTypeEnum.isotPropertyGroups: return "Skupiny vlastností";
        case ISObjectTypeEnum.isotPropertyValues: return "Hodnoty vlastností";

        case ISObjectTypeEnum.isotCustomers: return "Zákazníci";



        case ISObjectTypeEnum.isotOrders: return "Objednávky";
        case ISObjectTypeEnum.isotOrderItems: return "Položky objednávek";
        case ISObjectTypeEnum.isotCustomerGroups: return "Skupiny zákazníků";

        case ISObjectTypeEnum.isotComponentGroups: return "Skupiny komponent";
        case ISObjectTypeEnum.isotOrderComponents: return "Komponenty v objednávkách";

        case ISObjectTypeEnum.isotCountries: return "Země";
        case ISObjectTypeEnum.isotCurrencies: return "Měny";

        case ISObjectTypeEnum.isotSuppliers: return "Dodavatelé";

        case ISObjectTypeEnum.isotVATRates: return "Sazby DPH";

        default: return objecttype.ToString();
      }
    }

    private void AddHeader(string key, string header)
    {
      grid.AddHeader(key, header, true);
    }

    private void AddText(string key, string header)
    {
      grid.AddStringPropertyItemReadOnly(key, header, string.Empty);
    }

    private void AddRow(string key, string defCaption, int value)
    {
      AddRow(key, defCaption, value, 0);
    }


    private void AddRow(string key, string defCaption, int value, int leftMargin)
    {
      grid.AddIntegerPropertyItem(key, getText(key, defCaption), value, false, leftMargin);
    }


    private string getText(string key, string def)
    {

      if (InstanceInfo.Infrastructure.LanguageManager != null)
      {
        // Translations live in the "Exchanges" section under "ImportResult." plus the key. A null
        // or empty result falls back to def.
        string result = InstanceInfo.Infrastructure.LanguageManager.GetString("Exchanges", "ImportResult." + key);
        if (string.IsNullOrEmpty(result)) result = def;
        return result;

      }
      else
        return def;
    }
  }
}
