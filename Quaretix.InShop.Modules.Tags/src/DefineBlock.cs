/*
 * A shop tag that keeps a named block. BlockName identifies the block, and the tag's inner markup
 * is kept as an ITemplate in Block. Because the class implements INamingContainer, IDs of controls
 * placed under it are scoped to this tag.
 */
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// ParseChildren(true, "Block") makes the inner markup become the Block template instead of child
	/// controls.
	/// </summary>
	[ToolboxData("<{0}:DefineBlock runat=server></{0}:DefineBlock>"), ParseChildren(true, "Block"), DefaultProperty("Block")]
	public class DefineBlock : InShopBaseTagProvider, System.Web.UI.INamingContainer
	{
        /// <summary>
        /// Null until markup or code sets BlockName; nothing here checks for null or duplicate
        /// names.
        /// </summary>
        string _BlockName;

        [Category("Data"), Bindable(true), NotParseable(true)]
        public string BlockName
        {
            get { return _BlockName; }
            set { _BlockName = value; }
        }

        /// <summary>
        /// Stays null when the tag has no inner content, which matches the DefaultValue(null) on
        /// Block.
        /// </summary>
        ITemplate _Block;

        [DefaultValue(null), Browsable(false), PersistenceMode(PersistenceMode.EncodedInnerDefaultProperty)]
        public ITemplate Block
        {
            get { return _Block; }
            set { _Block = value; }
        }
	}
}
