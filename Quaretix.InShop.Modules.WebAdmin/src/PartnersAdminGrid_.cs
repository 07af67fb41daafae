/*
 * Lists partner accounts in an admin grid. OnInit chooses the shown fields, some of them nested
 * property paths plus the computed _LastCommission. It loads every account with the PARTNER role
 * as the grid's collection and sets the text shown when the list is empty. For each row,
 * evaluateComputedColumns fills _LastCommission by processing the GetPartnerCommission tag for
 * that account.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.WebAdmin
{
    public class PartnersAdminGrid_ : AdminGrid
    {
        /// <summary>
        /// Inicializuje grupu hodnot vztazenou k dané adminitrativni grupe
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // The base initialisation runs first, and the settings below override what it set.
            base.OnInit(e);

            this.AutoGenerateColumns = false;
            this.ShowFields  = "IDAccount,PartnerProperties.PartnerID,Subject.ContactAddress.FirstName,Subject.ContactAddress.Surname,Subject.Firm.CompanyName,Subject.ContactAddress.City,PartnerProperties.Margin,PartnerProperties.FollowingMargin,_LastCommission";
            // The shop manager must be available before its BusinessCore is used on the next line.
            this.ensureShopManager();

            this._collection = this.shopManager.BusinessCore.GetAccountCollection(EnumRole.PARTNER);
            int pocetA = this._collection.Count;
            this.EmptyDataText = "Seznam je prázdný";

         }

        protected override void evaluateComputedColumns(DataRow rowData)
        {
            // Convert.ToInt32 throws when IDAccount is DBNull, so every row needs an account ID.
            int idaccount = Convert.ToInt32(rowData["IDAccount"]);
            InShopModuleParametersTable arg = new InShopModuleParametersTable();
            // The tag gets the account ID, the CURRENTMONTH period and the fullcommission value.
            // Whatever object it returns is stored in the row.
            arg.Add("idaccount", idaccount);
            arg.Add("period", "CURRENTMONTH");
            arg.Add("value", "fullcommission");
            rowData["_LastCommission"] = this._shopManager.ProcessTag("GetPartnerCommission", arg);
        }
 
    }
}
