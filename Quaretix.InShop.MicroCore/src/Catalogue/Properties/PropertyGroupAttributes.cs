/*
 * Holds one property group as a serializable attribute object whose base class key maps to
 * IDPropertyGroup, alongside its language-dependent record and ISObject IDs.
 */
using System;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore.Catalogue.Properties
{
	[Serializable]
	public class PropertyGroupAttributes: ISObjectBaseAttributes
	{
		public int IDPropertyGroup = Int32.MinValue;
		public int IDLanguageDependant = Int32.MinValue;
		public int IDISObject = Int32.MinValue;

		public override int GetPrimaryKey() {
			return IDPropertyGroup;
		}

		public override void SetPrimaryKey(int Value) {
			IDPropertyGroup = Value;
		}
	}	
}
