/*
 * Holds firms in a BasicCollection, with a typed indexer that casts each stored object to Firm and
 * fails on any object of another type.
 */
using System.Data.SqlClient;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.BusinessLayer
{
    public class FirmCollection : BasicCollection
    {
		public FirmCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName)
		{
		}

		internal override BaseModule Get_Module()
		{
			return _BusinessCore.MicroCore.Catalogue.Prices.Currency;
		}

		public new Firm this[int index]
		{
			get { return (Firm)GetObject(index); }
		}
    }
}
