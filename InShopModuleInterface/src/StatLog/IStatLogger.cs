using System;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.StatLog
{
    /// <summary>
	/// Interface for statistic logging module
	/// </summary>
	public interface IStatLogger
	{
		/// <summary>
		/// Log action with given params
		/// </summary>
		/// <param name="action">Action type</param>
		/// <param name="info">Action params</param>
		void LogAction(string action, LogActionInfo info);
	}
    
}
