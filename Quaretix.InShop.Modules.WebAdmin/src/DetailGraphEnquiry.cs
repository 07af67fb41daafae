/*
 * Renders a thin-bordered image whose src is a Google Chart API URL for a 450x200 3D pie chart
 * (cht=p3). The URL is built from the label and value strings that DetailDetailsViewForEnquiry
 * saved in the page cache earlier in the request.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules.WebAdmin
{
	[ToolboxData("<{0}:DetailGraphEnquiry runat=server />")]
    public class DetailGraphEnquiry : Image
	{
        protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
            int graphWidth = 450;
            int graphHeight = 200;
            GlobalWebAdminStorage storage = new GlobalWebAdminStorage();
            string strChartKeys = storage.GetFromStorageViaPageCache("strGoogleChartKeys");
            string strChartValues = storage.GetFromStorageViaPageCache("strGoogleChartValues");
            writer.AddStyleAttribute("border-width", "thin");
            // chd=t: takes comma-separated numbers and chl takes pipe-separated labels, which is
            // why the details view joins them with those separators.
            writer.AddAttribute("src", "http://chart.apis.google.com/chart?chs=" + graphWidth + "x" + graphHeight + "&chd=t:" + strChartValues + "&cht=p3&chl=" + strChartKeys + "\"");
            base.AddAttributesToRender(writer);
		}
    }
}
