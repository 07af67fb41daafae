/*
 * Child list of one InshopTreeNode, backed by an ArrayList that is created only when first needed;
 * until then Count is 0, the indexer returns null and IndexOf returns -1. AddAt links the inserted
 * node and its whole subtree to the owning node and its container. Clear and Remove both work
 * through RemoveAt.
 */
using System;
using System.Collections;

namespace Quaretix.InShop.Modules
{
 [System.Serializable]
    public class InshopTreeNodeCollection : ICollection , IEnumerable 
    {
    #region Promenne pro tridu InshopTreeNodeCollection

      private InshopTreeNode parent ;
      private ArrayList nodes;
      int level;
      #endregion 
    #region KONSTRUKTOR a DESTRUKTOR

      /// <summary>
      /// ( Konstruktor InshopTreeNodeCollection() )
      /// </summary>
      public InshopTreeNodeCollection( InshopTreeNode parent )
      {
         this.parent = parent ;
      }

      #endregion
      #region Metody pro tridu InshopTreeNodeCollection
      internal int Level
      {
         get{
            return level ;
            }
         set{
            level = value ;
            }
      }

      public int Count
      {
         get{
            if ( nodes != null )
               return nodes.Count;
            else
               return 0;
            }
      }

      public bool IsReadOnly
      {
         get{
            return false;
            }
      }

      public object SyncRoot
      {
         get{
            return this;
            }
      }

      public bool IsSynchronized
      {
         get{
            return false;
            }
      }

      public InshopTreeNode this[int index]
      {
         get{
            if ( nodes != null )
               return (InshopTreeNode)nodes[index];
            else
               return null;
            }
      }


      public void Add( InshopTreeNode node )
      {
         if ( nodes == null )
            nodes = new ArrayList();
         nodes.Add( node );
      }

      public void AddAt( int index , InshopTreeNode node )
      {
         if ( nodes == null )
            nodes = new ArrayList();
         nodes.Insert( index, node );
         // Sets Parent and TreeContainer on the inserted node, then recurses so every descendant
         // gets its own parent and the same container.
         RebuildTree( node );
      }

      public void Clear()
      {
         if ( nodes != null )
            while( nodes.Count > 0 )
            {
               // Always removes the first element until none are left, so indices never shift
               // under the loop.
               RemoveAt( 0 );

            }

      }

      public void CopyTo( Array array , int index )
      {
         System.Collections.IEnumerator enumerator = GetEnumerator();
         while( enumerator.MoveNext() )
            array.SetValue( enumerator.Current , index++ );    
      }

      public System.Collections.IEnumerator GetEnumerator()
      {
         // Creating the empty list here lets foreach run over a collection that never had a node
         // added.
         if ( nodes == null )
         {
            nodes = new ArrayList();
         }
         return nodes.GetEnumerator( 0, Count );
      }

      public int IndexOf( InshopTreeNode node )
      {
         if(  node == null || nodes == null )
            return -1;
         else
            return nodes.IndexOf( node,0 ,Count );
      }


      public void Remove( InshopTreeNode node )
      {
         int index = IndexOf( node );
         if(  index >= 0 )
            RemoveAt( index );
      }

      public void RemoveAt( int index )
      {
         InshopTreeNode node = this[index];
         // A null node comes back only when no list exists yet, and the call then does nothing;
         // once a list exists, an out-of-range index throws from the ArrayList.
         if ( node != null )
         {
            nodes.RemoveAt( index );
         }
      }

      private void RebuildTree( InshopTreeNode n )
      {
         n.Parent = parent ;
         n.TreeContainer = parent.TreeContainer ;
         // Each child is rebuilt through n.Nodes, whose owner is n, so the child's Parent becomes
         // n and its TreeContainer comes from n, which was set just above.
         for(int i= 0 ; i< n.Nodes.Count ; i++ )
         {
            n.Nodes.RebuildTree( n.Nodes[i] );
         }
      }

      #endregion

    }
}
