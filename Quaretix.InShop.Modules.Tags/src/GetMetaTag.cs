/*
 * Emits an HTML meta element whose name and content come from the tag parameters the shop manager
 * builds for this control.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
	public class GetMetaTag : InShopBaseTagProvider
	{
        string _name;

        [NotParseable(true), Bindable(true), Category("Data")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        string _content;

        [Category("Data"), Bindable(true), ParsingTypeAttribute(ParseType.NOTPARSEABLE)]
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }


        #region Overrides

        protected override void EnsureChildControls()
        {
            base.EnsureChildControls();
        }

        /// <summary>
        /// Reads "name" and "content" from the parameter table, not from the Name and Content
        /// fields directly, and each defaults to an empty string when absent. Clearing first means
        /// a repeated call still leaves exactly one meta element as the only child.
        /// </summary>
        protected override void CreateChildControls()
        {
            InShopModuleParametersTable parsRenderCTC = SM.GetTagParams(this);
            
            String name = (String)parsRenderCTC.GetValue("name", typeof(String), "");
            String content = (String)parsRenderCTC.GetValue("content", typeof(String), "");
            HtmlMeta metaTag = new HtmlMeta();
            metaTag.Name = name;
            metaTag.Content = content;

            Controls.Clear();
            Controls.Add(metaTag);
        }

        #endregion
    }
}
