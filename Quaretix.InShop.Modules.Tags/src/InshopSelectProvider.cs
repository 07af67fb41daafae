/*
 * Server-side HTML select that fills its options from the shop manager and keeps its selected
 * index across postbacks through SM view state. OnInit reads the tag parameters, fills Items
 * through DoProcessTag when they are empty, and restores SelectedIndex under ID +
 * "_SelectedIndex". On postback, OnLoad matches the page-cache value for ID against item values
 * case-insensitively and saves the index only when it changed. Render then marks the chosen item
 * and copies OnChange and OnClick into attributes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Quaretix.InShop.ShopManager;
using System.Web.UI.HtmlControls;


namespace Quaretix.InShop.Modules
{
	public class InshopSelectProvider: System.Web.UI.HtmlControls.HtmlSelect
	{
		private string _OnChange;
		private string _OnClick;
		[ParsingType(ParseType.TEXT)]
		[Bindable(true), Category("Data")]
		public string OnChange
		{
			get { return _OnChange; }
			set { _OnChange = value; }
		}
		[ParsingType(ParseType.TEXT)]
		[Bindable(true), Category("Data")]
		public string OnClick
		{
			get { return _OnClick; }
			set { _OnClick = value; }
		}
		/// <summary>
		/// Backing field for the overridden SelectedIndex; it starts at 0.
		/// </summary>
		private int _SelectedIndex;

		private string _name;
		private string _defaultValue = string.Empty;
		[ParsingType(ParseType.TEXT)]
		[Bindable(true), Category("Data")]
		public string DefaultValue
		{
			get { return _defaultValue; }
			set { _defaultValue = value; }
		}
		private InshopSelectTable _Table = null;
		public InshopSelectTable Table
		{
			get { return _Table; }
			set { _Table = value; }
		}

		[Bindable(true), Category("Appearance")]
		[ParsingType(ParseType.TEXT)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		// disable UniqueID property for controls
		public override string UniqueID { get { return this.ID; } }

		public override int SelectedIndex
		{
			get { return _SelectedIndex; }
			set { _SelectedIndex = value; }
		}

		/// <summary>
		/// Tag parameters from SM.GetTagParams; they are read in LoadProperties and passed to
		/// ProcessTag when no Table is preset.
		/// </summary>
		private InShopModuleParametersTable parameters = null;
		private bool _postedDataDisabled;
		public bool PostedDataDisabled
		{
			get { return _postedDataDisabled; }
			set { _postedDataDisabled = value; }
		}
		#region functional overrides

		private Quaretix.InShop.ShopManager.ShopManager _SM = null;
		public Quaretix.InShop.ShopManager.ShopManager SM
		{
			get
			{
				// we must create instance of the ShopManager only when really used
				if (_SM == null)
				{
					// Requires HttpContext.Current. A handler that implements IInShopBasePage
					// shares its ShopManager; otherwise this control creates its own.
					if (HttpContext.Current.Handler is IInShopBasePage)
						_SM = (HttpContext.Current.Handler as IInShopBasePage).ShopManager;
					else
						_SM = new Quaretix.InShop.ShopManager.ShopManager();
				}
				return _SM;
			}
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Runs after base init, so items and the restored index exist before OnLoad compares
			// posted values.
			LoadProperties();
		}
		/// <summary>
		/// InnerHtml and InnerText always read as empty and ignore writes.
		/// </summary>
		public override string InnerHtml
		{
			get { return string.Empty; }
			set { }
		}
		public override string InnerText
		{
			get { return string.Empty; }
			set { }
		}
		protected override void OnLoad(EventArgs e)
		{
			if (this.Page.IsPostBack)
			{
				// SaveProperties runs only when LoadPostedData moved the index to a different
				// item.
				if (LoadPostedData())
					SaveProperties();
			}
			base.OnLoad(e);
		}
		protected override void Render(HtmlTextWriter output)
		{
			// A negative index falls back to item 0; for example, -1 with three items marks the
			// first item. An index of 5 with three items marks nothing.
			int selectedIndex = SelectedIndex > -1 ? SelectedIndex : 0;

			if (Items.Count > 0 && Items.Count > selectedIndex)
				Items[selectedIndex].Selected = true;
			if (!string.IsNullOrEmpty(_OnChange))
				this.Attributes["onchange"] = OnChange;
			if (!string.IsNullOrEmpty(_OnClick))
				this.Attributes["onclick"] = OnClick;
			base.Render(output);
		}

		#endregion

		private void LoadProperties()
		{
			try
			{
				// Any exception in this block is caught and ignored, so the control can continue
				// with no items or parameters.
				parameters = SM.GetTagParams(this);
				EnsureItems();
				if (EnableViewState)
				{
					object ViewStateValue;
					// SaveProperties writes the same key. A value restored here replaces the index
					// that DoProcessTag took from the table.
					if (SM.TryLoadViewState(ID + "_SelectedIndex", typeof(int), out ViewStateValue))
						SelectedIndex = (int)ViewStateValue;
				}
			}
			catch { }
		}

		private bool LoadPostedData()
		{
			object postedValue = null;
			// When PostedDataDisabled is set, the lookup is skipped and the method returns false.
			if (!PostedDataDisabled)
				postedValue = SM.LoadParamFromPageCache(ID);
			if (postedValue != null)
			{
				string postedValueStr = postedValue.ToString();
				// The search runs only when the index is out of range or its value differs from
				// the posted one. For example, index 1 holding "b" with "B" posted returns false.
				// A negative index skips the search, and the first match wins.
				if (SelectedIndex > -1)
					if (SelectedIndex > Items.Count - 1 || string.Compare(Items[SelectedIndex].Value, postedValueStr, true) != 0)
						for (int i = 0; i < Items.Count; i++)
						{
							if (string.Compare(Items[i].Value, postedValueStr, true) == 0)
							{
								SelectedIndex = i;
								return true;
							}
						}
			}
			return false;
		}
		private void SaveProperties()
		{
			SM.SaveViewState(ID + "_SelectedIndex", SelectedIndex);
		}
		private void EnsureItems()
		{
			// Existing items block a reload, so DoProcessTag runs only for an empty list.
			if (Items.Count == 0)
				DoProcessTag();
		}
		protected virtual void DoProcessTag()
		{
			try
			{
				InshopSelectTable tbl = null;
				// A preset Table bypasses ProcessTag; otherwise the runtime type name, such as
				// "CountrySelect", and the parameters pick the data.
				if (_Table == null)
					tbl = (InshopSelectTable)SM.ProcessTag(GetType().Name, parameters);
				else
					tbl = _Table;
				this.DataSource = tbl;
				this.DataTextField = "name";
				this.DataValueField = "value";
				// The table's SelIndex becomes the starting index, which a restored view-state
				// value may later replace.
				SelectedIndex = tbl.SelIndex;
				this.DataBind();
				// ID becomes Name after binding, so the later view-state and page-cache keys use
				// Name. A null Name makes ID null.
				this.ID = Name;
			}
			catch (Exception e)
			{
				// Errors are recorded through SM instead of being thrown; when the call comes from
				// EnsureItems, the list stays empty.
				SM.SetLastError(e);
			}
		}
	}
}
