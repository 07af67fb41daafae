using System;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Zjisteni verze Windows pro chovani ovladacich prvku (napr. tooltipy bunek gridu od Windows Vista).
    /// </summary>
    public static class VistaSecurity
    {
        /// <summary>
        /// Windows Vista nebo novejsi (NT 6.0 a vyssi); jine systemy false.
        /// </summary>
        public static bool IsVistaOrHigher()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major >= 6;
        }
    }
}
