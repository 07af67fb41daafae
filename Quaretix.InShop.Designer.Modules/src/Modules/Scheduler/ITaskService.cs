using System;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    /// <summary>
    /// Výsledek úlohy
    /// </summary>
    public enum TaskRunResultEnum
    {
        /// <summary>
        /// Zero, the enum default, so a result that was never assigned reads as unknown.
        /// </summary>
        UNKNOWN = 0, //Výsledek neznámý
        SUCCESS = 1, //Udelate spravne
        FAILED = 2, //Udelate spatne
        /// <summary>
        /// The task ran to the end, but with some errors, unlike FAILED.
        /// </summary>
        FINISHEDWITHERROR = 3, //Udelate sice, ale s nejakymi chybami
        MISCONFIGURED = 4, //Spatna konfigurace tasku
        CANCELLED = 5, //Zruseno
        /// <summary>
        /// int.MinValue keeps "not set" apart from UNKNOWN, which is the default value of zero.
        /// </summary>
        NOT_SET = int.MinValue //Výsledek není nastaven
    }

    /// <summary>
    /// Interface poskytující komunikační rozhraní se službou plánovaných úloh
    /// </summary>
    public interface ITaskServiceController
    {
        /// <summary>
        /// signalizuje změnu stavu služby
        /// </summary>
        event EventHandler<ServiceStatusEventArgs> ServiceStatusUpdated;

        /// <summary>
        /// generován při změně stavu úlohy
        /// </summary>
        event EventHandler<TaskChangedEventArgs> TaskStatusChanged;

        /// <summary>
        /// generován při změně průběhu práce úlohy
        /// </summary>
        event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;

        /// <summary>
        /// inicializace služby
        /// </summary>
        /// <param name="infrastructure"></param>        
        void Init(DesignerInfrastructure infrastructure);
        /// <summary>
        /// spustí službu
        /// </summary>
        void StartService();
        /// <summary>
        /// Zastaví běh služby
        /// </summary>
        void StopService();

        /// <summary>
        /// Only changes after Init; ServiceStatusUpdated reports each change.
        /// </summary>
        ServiceStatusEnum ServiceStatus { get; } //stav sluzby
        /// <summary>
        /// Zrusi zadanou ulohu
        /// </summary>
        /// <param name="IDScheduledTask"></param>
        void CancelTask(int IDScheduledTask);

        /// <summary>
        /// Posledni chyba
        /// </summary>
        Exception LastError { get; }
    }
}
