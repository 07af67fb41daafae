/*
 * A collection tag for parameter search values: it keeps a whitelisted ordering, a parameter ID
 * and flags as raw strings or booleans, and names GetParamSearchItem as its item tag and DoSearch
 * as its action.
 */
using System;
using System.ComponentModel;
using HttpUtility = System.Web.HttpUtility;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules {
	[ToolboxData("<{0}:GetParamSearchValues runat=server></{0}:GetParamSearchValues>")]
	public class GetParamSearchValues : InShopBaseCollectionTagProvider {
		string _Ordering = "PropertyTextValue";
		/// <summary>
		/// Kept as text, like ParamSearchEnabled below; neither is parsed here, so "0" and "false"
		/// are defaults in string form.
		/// </summary>
		string _ParamID = "0";
		string _ParamSearchEnabled = "false";

		#region Vlastnosti
		public string Ordering {
			get { return _Ordering; }
			// Matching ignores case but stores the value as given, so "Name" is kept as "Name".
			// Any value other than the two listed leaves the previous ordering unchanged, and a
			// null value throws from ToLower.
			set {
				string tmp = value.ToLower();
				switch (tmp) {
					case "propertytextvalue":
					case "name":
						_Ordering = value;
						break;

					default:
						break;
				}
			}
		}
        [ParsingType(ParseType.TEXT)]
        [Bindable(true)]
		[Category("Appearance")]
		public string ParamID {
			get { return _ParamID; }
			set {
				_ParamID = value;
			}
		}

		public override string CollectionItem {
			get { return "GetParamSearchItem"; }
		}
        /// <summary>
        /// A Pager nested in this tag reads this value from its nearest collection-provider
        /// ancestor, so its query-string links carry action=DoSearch.
        /// </summary>
        public override string CollectionAction {
            get { return "DoSearch"; }
        }
        [Category("Appearance")]
        [ParsingType(ParseType.TEXT)]
        [Bindable(true)]
		public string ParamSearchEnabled {
			get { return _ParamSearchEnabled; }
			set {
				_ParamSearchEnabled = value;
			}
		}
		private bool _distinctSplit = false;
		public bool DistinctSplit {
			get { return _distinctSplit; }
			set { _distinctSplit = value; }
		}
		#endregion
	}
}
