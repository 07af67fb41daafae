/*
 * Collects the records of an import XmlDocument into BaseObjectInfo entries keyed by their
 * UniqueID attribute. ReadObjectInfo picks a reading path by the document's runtime type. Both
 * paths skip comment nodes and ignore records without a UniqueID. They fold repeated IDs into the
 * first record with that ID and raise OnReadIdentities as the count passes each thousand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Veškeré objekty z XmlDocumentu
    /// </summary>
    public class AllItemsReaderForImport : AllItemsReader, IImportItems
    {
        /// <summary>
        /// The document to read; the derived class assigns it directly instead of going through the
        /// public constructor.
        /// </summary>
        protected XmlDocument _document;

        /// <summary>
        /// Holds each distinct UniqueID once, in the order it is first seen; the same objects are
        /// the values in _IDs.
        /// </summary>
        protected List<BaseObjectInfo> _ObjectInfos = new List<BaseObjectInfo>();
        /// <summary>
        /// Maps the UniqueID string to its info object so that a repeated ID is found without
        /// scanning the list.
        /// </summary>
        protected Hashtable _IDs = new Hashtable();

        public List<BaseObjectInfo> BaseObjectInfos
        {
            get { return _ObjectInfos; }
        }

        public Hashtable IDs
        {
            get { return _IDs; }
        }

        public AllItemsReaderForImport(int ISObjectType, BusinessCore inBusinessCore, XmlDocument document,
               List<DefaultProps> props)
            : base(ISObjectType, inBusinessCore, props)
        {
            _document = document;
        }

        /// <summary>
        /// Leaves every field unset for a derived class to fill in, as BindItemsReaderForImport
        /// does.
        /// </summary>
        protected AllItemsReaderForImport()
        {
        }

        public void ReadObjectInfo()
        {
            if (_document is XmlDocumentHolder)
                ReadObjectInfo((XmlDocumentHolder)_document);
            else
                ReadObjectInfo(_document);
        }

        /// <summary>
        /// Kept as a plain delegate so the readers can test it for null and invoke it directly.
        /// </summary>
        private ReadIdentities _OnReadIdentities;

        public event ReadIdentities OnReadIdentities
        {
            add { _OnReadIdentities = (ReadIdentities)Delegate.Combine(_OnReadIdentities, value); }
            remove { _OnReadIdentities = (ReadIdentities)Delegate.Remove(_OnReadIdentities, value); }
        }

        private void ReadObjectInfo(XmlDocumentHolder document)
        {
            // nd counts only non-comment records and drives progress. ind counts every node,
            // comments included, so it is the record's index in RecordNodes that is passed to
            // BaseXmlObjectInfo.
            int nd = 0, ind = -1;
            String extID;
            BaseXmlObjectInfo bn;
            BaseObjectInfo bi;

            foreach (XmlNode r in document.RecordNodes)
            {
                ind++;
                if (r.NodeType == XmlNodeType.Comment)
                    continue;
                nd++;

                extID = StaticFunctions.GetAttributeValue(r, "UniqueID", String.Empty);

                if (extID != String.Empty)
                {
                    bn = new BaseXmlObjectInfo(document, ind);
                    bn.ExternalID = extID;
                    bn.Version = (int)StaticFunctions.GetAttributeValue(r, "VersionID", typeof(int), 0);

                    if (!_IDs.ContainsKey(bn.ExternalID))
                    {
                        _IDs.Add(bn.ExternalID, bn);
                        _ObjectInfos.Add(bn);
                    }
                    else
                    {
                        // A repeated UniqueID adds no new entry. The later record's children are
                        // deep-cloned onto the first record's node, and its VersionID is
                        // discarded.
                        bi = _IDs[bn.ExternalID] as BaseObjectInfo;

                        foreach (XmlNode cn in r.ChildNodes)
                        {
                            XmlNode cnclone = cn.CloneNode(true);
                            bi.Node.AppendChild(cnclone);
                        }
                    }

                    // Fires only when the record at that count carries a UniqueID; for example, if
                    // record 1000 has none, no notice is raised for 1000.
                    if (nd % 1000 == 0)
                        if (_OnReadIdentities != null)
                            _OnReadIdentities(nd);
                }
            }
        }

        private void ReadObjectInfo(XmlDocument document)
        {
            BaseObjectInfo bn;

            int nd = 0;
            string extID;
            BaseObjectInfo bi;

            // Each direct child of the root is one record, so the document needs a root element.
            foreach (XmlNode r in document.DocumentElement.ChildNodes)
            {
                if (r.NodeType == XmlNodeType.Comment)
                    continue;

                nd++;

                extID = StaticFunctions.GetAttributeValue(r, "UniqueID", string.Empty);

                if (extID != string.Empty)
                {
                    bn = new BaseObjectInfo();
                    bn.ExternalID = extID;
                    bn.Version = (int)StaticFunctions.GetAttributeValue(r, "VersionID", typeof(int), 0);

                    if (!_IDs.ContainsKey(bn.ExternalID))
                    {
                        _IDs.Add(bn.ExternalID, bn);
                        _ObjectInfos.Add(bn);
                        // The info keeps the live record node, so children merged from later
                        // duplicates are appended into the input document itself.
                        bn.Node = r;
                    }
                    else
                    {
                        bi = _IDs[bn.ExternalID] as BaseObjectInfo;

                        foreach (XmlNode cn in r.ChildNodes)
                        {
                            XmlNode cnclone = cn.CloneNode(true);
                            bi.Node.AppendChild(cnclone);
                        }
                    }

                    if (nd % 1000 == 0)
                        if (_OnReadIdentities != null)
                            _OnReadIdentities(nd);
                }
            }
        }
        
    }
}
