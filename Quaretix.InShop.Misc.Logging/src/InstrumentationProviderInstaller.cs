/*
 * With RunInstaller(true), installer tools run the default WMI management installer to register
 * this assembly's instrumentation schema.
 */
using System.Management.Instrumentation;
using System.ComponentModel;

namespace Quaretix.InShop.Misc.Logging
{
    [RunInstaller(true)]
    public class InstrumentationProviderInstaller : System.Management.Instrumentation.DefaultManagementProjectInstaller
    {
        public InstrumentationProviderInstaller()
        {

        }
    }
}
