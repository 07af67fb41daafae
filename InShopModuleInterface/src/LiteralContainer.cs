using System.Web.UI;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Container for the includes
	/// </summary>
	public class LiteralContainer : System.Web.UI.WebControls.Literal, IIncludedTemplate
	{
		/// <summary>
		/// Null until assigned; this literal variant holds the path only and renders like a plain
		/// Literal.
		/// </summary>
		string _templatePath = null;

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
