using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.Modules.WebAdmin
{
	[ToolboxData("<{0}:DrawDataGridViewForNews runat=server />")]
    public class DrawDataGridViewForNews : DrawDataGridView, INamingContainer
	{
        protected override void OnRowCommand(GridViewCommandEventArgs e)
        {
            GridView gv1 = new GridView();

            ShopManager.ShopManager sm = new ShopManager.ShopManager();

            // Retrieves the row index from the CommandArgument property
            int rowIndex = Convert.ToInt32(e.CommandArgument);
            switch (e.CommandName.ToString())
            {
                case "Page":
                    // The Page argument is treated as a 1-based page number: an argument of 3
                    // becomes PageIndex 2.
                    rowIndex--;
                    PageIndex = rowIndex;
                    DataBind();
                    break;

                case "DeleteTree":
                    // DeleteTree and DeleteItem use the argument directly as the page index, with
                    // no decrement.
                    PageIndex = rowIndex;  
                    DataBind();
                    break;

                case "DeleteItem":
                    PageIndex = rowIndex;          
                    DataBind();
                    break;
            }  
        }        
        
		protected override void Render(HtmlTextWriter writer)
		{
            DataTable myDT = new DataTable();
            DataMining dm = new DataMining();
            // The current handler must implement IInShopBasePage, or the cast throws
            // InvalidCastException.
            ShopManager.ShopManager sm = ((IInShopBasePage)HttpContext.Current.CurrentHandler).ShopManager;
            DataSet myDS = sm.DBEngine.ExecuteDataset(System.Data.CommandType.Text, "SELECT intNewsID, datVisibilityFrom, datVisibilityTo, strText FROM CMS_dummyNews");
            myDS.Tables.Add(myDT);
            AutoGenerateColumns = false;
            AllowPaging = true;
            PageSize = 7;
            DataSource = myDS;
            DataBind();            
			base.Render(writer);
		}
    }
}
