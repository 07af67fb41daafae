/*
 * Implements a tag whose inner markup is flattened into its Text during parsing. Literal text is
 * appended as is. Each nested InShop tag is processed at once through the shop manager, and its
 * result is appended in its place. HtmlControlBuilder decides which parsed children reach
 * AddParsedSubObject, and Head is the same tag under another name.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.Misc.General;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Modules;


namespace Quaretix.InShop.Modules
{
    [DefaultProperty("Text"), ParseChildren(false), ControlBuilder(typeof(HtmlControlBuilder))]
    public class Html : InShopBaseTagProvider
    {
        [NotParseable(true), Bindable(true), PersistenceMode(PersistenceMode.EncodedInnerDefaultProperty), Browsable(false),DefaultValue("")]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        protected override void AddParsedSubObject(object obj)
        {
            var text = this.Text;
            if (obj is LiteralControl)
            {
                var textObj = (LiteralControl)obj;
                text += "" + textObj.Text;
            }
            else
            {
                // Double quotes are doubled in a processed result that SafeHtml does not treat as
                // HTML. A space is put before the result unless the text so far is judged a tag
                // attribute value. Any exception from processing is swallowed, so that child adds
                // nothing and parsing continues.
                try
                {
                    //nastav tagove parametry
                    String rendered = SM.ProcessTag(((InShopBaseTagProvider)obj).Type, SM.GetTagParams(obj)).ToString();
                    if (SafeHtml.IsHtml(rendered) == false)
                        rendered = rendered.Replace("\"", "\"\"");
                    if (!SafeHtml.IsHtmlTagAttrValue(text))
                        text = text + " " + rendered;
                    else
                        text += rendered;
                }
                catch (Exception)
                {
                    //Ak to nieco pri vyrazeni podmienky pada, kvoli nejakym slobodnym variablom, tak sa ide dalej..
                }
            }
            this.Text = text;
        }
    }

    [ToolboxData("<{0}:Head runat=server></{0}:Head>")]
     public class Head: Html
    {
    }

    public class HtmlControlBuilder : ControlBuilder
    {
        //zaznaci ze control moze obsahovat pod InShop controly a Literal controls
        // literal controls s obsahom len " " mozu byt medzi tagmi casto tvorene odriadkovanim
        public override void AppendSubBuilder(ControlBuilder subBuilder)
        {
            // Children of any other control type are silently left out, whereas LinkControlBuilder
            // throws for them. Whitespace-only literals never reach the tag.
            if ((subBuilder.ControlType == null)||(subBuilder.ControlType.IsSubclassOf(typeof(InShopBaseTagProvider))))
                base.AppendSubBuilder(subBuilder);
        }
        public override bool AllowWhitespaceLiterals()
        {
            return false;
        }
    }

    public class HtmlContent : System.Web.UI.WebControls.Literal
    {
    }
}
