namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Výsledek zpracování entity (akce, kroku, executoru i celé výměny).
    /// </summary>
    public enum EntityProcessingResult
    {
        /// <summary>Výsledek dosud nebyl zjištěn.</summary>
        NA,
        SUCCESS,
        WARNING,
        ERROR,
        CANCELED,
        /// <summary>Seznam entit ke zpracování byl prázdný.</summary>
        NO_ENTITIES_TO_RUN,
        /// <summary>Zpracování se nespustilo (StartProcessing vrátil false).</summary>
        PROCESSING_DID_NOT_START
    }

    /// <summary>
    /// Stav zpracování objektu s uchovávaným stavem.
    /// </summary>
    public enum ProcessingState
    {
        NOT_STARTED,
        RUNNING,
        CANCELLING,
        FINISHED
    }

    /// <summary>
    /// Rozsah přenášených dat (všechna data nebo jen změny).
    /// </summary>
    public enum ExchMode
    {
        All,
        Changes
    }

    /// <summary>
    /// Typ executoru, který akce výměny vytvoří v ExecutorsManageru.
    /// </summary>
    public enum ExecutorTypes
    {
        /// <summary>Export dat z inShop3 Designeru (Executor_DesignerExport).</summary>
        DESIGNER_EXPORT,
        /// <summary>Výměna přes ExchangeClientControl (Executor_ClientControl).</summary>
        EXCHANGE_CLIENT_CONTROL
    }

    /// <summary>
    /// Tvar jména souboru protokolu (parametr protocolfilenamemode).
    /// </summary>
    public enum ProtocolFileNameModeEnum
    {
        /// <summary>Protokol se zapíše pod jménem z parametru protocolfilename.</summary>
        None,
        /// <summary>Jméno souboru dostane předponu s datem a časem spuštění.</summary>
        PrefixDateTime,
        /// <summary>Protokol se zapíše do podadresáře pojmenovaného datem a časem spuštění.</summary>
        CreateDateTimeDirectory
    }

    /// <summary>
    /// Typ příkazu řádku .osf dávky (číslo za '=' v prvním poli řádku).
    /// </summary>
    public enum EnumOsfCommand
    {
        /// <summary>Volání adresy obchodu (parametr 1: URL).</summary>
        Http = 1,
        /// <summary>Odeslání souboru na FTP (parametr 1: místní soubor).</summary>
        FtpUpload = 2,
        /// <summary>Stažení souboru z FTP (parametr 2: místní soubor).</summary>
        FtpDownload = 3,
        /// <summary>Dávkové odeslání souborů podle seznamu (parametr 1: seznam souborů).</summary>
        FtpBatchUpload = 4
    }

    /// <summary>
    /// Návratový kód programu DataExchange.
    /// </summary>
    public enum ExitCodeEnum
    {
        SUCCESS = 0,
        WARNING = 1,
        ERROR = 2,
        CANCELLED = 3,
        NOWORK = 4
    }
}
