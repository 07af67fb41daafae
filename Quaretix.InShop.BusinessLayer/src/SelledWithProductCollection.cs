namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// The object represent the collection of Selected products that could by buy with is base product
    /// </summary>
	public class SelledWithProductCollection : SelectedProductCollection
    {

		#region Constructors
		/// <summary>
		/// Another version of constructor, parameters are different
		/// </summary>
		/// <param name="inpBussinessCore"></param>
		/// <param name="Name"></param>
		/// <param name="Owner"></param>
		public SelledWithProductCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {
        }


		/// <summary>
		/// Another version of constructor, parameters are different
		/// </summary>
		/// <param name="ParentCollection"></param>
		public SelledWithProductCollection(BasicCollection ParentCollection)
			: base(ParentCollection)
		{
		}
		#endregion
	}
}
