
/*
 * Holds URLReference objects and looks them up by reference type, returning the first match by
 * index order or null. The enum overload converts its argument and delegates to the int-based
 * search.
 */
namespace Quaretix.InShop.BusinessLayer
{
	public class URLReferenceCollection : BasicCollection
	{
		public URLReferenceCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }
		public URLReferenceCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }
		public URLReferenceCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		/// <summary>
		/// Hides the base indexer and casts what GetObject returns to URLReference.
		/// </summary>
		public new URLReference this[int index] {
			get {
				return (URLReference) GetObject(index);
			}
		}

        /// <summary>
        /// Linear scan, so an empty collection or no match yields null.
        /// </summary>
        public URLReference FindFirstUrlReference(int ReferenceType) 
        {
            for (int c = 0; c < Count; c++)
            {
                if (this[c].ReferenceType == ReferenceType) return this[c];
            }
            return null;
        }

        /// <summary>
        /// Passes the enum's underlying int value, so both overloads match identically.
        /// </summary>
        public URLReference FindFirstUrlReference(URLReference.EnumUrlReferenceType ReferenceType)
        {
            return FindFirstUrlReference((int)ReferenceType);
        }
    }
}
