namespace Quaretix.InShop.Designer.GUI {
	/// <summary>
	/// Delegace progresu zápisů.
	/// </summary>
	/// <param name="index">Současná pozice</param>
	/// <param name="total">Celkový čítač</param>
	public delegate void BatchProgressHandler(int index, int total);
}
