using System;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    /// <summary>
    /// Rozhraní editoru pro provádění jednoho tasku (scheduled task)
    /// </summary>
    public interface ITaskBaseEdit
    {
        /// <summary>
        /// Task, ktery v editoru editujeme
        /// </summary>
        TaskBase Task
        {
            // The editor reads and replaces the task it edits; ShowTask and UpdateTask work on
            // this instance.
            get;
            set;
        }

        /// <summary>
        /// Jaka operace se bude provadet s vazaným taskem
        /// </summary>
        TaskInfo TaskInfo
        {
            // Write-only: the editor receives the operation to perform but does not expose it
            // back.
            set;
        }

        /// <summary>
        /// Mode editoru
        /// </summary>
        EditorModes EditorMode
        {
            // Write-only; the editor adapts its behaviour to the mode it is given.
            set;
        }

        /// <summary>
        /// Vse v editoru je jen na cteni
        /// </summary>
        bool ReadOnly
        {
            // When true, every editor field is read-only, independent of EditorMode.
            get;
            set;
        }

        /// <summary>
        /// Zda se ma zobrazovat nadpis na panelu (jmeno tasku)
        /// </summary>
        bool TitleVisible
        {
            // Controls whether the task name is shown as a panel heading.
            get;
            set;
        }

        /// <summary>
        /// Při změně dat v datovém zdroji.
        /// </summary>
        event EventHandler DataChanged;

        /// <summary>
        /// Inicializace editoru taskbase
        /// </summary>
        void Init(DesignerInfrastructure infrastructure);

        /// <summary>
        /// Zobrazeni vlastnosti tasku
        /// </summary>
        void ShowTask();

        /// <summary>
        /// Aktualizace vlastnosti tasku podle editorů
        /// </summary>
        void UpdateTask(); 
    }
}
