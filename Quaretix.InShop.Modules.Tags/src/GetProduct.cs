/*
 * Holds the attribute values of a product row tag as plain string properties, with
 * ParentCollectionType forwarded straight to the base item provider. The class adds no rendering,
 * loading or child creation of its own; all behaviour comes from the base.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.General;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Item tag for ProductList rows; its properties are read by the base and by the shop manager.
    /// </summary>
    [ToolboxData("<{0}:GetProduct runat=server />")]
    public class GetProduct : InshopBaseCollectionItemProvider, IPropertyListProvider
    {
        /// <summary>
        /// "empty" is the default when the tag does not set IncludeGeneral.
        /// </summary>
        private string _IncludeGeneral = "empty";
        /// <summary>
        /// Starts as an empty string rather than null, so UrlParams returns a string even when the
        /// tag omits it.
        /// </summary>
        private string _UrlParams = String.Empty;

        /// <summary>
        /// Backs the ProductID property; the field and property names differ but hold the same
        /// value.
        /// </summary>
        private string _IDProduct = String.Empty;
        /// <summary>
        /// Empty by default, so CatalogueNumber is never null unless a tag sets it to null.
        /// </summary>
        private string _CatalogueNumber = String.Empty;

        /// <summary>
        /// Both accessors only forward to the base, so this property behaves exactly as in the base
        /// provider.
        /// </summary>
        public override string ParentCollectionType
        {
            get
            {
                return base.ParentCollectionType;
            }
            set
            {
                base.ParentCollectionType = value;
            }
        }

        /// <summary>
        /// Bindable and in the Data category, so the designer can data-bind it; the other string
        /// properties here carry the same attributes.
        /// </summary>
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Bindable(true)]
        public string IncludeGeneral
        {
            get
            {
                return _IncludeGeneral;
            }
            set
            {
                _IncludeGeneral = value;
            }
        }
      
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Bindable(true)]
        public string UrlParams
        {
            get
            {
                return _UrlParams;
            }
            set
            {
                _UrlParams = value;
            }
        }

        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Bindable(true)]
        public string ProductID
        {
            get
            {
                return _IDProduct;
            }
            set
            {
                _IDProduct = value;
            }

        }

        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Bindable(true)]
        public string CatalogueNumber
        {
            get
            {
                return _CatalogueNumber;
            }
            set
            {
                _CatalogueNumber = value;
            }

        }

        /// <summary>
        /// Unlike the other backing fields it has no initializer, so DoHtmlParagraph is null when
        /// the tag does not set it.
        /// </summary>
        private string _DoHtmlParagraph;

        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Bindable(true)]
        public string DoHtmlParagraph
        {
            get { return _DoHtmlParagraph; }
            set { _DoHtmlParagraph = value; }
        }
    }
}
