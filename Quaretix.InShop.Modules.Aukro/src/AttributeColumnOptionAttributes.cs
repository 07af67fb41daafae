/*
 * Plain field holder behind AttributeColumnOption. Int32.MinValue in an id or in Position means
 * not yet set, and GetPrimaryKey and SetPrimaryKey map the primary key to IDAttributeColumnOption.
 */
using System;

using Quaretix.InShop.MicroCore;


namespace Quaretix.InShop.Modules.Aukro
{
	public class AttributeColumnOptionAttributes: BaseAttributes
	{
		public int IDAttributeColumnOption = Int32.MinValue;
		public int IDAttributeColumn = Int32.MinValue;
        // Optional Property
        public string Description = String.Empty;
        public int Position = Int32.MinValue;
        public string Value = String.Empty;
        /// <summary>
        /// Hodnota atributu v InShop.
        /// </summary>
        public string InShopValue = String.Empty;


        public override int GetPrimaryKey() { return IDAttributeColumnOption; }
		public override void SetPrimaryKey(int Value) { IDAttributeColumnOption = Value; }
	}
}
