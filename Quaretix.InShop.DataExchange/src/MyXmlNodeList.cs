/*
 * Presents a store of XML fragments, kept as strings, as an XmlNodeList. A fragment is parsed into
 * a node only when it is accessed by index or enumeration. Each access parses the string again
 * under a temporary "parent" element owned by _doc, so two reads of the same index give separate
 * node objects, and changes to a returned node are not written back to the store. The list also
 * serves as its own enumerator, keeping the cursor in _currentIndex.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Quaretix.InShop.Modules;
using System.Collections;

namespace Quaretix.InShop.DataExchange
{
    internal class MyXmlNodeList : XmlNodeList, IEnumerator<XmlNode>
    {
        XmlCopyStoreList _items;
        XmlDocument _doc;

        private XmlNode getNode(int index)
        {
            // An index out of range, or a missing item list, gives null rather than throwing.
            if (_items == null || index < 0 || index > _items.Count - 1)
                return null;
            else
            {
                string innerXml = _items.getString(index);
                if (innerXml != null)
                {
                    XmlNode node = _doc.CreateElement("parent");
                    node.InnerXml = innerXml;
                    // The fragment's first element is returned, so text or comments placed before
                    // it are skipped.
                    return GetChildElementNode(node);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the first child that is an XmlElement, or null when there is none.
        /// </summary>
        public static XmlNode GetChildElementNode(XmlNode parentNode)
        {
            foreach (XmlNode node in parentNode.ChildNodes)
            {
                if (node is XmlElement)
                    return node;
            }
            return null;
        }

        public MyXmlNodeList(XmlDocument document, XmlCopyStoreList items)
        {
            _doc = document;
            _items = items;
        }

        /// <summary>
        /// -1 means the cursor is before the first item, so reading Current before MoveNext returns
        /// null.
        /// </summary>
        int _currentIndex = -1;

        #region XmlNodeList Members

        /// <summary>
        /// The list is its own enumerator, so enumerations share one cursor; the cursor is
        /// reset here.
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            _currentIndex = -1;
            return this;
        }

        public override int Count
        {
            get { return _items != null ? _items.Count : 0; }
        }

        #endregion

        #region IEnumerator<XmlNode> Members

        XmlNode IEnumerator<XmlNode>.Current
        {
            get { return getNode(_currentIndex); }
        }

        #endregion

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            _currentIndex = -1;
        }

        #endregion

        #region IEnumerator Members

        object System.Collections.IEnumerator.Current
        {
            get { return getNode(_currentIndex); }
        }

        bool System.Collections.IEnumerator.MoveNext()
        {
            // Calling MoveNext when _items is null throws here, while Count returns 0.
            if (_currentIndex < _items.Count - 1)
            {
                _currentIndex++;
                return true;
            }
            return false;
        }

        void System.Collections.IEnumerator.Reset()
        {
            _currentIndex = -1;
        }

        #endregion

        public override XmlNode Item(int index)
        {
            return getNode(index);
        }
    }
}
