/*
 * Shows all discussion items as a tree. It loads them ordered by ID and copies them into a typed
 * table headed by an extra root row with ID 0 and ParentID -1. It turns each row into an XML
 * element named after its ID. Each element is appended to the element whose ID attribute matches
 * the row's ParentID, and the root becomes the document element. The finished XML is bound through
 * an XmlDataSource, with a binding that shows the Subject attribute and uses ID as the node value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Data;

using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.WebAdmin
{
	[ToolboxData("<{0}:DrawDiscussionTreeView runat=server />")]
    public class DrawDiscussionTreeView : DrawTreeView, INamingContainer
	{                
		protected override void Render(HtmlTextWriter writer)
		{
            DataSet myDS = new DataSet();
            ShopManager.ShopManager sm = ((IInShopBasePage)HttpContext.Current.CurrentHandler).ShopManager;
            string sSQL = "SELECT intIDDiscItem AS ID, intIDParentItem AS ParentID, strSubject AS Subject, strAuthor AS Author FROM DISC_Discussion ORDER BY intIDDiscItem ASC";
            myDS = sm.DBEngine.ExecuteDataset(System.Data.CommandType.Text, sSQL);

            DataTable mytable = new DataTable("MyTable");
            mytable.Columns.Add("ID", typeof(int));
            mytable.Columns.Add("ParentID", typeof(int));
            mytable.Columns.Add("Subject", typeof(string));
            mytable.Columns.Add("Author", typeof(string));
            
            DataRowCollection oRows = mytable.Rows;
            // Casting explicit
            oRows.Add(new object[] { 0, -1, "Root tree node", string.Empty});
            
            for (int i = 0; i < myDS.Tables[0].Rows.Count; i++)
            {
                string idText = myDS.Tables[0].Rows[i]["ID"].ToString();
                string parentIdText = myDS.Tables[0].Rows[i]["ParentID"].ToString();
                // A null ID or ParentID comes back as an empty string and becomes 0. Items without
                // a parent therefore hang under the root row, whose ID is 0.
                int id = idText == string.Empty ? 0 : Convert.ToInt32(idText);
                int parentId = parentIdText == string.Empty ? 0 : Convert.ToInt32(parentIdText);

                oRows.Add(new object[] { id, parentId, myDS.Tables[0].Rows[i]["Subject"].ToString(), myDS.Tables[0].Rows[i]["Author"].ToString() });
            }
            
            // An empty filter returns every row, sorted by ParentID ascending. The root (-1) comes
            // first, then the children of root (0), then the others by their parent's ID.
            DataRow[] roots = mytable.Select("", "ParentID");

            // Create an XML document
            XmlDocument doc = new XmlDocument();
            // The declaration is appended before any element, so the root element created below
            // ends up after it.
            XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", null, null);
            doc.AppendChild(dec);
            
            // Use the hierarchy of the rows to build the tree structure into
            // an XML document.
            foreach (DataRow row in roots)
            {
                
                // Create an element        
                XmlElement element = doc.CreateElement("_" + row["ID"].ToString());
                // Set its ID and Text
                element.SetAttribute("ID", row["ID"].ToString());
                // The element name is "_" plus the ID because XML names cannot start with a digit.
                // The ID attribute is what the XPath below matches children against.
                element.SetAttribute("ParentID", row["ParentID"].ToString());
                // This Subject attribute is the node text that the TreeNodeBinding displays. It
                // joins subject, author and two links with the actions delltest and dellvetevtest.
                element.SetAttribute("Subject", row["Subject"].ToString() + "(autor: " + row["Author"].ToString() + " ) <a href=\"aaa.aspx?action=delltest\">Odstranit položku</a> | <a href=\"aaa.aspx?action=dellvetevtest\">Odstranit větev</a>");
                // the Root element need to be appended to the document itself
                if (row["ParentID"].ToString() == "-1")
                {                    
                    
                    // XmlDocument takes only one document element, so a second row with ParentID
                    // -1 would throw here. The root row added above is the only one created with
                    // -1.
                    doc.AppendChild(element);   
                }
                else
                {
                    // Element need to be appended to its Parent Element
                    string query = String.Format("//*[@ID=\"{0}\"] ", row["ParentID"].ToString());
                    // Finds the first element in document order whose ID attribute equals this
                    // row's ParentID. A row whose parent element is not yet in the document is not
                    // added, because of the null check.
                    XmlNode found = doc.SelectSingleNode(query);        
                    if (found != null)
                        found.AppendChild(element);
                }
            }
            // Bind the XML document to the TreeView Control

            XmlDataSource xmldata = new XmlDataSource();
            // Ticks give the data source an ID that differs between renders.
            xmldata.ID = DateTime.Now.Ticks.ToString();
            xmldata.Data = doc.OuterXml;
            TreeNodeBinding tnb = new TreeNodeBinding();
            tnb.TextField = "Subject";
            tnb.ValueField = "ID";
            // Adds one more binding on each Render of this instance.
            this.DataBindings.Add(tnb);
			DataSource = xmldata;
			DataBind();
			base.Render(writer);
		}
	}
}
