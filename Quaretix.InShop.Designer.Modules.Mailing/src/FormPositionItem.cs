namespace Quaretix.InShop.Designer.Modules.Mailing
{
	/// <summary>
	/// Polozka vyberu pozice formulare odberu novinek: zobrazeny text a hodnota vlastnosti tagu.
	/// </summary>
	internal class FormPositionItem
	{
		public readonly string Text;
		public readonly string Value;

		public FormPositionItem(string text, string value)
		{
			Text = text;
			Value = value;
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
