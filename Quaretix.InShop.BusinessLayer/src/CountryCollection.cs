using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Collections management for Country objects. 
	/// </summary>
	/// <seealso cref="BasicCollection">BasicCollection</seealso>
	/// <seealso cref="CountryCollection">CountryCollection</seealso>
	/// <seealso cref="BusinessLayer.Country">Country</seealso>
	
	public  class  CountryCollection: BasicCollection
	
	{
		
		/// <summary>
		/// Default constructor
		/// </summary>
		/// <remarks>
		/// This version of the constructor takes one more parameter. It accepts the 
		/// unique Name of collection of country objects.
		/// </remarks>
		/// <param name="inpBussinessCore">
		/// BusinessCore class
		/// </param> 
		/// <param name="inpName">
		/// Name of the Country collection 
		/// </param> 
		public CountryCollection(BusinessCore inpBussinessCore, String inpName): base(inpBussinessCore, inpName){}
		
		/// <summary>
		/// Gets the module
		/// </summary>
		internal override BaseModule Get_Module()
		{
			// Country objects come from the Users.Subjects.Country module.
			return _BusinessCore.MicroCore.Users.Subjects.Country;
		}

		/// <summary>
		/// gets the item at the specified index
		/// </summary>
		/// <param name="index">Zero-based index of the item</param>
		/// <returns></returns>
		public Country this[Int32 index]
		{
			get
			{
				// Casting each item assumes the collection holds only Country objects.
				return (Country)this.GetObject(index);
			}
		}
	}
}
