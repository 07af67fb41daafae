using System;
using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Údaje o běhu programu DataExchange: časy spuštění, začátku a konce výměny, parametry a
    /// návratový kód, který Main vrací.
    /// </summary>
    public static class DataExchangeInfo
    {
        /// <summary>Spuštění programu.</summary>
        public static DateTime? Runned;
        /// <summary>Začátek výměny.</summary>
        public static DateTime? Started;
        /// <summary>Konec výměny.</summary>
        public static DateTime? Finished;
        /// <summary>Návratový kód; nastaví se jen jednou.</summary>
        public static ExitCodeEnum? ExitCode;
        /// <summary>Jak bylo zavřeno hlavní okno.</summary>
        public static CloseReason? CloseReason;
        /// <summary>Parametry výměny (příkazová řádka).</summary>
        public static string ExchangeParameters;
    }
}
