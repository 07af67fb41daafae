/*
 * Static fields that any code in the process can reach once they have been assigned.
 * GetSQLConfigModuleSectionName builds "Modules.<ModuleName>", for example "Modules.Exchange", so
 * ModuleInstance must be set before it is called.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    public class InstanceInfo
    {
        static public ModuleControl Instance;
        static public InterModuleMethodInvoker Invoker;
        static public DesignerInfrastructure Infrastructure;
        static public IDesignerModule ModuleInstance;

        static public string GetSQLConfigModuleSectionName()
        {
            return String.Format("Modules.{0}", ModuleInstance.ModuleName);
        }

    }
}
