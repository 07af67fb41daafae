/*
 * Holds rows as BaseData items in an ArrayList, together with a column-name-to-index mapping, the
 * query text, a ReadAll flag, a maximum level and a load time. It can be persisted in two ways.
 * The first is .NET serialization, through GetObjectData and the matching constructor. The second
 * is a binary disc-cache format: SaveToCache writes it, and the two stream constructors read it
 * back field by field in the same order. An index stream records where each row starts, so a later
 * load can seek to a block of rows and leave the other slots null.
 */
using System;
using System.Collections;
using System.Text;

using Quaretix.InShop.Misc.Cache;

namespace Quaretix.InShop.MicroCore
{
	[ Serializable() ]
	public class DataList : ArrayList , IDiscCacheItem, System.Runtime.Serialization.ISerializable
	{

       /// <summary>
       /// Written and read by the disc cache and copied by CreateEmptyCopy, but not stored by
       /// GetObjectData.
       /// </summary>
       private int _MaxLevel;
       private string _UsedQuery;
       /// <summary>
       /// The disc cache writes this value after every row, and the stream constructors rebuild it
       /// from those values; GetObjectData does not store it.
       /// </summary>
       private DateTime _DataLoadedFromDBTime;

       public int MaxLevel 
       {
           get {return _MaxLevel;} 
           set {_MaxLevel = value;}
       }

       /// <summary>
       /// Maps a column name to that column's index in each row's Data list. The setter accepts any
       /// Hashtable, while the deserializing constructors add entries straight to the backing
       /// field.
       /// </summary>
       public Hashtable ColumnMapping
       {
           get {return _ColumnMapping;}
           set {_ColumnMapping = value;}

       }

       public bool ReadAll 
       {
           get {return _ReadAll;} 
           set {_ReadAll = value;}
       }

       public string UsedQuery 
       {
           get 
           {
               return _UsedQuery;
           }
           set
           {
               _UsedQuery = value;
           }
       }

       /// <summary>
       /// Replaces the mapping with a new Hashtable instead of emptying it, so a table obtained
       /// earlier from ColumnMapping keeps its entries. UsedQuery, MaxLevel, IDLanguage and the
       /// load time are kept.
       /// </summary>
       public override void Clear()
       {
           base.Clear();
           _ColumnMapping = new Hashtable();
           _ReadAll = false;
       }

       public DateTime DataLoadedFromDBTime
       {
           get {return _DataLoadedFromDBTime;}
           set {_DataLoadedFromDBTime = value;}
       }

       /// <summary>
       /// The initialiser runs before every constructor body, so the deserializing constructors can
       /// add mapping entries without creating the table first.
       /// </summary>
       private Hashtable _ColumnMapping = new Hashtable();
       private bool _ReadAll = false;
       
       /// <summary>
       /// Neither persistence format stores this value, so a restored list always has -1.
       /// </summary>
       public int IDLanguage = -1;
      

		public DataList()
			: base()
		{
		}


        /// <summary>
        /// Rebuilds a list from the entries GetObjectData wrote. Each slot gets a BaseData with one
        /// value per mapped column. A missing Value_i_j entry makes GetValue throw; the catch
        /// swallows it and leaves that value null. So a row that was null when saved comes back as
        /// a row of nulls, and values beyond the mapping's column count are dropped.
        /// </summary>
        public DataList(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt)
        {
           
            //Get the count.
            int iCount = (int)info.GetValue("Count", typeof(int));

            bool iReadAll = (bool)info.GetValue("ReadAll", typeof(bool));

            UsedQuery = (string)info.GetValue("UsedQuery", typeof(string));
            AddRange(new BaseData[iCount]);

            //Now read the member data.
            string cols = (string)info.GetValue("ColumnMapping", typeof(string));
            string colsv = (string)info.GetValue("ColumnMappingValues", typeof(string));

            char[] seps = new char[] { ';' };

            // Keys and values were appended in the same order, so position i pairs them. For
            // example, "Name;Price;" and "0;1;" give Name to 0 and Price to 1. RemoveEmptyEntries
            // drops the empty piece after the last separator.
            string[] colArr = cols.Split(seps, StringSplitOptions.RemoveEmptyEntries);
            string[] colArrV = colsv.Split(seps, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < colArr.Length; ++i)
            {
                ColumnMapping.Add(colArr[i], Convert.ToInt32(colArrV[i]));
            }

            for (int i = 0; i < iCount; ++i)
            {
                BaseData bd = new BaseData(_ColumnMapping.Count);

                for (int j = 0; j < _ColumnMapping.Count; ++j)
                {
                    bd.Data.Add(null);
                    try
                    {
                        object o = info.GetValue("Value_" + i.ToString() + "_" + j.ToString(), typeof(object));
                        if (o != null)
                            bd.Data[j] = o;
                    }
                    catch (Exception)
                    { }
                }
                this[i] = bd;
            }
        }



        #region ISerializable Members

        /// <summary>
        /// Stores ReadAll, Count and UsedQuery, then each value of each non-null row under the key
        /// Value_row_column, then the mapping. Null rows get no Value entries, which is why they
        /// deserialize as rows of nulls.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
           System.Runtime.Serialization.StreamingContext context)
        {

            //Store whether all data has been loaded
            info.AddValue("ReadAll", this._ReadAll);

            //Store the count of objects.
            info.AddValue("Count", this.Count);

            info.AddValue("UsedQuery", this.UsedQuery);

            for (int i = 0; i < Count; ++i)
            {
                if (this[i] != null)
                {
                    BaseData maList = (BaseData)this[i];
                    for (int j = 0; j < maList.Data.Count; ++j)
                        info.AddValue("Value_" + i.ToString() + "_" + j.ToString(), maList.Data[j]);
                }
            }

            StringBuilder cols = new StringBuilder();
            StringBuilder colsv = new StringBuilder();

            // Keys and values are appended in one loop, so the two strings line up entry by entry
            // even though Hashtable order is not fixed.
            foreach (string key in ColumnMapping.Keys)
            {
                cols.Append(key + ";");
                colsv.Append(ColumnMapping[key] + ";");
            }

            info.AddValue("ColumnMapping", cols.ToString());
            info.AddValue("ColumnMappingValues", colsv.ToString());
        }

        #endregion

        #region IDiscCacheItem Members

        /// <summary>
        /// For each row, indexStream receives the Int32 position in stream where that row's
        /// has-data flag starts. The ranged constructor uses these positions to seek straight to a
        /// row.
        /// </summary>
        public void SaveToCache(System.IO.Stream stream, System.IO.Stream indexStream)
        {
            if (stream == null) throw new Exception("Stream instance is null!");

            System.IO.BinaryWriter sw = new System.IO.BinaryWriter(stream);
            System.IO.BinaryWriter indexSW = new System.IO.BinaryWriter(indexStream);

            //Store whether all data has been loaded
            sw.Write(this._ReadAll);
            //Store information about max level of loaded subcategories
            sw.Write(this._MaxLevel);

            //Store the text of the query
            if (this.UsedQuery == null) this.UsedQuery = string.Empty;
            // BinaryWriter rejects a null string, so a null query is first replaced with empty;
            // this also changes the list's own UsedQuery.
            sw.Write(this.UsedQuery);

            //Store the count of objects.
            sw.Write(this.Count);

            // The flag is based on the full mapping, while the count and pairs that follow come
            // from the copy without CONSTRAINT_ keys. The readers read the mapping and the rows
            // only when this flag is true.
            sw.Write(this.ColumnMapping.Count > 0);
            Hashtable MappingToWrite = this.GetColumnMappingConstraintFree(this.ColumnMapping);
            sw.Write(MappingToWrite.Count);
            foreach (string key in MappingToWrite.Keys)
            {
                sw.Write(key);  // Field name
                sw.Write((int)MappingToWrite[key]); // Field index
            }

            for (int i = 0; i < this.Count; ++i)
            {
                // Each index entry is a 4-byte Int32, so the entry for row n sits at byte n*4 of
                // indexStream.
                indexSW.Write((int)stream.Position);
                if (this[i] != null)
                {
                    sw.Write(true);
                    BaseData maList = (BaseData)this[i];

                    WriteDataRow(sw, maList);
                }
                else
                    sw.Write(false);
            }

        }

        /// <summary>
        /// Writes the value count, then for each value a one-byte tag taken from its TypeCode
        /// followed by the value itself, and finally the list's load time as ticks. ReadDataRow
        /// reads these back tag for tag. A null value makes GetType throw, so rows must hold
        /// DBNull.Value instead of null.
        /// </summary>
        private void WriteDataRow(System.IO.BinaryWriter wr, BaseData data)
        {
            wr.Write(data.Data.Count);
            //Store the values in the Array.
            for (int j = 0; j < data.Data.Count; ++j)
            {
                object saveObj = data.Data[j];
                Type objType = saveObj.GetType();
                TypeCode typeCode = Type.GetTypeCode(objType);
                switch (typeCode)
                {
                    // Tag 0 carries no payload and is read back as DBNull.Value. Any type not
                    // listed below, for example Char or Guid, therefore comes back as DBNull.
                    default:
                        wr.Write((byte)0);
                        break;
                    case TypeCode.String:
                        wr.Write((byte)1);
                        wr.Write((string)saveObj);
                        break;
                    case TypeCode.Boolean:
                        wr.Write((byte)2);
                        wr.Write((bool)saveObj);
                        break;
                    case TypeCode.Byte:
                        wr.Write((byte)3);
                        wr.Write(Convert.ToByte(saveObj));
                        break;
                    case TypeCode.Decimal:
                        wr.Write((byte)4);
                        wr.Write((Decimal)saveObj);
                        break;
                    case TypeCode.Double:
                        wr.Write((byte)5);
                        wr.Write((Double)saveObj);
                        break;
                    case TypeCode.Int16:
                        wr.Write((byte)6);
                        wr.Write((Int16)saveObj);
                        break;
                    case TypeCode.Int32:
                        wr.Write((byte)7);
                        wr.Write((Int32)saveObj);
                        break;
                    case TypeCode.Int64:
                        wr.Write((byte)8);
                        wr.Write((Int64)saveObj);
                        break;
                    case TypeCode.Single:
                        wr.Write((byte)9);
                        wr.Write((Single)saveObj);
                        break;
                    case TypeCode.UInt16:
                        wr.Write((byte)10);
                        wr.Write(Convert.ToUInt16(saveObj));
                        break;
                    case TypeCode.UInt32:
                        wr.Write((byte)11);
                        wr.Write(Convert.ToUInt32(saveObj));
                        break;
                    case TypeCode.UInt64:
                        wr.Write((byte)12);
                        wr.Write(Convert.ToUInt64(saveObj));
                        break;
                    // Only the ticks are stored, so the DateTime Kind is lost and the value is
                    // rebuilt as Unspecified.
                    case TypeCode.DateTime:
                        wr.Write((byte)13);
                        wr.Write(((DateTime)saveObj).Ticks);
                        break;
                }

            }
            // The same list-level time is written after every row; no row has a time of its own.
            wr.Write(this.DataLoadedFromDBTime.Ticks);
        }

        /// <summary>
        /// Returns a new Hashtable with the same entries except those whose key starts with
        /// CONSTRAINT_. The passed table is left unchanged. Every key must be a string, or the cast
        /// throws.
        /// </summary>
        private Hashtable GetColumnMappingConstraintFree(Hashtable ColMappings)
        {
            Hashtable newHt = new Hashtable();
            foreach (DictionaryEntry DataEntry in ColMappings)
            {
                if (!((string)DataEntry.Key).StartsWith("CONSTRAINT_"))
                {
                    newHt.Add(DataEntry.Key, DataEntry.Value);
                }
            }
            return newHt;
        }

        //  Constructor
        public DataList(System.IO.Stream stream)
        {
            // Reads a complete cache written by SaveToCache, starting at the stream's current
            // position.
            if (stream == null) throw new Exception("Stream instance is null!");
            System.IO.BinaryReader rd = new System.IO.BinaryReader(stream);
            int itemsCount;
            _ReadAll = rd.ReadBoolean(); // read the ReadAll flag
            _MaxLevel = rd.ReadInt32();
            UsedQuery = rd.ReadString();
            itemsCount = rd.ReadInt32(); // read the count of items
            // Starts at the load time; ReadDataRow can only move it earlier.
            _DataLoadedFromDBTime = DateTime.Now;
            this.AddRange(new BaseData[itemsCount]); // initialize all items of ArrayList
            // When the flag is false, neither the mapping nor any row is read, and the list keeps
            // Count null slots.
            if (rd.ReadBoolean()) // ColumnMapping follows
            {
                int MapCapa = rd.ReadInt32(); // ColumnMapping Hastable capacity
                for (int i = 0; i < MapCapa; ++i) // read all key-value pairs
                {
                    _ColumnMapping.Add(rd.ReadString(), rd.ReadInt32());
                }
                for (int i = 0; i < Count; ++i) // read all DataList items
                {
                    bool HasData = rd.ReadBoolean();
                    BaseData bd = null;
                    try
                    {
                        if (HasData)
                        {
                            bd = ReadDataRow(rd);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    if (HasData) this[i] = bd;
                }
            }

        }

        /// <summary>
        /// A tag outside 0 to 13 matches no case: the value stays null and no payload bytes are
        /// consumed, so the next bytes are read as the following tag.
        /// </summary>
        private  BaseData ReadDataRow(System.IO.BinaryReader br)
        {
            int count = br.ReadInt32(); // count of the object values
            BaseData bd = new BaseData(count);
            for (int j = 0; j < count; ++j) // read the value objects
            {
                // initialize array
                bd.Data.Add(null);
                switch (br.ReadByte()) // switch determines the value type
                {
                    case 0: // DBNull
                        bd.Data[j] = DBNull.Value;
                        break;
                    case 1: // string
                        bd.Data[j] = br.ReadString();
                        break;
                    case 2: // bool
                        bd.Data[j] = br.ReadBoolean();
                        break;
                    case 3: // byte
                        bd.Data[j] = br.ReadByte();
                        break;
                    case 4: // decimal
                        bd.Data[j] = br.ReadDecimal();
                        break;
                    case 5: // double
                        bd.Data[j] = br.ReadDouble();
                        break;
                    case 6: // short
                        bd.Data[j] = br.ReadInt16();
                        break;
                    case 7: // int
                        bd.Data[j] = br.ReadInt32();
                        break;
                    case 8: // long
                        bd.Data[j] = br.ReadInt64();
                        break;
                    case 9: // float
                        bd.Data[j] = br.ReadSingle();
                        break;
                    case 10: // ushort
                        bd.Data[j] = br.ReadUInt16();
                        break;
                    case 11: // uint
                        bd.Data[j] = br.ReadUInt32();
                        break;
                    case 12: // ulong
                        bd.Data[j] = br.ReadUInt64();
                        break;
                    case 13: // DateTime
                        bd.Data[j] = new DateTime(br.ReadInt64());
                        break;
                }
            }
            DateTime lt = new DateTime(br.ReadInt64());
            // Only times after DateTime.MinValue and before the current value are taken, so the
            // list ends with the earliest row time. For example, rows stamped 08:00 that are read
            // at 10:00 set it to 08:00. With no stored rows it stays at the load time.
            if ((lt > DateTime.MinValue) && (lt < DataLoadedFromDBTime))
            {
                DataLoadedFromDBTime = lt;
            }
            return bd;
        }

        #endregion

        /// <summary>
        /// A list with at least one slot, even a null slot, returns false.
        /// </summary>
        public bool SaveToMemoryAllowed()
        {
            bool retVal = false;
            if (this.Count == 0)
            { 
                retVal = true; 
            }
            return retVal;
        }

        /// <summary>
        /// Only the given time and MaxLevel carry over. ReadAll, the mapping, UsedQuery and
        /// IDLanguage keep their defaults.
        /// </summary>
        public object CreateEmptyCopy(DateTime dateInserted)
        {
            DataList cloned = new DataList();
            cloned.DataLoadedFromDBTime = dateInserted;
            cloned._MaxLevel = _MaxLevel;
            return cloned;
        }

        /// <summary>
        /// Reads the same header and mapping as the whole-stream constructor but fills only rows
        /// fromIndex to fromIndex + itemsCount - 1. All other slots stay null, and Count still
        /// equals the stored count. For example, with 100 stored rows, fromIndex 10 and itemsCount
        /// 5, it reads the offset at index bytes 40 to 43, seeks there and fills rows 10 to 14.
        /// </summary>
        public DataList(System.IO.Stream stream, System.IO.Stream indexStream, int fromIndex, int itemsCount)
        {

            if (stream == null) throw new Exception("Stream instance is null!");
            System.IO.BinaryReader rd = new System.IO.BinaryReader(stream);

            this._ReadAll = rd.ReadBoolean(); // read the ReadAll flag
            _MaxLevel = rd.ReadInt32();
            this.UsedQuery = rd.ReadString();
            int ItemsCount = rd.ReadInt32(); // read the count of items
            _DataLoadedFromDBTime = DateTime.Now;
            this.AddRange(new BaseData[ItemsCount]); // initialize all items of ArrayList
            if (rd.ReadBoolean()) // ColumnMapping follows
            {
                int MapCapa = rd.ReadInt32(); // ColumnMapping Hastable capacity
                for (int i = 0; i < MapCapa; ++i) // read all key-value pairs
                {
                    _ColumnMapping.Add(rd.ReadString(), rd.ReadInt32());
                }


                System.IO.BinaryReader indexRD = new System.IO.BinaryReader(indexStream);
                // Nothing in the range is stored; the rows stay null.
                if (fromIndex >= ItemsCount) return;
                // Both streams must be seekable. Rows are read one after another from the
                // looked-up offset, so fromIndex + itemsCount must not exceed the stored count.
                indexStream.Position = fromIndex * 4;
                stream.Position = indexRD.ReadInt32();
                for (int i = fromIndex; i < fromIndex + itemsCount; ++i) // read all DataList items
                {
                    bool HasData = rd.ReadBoolean();
                    BaseData bd = null;
                    try
                    {
                        if (HasData)
                        {
                            bd = ReadDataRow(rd);
                        }

                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    if (HasData) this[i] = bd;
                }
            }
        }
    }
}
