namespace Quaretix.InShop.DataTransfer
{
    /// <summary>
    /// How the web and FTP proxy of ProxySettings is chosen. Stored in the connection settings as
    /// its number (ProxyMode).
    /// </summary>
    public enum ProxyModeEnum
    {
        SystemDefault = 0,
        Disable = 1,
        Custom = 2
    }

    /// <summary>
    /// Which credentials a proxy gets. Stored in the connection settings as its number
    /// (ProxyCredentialsMode).
    /// </summary>
    public enum ProxyCredentialsModeEnum
    {
        DefaultCredentials = 0,
        NoCredentials = 1,
        Custom = 2
    }

    /// <summary>
    /// Which data a run exchanges. The number is sent to the shop with the login.
    /// </summary>
    public enum EnumExchangeMode
    {
        /// <summary>
        /// The whole data set.
        /// </summary>
        ALL = 0,

        /// <summary>
        /// Only what changed since a date (the last exchange or a chosen one).
        /// </summary>
        CHANGES = 1
    }

    /// <summary>
    /// What an import does with an object whose server version is newer.
    /// </summary>
    public enum EnumServerImportVersionRule
    {
        LEAVESERVERVERSION = 0
    }

    /// <summary>
    /// What an import does with an object whose local version is newer.
    /// </summary>
    public enum EnumLocalImportVersionRule
    {
        ASKBEFOREREWRITE = 0
    }
}
