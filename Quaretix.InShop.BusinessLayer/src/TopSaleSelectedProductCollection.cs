namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// The object represent the collection of Selected products that are the best sales ones
    /// </summary>
    public class TopSaleSelectedProductCollection : SelectedProductCollection
    {

		#region Constructors
		/// <summary>
		/// Constructor of class SelectedProductCollection
		/// Another version of constructor, parameters are different
		/// </summary>
		/// <param name="inpBussinessCore"></param>
		/// <param name="Name"></param>
		/// <param name="Owner"></param>
        public TopSaleSelectedProductCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {
        }
		/// <summary>
		/// Another version of constructor, parameters are different
		/// </summary>
		/// <param name="ParentCollection"></param>
        public TopSaleSelectedProductCollection(BasicCollection ParentCollection)
			: base(ParentCollection)
		{
		}
		#endregion

	}
}
