/*
 * Link row between a level and a property, keyed by its own row ID; every ID starts at
 * Int32.MinValue and Ordering at 0 until set.
 */
using System;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Catalogue.Levels {

	public class SearchingPropertyForLevelAttributes : BaseAttributes {

		public int	IDRow		= Int32.MinValue;
		public int	IDLevel = Int32.MinValue;
		public int	IDProperty = Int32.MinValue;
		public bool	Inherited = false;
		public short	Ordering	= 0;

		// Public methods

		public override int GetPrimaryKey() {
			return IDRow;
		}

		public override void SetPrimaryKey(int Value) {
			this.IDRow = Value;
		}
	}
}
