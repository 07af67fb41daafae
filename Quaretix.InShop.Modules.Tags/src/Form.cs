using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Plain HTML form around its child controls, posted to Action ("~" paths are made
	/// application-absolute) with the given Method (post unless set).
	/// </summary>
	[ToolboxData("<{0}:Form runat=server></{0}:Form>")]
	public class Form : HtmlContainerControl
	{
		public Form()
			: base("form")
		{
		}

		private string _action = string.Empty;
		[Category("Data"), Bindable(true), ParsingType(ParseType.TEXT)]
		public string Action
		{
			get { return _action; }
			set { _action = value; }
		}

		private MethodEnum _method = MethodEnum.post;
		[Category("Data"), Bindable(true), NotParseable(true)]
		public MethodEnum Method
		{
			get { return _method; }
			set { _method = value; }
		}

		protected override void RenderAttributes(HtmlTextWriter writer)
		{
			string action = _action;
			if (!String.IsNullOrEmpty(action) && action.StartsWith("~"))
				action = UrlPath.MakeVirtualPathAppAbsolute(action);
			writer.WriteAttribute("action", action, true);
			writer.WriteAttribute("method", _method.ToString());
			base.RenderAttributes(writer);
		}
	}
}
