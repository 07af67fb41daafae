/*
 * A page tag that holds the settings for one property item as plain strings: name, ID, mode, value
 * ordering, change handler and paragraph option. Rendering and child building come wholly from the
 * collection item base class. Most properties carry the SHOPTAG parsing mark.
 */
using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;
using System.Xml;
using System.ComponentModel;

namespace Quaretix.InShop.Modules {
	/// <summary>
	/// Získání jednotlivých atributů
	/// </summary>
    [ToolboxData("<{0}:GetProperty runat=server />")]
    public class GetProperty : InshopBaseCollectionItemProvider, IPropertyListProvider {
        private string _Name;
        /// <summary>
        /// Backs PropertyID; unlike the other fields it has no underscore prefix.
        /// </summary>
        private string propID;
		/// <summary>
		/// Mode and OnChange default to empty text, not null, when the tag leaves them out.
		/// </summary>
		private string _Mode = string.Empty;
        private string _OnChange = string.Empty;

		[Bindable(true)]
		[Category("Data")]
		[ParsingType(ParseType.SHOPTAG)]
        public string Name {
            get {
                return _Name;
            }
            set {
                // Stored as given with no check, so a null name stays null.
                _Name = value;
            }
        }

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string PropertyID {
            get {
                return propID;
            }
            set {
                propID = value;
            }
        }

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string Mode {
            get {
                return _Mode;
            }
            set {
                _Mode = value;
            }
        }

        private string _ValueOrdering;
        /// <summary>
        /// ValueOrdering carries no attributes at all, unlike the other properties here: no
        /// Bindable, Category or parsing mark.
        /// </summary>
        public string ValueOrdering {
            get { return _ValueOrdering; }
            set { _ValueOrdering = value; }
        }

        /// <summary>
        /// Render and CreateChildControls add nothing to the base; kept as override points.
        /// </summary>
        protected override void Render(HtmlTextWriter output) {
            base.Render(output);
        }

        protected override void CreateChildControls() {
            base.CreateChildControls();
        }

        /// <summary>
        /// OnChange has no Category attribute, unlike the other marked properties here.
        /// </summary>
        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public string OnChange {
            get { return _OnChange; }
            set { _OnChange = value; }
        }

        private string _DoHtmlParagraph;

        /// <summary>
        /// Unlike Name, PropertyID and Mode, DoHtmlParagraph carries no SHOPTAG parsing mark.
        /// </summary>
        [Category("Data")]
        [Bindable(true)]
        public string DoHtmlParagraph {
            get { return _DoHtmlParagraph; }
            set { _DoHtmlParagraph = value; }
        }		

	}
}
