/*
 * Declares a markup tag that lists parameter search values for coupled products, adding IDProduct,
 * Type and Restrictions settings to the base tag. Ordering and ParamID are redeclared with their
 * own fields and without override, so code holding a GetParamSearchValues reference reads and
 * writes the base copies, not these.
 */
using System;
using System.ComponentModel;
using HttpUtility = System.Web.HttpUtility;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules {
	[ToolboxData("<{0}:GetParamSearchValuesForCoupledProducts runat=server></{0}:GetParamSearchValuesForCoupledProducts>")]
	public class GetParamSearchValuesForCoupledProducts : GetParamSearchValues {
		string _Ordering = "PropertyTextValue";
		string _ParamID = "0";
		/// <summary>
		/// IDProduct and Type start as empty strings rather than null.
		/// </summary>
		string _IDProduct = string.Empty;
		string _Type = string.Empty;

		#region Vlastnosti
		public string Ordering {
			get { return _Ordering; }
			// Same rule as the base: only propertytextvalue or name are kept, compared
			// case-insensitively.
			set {
				string tmp = value.ToLower();
				switch (tmp) {
					case "propertytextvalue":
					case "name":
						// The original casing is stored, so setting NAME keeps NAME, while an
						// unknown value such as price leaves the previous ordering.
						_Ordering = value;
						break;

					default:
						break;
				}
			}
		}
		[Category("Appearance")]
		[ParsingType(ParseType.TEXT)]
        [Bindable(true)]
		public string ParamID {
			get { return _ParamID; }
			set {
				_ParamID = value;
			}
		}

		public override string CollectionItem {
			get { return "GetParamSearchItem"; }
		}
		public override string CollectionAction {
			get { return "DoSearch"; }
		}
		[ParsingType(ParseType.TEXT)]
        [Bindable(true)]
		[Category("Appearance")]
		public string IDProduct {
			get { return _IDProduct; }
			set {
				_IDProduct = value;
			}
		}
		[ParsingType(ParseType.TEXT)]
        [Bindable(true)]
		[Category("Appearance")]
		public string Type {
			get { return _Type; }
			set {
				_Type = value;
			}
		}
		/// <summary>
		/// Null unless set in markup.
		/// </summary>
		private string _restrictions;
		public string Restrictions {
			get { return _restrictions; }
			set { _restrictions = value; }
		}
		#endregion
	}
}
