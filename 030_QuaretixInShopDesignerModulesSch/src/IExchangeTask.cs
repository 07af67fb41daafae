using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	/// <summary>
	/// Uloha planovace, ktera provadi datovou vymenu (ExchangeForm): stav prenosu, zda vymena bezi
	/// a zda se okno vymeny zobrazuje.
	/// </summary>
	public interface IExchangeTask : ITask
	{
		TransferStatus Status { get; }
		bool ExchangeRunning { get; set; }
		bool Visible { get; set; }
	}
}
