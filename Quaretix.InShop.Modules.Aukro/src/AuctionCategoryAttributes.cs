/*
 * Field holder behind AuctionCategory, with IDAuctionCategory as primary key. Int32.MinValue in an
 * id or in Position means not set; it is also the value a null ParentCategory or Provider writes.
 */
using System;

using Quaretix.InShop.MicroCore;


namespace Quaretix.InShop.Modules.Aukro 
{
	public class AuctionCategoryAttributes: BaseAttributes
	{
		public int IDAuctionCategory = Int32.MinValue;
		public string Name = String.Empty;
		public int IDParentCategory = Int32.MinValue;
		public int IDProvider = Int32.MinValue;
        public int Position = Int32.MinValue;
        public int IDCategory_Aukro = Int32.MinValue;
        
        public override int GetPrimaryKey() { return IDAuctionCategory; }
		public override void SetPrimaryKey(int Value) { IDAuctionCategory = Value; }

    }
}
