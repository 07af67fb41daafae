using System.Web.UI;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Container for the includes
	/// </summary>
	public class Container : System.Web.UI.WebControls.WebControl, INamingContainer, IIncludedTemplate
	{
		/// <summary>
		/// Null until a caller assigns a template path; nothing here supplies a default.
		/// </summary>
		string _templatePath = null;

		/// <summary>
		/// Default constructor
		/// </summary>
		public Container()
			: base()
		{
			
		}
		/// <summary>
		/// Constructor with param
		/// </summary>
		public Container(Page page)
			: base()
		{
			// Binds the control to the given page before it is added to any control tree.
			Page = page;
		}
		/// <summary>
		/// disable rendering of this tag
		/// </summary>
		public override void RenderBeginTag(HtmlTextWriter writer)
		{
		}
		/// <summary>
		/// disable rendering of this tag
		/// </summary>
		public override void RenderEndTag(HtmlTextWriter writer)
		{
		}

		/// <summary>
		/// Path to the template that we want to use.
		/// </summary>
		public string TemplatePath
		{
			get
			{
				return _templatePath;
			}
			set
			{
				_templatePath = value;
			}
		}
	}
}
