/*
 * Declares the per-item tag for levels, holding string attributes for the level ID, parent and
 * child level, start-page conditions, URL parameters and paragraph handling. Attributes marked
 * ParsingType SHOPTAG are flagged for shop-tag parsing; IncludeGeneral and DoHtmlParagraph lack
 * that marker. ParentCollectionType and CreateChildControls only forward to the base class, so all
 * item processing comes from InshopBaseCollectionItemProvider.
 */
using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;
using System.Xml;
using System.ComponentModel;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Výpis jednotlivých položek na úrovní
    /// </summary>
    [ToolboxData("<{0}:GetLevel runat=server />")]
    public class GetLevel : InshopBaseCollectionItemProvider, IPropertyListProvider {

        private string _LevelID;    
        /// <summary>
        /// Defaults to the text "empty", not to an empty string, so an omitted attribute still
        /// carries a value.
        /// </summary>
        private string _IncludeGeneral = "empty";
        /// <summary>
        /// Stays null when the tag omits StartPageConditions.
        /// </summary>
        private string _StartPageConditions = null;
        /// <summary>
        /// ParentLevel and ChildLevel default to the text "0", not to null.
        /// </summary>
        private string _ParentLevel = "0";
        private string _ChildLevel = "0";
        /// <summary>
        /// DoHtmlParagraph and UrlParameters stay null unless the tag sets them.
        /// </summary>
        private string _DoHtmlParagraph;
        private string _UrlParameters;

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string LevelID {
            get { return _LevelID; }
            set { _LevelID = value; }
        }

        [Category("Data")]
        [Bindable(true)]
        public string IncludeGeneral {
            get { return _IncludeGeneral; }
            set { _IncludeGeneral = value; }
        }

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string StartPageConditions {
            get { return _StartPageConditions; }
            set { _StartPageConditions = value; }
        }

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string ParentLevel {
            get { return _ParentLevel; }
            set { _ParentLevel = value; }
        }

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string ChildLevel {
            get { return _ChildLevel; }
            set { _ChildLevel = value; }
        }

        public override string ParentCollectionType {
            get {
                return base.ParentCollectionType;
            }
            set {
                base.ParentCollectionType = value;
            }
        }

        protected override void CreateChildControls() {
            // Only forwards to the base; the override adds no behaviour of its own.
            base.CreateChildControls();
        }

        [Category("Data")]
        [Bindable(true)]
        public string DoHtmlParagraph {
            get { return _DoHtmlParagraph; }
            set { _DoHtmlParagraph = value; }
        }

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string UrlParameters {
            get { return _UrlParameters; }
            set { _UrlParameters = value; }
        }
    }
}
