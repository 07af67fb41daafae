/*
 * Loads auction providers and auctions for the business core it is given, returning null instead
 * of an object when loading fails.
 */
using System;
namespace Quaretix.InShop.Modules.Aukro
{
	public class AukroBaseModule
	{
		#region Variables
		private BusinessLayer.BusinessCore _Core = null;

		#endregion

		#region Public Methods

		public AukroBaseModule(BusinessLayer.BusinessCore core)
		{
			_Core = core;		
		}
		public AuctionProvider GetAuctionProvider(string Identity)
		{
			try
			{
				// Any exception, including one raised while reading the user session, yields null.
				return new AuctionProvider(_Core,Identity, _Core.UserSession.UserNest.IDNest,true);
			}
			catch(Exception)
			{
				return null;
			}			
		}
		public Auction GetAuction(string UniqueID)
		{
			Auction auction = null;
			try
			{
				auction = new Auction(_Core, UniqueID, 1, true);
			}
			catch(Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
			{
			}
			return auction;
		}
		public AuctionProvider GetAukroczProvider()
		{
			try
			{
				// Same lookup as GetAuctionProvider, with a fixed identity.
				return new AuctionProvider(_Core, "AUKRO_CZ_PROVIDER", _Core.UserSession.UserNest.IDNest, true);
			}
			catch(Exception)
			{
				return null;
			}
		}
		#endregion
	
	}
}
