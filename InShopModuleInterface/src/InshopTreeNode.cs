/*
 * Tree node holding any data object, an optional key, a parent link and a child collection created
 * on demand. When TreeContainer is not set directly, it is found by walking Parent links upward.
 * InshopTreeNodeCollection.AddAt sets Parent and TreeContainer for an inserted node and its whole
 * subtree.
 */
namespace Quaretix.InShop.Modules
{
  [System.Serializable]
    public class InshopTreeNode 
    {
    #region Promenne pro tridu InshopTreeNode

      private InshopTreeNodeCollection nodesCollection;
      private InshopTreeContainer treeContainer;
      private string _key; //volitelny unikatni identifikator
      private object nodeData;          
      private InshopTreeNode parent = null;

      #endregion
     
    #region KONSTRUKTOR a DESTRUKTOR
      /// <summary>
      /// (Konstruktor InshopTreeNode())
      /// </summary>
      public InshopTreeNode()
      {
      }

      /// <summary>
      /// (Konstruktor InshopTreeNode())
      /// </summary>
      public InshopTreeNode( object Data )
      {
         this.Data = Data ;
      }

      /// <summary>
      /// (Konstruktor InshopTreeNode())
      /// </summary>
      public InshopTreeNode( object Data, string key )
      {
          this.Data = Data;
          // Nothing here checks the key for uniqueness; InshopTreeContainer.FindNode returns the
          // first node found with it.
          this.key = key; 
      }

    #endregion
    #region Metody pro tridu InshopTreeNode
      /// <summary>Predpis metody Data.</summary>
      public object Data
      {
          get { return nodeData; }
          set { nodeData = value;  }
      }

      /// <summary>Predpis metody key.</summary>
      public string key
      {
          get { return _key; }
          set { _key = value; }
      }

      public System.Type GetDataType()
        {
            return nodeData.GetType();
        }

      public InshopTreeNodeCollection Nodes
      {
          get{  
                  // Created on first access with this node as owner, so reading Nodes never
                  // returns null, even on a leaf.
                  if (nodesCollection == null)
                  nodesCollection = new InshopTreeNodeCollection( this);
                  return nodesCollection;
            }
      }
      public InshopTreeContainer TreeContainer
      {
          get
          {
              // When unset, asks the parent, which may in turn ask its own parent, up to the node
              // that has a container; the container found is then cached in this node.
              if ( treeContainer == null && Parent != null)
                     treeContainer = Parent.TreeContainer;
                return treeContainer ;
          }
          set{ treeContainer = value; }
          }

      public InshopTreeNode Parent
      {
          get{ return parent;}
          set{
                parent = value;
              }
      }
      #endregion
    }
}
