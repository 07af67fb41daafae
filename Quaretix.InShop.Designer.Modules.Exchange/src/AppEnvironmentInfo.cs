using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Údaje o prostředí běžícího Designeru: verze produktu, se kterou se porovnává verze obchodu na serveru.
    /// </summary>
    public class AppEnvironmentInfo
    {
        private string _ProductVersion;

        /// <summary>
        /// Verze produktu spuštěného programu (Designeru), např. "4.5.0.0".
        /// </summary>
        public string ProductVersion
        {
            get { return _ProductVersion; }
        }

        public static AppEnvironmentInfo Get(DesignerInfrastructure infrastructure)
        {
            AppEnvironmentInfo info = new AppEnvironmentInfo();
            info._ProductVersion = Application.ProductVersion;
            return info;
        }
    }
}
