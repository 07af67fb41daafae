/*
 * Keeps module-wide static references (module control, method invoker, infrastructure and module)
 * that other classes such as CategoriesCodebook read, so they must be assigned before use. It also
 * provides two helpers that turn a level's type into a localized label.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules
{
  class InstanceInfo
  {
    public static ModuleControl Instance;
    public static InterModuleMethodInvoker Invoker;
    public static DesignerInfrastructure Infrastructure;
    public static IDesignerModule ModuleInstance;

    public static string GetSQLConfigModuleSectionName()
    {
      // For example, a module named Categories yields "Modules.Categories".
      return string.Format("Modules.{0}", InstanceInfo.ModuleInstance.ModuleName);
    }

    /// <summary>
    /// A null level gives an empty string and an unknown type gives a fallback error string.
    /// Infrastructure must already be set.
    /// </summary>
    public static String GetLevelLabel4st(Level level)
    {
      if (level != null)
      {
        switch (level.Type)
        {
          case (int)EnumLevelType.CATEGORY:
            return Infrastructure.LanguageManager.GetString(StringId.NewCategory);
          case (int)EnumLevelType.DEPARTMENT:
            return Infrastructure.LanguageManager.GetString(StringId.NewDepartment);
          case (int)EnumLevelType.CATEGORIZATION:
            return Infrastructure.LanguageManager.GetString(StringId.NewSection);
          case (int)EnumLevelType.ROOT:
            return Infrastructure.LanguageManager.GetString(StringId.RootItem);
          default:
            return Infrastructure.LanguageManager.GetString(StringId.WRONGSTVRECTOADD);
        }
      }
      return String.Empty;
    }
    /// <summary>
    /// Uses the same type-to-string mapping as GetLevelLabel4st, with the "Clicking" variants of
    /// each string.
    /// </summary>
    public static String GetLevelLabel1st(Level level)
    {
      if (level != null)
      {
        switch (level.Type)
        {
          case (int)EnumLevelType.CATEGORY:
            return Infrastructure.LanguageManager.GetString(StringId.NewCategoryClicking);
          case (int)EnumLevelType.DEPARTMENT:
            return Infrastructure.LanguageManager.GetString(StringId.NewDepartmentClicking);
          case (int)EnumLevelType.CATEGORIZATION:
            return Infrastructure.LanguageManager.GetString(StringId.NewSectionClicking);
          case (int)EnumLevelType.ROOT:
            return Infrastructure.LanguageManager.GetString(StringId.RootItemClicking);
          default:
            return Infrastructure.LanguageManager.GetString(StringId.WRONGSROOTCLICKING);
        }
      }
      return String.Empty;
    }
  }
}
