namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Kolekce konkrétních objektů PropertyGroup
	/// </summary>
	public class PropertyGroupCollection : BasicCollection
	{
		#region Constructors
		/// <summary>
		/// Constructor is for init fields only.
		/// </summary>
		/// <param name="inpBussinessCore">Instance of BusinessCore</param>
		/// <param name="inpName">Name of collection for saving and reacovering</param>
		public PropertyGroupCollection( BusinessCore inpBussinessCore, string inpName )
			:base( inpBussinessCore, inpName )
		{
		}
		/// <summary>
		/// Constructor is for init fields only.
		/// </summary>
		/// <param name="inParentCollection">Instance of BasicCollection</param>
		public PropertyGroupCollection( BasicCollection inParentCollection )
			:base( inParentCollection )
		{
		}
		#endregion Constructors

		#region Operators
		/// <summary>
		/// Indexer pro kolekci
		/// </summary>
		public PropertyGroup this[ int index ]
		{
			get
			{
				// The cast throws InvalidCastException if the stored item is not a PropertyGroup.
				return (PropertyGroup)GetObject( index );
			}
		}
		#endregion
	}
}
