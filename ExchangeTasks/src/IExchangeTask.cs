using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	/// <summary>
	/// Uloha planovace, ktera provadi datovou vymenu (RefreshOrders, MoneyS5Exchange).
	/// </summary>
	public interface IExchangeTask : ITask
	{
	}
}
