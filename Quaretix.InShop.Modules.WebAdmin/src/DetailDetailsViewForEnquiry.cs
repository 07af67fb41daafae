using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace Quaretix.InShop.Modules.WebAdmin
{
	[ToolboxData("<{0}:DetailDetailsViewForEnquiry runat=server />")]
	public class DetailDetailsViewForEnquiry : DrawDetailsView
	{        
        protected override void Render(HtmlTextWriter writer)
		{
            DataTable myDT = new DataTable();
            DataMining dm = new DataMining();
            string myColNames = "Count10,Answer10,Count9,Answer9,Count8,Answer8,Count7,Answer7,Count6,Answer6,Count5,Answer5,Count4,Answer4,Count3,Answer3,Count2,Answer2,Count1,Answer1,Question,IDEnquiry";
            int idEnquiry = Convert.ToInt32(HelperMethods.GetObjectIDByParameter("ide"));
            // Needs at least one matching row, because the loops below read Rows[0].
            myDT = dm.PrepareData(myDT, 6010, myColNames, "IDEnquiry = " + idEnquiry.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // cnt starts at 1, so after k non-empty answers it is k+1. The count loop then reads
            // Count1 to Countk: with Answer1 to Answer3 set, cnt is 4 and the values are
            // Count1,Count2,Count3.
            int cnt = 1;
            string keys = string.Empty;

            for (int i = 1; i <= 10; i++)
            {
                if (myDT.Rows[0]["Answer" + i.ToString()].ToString() != "")
                {
                    keys += myDT.Rows[0]["Answer" + i.ToString()].ToString() + "|";
                    string caption = myDT.Rows[0]["Answer" + i.ToString()].ToString() + "|";
                    cnt ++;
                }
            }
            // Removes the trailing "|". With no non-empty answer, keys is empty and Substring gets
            // a length of -1, which throws ArgumentOutOfRangeException.
            keys = keys.Substring(0, keys.Length - 1);
            string values = string.Empty;
            for (int j = 1; j < cnt; j++)
            {
                    values += myDT.Rows[0]["Count" + j.ToString()].ToString() + ",";
            }
            values = values.Substring(0, values.Length - 1);

            GlobalWebAdminStorage storage = new GlobalWebAdminStorage();
            storage.SaveToStorageViaPageCache("strGoogleChartKeys", keys);
            storage.SaveToStorageViaPageCache("strGoogleChartValues", values);

            AutoGenerateRows = false;
                DataSource = myDT;
                DataBind();
			base.Render(writer);
		}
    }
}
