namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Enumerace možných varování v průběhu nastavování připojení
    /// </summary>
    public enum DCWarningSetupEnum
    {
        /// <summary>
        /// Toto varování je vyvoláno, když je nastavení Connection Stringu prázdné resp. něvalidní
        /// </summary>
        MainSetupMissing,
        /// <summary>
        /// Toto varování je vyvoláno, když je potřeba znova nakonfigurovat nasatvení exportních schémat resp. převodních schémat
        /// </summary>
        ConvertRequired
    }
}
