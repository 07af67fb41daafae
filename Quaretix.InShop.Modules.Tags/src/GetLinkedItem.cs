/*
 * Declares the item tag that SelectLinked names as its CollectionItem. Every override here,
 * including ParentCollectionType, only passes through to InshopBaseCollectionItemProvider, so the
 * inherited behavior is unchanged.
 */
using System;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetLinkedItem runat=server />")]
    public class GetLinkedItem : InshopBaseCollectionItemProvider
    {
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

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
