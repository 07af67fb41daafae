namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Display mode of the category tree
	/// </summary>
	public enum CategoryTreeViewMode
	{
		/// <summary>
		/// Explicit values keep mode numbers stable if members are reordered.
		/// </summary>
		FullView = 0,
		SimpleView = 1,
	}
}
