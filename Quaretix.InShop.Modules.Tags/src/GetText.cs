/*
 * Writes the Text of a text tag, adapting it to the page kind. On pages flagged IsTextTemplate,
 * HTML is reduced to plain text and then decoded. Elsewhere, plain text is HTML-encoded while HTML
 * passes through unchanged.
 */
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Quaretix.InShop;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetText runat=server />")]
    public class GetText : InShopBaseTagProvider, IPropertyListProvider
    {
        private bool _htmlDisabled;

        [Bindable(true)]
        [ParsingType(ParseType.TEXT)]
        public string TextID
        {
            get
            {
                return textID;
            }
            set
            {
                textID = value;
            }
        }

        public bool HtmlDisabled { get => _htmlDisabled; set => _htmlDisabled = value; }

        protected override void Render(HtmlTextWriter output)
        {
            EnsureChildControls();
            // Null or empty Text writes nothing at all.
            if (this.Text == null || this.Text == string.Empty) return;
            // The page is cast to ShopBasePage, so this tag expects to be placed on such a page.
            if ((this.Page as ShopBasePage).IsTextTemplate)
            {
                if (Misc.General.SafeHtml.IsHtml(Text))
                {
                    // HTML is stripped to plain text first, then entities such as "&amp;" are
                    // decoded back to "&", so the output is raw text.
                    Text = Misc.General.SafeHtml.HTMLToPlainText(Text);
                    Text = HttpUtility.HtmlDecode(Text);
                }
            }
            else
            {
                // Only text without HTML is encoded. For example, "a < b" becomes "a &lt; b".
                if (!Misc.General.SafeHtml.IsHtml(Text))
                    Text = HttpUtility.HtmlEncode(Text);
            }
            output.Write(Text);
        }

        /// <summary>
        /// Starts empty rather than null, so TextID never returns null unless it is set to null.
        /// </summary>
        private string textID = string.Empty;
    }
}
