using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Interace, ktere musi implementovat kazdy modul,
    /// ktery ma byt soucasti hlavniho programu
    /// </summary>
    public interface IDesignerModule
    {
        /// <summary>
        /// Identifies the module independently of its display name, so it should stay the same
        /// across builds of the module.
        /// </summary>
        Guid ModuleUniqueID
        {
            get;
        }

        string ModuleName
        {
            get;
        }

        /// <summary>
        /// Tells the host how instances of this module are created and shared.
        /// </summary>
        DesignerModuleInstanceType InstanceType
        {
            get;
        }

        DesignerModuleLayoutType LayoutType
        {
            get;
        }

        /// <summary>
        /// The client part is created in Show, so this can be null until Show has run.
        /// </summary>
        UserControl ClientInstance { get; }

        /// <summary>
        /// Muze byt metoda Dispose volana z tridy DesignerModuleInstance? (zakazat v pripade nulove instance modulu - hlavne pro
        /// interni udatky, je to metoda, kterou by mel implementovat modul Settings (pri chybe nesmi byt halvni menu aktivni)
        /// </summary>
        bool CanDispose { get; }

        /// <summary>
        /// Called once before any of the Create* methods, so the module has the infrastructure and
        /// invoker before it builds menus or its client part.
        /// </summary>
        void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker);

        /// <summary>
        /// Vytvoreni polozek menu. Polozky se seskupuji a generuje se taplatne napr. Tabulky | placeholder | Cenik | Sklad | Skupiny
        /// </summary>
        void CreateMenuItems(MenuItems menuItems);

        /// <summary>
        /// Vytvoreni polozek v postranim stromovem menu
        /// </summary>
        void CreateTreeItems(TreeItems treeItems);

        /// <summary>
        /// Vytvoreni nabidky Toolbar
        /// </summary>
        void CreateToolBars(ToolBars toolBars);

        /// <summary>
        /// Modul muze provest neco pred zobrazenim klientske casti (pokud je IsInstantiated == false)
        /// v metode Show() se predpoklada, ze se vytvori instance kliendske casti
        /// Tuto metodu je dovoleno volat pouze, pokud je IsInstantiated == false (test provest metodou IsModuleObjectInstantiated).
        /// </summary>
        bool CreatingInstance();

        /// <summary>
        /// Vytvoreni clientske casti
        /// </summary>
        bool Show(ScrollableControl clientArea);



        /// <summary>
        /// Modul uvolni sve prostredky a dostane zpravu, ze docasne muzu byt uvolneny (treba kompoenta Calendar
        /// uvolni vsechny otevrene editacni okna (z kolekce WindowMap). 
        /// Metoda vraci true, pokud komponenta uspesne uvolnila prostredky a muse byt hide  (pokud vseho uvolnila nebo instanci uvolnit nemusi)
        /// Pokud vraci false, nesmi byt komponenta uvolnena
        /// </summary>
        bool DisposingInstance();

        /// <summary>
        /// Tady mohou byt implementovane metody, ktere se daji volat z jinych veci
        /// </summary>
        object InvokeMethod(string methodName, params object[] parameters);
    }
}
