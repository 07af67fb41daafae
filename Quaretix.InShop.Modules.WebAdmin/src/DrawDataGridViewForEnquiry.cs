using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Quaretix.InShop.ShopManager;
namespace Quaretix.InShop.Modules.WebAdmin
{
    using ShopManager = Quaretix.InShop.ShopManager.ShopManager;

    /// <summary>
    /// Model pro implementace ctekoveho serveru pro naplneni web gridu
    /// </summary>
    [ToolboxData("<{0}:DrawDataGridViewForEnquiry runat=server />")]
    public class DrawDataGridViewForEnquiry : DrawDataGridView , INamingContainer {
        /// <summary>
        /// Obsluha udalosti RowCommand
        /// </summary>
        protected override void OnRowCommand(GridViewCommandEventArgs e) {
            /**
            * Tahle metoda odpovida za vsechny akce, 
            * ktere se vykonavaji v tomtem web gridu nad daty obsazenymi v DataTable
            * zaroven reaguje na zmenu paging indexu
            */
            GridView gv = new GridView();
            ShopManager sm = new ShopManager();
            // Every command argument is converted to int. A non-numeric argument throws
            // FormatException.
            int index = Convert.ToInt32(e.CommandArgument);
            switch (e.CommandName.ToString())
            {
                // The argument is treated as a 1-based page number.
                case "Page": {
                    //Change a PageIndex of table
                    index--;
                    this.PageIndex = index;
                    this.DataBind();
                    break; }
                case "ResetCount": {
                    //Reset count of Pool votes
                    int RecIndex = 0;
                    // The row's position in the polls' table that Render binds (PageIndex 2 and
                    // row 3 give 2*7 + 3 = 17; the 7 matches the PageSize set in Render); the
                    // poll is the one of that row, by its ID.
                    RecIndex = Convert.ToInt32(this.PageIndex) * 7;
                    RecIndex = RecIndex + index;
                    DataTable polls = new DataTable();
                    new DataMining().PrepareData(polls, 6010, "IDEnquiry", "");
                    index = Convert.ToInt32(polls.Rows[RecIndex]["IDEnquiry"]);
                    SqlParameter[] storage_params = { 
                        new SqlParameter("@intIDEnquiry", index) 
                    };
                    sm.DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, "sp_update_ENQ_ResetCount", storage_params);
				    // Cleared after the database change so cached data is reloaded.
				    sm.CacheManager.ClearCache();
                    this.DataBind();    
                    break; }
                case "Delete": {
                    //Delete current enquiry in table
                    // The poll is the one of the row's position in the polls' table, as for ResetCount.
                    int RecIndex = Convert.ToInt32(this.PageIndex) * 7 + index;
                    DataTable polls = new DataTable();
                    new DataMining().PrepareData(polls, 6010, "IDEnquiry", "");
                    index = Convert.ToInt32(polls.Rows[RecIndex]["IDEnquiry"]);
                    SqlParameter[] storage_params = { 
                        new SqlParameter("@intIDEnquiry", index), 
                        new SqlParameter("@bitForceDelete", true) 
                    };
                    sm.DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, "sp_delete_ENQ_Enquiry", storage_params);
				    sm.CacheManager.ClearCache();
                    this.PageIndex = RecIndex / 7;
                    this.DataBind();
                    break; }
            }
        }
        /// <summary>
        /// Metoda Render @Protected - Vypocet a vyrenderovani webgridu
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer) {
            // Data is rebuilt and bound on every render. The Showfield order fixes the column
            // order.
            DataTable myDataTable = new DataTable();
            DataMining dMining = new DataMining();
            string Showfield = "VisibilityTo,VisibilityFrom,Question,IDEnquiry";
            dMining.PrepareData(myDataTable, 6010, Showfield, "");
            this.AutoGenerateColumns = false;
            this.AllowPaging = true;
            // Must stay equal to the multiplier used for ResetCount and Delete.
            this.PageSize = 7;
            this.DataSource = myDataTable;
            this.DataBind();
            base.Render(writer);
        }
    }
}
