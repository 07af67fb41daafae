/*
 * A template-including control for a poll. Its string properties hold the tag's attributes. Before
 * the base class builds its children, the control passes its parameters to SM.ProcessTag under
 * "includeenquiry", and it switches TemplatePath to "Enquiry" only if that call approves.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Xsl;
using System.Xml.XPath;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Enquiry
{
	[
	ToolboxData("<{0}:IncludeEnquiry runat=server />")
	]
	public class IncludeEnquiry : IncludeTemplate
	{
		/// <summary>
		/// Stored as a string and starting at "0" instead of empty, unlike Mode.
		/// </summary>
		private string _ID = "0";
		private string _Mode = string.Empty;
		private string _SumVoice;
		private string _ShowResults;
			

		public string ID
		{
			get
			{
				return _ID;
			}
			set
			{
				_ID = value;
			}
		}
		public string Mode 
		{
			get
			{
				return _Mode;
			}
			set
			{
				_Mode = value;
			}
		}
		public string SumVoice
		{
			get
			{
				return _SumVoice;
			}
			set
			{
				_SumVoice = value;
			}
		}
		public string ShowResults
		{
			get
			{
				return _ShowResults;
			}
			set
			{
				_ShowResults = value;
			}
		}

		private string _AnswerSelectType;

		public string AnswerSelectType
		{
			get
			{
				return _AnswerSelectType;
			}
			set
			{
				_AnswerSelectType = value;
			}
		}

		protected override void CreateChildControls()
		{
			InShopModuleParametersTable tagParameters = SM.GetTagParams(this);
			object Result = SM.ProcessTag("includeenquiry", tagParameters);
			// Only a boxed bool true sets the path; false, null or any other type leaves
			// TemplatePath unchanged. TemplatePath has to be set before base.CreateChildControls
			// runs for it to count.
			if (Result is bool && ((bool)Result))
			{
				TemplatePath = "Enquiry";
			}

			base.CreateChildControls();
		}


	}

}
