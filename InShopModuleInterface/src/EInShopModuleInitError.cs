/*
 * Exception for an external module that failed to initialize. It keeps the module's file name and
 * puts it into a fixed message, followed by the stack trace.
 */
using System;

namespace Quaretix.InShop.Modules
{
    public class EInShopModuleInitError : Exception
    {
        string moduleFileName;

        public string ModuleFileName
        {
            get { return moduleFileName; }
        }

        public EInShopModuleInitError(string moduleFileName)
        {
            this.moduleFileName = moduleFileName;
        }

        public override string ToString()
        {
            return string.Format("Unable to initiliza external module '{0}'!\r\n\r\n" + base.StackTrace, moduleFileName);
        }
    }
}
