namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
	/// <summary>
	/// Agendy synchronizace se serverem jako bity PreExchange.SyncAgend (katalog 1, zakaznici 2,
	/// objednavky 16, sklad 32).
	/// </summary>
	public enum EnumSyncAgend : int
	{
		Products = 1,
		Accounts = 2,
		Orders = 16,
		ProductsStatuses = 32
	}
}
