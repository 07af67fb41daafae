/*
 * Language selection tag whose display settings accept shop-tag expressions; ShowMode and ItemMode
 * fall back to the LanguageSelection configuration when left empty, then to linkhorizontal and
 * code.
 */
using System.ComponentModel;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:LanguageSelect runat=server />")]
	public class LanguageSelect : InShopBaseTagProvider
	{
		private string _ShowMode;
		[Bindable(true), Category("Appearance"), ParsingType(ParseType.SHOPTAG)]
		public string ShowMode
		{
			get { return _ShowMode; }
			set { _ShowMode = value; }
		}

		private string _ItemMode;
		[Bindable(true), Category("Appearance"), ParsingType(ParseType.SHOPTAG)]
		public string ItemMode
		{
			get { return _ItemMode; }
			set { _ItemMode = value; }
		}

		/// <summary>
		/// Has a literal default and is never read from configuration, so only the tag attribute
		/// changes it.
		/// </summary>
		private string _SelectedLangClass = "selectedlanguage";
		[Bindable(true), Category("Appearance"), ParsingType(ParseType.SHOPTAG)]
		public string SelectedLangClass
		{
			get { return _SelectedLangClass; }
			set { _SelectedLangClass = value; }
		}

		/// <summary>
		/// Tag attributes take precedence; config values under "LanguageSelection" only fill modes
		/// left empty.
		/// </summary>
		protected override void ReadConfig()
		{
			// Config must be set before the base reads it.
			Config = "LanguageSelection";
			// The base reads the configuration first, and the lookups below fill in values only
			// after that.
			base.ReadConfig();
			if (string.IsNullOrEmpty(_ShowMode))
				_ShowMode = (string)GetConfigValue("ShowMode", typeof(string), "linkhorizontal");
			if (string.IsNullOrEmpty(_ItemMode))
				_ItemMode = (string)GetConfigValue("ItemMode", typeof(string), "code");
		}

	}
}
