/*
 * Pairs an account group id with a discount id and can hold the related Discount and AccountGroup
 * objects; the ids are exposed read-only and the object references only privately, so nothing
 * outside the class reads or sets them.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.Misc.Exceptions;


namespace Quaretix.InShop.BusinessLayer
{
    public class DiscountForAccountGroup
    {

		#region Attributes
		private int _IDAccountGroup;
		private int _IDDiscount;
		private BusinessLayer.Discount _related_Discount;
		private BusinessLayer.AccountGroup _related_AccountGroup;
			public int IDAccountGroup
			{
			get{ return _IDAccountGroup;}
			}
			public int IDDiscount
			{
			get{ return _IDDiscount;}
			}
			/// <summary>
			/// Plain private accessor with no loading from the id, so it returns null until
			/// something inside the class assigns it.
			/// </summary>
			private BusinessLayer.Discount related_Discount
			{
			get{ return _related_Discount;}
			set {_related_Discount=value;}
			}
			private BusinessLayer.AccountGroup related_AccountGroup
			{
			get{ return _related_AccountGroup;}
			set {_related_AccountGroup=value;}
			}
		#endregion

		#region Constructors
		public DiscountForAccountGroup()
			{
			}
		#endregion

        }
    }
