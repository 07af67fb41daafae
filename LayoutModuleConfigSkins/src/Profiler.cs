using System;
using System.Diagnostics;

namespace Quaretix.InShop.Misc.Profiling
{
	/// <summary>
	/// Mereni doby trvani useku kodu: using (Profiler.Profile(this, "akce", "detail")) { ... }.
	/// Po skonceni useku se doba zapise do ladiciho vystupu (Trace).
	/// </summary>
	public static class Profiler
	{
		public static IDisposable Profile(object owner, string action, string detail)
		{
			return new ProfileScope(owner == null ? string.Empty : owner.GetType().Name, action, detail);
		}

		private class ProfileScope : IDisposable
		{
			private readonly string owner;
			private readonly string action;
			private readonly string detail;
			private readonly Stopwatch watch = Stopwatch.StartNew();

			public ProfileScope(string owner, string action, string detail)
			{
				this.owner = owner;
				this.action = action;
				this.detail = detail;
			}

			public void Dispose()
			{
				watch.Stop();
				Trace.WriteLine(string.Format("{0}.{1} ({2}): {3} ms", owner, action, detail, watch.ElapsedMilliseconds), "Profiler");
			}
		}
	}
}
