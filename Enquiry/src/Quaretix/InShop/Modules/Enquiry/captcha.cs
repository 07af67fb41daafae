/*
 * Holds the settings of a captcha item tag: prefix, version, length and character restrictions.
 * Length and OnlyNumbers are kept as strings, unlike the bool case flags. Captcha2 differs only in
 * starting with Version "2".
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.Modules.Enquiry;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Enquiry
{
	[
		ToolboxData("<{0}:Captcha runat=server />")
	]
	public class Captcha : InshopBaseCollectionItemProvider
	{
		private string _Prefix;
		private string _Version = "1";
		private string _length;
		private bool _contentOnly = false;
		private bool _onlyLowerCase = false;
		private bool _onlyUpperCase = false;
		private string _onlyNumbers = string.Empty;

		public string Prefix 
		{
			get { return _Prefix; }
			set { _Prefix = value; }
		}

		public string Version
		{
			get { return _Version; }
			set { _Version = value; }
		}

		public string Length
		{ 
			get { return _length; }
			set { _length = value; }
		}

		public bool ContentOnly
		{
			get { return _contentOnly; }
			set { _contentOnly = value; }
		}

		public string OnlyNumbers
		{
			get { return _onlyNumbers; }
			set { _onlyNumbers = value; }
		}

		public bool OnlyLowerCase
		{
			get { return _onlyLowerCase; }
			set { _onlyLowerCase = value; }
		}

		public bool OnlyUpperCase
		{
			get { return _onlyUpperCase; }
			set { _onlyUpperCase = value; }
		}
	}

	public class Captcha2 : Captcha
	{
		public Captcha2()
		{
			// Runs after the field initializer has set "1", so a Captcha2 starts at "2"; a later
			// assignment to Version still replaces it.
			Version = "2";
		}
	}
}
