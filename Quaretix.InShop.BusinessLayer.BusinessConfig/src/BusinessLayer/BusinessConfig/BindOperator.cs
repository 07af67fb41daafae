using System;
using System.Xml;
using System.Text;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Node of the WHERE tree of a stored procedure query: joins its children (WhereConstraint
    /// or nested BindOperator) with one operator, e.g. AND.
    /// </summary>
    public class BindOperator : ITreeNode
    {
        protected BindOperator _Parent;
        private String _Operator = "AND";
        private List<ITreeNode> _ChildItems = new List<ITreeNode>();

        public BindOperator()
        {
        }

        public BindOperator(BindOperator Parent)
        {
            _Parent = Parent;
        }

        /// <summary>
        /// CTOR pro prehrani ze souboru (element BINDOPERATOR)
        /// </summary>
        public BindOperator(XmlNode Node)
            : this(null, Node)
        {
        }

        /// <summary>
        /// Reads the operator from the attributes. Child elements named BINDOPERATOR become nested
        /// operators, other elements become WhereConstraint; a CHILDITEMS wrapper (as the save
        /// writes it) is read through.
        /// </summary>
        public BindOperator(BindOperator Parent, XmlNode Node)
        {
            _Parent = Parent;
            BusinessLayerConfig.LoadAttributesFromNode(this, Node);
            LoadChildItems(Node);
        }

        private void LoadChildItems(XmlNode Node)
        {
            foreach (XmlNode n in Node.ChildNodes)
            {
                if (n.NodeType != XmlNodeType.Element) continue;

                if (String.Compare(n.Name, "CHILDITEMS", true) == 0)
                    LoadChildItems(n);
                else if (String.Compare(n.Name, "BINDOPERATOR", true) == 0)
                    _ChildItems.Add(new BindOperator(this, n));
                else
                    _ChildItems.Add(new WhereConstraint(this, n));
            }
        }

        public String Operator
        {
            get { return _Operator; }
            set { _Operator = value; }
        }

        public List<ITreeNode> ChildItems
        {
            get { return _ChildItems; }
        }

        public String GetLabel()
        {
            return Operator;
        }

        /// <summary>
        /// "(a AND b)"; no children gives an empty string.
        /// </summary>
        public String ToStoreProcSql()
        {
            StringBuilder SB = new StringBuilder();
            foreach (ITreeNode node in _ChildItems)
            {
                if (SB.Length > 0) SB.Append(" " + Operator + " ");
                SB.Append(node.ToStoreProcSql());
            }
            if (SB.Length > 0)
            {
                SB.Insert(0, "(");
                SB.Append(")");
            }
            return SB.ToString();
        }
    }
}
