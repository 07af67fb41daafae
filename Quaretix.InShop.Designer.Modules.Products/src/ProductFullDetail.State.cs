/*
 * Part of the product detail control. It holds the control's state fields and fills the relations
 * grid with the products linked to the current product through the relation type chosen in
 * cbRelations.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules {
    /// <summary>
    /// Stav detailu produktu
    /// </summary>
    public partial class ProductFullDetail : UserControl {

        // klic nastaveni minimalizace oblasti: {0} pocitac, {1} uzivatel, {2} oblast
        private const string CONFIG_DETAIL_AREA_COMPUTER_USER_PROPERTY = "ProductFullDetail.Area.{0}.{1}.{2}";

        private DesignerInfrastructure infrastructure;
        private Product product;
        private Product oldProduct;
        private Quaretix.InShop.Designer.SQLFS.SQLFileSystem sqlFileSystem;
        private ToolTip toolTip;
        private EventHandler editProductProperty;
        /// <summary>
        /// Kept with the other state fields; it is not used in the method here.
        /// </summary>
        private Quaretix.InShop.Modules.Aukro.AuctionProvider auctionProvider;

        /// <summary>
        /// Vazby produktu podle typu vybraneho v cbRelations
        /// </summary>
        private void ShowProductRelations() {
            // The grid is cleared first, so every early return below leaves it empty rather than
            // showing the previous product's relations.
            dgRelations.Rows.Clear();
            if (product == null || cbRelations.SelectedIndex < 0 || cbRelations.Tag == null)
                return;

            BasicCollection related = null;
            // cbRelations.Tag must hold a List<ProductsRelationsType> kept parallel to the combo
            // items; the selected index picks the relation type. A type not handled in the switch
            // leaves related null, and the method returns.
            switch ((cbRelations.Tag as List<ProductsRelationsType>)[cbRelations.SelectedIndex]) {
                case ProductsRelationsType.RecommendedProducts: related = product.RecommendedProducts; break;
                case ProductsRelationsType.SpeciallyRecommendedProducts: related = product.SpeciallyRecommendedProducts; break;
                case ProductsRelationsType.AlternativeProducts: related = product.AlternateProducts; break;
            }
            if (related == null)
                return;

            for (int i = 0; i < related.Count; i++) {
                // Entries that are not CoupledProduct, or that have no BandedProduct, are skipped,
                // so the grid can have fewer rows than the collection.
                CoupledProduct coupled = related[i] as CoupledProduct;
                if (coupled == null || coupled.BandedProduct == null)
                    continue;
                Product banded = coupled.BandedProduct;
                string name = banded.ProductBase.SelectedProductLangAttrs != null ? banded.ProductBase.SelectedProductLangAttrs.Name : string.Empty;
                // Columns are name, catalogue number, manufacturer and image. Every row gets the
                // first image of ilImages, or null when the list is empty, and missing name or
                // manufacturer becomes an empty string.
                dgRelations.Rows.Add(name, banded.CatalogueNumber,
                    banded.Manufacturer != null ? banded.Manufacturer.Name : string.Empty, ilImages.Images.Count > 0 ? ilImages.Images[0] : null);
            }
        }
    }
}
