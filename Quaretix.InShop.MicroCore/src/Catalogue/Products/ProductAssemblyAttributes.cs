/*
 * Serializable attribute record for a product assembly row, keyed by IDRow through the base
 * class's primary key methods, with Int32.MinValue marking IDs not yet set.
 */
using System;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Products;

namespace Quaretix.InShop.MicroCore.Catalogue.Products {
	[Serializable]
	public class ProductAssemblyAttributes : BaseAttributes {

		public int		IDRow							= Int32.MinValue;
		/// <summary>
		/// IDProduct is not the key, and SetPrimaryKey writes only IDRow.
		/// </summary>
		public int		IDProduct					= Int32.MinValue;
		/// <summary>
		/// Defaults to false.
		/// </summary>
		public bool		CanChooseFromAllParts	= false;

		// Public methods

		public override int GetPrimaryKey() {
			return IDRow;
		}

		public override void SetPrimaryKey(int Value) {
			this.IDRow = Value;
		}
	}
}
