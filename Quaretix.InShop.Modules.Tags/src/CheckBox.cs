using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Checkbox that keeps its checked state across postbacks through the ShopManager view-state
    /// store, not ASP.NET view state.
    /// </summary>
    [ToolboxData("<{0}:CheckBox runat=server></{0}:CheckBox>")]
    public class CheckBox : BasicCheckBox
    {
        private ShopManager.ShopManager _SM;
        public ShopManager.ShopManager SM
        {
            get
            {
                // Built once per control and cached. On a shop page it reuses the page's ShopManager,
                // so every control on that page shares one instance; outside a page it creates its
                // own.
                if (_SM == null)
                {
                    IHttpHandler handler = HttpContext.Current.Handler;
                    if (handler is IInShopBasePage)
                        _SM = (handler as IInShopBasePage).ShopManager;
                    else
                        _SM = new ShopManager.ShopManager();
                }
                return _SM;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Runs in OnInit so that ID is already replaced by Name before OnLoad builds the
            // view-state key from ID.
            LoadProperties();
        }

        protected override void OnLoad(EventArgs e)
        {
            //pokud se jedna o postback, nactu data z formulare
            if (this.Page.IsPostBack && LoadPostedData()) SaveProperties();
            if (this.Action != string.Empty)
            {
                // The action goes in front of any existing parameters. For example, Action "Buy"
                // with ActionParams "Id=5" gives "Action=Buy;Id=5".
                ActionParams = string.IsNullOrEmpty(ActionParams) ? "Action=" + this.Action : "Action=" + this.Action + ";" + ActionParams;
                this.Attributes.Add("onclick", this.Page.ClientScript.GetPostBackEventReference(this, ActionParams));
            }
            base.OnLoad(e);
        }

        private void LoadProperties()
        {
            try
            {
                InShopModuleParametersTable Params = SM.GetTagParams(this);

                if (!string.IsNullOrEmpty(Name))
                {
                    ClientIDMode = System.Web.UI.ClientIDMode.Static;
                    ID = Name;
                }
                object oCheckedTextId;
                // Falls back to DefaultChecked when view state is off or nothing was stored under
                // ID + "_Checked". Any exception leaves Checked as it was.
                if (EnableViewState && SM.TryLoadViewState(this.ID + "_Checked", typeof(bool), out oCheckedTextId))
                    this.Checked = (bool)oCheckedTextId;
                else
                   this.Checked = (bool)SM.ConvertToSystemType(DefaultChecked, typeof(bool));
            }
            catch { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            #region prasarna 1
            // Browsers post nothing for an unchecked box. This field is always posted under
            // "hfch_" plus Name, whatever the box state.
            writer.Write(string.Format("<input type=\"hidden\" name=\"hfch_{0}\" value=\"send\" />", Name));
            #endregion
        }

        private bool LoadPostedData()
        {
            if (EnableViewState)
            {
                object oChecked;
                // The box counts as checked only if the page cache holds a non-empty value under
                // ID. Both results return true, so the current state is saved back.
                if ((oChecked = SM.LoadParamFromPageCache(this.ID)) != null )
                {
                    if (oChecked.ToString() != string.Empty)
                    {
                        this.Checked = true;
                        return true;
                    }
                }
                // Reached for a missing or empty value, and only when view state is on. With view
                // state off, Checked is left untouched.
                this.Checked = false;
                return true;
            }
            return false;
        }

        private void SaveProperties()
        {
            SM.SaveViewState(this.ID + "_Checked", Checked);
        }
    }
}
