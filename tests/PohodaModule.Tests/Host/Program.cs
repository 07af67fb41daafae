using System;
using System.Windows.Forms;

namespace InShop.Tests.PohodaModule
{
	/// <summary>
	/// PohodaModuleTestHost tsbImport|tsbExport chbProducts|chbAccounts|chbOrders: the Designer over the test's folder
	/// (its parent) with the Pohoda agenda over the accounting program the test installed, the run of the toolbar button
	/// with the choice ticked in its wizard taken to its end (PohodaModuleTests.HostRun); prints result= (what the run page shows) or error=.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			try
			{
				Console.WriteLine("result=" + PohodaModuleTests.HostRun(args[0], args[1]));
				return 0;
			}
			catch (Exception e)
			{
				Console.WriteLine("error=" + e.ToString().Replace(Environment.NewLine, " | "));
				return 1;
			}
		}
	}
}
