using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Two-list picker. Items listed in the "to" list are removed from the "from" list after
    /// binding, so one item never shows in both.
    /// </summary>
    [ToolboxData("<{0}:DualListBox runat=server />")]
    public class DualListBox : CompositeControl
    {
        #region Fields

        /// <summary>
        /// rozsirene parametry tagu
        /// </summary>
        InShopModuleParametersTable _parameters = null;

        /// <summary>
        /// zakladni html tags
        /// </summary>
        HtmlControl _fromListHtmlBox = null;
        HtmlControl _buttonsHtmlBox = null;
        HtmlControl _toListHtmlBox = null;

        /// <summary>
        /// listboxs
        /// </summary>
        ListBox _fromList = null;
        ListBox _toList = null;

        /// <summary>
        /// tlacitka filtrovani
        /// </summary>
        IncludeButton _add = null;
        IncludeButton _remove = null;
        IncludeButton _addAll = null;
        IncludeButton _removeAll = null;

        /// <summary>
        /// popise
        /// </summary>
        DivLabel _dlFromListText = null;
        DivLabel _dlToListText = null;

        /// <summary>
        /// Hidden field pro 'second' type
        /// </summary>
        Hidden _hfOperator = null;

        /// <summary>
        /// Shop Manager
        /// </summary>
        ShopManager.ShopManager _SM = null;

        #endregion

        #region Attributes

        private string _fromListLabelText;
        private string _toListLabelText;

        private string _fromListCssClass;
        private string _buttonsCssClass;
        private string _toListCssClass;

        private string _addButtonText = "&gt;";
        private string _removeButtonText = "&lt;";
        private string _addAllButtonText = "&gt;&gt;";
        private string _removeAllButtonText = "&lt;&lt;";

        private bool _showAddRemoveAllButtons = false;
        private RepeatDirection _direction = RepeatDirection.Horizontal;

        private int _fromListRowsCount = 5;
        private int _toListRowsCount = 5;

        private string _action;
        private InShopModuleParametersTable _actionParams;
        private string _operator;

        private string _dataSourceAction;
        private string _dataSourceActionParams;

        #endregion

        #region Constructors

        /// <summary>
        /// zakladni konstruktor
        /// </summary>
        public DualListBox()
        {
            // Takes the manager from the current page. This needs HttpContext.Current to be set
            // when the control is constructed.
            _SM = LoadShopManager();
        }

        /// <summary>
        /// konstruktor s premennym ShopManaged
        /// </summary>
        /// <param name="shopManager">shop manager</param>
        public DualListBox(ShopManager.ShopManager shopManager)
        {
            _SM = shopManager;
        }

        #endregion

        #region Public Properties

        [Bindable(true)]
        [ParsingType(ParseType.REGTEXT)]
        public string FromListLabelText
        {
            get { return _fromListLabelText; }
            set { _fromListLabelText = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.REGTEXT)]
        public string ToListLabelText
        {
            get { return _toListLabelText; }
            set { _toListLabelText = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.REGTEXT)]
        public string AddButtonText
        {
            get { return _addButtonText; }
            set { _addButtonText = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.REGTEXT)]
        public string RemoveButtonText
        {
            get { return _removeButtonText; }
            set { _removeButtonText = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.REGTEXT)]
        public string AddAllButtonText
        {
            get { return _addAllButtonText; }
            set { _addAllButtonText = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.REGTEXT)]
        public string RemoveAllButtonText
        {
            get { return _removeAllButtonText; }
            set { _removeAllButtonText = value; }
        }


        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }

        public bool ShowAddRemoveAllButtons
        {
            get { return _showAddRemoveAllButtons; }
            set { _showAddRemoveAllButtons = value; }
        }

        public RepeatDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public int FromListRowsCount
        {
            get { return _fromListRowsCount; }
            set { _fromListRowsCount = value; }
        }

        public int ToListRowsCount
        {
            get { return _toListRowsCount; }
            set { _toListRowsCount = value; }
        }

        public string FromListCssClass
        {
            get { return _fromListCssClass; }
            set { _fromListCssClass = value; }
        }

        public string ButtonsCssClass
        {
            get { return _buttonsCssClass; }
            set { _buttonsCssClass = value; }
        }

        public string ToListCssClass
        {
            get { return _toListCssClass; }
            set { _toListCssClass = value; }
        }

        [ParsingType(ParseType.REGTEXT)]
        public string Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public InShopModuleParametersTable ActionParams
        {
            get { return _actionParams; }
            set { _actionParams = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.REGTEXT)]
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// These delegate to _fromList, which exists only after InitializeComponents. Reading or
        /// setting them before child controls are created dereferences null.
        /// </summary>
        [Bindable(true)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object DataSource
        {
            get { return _fromList.DataSource; }
            set { _fromList.DataSource = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.REGTEXT)]
        public string DataTextField
        {
            get { return _fromList.DataTextField; }
            set { _fromList.DataTextField = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.REGTEXT)]
        public string DataValueField
        {
            get { return _fromList.DataValueField; }
            set { _fromList.DataValueField = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.REGTEXT)]
        public string DataSourceAction
        {
            get { return _dataSourceAction; }
            set { _dataSourceAction = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.REGTEXT)]
        public string DataSourceActionParams
        {
            get { return _dataSourceActionParams; }
            set { _dataSourceActionParams = value; }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// zakladni metoda pro vytvoreni child controls
        /// </summary>
        protected override void CreateChildControls()
        {
            InitializeComponents();
            CreateLayout();

            AddItemsToListBoxes();

            base.CreateChildControls();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// pomocna metoda pro vytvoreni new ShopManager instance
        /// kdyz je pouzita v Web stranka pouzije se instance z Page.Session
        /// </summary>
        /// <returns>ShopManager</returns>
        private ShopManager.ShopManager LoadShopManager()
        {
            ShopManager.ShopManager SM;

            // A handler that implements IInShopBasePage gives its ShopManager; any other gets a
            // new one.
            if (HttpContext.Current.Handler is IInShopBasePage)
                SM = (HttpContext.Current.Handler as IInShopBasePage).ShopManager;
            else
                SM = new ShopManager.ShopManager();


            return SM;
        }

        /// <summary>
        /// Metoda pro kontrolu a correktni vytvoreni hodnot z parametru
        /// </summary>
        public void CheckParameters()
        {
            if (this._parameters == null)
                _parameters = _SM.GetTagParams(this);

            if (!string.IsNullOrEmpty(_dataSourceActionParams))
            {
                int idx = -1;
                string key;
                object val;

                // Format is "key=value;key=value". The key ends at the first '=', so "a=1;b=x=y"
                // gives a="1" and b="x=y". Pieces without '=' are skipped.
                string[] parameters = _dataSourceActionParams.Split(';');

                foreach (string parameter in parameters)
                {
                    idx = parameter.IndexOf('=');
                    if (idx > -1)
                    {
                        key = parameter.Substring(0, idx);
                        val = parameter.Substring(idx + 1, parameter.Length - idx - 1);

                        _parameters.AddDistinct(key, val);
                    }
                }
            }

            if (_actionParams != null)
            {
                foreach (DictionaryEntry param in _actionParams)
                {
                    _parameters.AddDistinct(param.Key.ToString(), param.Value);
                }
            }
        }

        /// <summary>
        /// pomocna metoda pro vytvoreni jedntlivych controls
        /// </summary>
        private void InitializeComponents()
        {

            // Parameters must be merged before the controls are built, because DoProcessTag later
            // passes them to the data action.
            CheckParameters();
            bool isHorizontal = _direction == RepeatDirection.Horizontal;

            _fromListHtmlBox = new HtmlGenericControl("div");
            // Inline layout styles are applied only when no CSS class is set. A class hands layout
            // entirely to the stylesheet.
            if (string.IsNullOrEmpty(_fromListCssClass))
            {
                //want horizontal alignment? We must do all blocks left floating
                //we are hot affected by blocks width every css framework has its own width
                //so we must let all css frameworks do its width, just float blocks
                if (isHorizontal)
                    _fromListHtmlBox.Style.Add("float", "left");
                else //if we want vertical alignment, we let blocks do center text align, here we make it
                    _fromListHtmlBox.Style.Add(HtmlTextWriterStyle.TextAlign, "center"); //center text on block
            }
            _buttonsHtmlBox = new HtmlGenericControl("div");
            if (string.IsNullOrEmpty(_buttonsCssClass))
            {
                //want horizontal alignment? We must do all blocks left floating
                //we are hot affected by blocks width every css framework has its own width
                //so we must let all css frameworks do its width, just float blocks
                if (isHorizontal)
                {
                    _buttonsHtmlBox.Style.Add("float", "left");
                    _buttonsHtmlBox.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
                }
                else //if we want vertical alignment, we let blocks do center text align, here we make it
                    _buttonsHtmlBox.Style.Add(HtmlTextWriterStyle.TextAlign, "center"); //center text on block
            }
            _toListHtmlBox = new HtmlGenericControl("div");
            if (string.IsNullOrEmpty(_toListCssClass))
            {
                //want horizontal alignment? We must do all blocks left floating
                //we are hot affected by blocks width every css framework has its own width
                //so we must let all css frameworks do its width, just float blocks
                if (isHorizontal)
                    _toListHtmlBox.Style.Add("float", "left");
                else //if we want vertical alignment, we let blocks do center text align, here we make it
                    _toListHtmlBox.Style.Add(HtmlTextWriterStyle.TextAlign, "center"); //center text on block
            }

            _fromList = new ListBox();
            // Child IDs derive from this control's ID. For example, "P1" gives "P1_from" and
            // "P1_to". AddItemsToListBoxes also uses the ID as the session key.
            _fromList.ID = string.Format("{0}_from", this.ID);
            _fromList.Rows = _fromListRowsCount;
            _fromList.SelectionMode = ListSelectionMode.Multiple;

            _toList = new ListBox();
            _toList.ID = string.Format("{0}_to", this.ID);
            _toList.Rows = _toListRowsCount;
            _toList.SelectionMode = ListSelectionMode.Multiple;

            // Labels are created only for non-empty text. CreateLayout checks for null to decide
            // whether to add them.
            if (!string.IsNullOrEmpty(_fromListLabelText))
                _dlFromListText = new DivLabel();
            if (!string.IsNullOrEmpty(_toListLabelText))
                _dlToListText = new DivLabel();

            _add = new IncludeButton();
            _add.ID = string.Format("{0}_add", this.ID);
            _add.Action = this.Action;
            _remove = new IncludeButton();
            _remove.ID = string.Format("{0}_remove", this.ID);
            _remove.Action = this.Action;

            // The add-all and remove-all buttons exist only when enabled. CreateLayout must test
            // the same flag before touching them.
            if (_showAddRemoveAllButtons)
            {
                _addAll = new IncludeButton();
                _addAll.ID = string.Format("{0}_addAll", this.ID);
                _addAll.Action = this.Action;
                _removeAll = new IncludeButton();
                _removeAll.ID = string.Format("{0}_removeAll", this.ID);
                _removeAll.Action = this.Action;
            }

            // The hidden operator field is created only when Operator is non-empty.
            if (!string.IsNullOrEmpty(_operator))
                _hfOperator = new Hidden();

        }

        /// <summary>
        /// metoda pro nasazeni objektu do parrenta
        /// </summary>
        private void CreateLayout()
        {
            if (_dlFromListText != null)
            {
                _dlFromListText.Text = _fromListLabelText;
                _fromListHtmlBox.Controls.Add(_dlFromListText);
            }
            // Children are added in rendering order: from list, buttons, then to list, with the
            // hidden field last.
            _fromListHtmlBox.Controls.Add(_fromList);
            this.Controls.Add(_fromListHtmlBox);

            _add.Text = _addButtonText;
            _buttonsHtmlBox.Controls.Add(_add);

            _remove.Text = _removeButtonText;
            _buttonsHtmlBox.Controls.Add(_remove);

            if (_showAddRemoveAllButtons)
            {
                _addAll.Text = _addAllButtonText;
                _buttonsHtmlBox.Controls.Add(_addAll);

                _removeAll.Text = _removeAllButtonText;
                _buttonsHtmlBox.Controls.Add(_removeAll);
            }

            this.Controls.Add(_buttonsHtmlBox);

            if (_dlToListText != null)
            {
                _dlToListText.Text = _toListLabelText;
                _toListHtmlBox.Controls.Add(_dlToListText);
            }
            _toListHtmlBox.Controls.Add(_toList);
            this.Controls.Add(_toListHtmlBox);

            if (_hfOperator != null)
            {
                // The ID is lowercased before "paramid" is replaced. For example, "ParamID5"
                // becomes "paramid5" and then "ParamOP5". A mixed-case ID therefore loses its
                // casing.
                string hfOperatorName = this.ID.ToLower();
                _hfOperator.Name = hfOperatorName.Replace("paramid", "ParamOP");
                _hfOperator.Value = _operator;
                this.Controls.Add(_hfOperator);
            }
        }

        /// <summary>
        /// pomocna metoda pro plneni listboxu daty
        /// </summary>
        public virtual void AddItemsToListBoxes()
        {
            // The data action is called only when no DataSource was bound from outside.
            if (_fromList.DataSource == null)
                DoProcessTag();

            // The selected items come from an ArrayList stored in session under this control's ID.
            // If nothing is stored, the to list stays unbound.
            ArrayList arrList = (ArrayList)_SM.LoadDataFromSession(this.ID);
            if (arrList != null)
                _toList.DataSource = arrList;// fill to list
            // Binding fills both lists. FixAvailableItems must run after it, or there would be no
            // items to compare.
            this.DataBind();

            FixAvailableItems();
        }

        /// <summary>
        /// metoda pro nacteni dat
        /// </summary>
        protected void DoProcessTag()
        {
            try
            {
                InshopSelectTable data = (InshopSelectTable)_SM.ProcessTag(_dataSourceAction, _parameters);

                DataSource = data;

                DataTextField = "name";
                DataValueField = "value";
            }
            catch (Exception e)
            {
                _SM.SetLastError(e);
            }
        }

        /// <summary>
        /// metoda pro odstraneni btemsu ktere jsou obsazeny v listboxu to
        /// </summary>
        protected virtual void FixAvailableItems()
        {
            // In the designer the lists are left as they are.
            if (this.DesignMode)
                return;

            foreach (ListItem item in _toList.Items)
            {
                ListItem toRemoveItem = _fromList.Items.FindByValue(item.Value);
                if (toRemoveItem != null)
                {
                    _fromList.Items.Remove(toRemoveItem);
                }
            }
        }
        #endregion

        private void AddToBoxTag(Control addedControl)
        {
            AddToBoxTag(addedControl, null);
        }

        /// <summary>
        /// pomocna metoda pro vytvoreni html boxu
        /// </summary>
        /// <param name="addedControl">control krery se nasazuje do boxu</param>
        /// <param name="style">styl css</param>
        private void AddToBoxTag(Control addedControl, string style)
        {
            // Vertical layout wraps the control in a span and horizontal layout in a div.
            string tag = _direction == RepeatDirection.Vertical ? "span" : "div";
            HtmlControl td = new HtmlGenericControl(tag);
            td.Controls.Add(addedControl);
            if (!string.IsNullOrEmpty(style))
                td.Attributes.Add("style", style);
            this.Controls.Add(td);
        }

        #region AssignProperties

        /// <summary>
        /// pomocna metoda: vytvoreni konkretnich publicek parametru daneho filed
        /// mapovane podle konfigu
        /// </summary>
        /// <param name="parameters">struktura s parametry directoku</param>
        public void AssignPropertiesFromParameters(InShopModuleParametersTable parameters)
        {
            if (parameters.IsDefined("FromListLabelText", string.Empty))
                FromListLabelText = (string)parameters["FromListLabelText"];
            if (parameters.IsDefined("ToListLabelText", string.Empty))
                ToListLabelText = (string)parameters["ToListLabelText"];
            if (parameters.IsDefined("AddButtonText", string.Empty))
                AddButtonText = (string)parameters["AddButtonText"];
            if (parameters.IsDefined("AddAllButtonText", string.Empty))
                AddAllButtonText = (string)parameters["AddAllButtonText"];
            if (parameters.IsDefined("RemoveButtonText", string.Empty))
                RemoveButtonText = (string)parameters["RemoveButtonText"];
            if (parameters.IsDefined("RemoveAllButtonText", string.Empty))
                RemoveAllButtonText = (string)parameters["RemoveAllButtonText"];
        }

        #endregion
    }

    /// <summary>
    /// div s labelem
    /// </summary>
    public class DivLabel : System.Web.UI.WebControls.Label
    {
        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }
    }
}
