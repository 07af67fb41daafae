/*
 * Renders a component group as a selection control. CreateChildControls sets Name to a fixed tag
 * expression, processes this tag with its own parameters through DoProcessTag, and wraps the
 * returned InshopSelectTable in a new InshopSelectProvider child. An exception from that step is
 * passed to SM.SetLastError and leaves the control without the select child. The other properties
 * hold tag attributes; ShowCatalogueNumber parses its text into a nullable bool.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules {
    [ToolboxData("<{0}:ComponentInGroupSelect runat=server />")]
    public class ComponentInGroupSelect : InshopCollectionItemCompositeProvider {

        [NotParseable(true)]
        [Category("Appearance")]
        [Bindable(true)]
        public Int16 ForcedMode {
            get { return _ForcedMode; }
            set { _ForcedMode = value; }
        }

        [NotParseable(true)]
        [Category("Appearance")]
        [Bindable(true)]
        public Int16 ForcedListStyle {
            get { return _ForcedListStyle; }
            set { _ForcedListStyle = value; }
        }

        public string ShowCatalogueNumber {
            // Returns null when nothing was set, otherwise "True" or "False".
            get { return (_ShowCatalogueNumber.HasValue ? _ShowCatalogueNumber.Value.ToString() : null); }
            // Null or empty input is ignored, so an earlier value stays; other text is parsed by
            // XmlFormatter.Parse and cast to bool.
            set { if (!String.IsNullOrEmpty(value)) _ShowCatalogueNumber = (bool)Quaretix.InShop.Misc.Xml.XmlFormatter.Parse(value, typeof(bool)); }
        }
        public string PriceType {
            get { return _PriceType; }
            set { _PriceType = value; }
        }
        public string PriceView {
            get { return _PriceView; }
            set { _PriceView = value; }
        }

        protected override void CreateChildControls() {
             InshopSelectTable table = null;
             InshopSelectProvider sProvider = null;

            try {
                // Overwrites any Name given on the tag on every call; the same value becomes the
                // child's Name and ID below.
                Name = "group_shop:GetComponentGroup(Property=ComponentGroup.IDComponentGroup)";
                // The result is cast to InshopSelectTable, so a result of another type throws here
                // and ends up in the catch.
                table = (InshopSelectTable)DoProcessTag(this.GetType().Name, SM.GetTagParams(this));
            } catch (Exception ex) {
                SM.SetLastError(ex);
            }

            
            if (table != null) {
                sProvider = new InshopSelectProvider();
                sProvider.PostedDataDisabled = true;
                sProvider.EnableViewState = false;
                sProvider.Table = table;
                // Preselects the row the table marks as selected.
                sProvider.SelectedIndex = table.SelIndex;
                sProvider.Name = Name;                
            }

            if (sProvider != null) {
                sProvider.ID = Name;
                Controls.Add(sProvider);
            }
            

            // Runs even when no select child was added.
            base.CreateChildControls();
        }

        #region Private atributy modu

        /// <summary>
        /// Defaults to Int16.MinValue until the tag sets a value.
        /// </summary>
        private Int16 _ForcedMode = Int16.MinValue;
        private Int16 _ForcedListStyle = Int16.MinValue;
        private bool? _ShowCatalogueNumber = null;    
        private string _PriceType = null;
        private string _PriceView = null;

        #endregion

    }
}
