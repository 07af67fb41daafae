/*
 * Holds a relative path to the data exchange settings INI file in a config folder.
 */
namespace Quaretix.InShop.DataExchange
{
    public static class InShop3Constants
    {
        public static string DATA_EXCHANGE_INI_APP_RELATIVE_FILE_NAME = @"config\DataExchangeSettings.ini";
    }
}
