namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Database ID's of InShop object types
	/// </summary>
	public enum ISObjectTypeEnum : int
	{
		/// <summary>
		/// Account object
		/// </summary>
		ACCOUNT = 1,
		/// <summary>
		/// AccountGroup object
		/// </summary>
		ACCOUNTGROUP = 2,
		/// <summary>
		/// Role object
		/// </summary>
		ROLE = 3,
		/// <summary>
		/// Product object
		/// </summary>
		PRODUCT = 4,
		/// <summary>
		/// Subject object
		/// </summary>
		SUBJECT = 5,
		/// <summary>
		/// Function object
		/// </summary>
		FUNCTION = 6,
		/// <summary>
		/// Firm object
		/// </summary>
		FIRM = 7,
		/// <summary>
		/// Adress object
		/// </summary>
		ADDRESS = 8,
		/// <summary>
		/// Country object
		/// </summary>
		COUNTRY = 9,
		/// <summary>
		/// PriceList object
		/// </summary>
		PRICELIST = 10,
		/// <summary>
		/// Language object
		/// </summary>
		LANGUAGE = 11,
		/// <summary>
		/// Level object
		/// </summary>
		LEVEL = 12,
		/// <summary>
		/// Manufacturer object
		/// </summary>
		MANUFACTURER = 13,
		/// <summary>
		/// Currency object
		/// </summary>
		CURRENCY = 14,
		/// <summary>
		/// PaymentMethod object
		/// </summary>
		PAYMENTMETHOD = 15,
		/// <summary>
		/// GlobalSettSection object
		/// </summary>
		GLOBALSETTSECTION = 16,
		/// <summary>
		/// DeliveryMethod object
		/// </summary>
		DELIVERYMETHOD = 17,
		/// <summary>
		/// Property object
		/// </summary>
		PROPERTY = 18,
		/// <summary>
		/// ComponentGroup object
		/// </summary>
		COMPONENTGROUP = 19,
		/// <summary>
		/// Supplier object
		/// </summary>
		SUPPLIER = 20,
		/// <summary>
		/// VATRate object
		/// </summary>
		VATRATE = 21,
		/// <summary>
		/// Discount object
		/// </summary>
		DISCOUNT = 22,
		/// <summary>
		/// Order object
		/// </summary>
		ORDER = 23,
		/// <summary>
		/// OrderedProduct object
		/// </summary>
		ORDEREDPRODUCT = 24,
		/// <summary>
		/// DecidedProperty object
		/// </summary>
		DECIDEDPROPERTY = 25,
		/// <summary>
		/// OrderPaymentMethod object
		/// </summary>
		ORDERPAYMENTMETHOD = 26,
		/// <summary>
		/// OrderDeliveryMethod object
		/// </summary>
		ORDERDELIVERYMETHOD = 27,
		/// <summary>
		/// ComponentOfOrderedProduct object
		/// </summary>
		COMPONENTOFORDEREDPRODUCT = 28,
		/// <summary>
		/// PropertyGroup object
		/// </summary>
		PROPERTYGROUP = 29,
		/// <summary>
		/// PropertyTextValue object
		/// </summary>
		PROPERTYTEXTVALUE = 30,
        /// <summary>
        /// ConfigParam object
        /// </summary>
        CONFIGPARAM = 113,

		#region Added for InShop MenuGenerator
		/// <summary>
		/// Profile object
		/// </summary>
		PROFILE = 5000,
		/// <summary>
		/// Skin object
		/// </summary>
		SKIN = 5001,
		/// <summary>
		/// SkinGroup object
		/// </summary>
		SKINGROUP = 5002,
		/// <summary>
		/// SkinUsageCondition object
		/// </summary>
		SKINUSAGECONDITION = 5003,
		/// <summary>
		/// Template object
		/// </summary>
		TEMPLATE = 5004,
		/// <summary>
		/// TemplateGroup object
		/// </summary>
		TEMPLATEGROUP = 5005,
		/// <summary>
		/// TemplateUsageCondition object
		/// </summary>
		TEMPLATEUSAGECONDITION = 5006,
		/// <summary>
		/// Schema object
		/// </summary>
		SCHEMA = 5017,
		/// <summary>
		/// UserText object
		/// </summary>
		USERTEXT = 5020,
		/// <summary>
		/// TextGroup object
		/// </summary>
		TEXTGROUP = 5008,
		/// <summary>
		/// TemplateSet object
		/// </summary>
		TEMPLATESET = 5015,
        /// <summary>
        /// ImageSet object
        /// </summary>
        IMAGESET = 5018,
        /// <summary>
        /// Image object
        /// </summary>
        IMAGE = 5019,
		/// <summary>
		/// Filter object
		/// </summary>
		FILTER = 5012,
		/// <summary>
		/// SelectConditionNode object
		/// </summary>
		SELECTCONDITIONNODE = 5013,
		/// <summary>
		/// SelectCondition object
		/// </summary>
		SELECTCONDITION = 5014,
        /// <summary>
        /// FilterGroup object
        /// </summary>
        FILTERGROUP = 5022,
        /// <summary>
        /// OrderCondition object
        /// </summary>
        ORDERCONDITION = 5023,
        /// <summary>
        /// ProfileFilter object
        /// </summary>
        PROFILEFILTER = 5024,
        /// <summary>
        /// TagGroups object
        /// </summary>
        TAGGROUPS = 5021,
		#endregion
        /// <summary>
        /// AuctionProvider object (auction module)
        /// </summary>
        AUCTIONPROVIDER = 7001
	}
}
