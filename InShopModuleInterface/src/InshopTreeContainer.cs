/*
 * Owns a tree of InshopTreeNode objects under a root node whose TreeContainer points back here, so
 * nodes linked below it through Parent can reach this container. FindNode searches only the root's
 * descendants, depth-first, checking each node before its children, and returns the first node
 * whose key equals the given one, or null.
 */
using System;
namespace Quaretix.InShop.Modules
{
 [System.Serializable]
    public class InshopTreeContainer
    {
    #region Promenne pro tridu InshopTreeContainer

	private InshopTreeNode root;

    #endregion
    #region KONSTRUKTOR a DESTRUKTOR

	public InshopTreeContainer()
	{
	    root = new InshopTreeNode();
	    root.TreeContainer = this ;
	    }

    #endregion
    #region Metody pro tridu InshopTreeContainer
	public InshopTreeNode Root
	{ 
	    get{ return root; }
	}

	public InshopTreeNodeCollection Nodes
	{
		get{ return root.Nodes ;}
	}

	public InshopTreeNode FindNode( string key )
	{
		return DoRecursion( root.Nodes , key );
	}


	private InshopTreeNode DoRecursion( InshopTreeNodeCollection t , string key)
	{
		InshopTreeNode resNode = null;
		foreach( InshopTreeNode node in t )
		{
			if ( node.key == key )
			{
				return node ;
			}
			if ( node.Nodes.Count > 0 ) resNode = DoRecursion( node.Nodes, key );
			if ( resNode != null ) return resNode;
		}
		return resNode;
	}

    #endregion

    }
}
