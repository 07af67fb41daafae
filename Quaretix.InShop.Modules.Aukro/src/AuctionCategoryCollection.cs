/*
 * Typed collection classes for auction categories, all thin subclasses of BasicCollection that
 * only forward their constructors. The variants differ in the owner type they accept: an
 * AuctionCategory for its children, auctions and parent chain, an AuctionProvider for its
 * categories, and an Auction for its parents. The base AuctionCategoryCollection takes any
 * BaseBusinessObject as owner, or no owner at all. Every class also accepts a parent collection in
 * place of a business core.
 */
using System;

using Quaretix.InShop.BusinessLayer;

using Quaretix.InShop.MicroCore;
using System.Data.SqlClient;


namespace Quaretix.InShop.Modules.Aukro
{
	public class AuctionCategoryCollection : BasicCollection 
	{
		/// <summary>
		/// There are three ways to build one: from a parent collection, from a business core with a
		/// name, or from a business core, a name and an owner object.
		/// </summary>
		public AuctionCategoryCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
		public AuctionCategoryCollection(BusinessCore inpBussinessCore, String inpName) : base(inpBussinessCore, inpName) { }
        public AuctionCategoryCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }
	}

	public class ChildAuctionCategoryCollection : AuctionCategoryCollection 
	{
		public ChildAuctionCategoryCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
        /// <summary>
        /// Narrowing Owner to AuctionCategory means only a category can own child categories;
        /// AuctionCategory.ChildCategories creates this collection with itself as owner.
        /// </summary>
        public ChildAuctionCategoryCollection(BusinessCore inpBussinessCore, String inpName, AuctionCategory Owner) : base(inpBussinessCore, inpName, Owner) { }
	}

	public class ProviderAuctionCategoryCollection : AuctionCategoryCollection 
	{
		public ProviderAuctionCategoryCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
        public ProviderAuctionCategoryCollection(BusinessCore inpBussinessCore, string inpName, AuctionProvider Owner) : base(inpBussinessCore, inpName, Owner) { }
	}

    public class AuctionCollectionForCategory : AuctionCategoryCollection
    {
        public AuctionCollectionForCategory(BasicCollection ParentCollection) : base(ParentCollection) { }
        public AuctionCollectionForCategory(BusinessCore inpBussinessCore, string inpName, AuctionCategory Owner) : base(inpBussinessCore, inpName, Owner) { }
    }

    public class ParentCollectionForAuctionCategory : AuctionCategoryCollection
    {
        public ParentCollectionForAuctionCategory(BasicCollection ParentCollection) : base(ParentCollection) { }
        public ParentCollectionForAuctionCategory(BusinessCore inpBussinessCore, string inpName, AuctionCategory Owner) : base(inpBussinessCore, inpName, Owner) { }
    }
    public class ParentCollectionForAuction : AuctionCategoryCollection
    {
        public ParentCollectionForAuction(BasicCollection ParentCollection) : base(ParentCollection) { }
        public ParentCollectionForAuction(BusinessCore inpBussinessCore, string inpName, Auction Owner) : base(inpBussinessCore, inpName, Owner) { }
    }

}
