/*
 * Typed collections of ProductBaseLangAttrs objects built on BasicCollection. The constructors
 * only pass their arguments to the base class, the indexer casts each stored object, and a linear
 * search picks the entry for one language. The subclass adds nothing but an internal constructor
 * that takes an owner.
 */
namespace Quaretix.InShop.BusinessLayer
{
	public class ProductBaseLangAttrsCollection : BasicCollection
	{
		public ProductBaseLangAttrsCollection(BusinessCore inpBussinessCore, string Name)
			: base(inpBussinessCore, Name)
		{
		}

		internal ProductBaseLangAttrsCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
			: base(inpBussinessCore, Name, Owner)
		{
		}


		/// <summary>
		/// Another version of constructor, parameters are different
		/// </summary>
		/// <param name="inBusinessCore"></param>
		/// <param name="objAttrs"></param>
		public ProductBaseLangAttrsCollection(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectAttributesList objAttrs) 
			: base(inBusinessCore, objAttrs)
		{

		}


		public ProductBaseLangAttrs this[int index]
		{
			get
			{
				return (ProductBaseLangAttrs)GetObject(index);
			}			
		}

		/// <summary>
		/// Scans the entries in index order and returns the first one whose language ID matches, so
		/// with duplicate languages the lowest index wins. It returns null when nothing matches or
		/// the collection is empty.
		/// </summary>
		public ProductBaseLangAttrs FindValueByLanguage(int inIDLanguage)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].Language.IDLanguage == inIDLanguage) return this[i];
			return null;
		}
	}

	public class ProductBaseLangAttrsCollectionForProductBase : ProductBaseLangAttrsCollection
	{
		#region Constructors
		/// <summary>
		/// Another version of constructor, parameters are different
		/// </summary>
		/// <param name="inpBussinessCore"></param>
		/// <param name="Name"></param>
		/// <param name="Owner"></param>
		internal ProductBaseLangAttrsCollectionForProductBase(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
			: base(inpBussinessCore, Name, Owner)
		{
		}
		#endregion
	}
}
