/*
 * Declares a sub-collection tag listing levels: items are produced by the GetLevel tag, the
 * collection action is DoChangeLevel, and GetCollectionIdentity asks SM for the identity kept
 * under the name GetLevel. The remaining members are string attributes with text defaults, passed
 * on as tag parameters.
 */
using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;
using System.ComponentModel;
using System.Xml;

namespace Quaretix.InShop.Modules {
    /// <summary>
    /// Výpis seznamu stupňů
    /// </summary>
    [ToolboxData("<{0}:LevelList runat=server></{0}:LevelList>")]
    public class LevelList : InshopBaseSubCollectionProvider, IPropertyListProvider {

        private string _IDRootLevel;
        private string _LevelType;
        private string _MaxCount;
        /// <summary>
        /// Defaults to an empty string, not null.
        /// </summary>
        private string _Restrictions = string.Empty;

        public override string CollectionItem {
            get { return "GetLevel"; }
        }

        public override string CollectionAction {
            get { return "DoChangeLevel"; }
        }

        [Category("Data")]
        [DisplayName("IDRootLevel")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string Restrictions {
            get { return _Restrictions; }
            set { _Restrictions = value; }
        }

        [Category("Data")]
        [DisplayName("IDRootLevel")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string RootLevel {
            get { return _IDRootLevel; }
            set { _IDRootLevel = value; }
        }

        /// <summary>
        /// Defaults to "byclient"; unlike most attributes here, OrderingType carries no Category or
        /// ParsingType marker.
        /// </summary>
        private string _OrderingType = "byclient";

        public string OrderingType {
            get { return _OrderingType; }
            set { _OrderingType = value; }
        }


        /// <summary>
        /// IncludeEmpty and IncludeHidden default to the text "false" and IncludeSelected to
        /// "true"; they stay strings, not bools.
        /// </summary>
        private string _IncludeEmpty = "false";
        private string _IncludeHidden = "false";

        /// <summary>
        /// Marked NotParseable, unlike the SHOPTAG attributes around it.
        /// </summary>
        [Category("Data")]
        [NotParseable(true)]        
        [Bindable(true)]
        public string LevelType {
            get { return _LevelType; }
            set { _LevelType = value; }
        }

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string MaxCount {
            get { return _MaxCount; }
            set { _MaxCount = value; }
        }

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string IncludeEmpty {
            get { return _IncludeEmpty; }
            set { _IncludeEmpty = value; }
        }


        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string IncludeHidden {
            get { return _IncludeHidden; }
            set { _IncludeHidden = value; }
        }

        private string _IncludeSelected = "true";

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string IncludeSelected {
            get { return _IncludeSelected; }
            set { _IncludeSelected = value; }
        }

        protected override string GetCollectionIdentity() {
            // Looks the identity up under GetLevel, the same name CollectionItem returns.
            return SM.GetCollectionIdentity("GetLevel");
        }
    }
}
