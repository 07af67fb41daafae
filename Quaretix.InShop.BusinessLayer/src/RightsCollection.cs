namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Collection of rights 
    /// </summary>
	public class RightsCollection : BasicCollection
	{
		/// <summary>
		/// Constructor of class RightCollection
		/// </summary>
		/// <param name="inpBussinessCore"></param>
		/// <param name="inpName"></param>
		/// <param name="inpCount"></param>
		internal RightsCollection(BusinessCore inpBussinessCore, string inpName, int inpCount)
		{
		}
	}
}
