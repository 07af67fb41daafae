/*
 * Collection types for auction deals. AuctionDealCollection forwards its constructors to
 * BasicCollection, and AuctionDealCollectionForProvider, built on AuctionCollection, accepts only
 * an AuctionProvider as owner. Both can also be built from a parent collection.
 */
using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.DynSql;
using System.Data.SqlClient;

namespace Quaretix.InShop.Modules.Aukro
{
    public class AuctionDealCollection : BasicCollection
    {
        public AuctionDealCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
        public AuctionDealCollection(BusinessCore inpBussinessCore, String inpName) : base(inpBussinessCore, inpName) { }
        public AuctionDealCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }		
	}


	public class AuctionDealCollectionForProvider : AuctionCollection
	{
		public AuctionDealCollectionForProvider(BasicCollection ParentCollection) : base(ParentCollection) { }
        /// <summary>
        /// The AuctionProvider owner is passed on unchanged to the AuctionCollection constructor.
        /// </summary>
        public AuctionDealCollectionForProvider(BusinessCore inpBussinessCore, String inpName, AuctionProvider Owner) : base(inpBussinessCore, inpName, Owner) { }
	}
}
