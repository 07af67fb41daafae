namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Values are powers of two.
	/// </summary>
	public enum EnumAccountType : int
	{

		ENDCUSTOMER = 1,
		COMPANY = 2,
		DEALER = 4,
	}

	/// <summary>
	/// Quantity that delivery intervals are measured in.
	/// </summary>
	public enum EnumDeliveryInterval : int
	{
		WEIGHT = 1,
		PRICE = 2,
		PRICEWITHVAT = 3,
		PIECES = 0,
	}

    public enum EnumDeliveryState : int
    {
        /// <summary>
        /// Value 0 means the state is not set.
        /// </summary>
        NoTDEFINED = 0,
        WAITINGFOREXPEDITION = 1,
        EXPEDITED = 2,
        ONTHEROAD = 3,
        DELIVERED = 4
    }

    /// <summary>
    /// Values from 101 are extra charges, not discounts.
    /// </summary>
    public enum EnumDiscountType : int
    {
        PERSONAL = 1,
        SPECIAL = 2,
        ACTION = 3,
        AMMOUNT = 4,
        VOLUME = 5,
        VOLUMEFORLEVEL = 6,
        MARGINTOBUYINGPRICE = 7,
        MINIMALMARGINTOBUYINGPRICE = 8,
        MARGINTORECOMMENDEDPRICE = 9,
        COMPONENTDISCOUNT = 10,

        //Extra paying
        //Doprava
        EXTRAPAY_1 = 101,  //BASICORDER
        EXTRAPAY_2 = 102,  //PAYMENT
        EXTRAPAY_3 = 103,
        EXTRAPAY_4 = 104,
        EXTRAPAY_5 = 105,

        //Kept when discounts of a product are switched off
        DELIVERY = 11,
        VOUCHER = 12,
        COUPON = 13,
        COUPONFORUSEOFFER = 14,
    }

	public enum EnumExchangeType : int
	{
		EXCHANGEDISABLED = 0,
		IMPORTDISABLED = 1,
		EXPORTDISABLED = 2,
		ALLENABLED = 3,
	}

	public enum EnumLevelType : int
	{
		CATEGORY = 1,
		CATEGORIZATION = 2,
		DEPARTMENT = 3,
		ROOT = 4,
	}

	/// <summary>
	/// Values are stored as numbers, so existing ones must keep their values.
	/// </summary>
	public enum EnumOrderState : int
	{
		ISSUED = 1,					//1
		ACCEPTED = 2,				//2
		UNEXECUTABLE = 3,			//3
		CANCELLED = 4,				//4
		PROCESSING = 5,				//5
        PARTIALLY_EXECUTED = 6,     //6
        SHIPPED = 7,                //7
		FINISHED = 8,               //8 
        REACTION = 9,               //9  @deprecated since release 6.0
	}

    /// <summary>
    /// The letter in each comment is the state code paired with the number.
    /// </summary>
    public enum EnumPaymentState : int
    {
        NOTISSUEDYET = 0,           //N 0
        ISSUED = 1,                 //P 1
        CANCELLED = 2,              //W 2
        REFUSED = 3,                //I 3
        REQUEST_ACCEPTED = 4,       //R 4
        ACCEPTED = 5,               //S 5
        FINISHED = 6                //D 6
    }
		
    public enum EnumProductKind : int
    {
        PRODUCT = 0,
        ELECTRONICGOODS = 1,
        SERVICE = 2,
        SECONDHAND = 3,
        RECONDITIONED = 4,
        DAMAGED =5
    }

    /// <summary>
    /// How a product is priced and sold as part of an assembly.
    /// </summary>
    public enum EnumProductType : int
    {
        STANDARTPRODUCT = 0,
        ASSEMBLY = 1, //pocita cenu pro cely produkt
        CONFIGURABLEASSEMBLY = 2, //v zavislosti na zadanych atributech se chova jako produkt bud Problemu nebo Assembly
        ASSEMBLYCOMPONENT = 3, //pohled na product tak aby se dal zobrazit a prodat jako skladova cast sestavy
        MAINGROUPINGPRODUCT = 4 //pocita cenu pro cely produkt
    }

	public enum EnumPropertyType : int
	{
		LOGICAL = 1,
		NUMERIC = 2,
		DATETIME = 3,
		STRING = 4,
		NUMERICINTERVAL = 5,
		DATETIMEINTERVAL = 6,
		VALUELIST = 7,
	}

	public enum EnumRight : int
	{
		FUNCTIONENABLED = 1,
		FUNCTIONDISABLED = 2,
		FUNCTIONINHERITED = 3,
	}

	public enum EnumRole : int
	{

		ADMINISTRATOR = 2,
		CUSTOMER = 1,
		MERCHANT = 3,
		PARTNER = 4,
	}

	/// <summary>
	/// State of a business object relative to the database; INSERTED marks an object that is saved
	/// with an insert.
	/// </summary>
	public enum EnumSaveState : int
	{
		UNREAD = 0,
		INSERTED = 1,
		UPDATED = 2,
		DELETED = 3,
		FORCEDELETED = 4,
		UNCHANGED = 5,
		/// <summary>
		/// Compared against by callers that skip objects which cannot be saved; no state
		/// computed here is INVALID.
		/// </summary>
		INVALID = 6,
	}
}
