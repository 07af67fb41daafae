using System;
namespace Quaretix.InShop.Modules.Scheduler
{
    /// <summary>
    /// Enum pro rozdeleni stavu sluzby
    /// </summary>
    public enum ServiceStatusEnum
    {
        /// <summary>
        /// The default value of zero, used while the service has not been checked yet.
        /// </summary>
        UNKNOWN = 0,            //pokud nebylo dosud provedeno zjisteni jestli služba běží
        NOTFOUND = 1,           //služba nebyla nalezena - nebyla nainstalována
        STOPPED = 2,            //Služba je nainstalována a nyní není spuštěna
        RUNNING = 3,            //Služba běží a je připojena k databázi
        /// <summary>
        /// The process runs without a database connection, so a caller should not read it as
        /// RUNNING.
        /// </summary>
        RUNNINGNOTCONNECTED = 4   //Služba běží, ale není připojena k databázi
    }
}
