// Stand-in for squishyWARE.WebComponents.squishyTREE (a server-side tree control for ASP.NET), outside
// code that no package registry serves. Only the members the shop's LevelBasicTree tag calls: the tree
// is built on the server (AddNode, Expand, ExpandParent) and written out as nested HTML lists by its
// rendering agent; a collapsed node's children are not written.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace squishyWARE.WebComponents.squishyTREE
{
	/// <summary>How the tree is written: nested bullet lists, or numbered lists showing child counts.</summary>
	public enum TreeOutputStyle { Undefined, Bulleted, Number }

	/// <summary>Writes a tree's visible nodes.</summary>
	public abstract class RenderingAgent
	{
		public abstract void Render(TreeView tree, HtmlTextWriter writer);
	}

	/// <summary>
	/// Writes the visible nodes as nested &lt;ul&gt; (&lt;ol&gt; for TreeOutputStyle.Number) lists, one
	/// &lt;li&gt; per node with its image, its link (a plain span when the link is disabled) and its
	/// open children. ShowClasses adds the node's state classes to the item.
	/// </summary>
	public class StandardRenderingAgent : RenderingAgent
	{
		private bool _showClasses = false;
		public bool ShowClasses
		{
			get { return _showClasses; }
			set { _showClasses = value; }
		}

		public override void Render(TreeView tree, HtmlTextWriter writer)
		{
			RenderNodes(tree, tree.Nodes, 0, writer);
		}

		private void RenderNodes(TreeView tree, List<TreeNode> nodes, int depth, HtmlTextWriter writer)
		{
			if (nodes.Count == 0) return;
			string list = tree.TreeOutputStyle == TreeOutputStyle.Number ? "ol" : "ul";
			writer.Write("<" + list + ">");
			foreach (TreeNode node in nodes)
			{
				writer.Write("<li");
				string cls = GetClass(node);
				if (cls.Length > 0) writer.Write(" class=\"" + HttpUtility.HtmlAttributeEncode(cls) + "\"");
				writer.Write(">");

				string image = node.HasSubNodes ? (node.IsExpanded ? tree.ExpandedImage : tree.CollapsedImage) : tree.NonFolderImage;
				if (!string.IsNullOrEmpty(image))
					writer.Write("<img src=\"" + HttpUtility.HtmlAttributeEncode(image) + "\" alt=\"\" />");

				string text = HttpUtility.HtmlEncode(node.Text);
				if (node.LinkDisabled || string.IsNullOrEmpty(node.Key))
					writer.Write("<span>" + text + "</span>");
				else
					writer.Write("<a href=\"" + string.Format(tree.NavigateUrlMask, node.Key) + "\">" + text + "</a>");

				if (tree.TreeOutputStyle == TreeOutputStyle.Number && tree.ShowChildLevelsCount)
					writer.Write(" (" + node.ChildLevelsCount + ")");

				// children are written when the node is open and the tree's depth allows them
				if (node.IsExpanded && (tree.LevelDepth <= 0 || depth + 1 < tree.LevelDepth))
					RenderNodes(tree, node.Nodes, depth + 1, writer);
				writer.Write("</li>");
			}
			writer.Write("</" + list + ">");
		}

		private string GetClass(TreeNode node)
		{
			List<string> classes = new List<string>();
			if (!string.IsNullOrEmpty(node.Class)) classes.Add(node.Class);
			if (_showClasses)
			{
				if (node.IsSelected) classes.Add("selected");
				if (node.IsParentOfSelected) classes.Add("parentOfSelected");
				classes.Add(node.HasSubNodes ? (node.IsExpanded ? "expanded" : "collapsed") : "leaf");
			}
			return string.Join(" ", classes.ToArray());
		}
	}

	/// <summary>One node: its text, its key (the link, put into the tree's NavigateUrlMask) and its children.</summary>
	public class TreeNode
	{
		private readonly List<TreeNode> _nodes = new List<TreeNode>();

		public TreeNode(TreeView tree, TreeNode parent, string text, string key)
		{
			Tree = tree;
			Parent = parent;
			Text = text;
			Key = key;
		}

		public TreeView Tree { get; private set; }
		public TreeNode Parent { get; private set; }
		public List<TreeNode> Nodes { get { return _nodes; } }
		public string Text { get; set; }
		public string Key { get; set; }
		public string Class { get; set; }
		public bool LinkDisabled { get; set; }
		public bool IsExpanded { get; set; }
		public bool IsSelected { get; set; }
		public bool IsParentOfSelected { get; set; }
		/// <summary>Set when the node has children that were not added to the tree.</summary>
		public bool HasChildren { get; set; }
		public int ChildLevelsCount { get; set; }
		public int IDLevel { get; set; }
		public int IDParentLevel { get; set; }

		internal bool HasSubNodes { get { return _nodes.Count > 0 || HasChildren; } }

		public TreeNode AddNode(string text, string key)
		{
			TreeNode node = new TreeNode(Tree, this, text, key);
			_nodes.Add(node);
			return node;
		}

		/// <summary>Opens this node and its descendants down to <paramref name="levels"/> levels (0 leaves it closed).</summary>
		public void Expand(int levels)
		{
			if (levels <= 0) return;
			IsExpanded = true;
			foreach (TreeNode node in _nodes)
				node.Expand(levels - 1);
		}

		/// <summary>Opens every ancestor of this node.</summary>
		public void ExpandParent()
		{
			for (TreeNode p = Parent; p != null; p = p.Parent)
				p.IsExpanded = true;
		}

		internal void ExpandAll()
		{
			IsExpanded = true;
			foreach (TreeNode node in _nodes)
				node.ExpandAll();
		}
	}

	/// <summary>
	/// The tree control: root nodes, the images and link mask, and the settings whose "not set" state
	/// callers test (GetSelectedItemLinkDisabled, GetShowChildLevelsCount return null until set).
	/// </summary>
	public class TreeView : WebControl, INamingContainer
	{
		private readonly List<TreeNode> _nodes = new List<TreeNode>();
		protected RenderingAgent renderingAgent = new StandardRenderingAgent();

		private bool? _selectedItemLinkDisabled = null;
		private bool? _showChildLevelsCount = null;
		private string _collapsedImage = string.Empty;
		private string _expandedImage = string.Empty;
		private string _nonFolderImage = string.Empty;

		public TreeView()
			: base(HtmlTextWriterTag.Div)
		{
			NavigateUrlMask = "{0}";
			WindowsLafImageBase = string.Empty;
			TreeOutputStyle = TreeOutputStyle.Undefined;
		}

		public List<TreeNode> Nodes { get { return _nodes; } }

		/// <summary>Number of node levels written (root nodes are the first); 0 writes every open level.</summary>
		public int LevelDepth { get; set; }
		public TreeOutputStyle TreeOutputStyle { get; set; }
		/// <summary>Format of a node's link; {0} is the node's key.</summary>
		public string NavigateUrlMask { get; set; }
		/// <summary>Folder of the look-and-feel images.</summary>
		public string WindowsLafImageBase { get; set; }
		public TreeNode SelectedNode { get; set; }

		public virtual string CollapsedImage
		{
			get { return _collapsedImage; }
			set { _collapsedImage = value ?? string.Empty; }
		}

		public virtual string ExpandedImage
		{
			get { return _expandedImage; }
			set { _expandedImage = value ?? string.Empty; }
		}

		public virtual string NonFolderImage
		{
			get { return _nonFolderImage; }
			set { _nonFolderImage = value ?? string.Empty; }
		}

		public bool SelectedItemLinkDisabled
		{
			get { return _selectedItemLinkDisabled ?? false; }
			set { _selectedItemLinkDisabled = value; }
		}

		public bool ShowChildLevelsCount
		{
			get { return _showChildLevelsCount ?? false; }
			set { _showChildLevelsCount = value; }
		}

		public bool? GetSelectedItemLinkDisabled() { return _selectedItemLinkDisabled; }
		public bool? GetShowChildLevelsCount() { return _showChildLevelsCount; }

		public TreeNode AddNode(string text, string key)
		{
			TreeNode node = new TreeNode(this, null, text, key);
			_nodes.Add(node);
			return node;
		}

		public void ExpandAll()
		{
			foreach (TreeNode node in _nodes)
				node.ExpandAll();
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			renderingAgent.Render(this, writer);
		}
	}
}
