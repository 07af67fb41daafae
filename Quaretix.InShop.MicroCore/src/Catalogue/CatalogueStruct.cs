/*
 * Plain value structs for catalogue records. Single-row structs carry ID and foreign-key fields,
 * while the Data structs bundle ISObjectData with the attributes object of one kind, such as
 * levels, currencies, discounts, VAT rates or products. URL references link to a holder through
 * IDURLReferenceHolder, and their per-language description and address are keyed by IDURLReference
 * together with IDLanguage. Copying one of these structs copies its fields, but any field of class
 * type is a reference that both copies share.
 */
using System;
using Quaretix.InShop.MicroCore.Users.Accounts;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue.Levels;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.MicroCore.Catalogue.Products.Components;

namespace Quaretix.InShop.MicroCore.Catalogue
{
    public struct Storeroom
    {
        public Int32 IDStoreroom;
        public Int32 IDISObject;
    }
    public struct StoreroomData
    {
        public ISObjectData ISObjectData;
        public Storeroom Storeroom;
    }

    public struct URLReference
    {
        /// <summary>
        /// IDURLReferenceHolder ties this reference to the URLReferenceHolder row with the same ID.
        /// </summary>
        public Int32 IDURLReference;
        public String Icon;
        public Int16 ReferenceType;
        public Int16 DisplayText;
        public Int32 IDURLReferenceHolder;
    }

    public struct URLReferenceHolder
    {
        public Int32 IDURLReferenceHolder;
    }

    public struct URLReferenceHolderData
    {
        public Quaretix.InShop.MicroCore.Catalogue.URLReferenceHolder URLReferenceHolder;
    }

    /// <summary>
    /// Per-language text for one URL reference, identified by the pair IDURLReference and
    /// IDLanguage.
    /// </summary>
    public struct URLReferenceLangAttrs
    {
        public String Description;
        public String URLAddress;
        public Int32 IDURLReference;
        public Int32 IDLanguage;
    }
}
namespace Quaretix.InShop.MicroCore.Catalogue.Levels
{
    public struct LevelData
    {
        public ISObjectData ISObjectData;
        public URLReferenceHolderData URLReferenceHolderData;
        public LevelAttributes Level;
    }

    /// <summary>
    /// Links a level to a property through IDLevel and IDProperty, with IDPropertyBase naming the
    /// property base.
    /// </summary>
    public struct LevelPropertyRefinement
    {
        public Int32 IDLevelPropertyRefinement;
        public Int32 IDPropertyBase;
        public Int32 IDLevel;
        public Int32 IDProperty;

    }
    public struct LevelPropertyRefinementData
    {
        public Quaretix.InShop.MicroCore.Catalogue.Properties.PropertyBaseData PropertyBaseData;
        public LevelPropertyRefinement LevelPropertyRefinement;

    }
    public struct LevelPropertyTextValueRefinement
    {
        public String NoAttributesAtATime;
        public Int32 IDLevelPropertyRefinement;
        public Int32 IDPropertyTextValue;
    }
}
namespace Quaretix.InShop.MicroCore.Catalogue.Prices
{

    public struct CurrencyData
    {
        public Quaretix.InShop.MicroCore.LangDependantData LanguageDependantData;
        public CurrencyAttributes Currency;
        public ISObjectData ISObjectData;       
    }

    public struct DiscountData
    {
        public DiscountAttributes Discount;
        public ISObjectData ISObjectData;
    }

    /// <summary>
    /// Members are numbered implicitly from 0 in declaration order, so default_buying is 0 and
    /// unassigned is 3.
    /// </summary>
    public enum EnumPriceListType:int
    {
        default_buying, //'adopted from AssemblyPriceListType
        default_end,
        default_recommended_end,
        unassigned
    }

    public struct VATRateData
    {
        public ISObjectData ISObjectData; 
        public VATRateAttributes VATRate;
    }
}
namespace Quaretix.InShop.MicroCore.Catalogue.Products
{
    public struct ProductAssemblyData
    {
        public ProductAssemblyAttributes ProductAssembly;
    }

    public struct ProductBaseData
    {
        public ProductBaseAttributes ProductBase;
    }
    public struct ProductData
    {
        public ISObjectData ISObjectData;
        public ProductBaseData ProductBaseData;
        public URLReferenceHolderData URLReferenceHolderData;
        public ProductAttributes Product;

        /// <summary>
        /// Column ordinals of the sp_read_Product result read by ProductIDReadingModule.
        /// </summary>
        public enum ReadProduct
        {
            /// <summary>
            /// Each value is a zero-based column index into the result, so a change in that
            /// result's column order needs these numbers changed to match.
            /// </summary>
            IDISObject = 0,
            IDURLReferenceHolder = 1,
            IDProductBase = 2,
            DefaultBuyingPriceList = 3
        }
    }
}
