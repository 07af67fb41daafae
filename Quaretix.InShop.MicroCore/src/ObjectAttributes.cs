/*
 * Stores trees of attribute records in binary streams and reads them back. An ObjectAttributes
 * node holds one BaseAttributes plus named child nodes. An ObjectAttributesList holds an ordered
 * list of nodes instead, and entries may be null. SaveToCache writes a node and recurses into its
 * children or items, and LoadFromStream reads them back in the same order. A flag written before
 * each child tells the loader whether to build a plain node or a list. A list can also be saved
 * with a side stream of item offsets, so a range of items can be read without parsing the items
 * before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaretix.InShop.Misc.Cache;
using System.Runtime.Serialization.Formatters.Binary;

namespace Quaretix.InShop.MicroCore
{
    public class ObjectAttributes
    {
        #region Privatni promenne

        private BaseAttributes _thisAttrs;

        /// <summary>
        /// Keys must be unique: Add and LoadFromStream both use Dictionary.Add, which throws
        /// ArgumentException on a repeated key.
        /// </summary>
        public Dictionary<String, ObjectAttributes> children;
        #endregion

        #region Konstruktory

        public ObjectAttributes()
        {
            children = new Dictionary<String, ObjectAttributes>();
        }

        public ObjectAttributes(BaseAttributes thisAttrs)
            : this()		
        {
            _thisAttrs = thisAttrs;
        }

        #endregion
        #region Verejne vlastnosti

        public BaseAttributes Attributes
        {
            get
            {
                return _thisAttrs;
            }
        }

        #endregion
        #region Verejne metody

        /// <summary>
        /// Prida vlastnost tridy
        /// </summary>
        public void Add(string key, ObjectAttributes child)
        {
            children.Add(key,child);
        }

        /// <summary>
        /// Vlastni ukladani do cache
        /// </summary>
        /// <param name="stream">Proud</param>
        /// <exception cref='Exception'/>
        public virtual void SaveToCache(Stream stream)
        {
            // The writer is never disposed. Disposing a BinaryWriter closes its stream, and the
            // recursive child calls and the caller still write to that stream.
            BinaryWriter write = new BinaryWriter(stream);
            BinaryFormatter BinFormatter = new BinaryFormatter();
            // Node layout: the BinaryFormatter graph of the attributes, an Int32 child count, then
            // for each child its key as a length-prefixed string, a bool that is true for
            // ObjectAttributesList, and the child's own data.
            BinFormatter.Serialize(stream, _thisAttrs);
            write.Write(children.Count);
            foreach (string key in children.Keys)
            {
                write.Write(key);
                ObjectAttributes child = children[key];
                // When this flag is true, LoadFromStream creates an ObjectAttributesList, whose
                // override reads the list layout instead of the node layout.
                if (child is ObjectAttributesList) write.Write(true);
                else write.Write(false);
                child.SaveToCache(stream);
            }

        }

        /// <summary>
        /// Nacti data z cache
        /// </summary>
        /// <param name="stream">Proud</param>
        public void LoadFromCache(Stream stream)
        {
            BinaryReader read = new BinaryReader(stream);
            LoadFromStream(read, stream);
        }

        /// <summary>
        /// Nacte atributy a jejich potomky z proudu
        /// </summary>
        /// <param name="reader">Cteni z proudu</param>
        /// <param name="stream">Proud</param>
        /// <exception cref='Exception' />
        public virtual void LoadFromStream(BinaryReader reader, Stream stream)
        {
            BinaryFormatter BinFormatter = new BinaryFormatter();
            // The as-cast yields null if the stream holds an object of another type, so Attributes
            // can be null after loading.
            _thisAttrs = BinFormatter.Deserialize(stream) as BaseAttributes;

            int childCount = reader.ReadInt32();
            for (int i = 0; i < childCount; i++)
            {
                string key = reader.ReadString();
                bool isList = reader.ReadBoolean();
                ObjectAttributes child;
                // Children are added to the existing dictionary, so loading into a node that
                // already has children throws on the first repeated key.
                if (!isList) child = new ObjectAttributes();
                else child = new ObjectAttributesList();
                child.LoadFromStream(reader, stream);
                children.Add(key, child);
            }
        }

        #endregion
    }
            
    public class ObjectAttributesList : ObjectAttributes, IDiscCacheItem
    {
        #region Privatni promenne

        /// <summary>
        /// Items may be null. Both save paths write a bool before each entry, so null slots survive
        /// a round trip.
        /// </summary>
        private List<ObjectAttributes> _items = new List<ObjectAttributes>();

        private DateTime _dateLoadedFromDB;

        private bool _readAll;
        #endregion
        #region Konstruktory

        public ObjectAttributesList ()
        {
        }

        #endregion
        #region Verejne vlastnosti

        public DateTime DataLoadedFromDBTime
        {
            get
            {
                return _dateLoadedFromDB;
            }

            set
            {
                _dateLoadedFromDB = value;
            }
        }

        /// <summary>
        /// Pridej ObjectAttributes na koneci
        /// </summary>
        /// <param name="item">Polozka</param>
        public void Add(ObjectAttributes item) {
            _items.Add(item);
        }

        /// <summary>
        /// Pocet polozek
        /// </summary>
        public int Count
        {
            get
            {
                return _items.Count;
            }
        }

        /// <summary>
        /// Polozka na danem indexu
        /// </summary>
        public ObjectAttributes this[int index]
        {
            get
            {
                return _items[index];
            }
        }

        #endregion

        #region Konstruktory nacitajici z proudu

        public ObjectAttributesList(Stream stream)			
        {
            BinaryReader read = new BinaryReader(stream);
            this.LoadFromStream(read, stream);
        }

        /// <summary>
        /// The data stream must be positioned at the start of a list written by SaveToCache(stream,
        /// indexStream), and indexStream must hold that call's offsets. Both streams must support
        /// seeking, because their Position is assigned.
        /// </summary>
        public ObjectAttributesList(Stream stream, Stream indexStream, int fromIndex, int itemsCount)
        {
            BinaryReader read = new BinaryReader(stream);
            int count = read.ReadInt32();
            ReadAll = read.ReadBoolean();
            BinaryReader indexRead = new BinaryReader(indexStream);
            if (fromIndex >= count)
            {
                // Nothing in the range is stored; the list keeps its stored length, all null.
                for (int i = 0; i < count; i++) Add(null);
                return;
            }
            // Each index entry is a 4-byte Int32 data offset, so entry i starts at i * 4. Example:
            // with count 10, fromIndex 3 and itemsCount 4, the index is read at byte 12 and the
            // data stream jumps to item 3. The constructor adds three leading nulls and reads
            // items 3 to 6, leaving Count at 7.
            indexStream.Position =  fromIndex * 4;
            stream.Position = indexRead.ReadInt32();
            for (int i = 0; i < fromIndex; i++)
            {
                Add(null);
            }
            for (int i = fromIndex; i < Math.Min(fromIndex + itemsCount, count); i++)
            {
                bool notNull = read.ReadBoolean();
                if (notNull)
                {
                    ObjectAttributes child = new ObjectAttributes();
                    child.LoadFromCache(stream);
                    Add(child);
                }
                else Add(null);
            }
        }
        #endregion

        #region Verejne metody

        public void SaveToCache(Stream stream, Stream indexStream)
        {
            BinaryWriter write = new BinaryWriter(stream);
            BinaryWriter indexWrite = new BinaryWriter(indexStream);
            write.Write(Count);
            write.Write(ReadAll);

            // do Indexstream pro kazdy jeden atribut zapisu jeho pozici v datovem stream, vyhnu se tak nacitani v provez chybejicich atributu
            for (int i = 0; i < Count; i++)
            {
                if (indexWrite != null) indexWrite.Write((int)stream.Position);
                bool notNull = this[i] != null;
                write.Write(notNull);
                if (notNull) { ObjectAttributes attr = this[i]; attr.SaveToCache(stream); }
            }
        }

        public override void SaveToCache(Stream stream)
        {
            BinaryWriter write = new BinaryWriter(stream);
            // Unlike the base version, this override writes neither the list's own attributes nor
            // its named children. It writes only the count, the ReadAll flag and the items.
            write.Write(Count);
            write.Write(ReadAll);
            for (int i = 0; i < Count; i++)
            {
                bool notNull = this[i] != null;
                write.Write(notNull);
                if (notNull) { ObjectAttributes attr = this[i]; attr.SaveToCache(stream); }
            }

        }

        public override void LoadFromStream(BinaryReader reader, Stream stream)
        {
            int count = reader.ReadInt32();
            ReadAll = reader.ReadBoolean();
            for (int i = 0; i < count; i++)
            {
                bool notNull = reader.ReadBoolean();
                if (notNull)
                {
                    // Every non-null item is rebuilt as a plain ObjectAttributes node.
                    ObjectAttributes attr = new ObjectAttributes();
                    attr.LoadFromStream(reader, stream);
                    Add(attr);
                }
                else Add(null);
            }
        }


        #endregion

        #region IDiscCacheItem Members


        /// <summary>
        /// The copy has no items and ReadAll stays false; only its load time is set, from
        /// dateInserted.
        /// </summary>
        public object CreateEmptyCopy(DateTime dateInserted)
        {
            ObjectAttributesList item = new ObjectAttributesList();
            item.DataLoadedFromDBTime = dateInserted;
            return item;
        }

        public bool SaveToMemoryAllowed()
        {
            return _items.Count == 0;
        }

        #endregion
        #region Vlastní metody

        /// <summary>
        /// Both list layouts store ReadAll right after the count, and every list loading path
        /// restores it.
        /// </summary>
        public bool ReadAll
        {
            get { return _readAll; }
            set { _readAll = value; }
        }
        #endregion
    }

}
