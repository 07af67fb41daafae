/*
 * Carries the options of a product import as public fields: DropWay starts at 1, LevelImportFile
 * at "PRODUCT", text identifiers are empty strings rather than null, flags are off, and
 * PreserveLanguages and Properties are null until set.
 */
namespace Quaretix.InShop.DataTransfer {
  public class SpecialImportProduct {
    public int DropWay = 1;

    public int SpecialWay;
    public string PriceListTextID = string.Empty;
    public int Department;
    public string CurrencyCode = string.Empty;
    public bool OnlyNew = false;
    public bool DropInLevels = false;
    public int CurrencyForPriceImport;
    public int PriceListForPriceImport;
    public int Categorization = 0;
    public string CategorizationTextID = string.Empty;
    public int Category;
    public string DepartmentTextID = string.Empty;
    public string LevelTextID = string.Empty;
    public string SupplierTextID = string.Empty;
    public string LevelImportFile = "PRODUCT";
    public bool PreserveEndPrices = false;
    public string[] PreserveLanguages = null;
    public bool WriteSupplierToProduct = false;
    public int[] Properties = null;
  }
}
