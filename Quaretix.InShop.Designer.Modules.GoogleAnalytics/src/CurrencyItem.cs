namespace Quaretix.InShop.Designer.Modules.GoogleAnalytics
{
	/// <summary>
	/// Položka výběru měny: jednoznačný identifikátor měny a její název, který se zobrazí.
	/// </summary>
	internal class CurrencyItem
	{
		private string uniqueId;
		private string name;

		public CurrencyItem(string uniqueId, string name)
		{
			this.uniqueId = uniqueId;
			this.name = name;
		}

		public string UniqueId
		{
			get { return uniqueId; }
		}

		public override string ToString()
		{
			return name;
		}
	}
}
