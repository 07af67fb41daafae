using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.UrlReferences {
    /// <summary>
    /// Own page of a category: without an own page the category shows the catalogue, so the
    /// standard page is the catalogue and there is no separate catalogue choice.
    /// </summary>
    public class LevelUrlControl : UrlReferenceControl {
        public LevelUrlControl(DesignerInfrastructure infrastructure, ISObjectBase isObjectBase)
            : base(infrastructure, isObjectBase) {
        }

        protected override string StandardPage {
            get { return CATALOGUE; }
        }

        protected override bool CatalogueChoice {
            get { return false; }
        }
    }
}
