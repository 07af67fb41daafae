/*
 * Holds the Czech user-facing texts for the data-exchange screens: a prompt confirming
 * cancellation, an enum of the main steps of a data action, and string arrays read by position.
 * MainActionLabels has one entry per enum member in declaration order, so casting a member to int
 * gives the index of its label. SubActionLabels is a separate positional list of finer step
 * labels, several with repeated wording, so a sub-step is told apart by its index rather than its
 * text. OtherStrings holds messages about an exchange that is already running; its last entry has
 * a {0} placeholder to be filled with string.Format.
 */
namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Every member is static, so callers read the texts without creating an instance.
    /// </summary>
    public static class Texts
    {
        /// <summary>
        /// As a const, this text is copied into each calling assembly at compile time, so changing
        /// it takes effect only after those callers are rebuilt.
        /// </summary>
        public const string CANCEL_OPERATION = "Opravdu chcete ukončit výměnu dat?";

        /// <summary>
        ///     Enumerace hlavních kroků datové akce.
        /// </summary>
        public enum EnumMainActions
            : int
        {
            /// <summary>
            /// The explicit zero anchors the numbering: each later member takes the previous value
            /// plus one. Member order therefore is the label index, and inserting or reordering a
            /// member shifts every later label unless MainActionLabels is changed in the same way.
            /// </summary>
            DBFileExportAction = 0,

            DownloadDataAction,

            DownloadFilesAction,

            FinishDownloadAction,

            FinishUploadAction,

            LocalExportAction,

            LocalImportAction,

            RemoteExportAction,

            RemoteImportAction,

            /// <summary>
            /// Value 9, so MainActionLabels[9] gives "Test spojení".
            /// </summary>
            TestConnectionAction,

            UploadDataAction,

            UploadDBFilesAction,

            RemotePregenerateAction,

            /// <summary>
            /// Value 13, whose label has the same wording as the one at index 0, so two members
            /// display the same text.
            /// </summary>
            DBFileExportToDir,

            FinishLocalExportAction,

            ConvertToCSVAction,

            CSVTransform,

            XslTransformAction,

            CopyDownloadedFilesAction,

            ImportFromESToInshop,

            ExportFromInshopToES,

            DataCheckAction,

            AuctionPublishAction,

            /// <summary>
            /// Last member, value 23, matching the 24 entries of MainActionLabels; a value past the
            /// array's end would throw IndexOutOfRangeException when its label is looked up.
            /// </summary>
            CreateOrdersFromAuctions
        }

        /// <summary>
        ///     Pole s textovým vyjádřením podakční operace dané hodnotou enumerace <see cref="EnumMainActions" />
        /// </summary>
        public static string[] SubActionLabels = new[]
        {
            string.Empty,
            "Export dat  z databáze",
            "Komprimace dat",
            "Odesílání dat na server",
            "Aktualizace dat",
            "Zapsání výsledků aktualizace",
            "Dokončení aktualizace",
            "Stažení dat",
            "Rozbalení dat",
            "Dokončení importu",
            "Export souborů z databáze",
            "Přihlášení k aktualizaci",
            "Příprava aktualizace",
            "Rozbalení dat",
            "Dokončení aktualizace",
            "Odstranění dočasných soborů",
            "Odstranění dočasných soborů na serveru",
            "Vytvoření adresáře pro data",
            "Komprimace dat",
            "Přečtení neaktualizovaných dat",
            "Dokončení exportu",
            "Odeslání souborů na server",
            "Ověření přístupu k Ftp",
            "Ověření přístupu k datům",
            "Zapisuji odeslané změny",
            "Optimalizuji řazení výrobků do kategorií",
            "Optimalizuji řazení podle ceny",
            "Odstraňuji neplatnou cache",
            "Předkompilovávám šablony",
            "Odesílám emaily o změnách stavu objednávky",
            "Generuji krásná URL",
            "Zobrazení náhledu mailingu",
            "Odeslání mailingu",
            "Dokončení mailingu",
            "Zkopírování stažených souborů",
            "Mazání nepotřebných souborů z databáze",
            "Transformace dat",
            "Načítání data z ekonomického systému",
            "Ukládám data do ekonomického systému",
            "Kontrola datového kolektoru",
            "Vystavuji aukce na Aukro.cz",
            "Stahuji objednávky z Aukro.cz",
            "Ověřuji stav aukce",
        };

        /// <summary>
        ///     Pole s textovým vyjádřením hlavní operace dané hodnotou enumerace
        ///     <see cref="EnumMainActions" />
        /// </summary>
        public static string[] MainActionLabels = new[]
        {
            "Export souborů z databáze",
            "Stažení dat ze serveru",
            "Stažení souborů ze serveru",
            "Dokončení importu dat ze serveru",
            "Dokončení exportu dat",
            "Export dat",
            "Import dat",
            "Export dat ze serveru",
            "Import dat na serveru",
            "Test spojení",
            "Odeslání dat na server",
            "Ukládání souboru do databáze",
            "Optimalizace katalogu",
            "Export souborů z databáze",
            "Kopíruji soubory do cílového adresáře",
            "Konvertuji data do CSV formátu",
            "Konvertuji data z textového formátu do XML",
            "Transformace dat",
            "Kopírování XML do cílové složky",
            "Import dat z ES do inshopu",
            "Export dat z inShopu do ES",
            "Kontrola datového konektoru",
            "Vystavuji nové aukce",
            "Stahuji nové objednávky z Aukro.cz",
        };

        /// <summary>
        ///     Pole s dalšími jednotlivými jednotlivými texty použitými v node
        /// </summary>
        public static string[] OtherStrings = new[]
        {
            "Datovou výměnu nelze nyní spustit, protože je právě spuštěna z jiného počítače!",
            "Nelze spustit více datových výměn současně",
            "Datovou výměnu nelze nyní spustit, protože je právě spuštěna z jiného počítače! Je spuštěna na počítačích {0}",
        };
    }
}
