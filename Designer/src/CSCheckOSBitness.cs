using System;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Bitness of the operating system (the 64-bit SQL Server setup and registry view are chosen by it)
    /// </summary>
    public static class CSCheckOSBitness
    {
        /// <summary>
        /// True on a 64-bit operating system, also when this program runs as a 32-bit process there
        /// </summary>
        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }
    }
}
