/*
 * Wraps a DataSet, together with the names of its id and parent-id columns, in a HierarchicalData.
 * One helper assigns it to a TreeView's DataSource as an extension method; the other returns it
 * for the caller to use.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace Quaretix.InShop.Modules.HierarchicalData
{
    public static class HierarchicalDataSet_TreeView_Extensions
    {
        public static void SetDataSourceFromDataSet(
            this TreeView treeView,
            DataSet dataSet,
            string idColumnName,
            string parentIdColumnName)
        {
            // Replaces any DataSource already set; the TreeView shows the new data only once the
            // caller binds it.
            treeView.DataSource = new HierarchicalData(dataSet, idColumnName, parentIdColumnName);
        }
    }

    public static class PK_HierarchicalDataSet_TreeView_Extensions
    {
        /// <summary>
        /// Lacks the this modifier, so it is called as a plain static method and binds nothing to a
        /// control.
        /// </summary>
        public static HierarchicalData SetDataSourceFromDataSet(
            DataSet dataSet,
            string idColumnName,
            string parentIdColumnName)
        {
            HierarchicalData newHierarchicalData = new HierarchicalData(dataSet, idColumnName, parentIdColumnName);;
            return newHierarchicalData;
        }
    }
}
