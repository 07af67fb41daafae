/*
 * Holds one component-of-ordered-product record as public fields: each ID starts at int.MinValue
 * and each string starts empty. The primary key accessors read and write
 * IDComponentOfOrderedProduct.
 */
namespace Quaretix.InShop.MicroCore.Orders.OrderProducts
{
	public class ComponentOfOrderedProductAttributes : BaseAttributes
	{
        public int IDComponentOfOrderedProduct = int.MinValue;
		public string ComponentGroupNameForMerch = string.Empty;
		public string ComponentGroupNameForCust = string.Empty;
		public int IDComponentOfProduct = int.MinValue;
		public int IDProduct = int.MinValue;
		public int IDOrderedProductBase = int.MinValue;
		public int IDOrderedProduct = int.MinValue;
        public int IDComponentGroup = int.MinValue;
        public string Guid = string.Empty;

        public override int GetPrimaryKey()
        {
            return IDComponentOfOrderedProduct;
        }
        public override void SetPrimaryKey(int Value)
        {
            IDComponentOfOrderedProduct = Value;
        }
	}
}
