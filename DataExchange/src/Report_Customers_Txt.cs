/*
 * Opens data\out\report_customers.txt under the designer folder as an INI file and lets callers
 * save it. The static Delete removes the same relative file under any given base path.
 */
using System.IO;

namespace Quaretix.InShop.DataExchange
{
    public class Report_Customers_Txt
    {
      private const string FileName = @"data\out\report_customers.txt";
      private const string ZAZNAMY = "ZAZNAMY";

      private INIFile ReportCustomersTxt;

      public Report_Customers_Txt(string DesignerPath)
      {
        ReportCustomersTxt = new INIFile(Path.Combine(DesignerPath, FileName));
      }

      public bool Save()
      {
        return ReportCustomersTxt.Save();
      }

      public static void Delete(string ApplicationPath)
      {
        string FilePath = Path.Combine(ApplicationPath, FileName);
        // A missing file is skipped, while errors from File.Delete reach the caller.
        if (File.Exists(FilePath))
        {
            File.Delete(FilePath);
        }
      }
    }
}
