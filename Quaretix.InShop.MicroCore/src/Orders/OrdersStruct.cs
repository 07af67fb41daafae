/*
 * Order-side data structs. Delivery and payment methods pair ISObject data with language text and
 * their attributes, and an order pairs ISObject data with order attributes. Ordered products and
 * their components each carry the catalogue product base plus an ordered-product base.
 */
using System;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Orders.OrderProducts;

namespace Quaretix.InShop.MicroCore.Orders
{
	public struct DeliveryMethodData
	{
		public ISObjectData ISObjectData;
		public LangDependantData LanguageDependantData;
		public DeliveryMethodAttributes DeliveryMethod;
	}
	public struct OrderData
	{
		public ISObjectData ISObjectData;
		public OrderAttributes Order;
	}
	public struct PaymentMethodData
	{
		public ISObjectData ISObjectData;
		public LangDependantData LanguageDependantData;
		public PaymentMethodAttributes PaymentMethod;

	}
}
namespace Quaretix.InShop.MicroCore.Orders.OrderProducts
{
	/// <summary>
	/// A component of an ordered product carries the same two base parts as OrderedProductData,
	/// plus its own component attributes.
	/// </summary>
	public struct CompOfOrderedProductData
	{
		public Quaretix.InShop.MicroCore.Catalogue.Products.ProductBaseData ProductBaseData;
		public OrderedProductBaseData OrderedProductBaseData;
		public ComponentOfOrderedProductAttributes ComponentOfOrderedProduct;
	}

    /// <summary>
    /// The language-specific name and chosen text value of a property decided for an ordered
    /// product, identified by the decided-property, ordered-product-base, property and language
    /// IDs.
    /// </summary>
    public struct DecidedProductPropertyLangAttrs
    {
        public String Name;
        public String ChosenTextValue;
        public Int32 IDDecidedProductProperty; 
        public Int32 IDOrderedProductBase;
        public Int32 IDProperty;
        public Int32 IDLanguage; 
    }

	public struct OrderedProductBaseData
	{
		public OrderedProductBaseAttributes OrderedProductBase;
	}

	public struct OrderedProductData
	{
		public Quaretix.InShop.MicroCore.Catalogue.Products.ProductBaseData ProductBaseData;
		public OrderedProductBaseData OrderedProductBaseData;
		public OrderedProductAttributes OrderedProduct;
	}
}
