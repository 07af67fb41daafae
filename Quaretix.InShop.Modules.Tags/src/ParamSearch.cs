/*
 * Declares a parameter-search tag control: mostly plain settings, plus logic that carries its
 * SelectedValue between requests through SM. OnInit loads the tag parameters and restores a stored
 * selection, then saves and switches off EnableViewState. On postback OnLoad takes a value cached
 * for the page, puts it in SelectedValue and stores it again. Every lookup uses the key "ParamID_"
 * plus ParamID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:ParamSearch runat=server />")]
	public class ParamSearch : InShopBaseTagProvider
	{
        private string _onChange = string.Empty;

		private string _ParamID;
		private string _ParamSearchEnabled;
		private string _Operator;
		private string _FirstItemText;
        /// <summary>
        /// Multiple, LimitToLevel, ShowParamLabel and HideEmpty are strings whose defaults are the
        /// text "true" or "false", not bools.
        /// </summary>
        private string _Multiple = "true";
		private EnumControlType _Mode = EnumControlType.DEFAULT;
		private string _LimitToLevel = "true";
		private int _Size = 6;

		private string _FormatTag;

		private string _ShowParamLabel = "false";
		private string _HideEmpty = "true";

        private string _splitBy;
        private bool _distinctSplit;
        /// <summary>
        /// Holds EnableViewState as OnInit found it after base.OnInit, since the property itself is
        /// then forced to false.
        /// </summary>
        private bool _viewStateEnabled;

        public string OnChange { 
            get 
            {
                 return _onChange;
                 }
            set
            {
                _onChange = value; 
                }
        }
		[Bindable(true), ParsingType(ParseType.SHOPTAG)]
        public string LevelID
        {
            get; set;
        }
		[Bindable(true), ParsingType(ParseType.REGTEXT)]
		public string ParamID
		{
			get{ return _ParamID;}
			set{ _ParamID = value;}
		}
		public string ParamSearchEnabled
		{
			get{ return _ParamSearchEnabled;}
			set{ _ParamSearchEnabled = value;}
		}
		[Bindable(true), ParsingType(ParseType.REGTEXT)]
		public string Operator
		{
			get{ return _Operator;}
			set{ _Operator = value;}
		}
        [ParsingType(ParseType.REGTEXT), Bindable(true)]
		public string FirstItemText
		{
			get{ return _FirstItemText;}
			set{ _FirstItemText = value;}
		}
		public string Multiple
		{
			get{ return _Multiple;}
			set{ _Multiple = value;}
		}
		public string OrderBy
		{
			get; set;
		}
		public string Descending
		{
			get; set;
		}
		[Bindable(true), NotParseable(true)]
		public EnumControlType Mode
		{
			get{ return _Mode;}
			set{ _Mode = value;}
		}
		[Bindable(true), ParsingType(ParseType.REGTEXT)]
		public string LimitToLevel
		{
			get{ return _LimitToLevel;}
			set{ _LimitToLevel = value;}
		}

		[Bindable(true)]
		public int Size
		{
			get{ return _Size;}
			set{ _Size = value;}
		}

		[Bindable(true), ParsingType(ParseType.REGTEXT)]
		public string FormatTag
		{
			get{ return _FormatTag; }	
			set { _FormatTag = value; }	
		}
		[Bindable(true), ParsingType(ParseType.REGTEXT)]
		public string ShowParamLabel
		{
			get{ return _ShowParamLabel;}
			set{ _ShowParamLabel = value;}
		}
		[Bindable(true), ParsingType(ParseType.REGTEXT)]
		public string HideEmpty
		{
			get{ return _HideEmpty;}
			set{ _HideEmpty = value;}
		}
[Bindable(true), ParsingType(ParseType.REGTEXT)]
		public string SplitBy
		{
			get{ return _splitBy;}
			set{ _splitBy = value;}
		}
		
		
		public bool DistinctSplit
		{
			get { return _distinctSplit;}
			set {_distinctSplit = value;}
		}
		
		/// <summary>
		/// LoadProperties runs first because it tests EnableViewState, which is switched off only
		/// afterwards; so a tag with view state on still restores its selection.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			LoadProperties();
			base.OnInit(e);
			_viewStateEnabled = EnableViewState;
			EnableViewState = false;
		}
		protected override void OnLoad(EventArgs e)
		{
			if(Page.IsPostBack)
				if(LoadPostedData())
					SaveProperties();
			base.OnLoad(e);
		}
        /// <summary>
        /// Skips the restore when the current action is dochangelevel, in any letter case. ParamID
        /// 12 gives the key ParamID_12. Any exception is swallowed, so Parameters may stay as it
        /// was.
        /// </summary>
        private void LoadProperties()
        {
            try
            {
                 
               Parameters = SM.GetTagParams(this);
                object obj;
                if (this.EnableViewState && !SM.CurrectAction.Equals("dochangelevel", StringComparison.OrdinalIgnoreCase))
                    if(SM.TryLoadViewState("ParamID_" + ParamID, typeof(object), out obj))
                        Parameters.Update("SelectedValue", obj);
            }
            catch{}
        }
		/// <summary>
		/// True only when view state was on and the page cache holds a non-null value; a null
		/// leaves SelectedValue as loaded and nothing is saved.
		/// </summary>
		private bool LoadPostedData()
		{
			if(_viewStateEnabled)
			{
				object obj = SM.LoadParamFromPageCache("ParamID_" + ParamID);
				if(obj != null)
				{
					Parameters.Update("SelectedValue", obj);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Stores SelectedValue under the same key that LoadProperties and LoadPostedData read.
		/// </summary>
		private void SaveProperties()
		{
				SM.SaveViewState("ParamID_" + ParamID, Parameters["SelectedValue"]);
		}
	}
}
