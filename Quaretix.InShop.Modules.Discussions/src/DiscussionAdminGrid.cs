using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.Modules.WebAdmin;
using Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.Modules.Discussions
{
    public class DiscussionAdminGrid : AdminGrid
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.AutoGenerateColumns = false;
            this.AllowPaging = true;
            this.AllowSorting = true;
            ensureShopManager();

            // The settings object is kept in the page cache under admindiscs. When it is absent, a
            // default one is created and stored, so later reads of that key get the same instance
            // with its PageSize and AdminView.
            DiscussionModule.DiscussionAdminSetting discAdminSetting = _shopManager.LoadDataFromPageCache("admindiscs") as DiscussionModule.DiscussionAdminSetting;
            if (discAdminSetting == null)
            {
                discAdminSetting = new DiscussionModule.DiscussionAdminSetting();
                _shopManager.UpdatePageCache("admindiscs", discAdminSetting);
            }
            this.PageSize = discAdminSetting.PageSize;

            InShopModuleParametersTable parameters = new InShopModuleParametersTable();
            string query = string.Empty;
            // SHOWPRODUCT sets neither a query nor ShowFields, so the collection is requested with
            // an empty query name. SHOWTEMA runs the same query as SHOWALL but adds the
            // IDParentItem parameter set to true.
            switch (discAdminSetting.AdminView)
            {
                case DiscussionModule.EnumAdminView.SHOWALL:
                    ShowFields = "IDDiscItem,Product.CatalogueNumber,Product.Name,Subject,Author,Email,IPAddress,Forbidden,CntChildren,Added,LastChanged,Product,Product.IDProduct,Sender,enabled,checkenabled";
                    query = "getadmindiscussions";
                	break;
                case DiscussionModule.EnumAdminView.SHOWPRODUCT:

                    break;
                case DiscussionModule.EnumAdminView.SHOWTEMA:
                    query = "getadmindiscussions";
                    parameters.Add("IDParentItem", true);
                    ShowFields = "IDDiscItem,Product.CatalogueNumber,Product.Name,Subject,Author,Email,IPAddress,CntChildren,Forbidden,Added,LastChanged,Product,Product.IDProduct,Sender,enabled,checkenabled";
                    break;
            }

            _collection = _shopManager.GetCollection(query, string.Empty, parameters) as BasicCollection;
            

            
            this.EmptyDataText = "Seznam je prázdný";
        }

        protected override bool OnSetColumnValue(Quaretix.InShop.BusinessLayer.BaseBusinessObject bObject, string ColumnName, out object value)
        {
            // .: pokud column ma JINE vykresleni nez by bylo standardne je nutne osetrit toto nakresleni
            bool replaceValue = false;
            value = null;

            // Column names are lower-cased, so matching ignores case. A true result makes value
            // the column's output; false keeps the default rendering.
            switch (ColumnName.ToLower())
            {
                case "product":
                    // For example, catalogue number A-1 and name Chair give "A-1 Chair".
                    value = string.Format("{0} {1}", bObject.GetValue("Product.CatalogueNumber"), bObject.GetValue("Product.Name"));
                    replaceValue = true;
                    break;
                case "sender":
                    // Author and IP address are HTML-encoded as text, and the email is
                    // attribute-encoded because it sits inside the href quotes.
                    value = string.Format("<a href=\"mailto:{1}\">{0}</a>&nbsp;[IP adresa:{2}]",
                        HttpUtility.HtmlEncode(Convert.ToString(bObject.GetValue("Author"))),
                        HttpUtility.HtmlAttributeEncode(Convert.ToString(bObject.GetValue("email"))),
                        HttpUtility.HtmlEncode(Convert.ToString(bObject.GetValue("ipaddress"))));
                    replaceValue = true;
                    break;
		        case "cntchildren":
			        // A count of int.MinValue is shown as 0. replaceValue is set for any object,
			        // and for one that is not a Discussions the value stays null.
			        if (bObject as Discussions != null)
				        value = (((Discussions)bObject).CntChildren == int.MinValue) ? 0 : ((Discussions)bObject).CntChildren;
			        replaceValue = true;
                    break;
                case "enabled":
                    // Enabled is the inverse of Forbidden and is produced only when Forbidden
                    // comes back as a bool; otherwise replaceValue stays false.
                    if (bObject.GetValue("Forbidden") is bool)
                    {
                        value = !(bool)bObject.GetValue("Forbidden");
                        replaceValue = true;
                    }
                    break;
                case "checkenabled":
                    if (bObject.GetValue("Forbidden") is bool)
                    {
                        // Yields the text checked for an item that is not forbidden, and an empty
                        // string for one that is.
                        if (!(bool)bObject.GetValue("Forbidden"))
                            value = "checked";
                        else
                            value = string.Empty;

                        replaceValue = true;
                    }
                    break;
            }

            return replaceValue;
        }

        /// <summary>
        /// Ziska hodnoty pocitanych sloupcu 
        /// </summary>
        /// <param name="rowData">Datovy radek </param>
        protected override void evaluateComputedColumns(DataRow rowData)
        {
        }
    }
}
