using System.Windows.Forms;
using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Container class used for preserving styles of the TreeView nodes that were lost
	/// after refresh of the underlying treeview.
	/// </summary>
	public class NodeStyleContainer
	{

		/// <summary>
		/// The node reference pairs each saved style with the node it belongs to; the colour and
		/// font fields hold its look from before the refresh.
		/// </summary>
		public System.Windows.Forms.TreeNode Node;
		public System.Drawing.Color ForeColor;
		public System.Drawing.Color BackColor;
		public System.Drawing.Font Font;
	}

}
