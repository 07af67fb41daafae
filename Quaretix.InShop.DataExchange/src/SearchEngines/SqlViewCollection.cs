/*
 * Presents the rows of a database view as a cursor-based IInShopCollection. The view is queried
 * with SELECT * on first access through Count, Bof, Eof, RecNo or the indexer, and the first
 * result table is kept. The cursor starts at -1, before the first row. Rows are exposed as
 * DataRowItem objects, with the last one requested cached, and ToXmlEx writes every row as an ITEM
 * element.
 */
using System;
using Quaretix.InShop.Modules;
using System.Data;
using Quaretix.InShop.BusinessLayer;
using System.Xml;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.DataExchange.SearchEngines
{
    public class SqlViewCollection : IInShopCollection
    {
        private const string SQL_MASK = "SELECT * FROM {0}";

        BusinessCore _Core;

        public string ViewName { get; private set; }

        private DataTable data = null;
        public void ReadData()
        {
            // ViewName goes into the SQL text as is, so it must already be a valid object name.
            string sql = String.Format(SQL_MASK, ViewName);
            DataSet dataSet = _Core.DBEngineMod.ExecuteDataset(CommandType.Text, sql);
            // With no result table, data stays null and Count is 0; dataLoaded is set either way,
            // so lazy callers don't query again.
            if (dataSet.Tables.Count > 0)
                data = dataSet.Tables[0];
            
            dataLoaded = true;       
        }

        public SqlViewCollection(BusinessCore core, string viewName)
        {
            ViewName = viewName;
            _Core = core;   
        }


        private bool dataLoaded = false;

        #region Functions
        public bool Bof()
        {
            if (!dataLoaded)
                ReadData();

            return _Cursor == -1;
        }

        public int Count {
            get 
            {
                if(!dataLoaded)
                    ReadData();

                return data==null ? 0 : data.Rows.Count;
            }
        }

        public IInShopItem this[int index]
        {
            get
            {
                if (!dataLoaded)
                    ReadData();

                return GetDataRowItem(index);
            }
        }

        IInShopItem IInShopCollection.CurrentItem()
        {
            // Throws when the cursor is outside the rows, including at the initial -1 and after
            // Next has run past the end.
            if (this[_Cursor] != null)
                return this[_Cursor];
            else
                throw new global::Quaretix.InShop.Misc.Exceptions.EInvalidItemInCollection("Invalid item in Collection of type: " + this.GetType().Name);
        }

        public bool Eof()
        {
            if (!dataLoaded)
                ReadData();

            // True on the last row, and also true with no rows and the cursor at -1, since Count -
            // 1 is then -1.
            return _Cursor == Count - 1;
        }

        /// <summary>
        /// First and Last return false without moving the cursor when there are no rows.
        /// </summary>
        public bool First()
        {
            if (Count > 0)
            {
                _Cursor = 0;
                return true;
            }
            else
                return false;
        }

        public bool Last()
        {
            if (Count > 0)
            {
                _Cursor = Count - 1;
                return true;
            }
            else
                return false;
        }

        public bool Next()
        {
            // Moving past the last row, or calling Next on an empty collection, returns false and
            // resets the cursor to -1, so a following Next starts again at row 0.
            if (Count > 0 && !Eof())
            {
                _Cursor++;
                return true;
            }
            else
            {
                _Cursor = -1;
                return false;
            }
        }

        public bool Prev()
        {
            // Prev from row 0 returns true and moves to -1; only at -1 does it return false.
            if (Count > 0 && !Bof())
            {
                _Cursor--;
                return true;
            }
            else
                return false;
        }

        public int RecNo
        {
            get
            {
                if (!dataLoaded)
                    ReadData();

                return _Cursor;
            }
            set
            {
                if (value >= 0 || value < Count)
                    _Cursor = value;
                else
                    throw new global::Quaretix.InShop.Misc.Exceptions.EInvalidItemInCollection();
            }
        }

        #endregion

        #region Init

        private int _Cursor = -1;

        #endregion

        #region Fields

        private DataRowItem _CurrentRowItem = null;

        #endregion

        #region Funkce

        private DataRowItem GetDataRowItem(int idx)
        {
            if (idx > -1 && idx < Count)
            {
                // Only one item is cached: a different index replaces it, and the same index
                // returns the same object.
                if (_CurrentRowItem == null || _CurrentRowItem.Index != idx)
                    _CurrentRowItem = new DataRowItem(data.Rows[idx], idx);

                return _CurrentRowItem;
            }
            else
                return null;
        }

        #endregion

        /// <summary>
        /// For each row, each child config item's Property names a column. Its value goes through
        /// XmlFormatter.Format into an element named by the upper-cased property, and the ITEM's
        /// already escaped OuterXml is written raw.
        /// </summary>
        public void ToXmlEx(System.Xml.XmlTextWriter writer, ExchConfigItem cfgItem)
        {
            XmlElement element;
            XmlDocument doc = new XmlDocument();
            for (int i = 0; i < Count; ++i)
            {
                element = doc.CreateElement("ITEM");
                for (int j = 0; j < cfgItem.ChildItems.Length; ++j )
                {
                    string value = XmlFormatter.Format(this[i].GetValue(cfgItem.ChildItems[j].Property));
                    XmlNode child = element.AppendChild(element.OwnerDocument.CreateElement(cfgItem.ChildItems[j].Property.ToUpper()));
                    child.InnerText = value;
                    
                }
                writer.WriteRaw(element.OuterXml);
            }
        }

    }


    public class DataRowItem : IInShopItem
    {
        public int Index { get; set; }
        
        #region Fields

        private DataRow _Row = null;

        #endregion

        public DataRowItem(DataRow row, int index)
        {
            _Row = row;
            Index = index;
        }

        /// <summary>
        /// Vraci hodnotu v aktualnim zaznamu v zadanem poli
        /// </summary>
        /// <param name="name">nazev pole</param>
        /// <returns>hodnota pole v aktualnim zaznamu nebo null</returns>
        public object GetValue(string name)
        {
            // Null means no such column; a column holding a database null returns DBNull.Value.
            object value = null;
            int columnIndex = _Row.Table.Columns.IndexOf(name);

            if (columnIndex > -1)
            {
                value = _Row[columnIndex];
            }
            return value;
        }
    }
}
