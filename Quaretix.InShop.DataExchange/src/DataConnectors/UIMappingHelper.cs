/*
 * WinForms helpers for editing mappings in a DataGridView. BuildDataGridViewRow fills the grid
 * from saved mapping strings: column 0 holds an ItemObject, column 1 holds a DatabaseRow, and
 * later columns hold parameter values. GetMappingValues reads the rows back into strings that
 * DataConnectorManager.ParseMapping can read. The context menu helpers let the user pick a
 * DatabaseRow for column 1 of the current row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.Designer.Modules;


namespace Quaretix.InShop.DataExchange.DataConnectors
{
    public class UIMappingHelper
    {
        /// <summary>
        /// Wraps an item with its display text; ToString returns that text, which is what the grid
        /// shows.
        /// </summary>
        public class ItemObject
        {
            private object item = null;
            private string text = null;
            public ItemObject()
            {
            }

            public ItemObject(object item)
                : this(item, null)
            {
            }

            public ItemObject(object item, string text)
            {
                Item = item;
                Text = text;
            }

            public object Item
            {
                get
                {
                    return item;
                }
                set
                {
                    item = value;
                }
            }

            public string Text
            {
                get
                {
                    return text;
                }
                set
                {
                    text = value;
                }
            }

            /// <summary>
            /// Equality goes by the wrapped Item only, so two wrappers with different texts for the
            /// same item are equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj as ItemObject == null) return false;
                return Item.Equals((obj as ItemObject).Item);
            }

            public override string ToString()
            {
                return text;
            }
        }

        /// <summary>
        /// prevede z obsahu datagridu seznam retezcu ve formatu mapovani pro konfiguraci
        /// </summary>
        /// <param name="dataGrid">ziskavany dataGrid - musi mit nastaveny Tagy pro sloupce s parametry</param>
        public static List<string> GetMappingValues(DataGridView dataGrid)
        {
            // Column 0 must hold an ItemObject wrapping an ISObjectBase, or the cast throws.
            // Example: item "A1", a DatabaseRow with ID "X9", and columns tagged Price and Unit
            // showing 10 and ks give "A1@X9@Price:10#Unit:ks". With only two columns the result is
            // "A1@X9@".
            List<string> retval = new List<string>();
            string column = null;
            foreach (DataGridViewRow row in dataGrid.Rows)
            {
                StringBuilder sb = new StringBuilder();
                string itemUniqueId = ((ISObjectBase)((UIMappingHelper.ItemObject)row.Cells[0].Value).Item).UniqueID;
                DataGridViewCell SHOPITEM = row.Cells[1];
                // A DatabaseRow contributes its ID; any other value contributes its text, and null
                // becomes an empty code.
                if (SHOPITEM.Value is DatabaseRow)
                    column = (SHOPITEM.Value as DatabaseRow).ID;
                else
                    column = SHOPITEM.Value != null ? SHOPITEM.Value.ToString() : string.Empty;

                sb.AppendFormat("{0}@{1}@", itemUniqueId, column);

                // Cells from index 2 on are parameters, and each parameter name comes from the
                // owning column's Tag.
                if (row.Cells.Count > 2)
                {
                    // This flag is true once the first parameter is written; it
                    // decides that every later pair gets a # separator, e.g. "Price:10#Unit:ks".
                    bool afterFirst = false;
                    for (int i = 2; i < row.Cells.Count; i++)
                    {
                        DataGridViewCell cell = row.Cells[i];
                        if (cell.OwningColumn.Tag == null)
                            throw new Exception("Neni nastavena vlastnost TAG, nelze tedy ziskat nazev parametru mapovani.");
                        string parameterName = cell.OwningColumn.Tag.ToString();
                        // FormattedValue is used, so the text as displayed is saved, not the raw
                        // cell value.
                        string parameteriseValue = cell.FormattedValue != null ? cell.FormattedValue.ToString() : string.Empty;
                        sb.AppendFormat("{0}{1}:{2}", afterFirst ? "#" : "", parameterName, parameteriseValue);
                        afterFirst = true;
                    }
                }

                retval.Add(sb.ToString());
            }
            return retval;
        }

        public delegate string GetString(ISObjectBase o);
        /// <summary>
        /// vytvori radky na zaklade hodnot, polozek, delegata, co ises mam
        /// </summary>
        public static void BuildDataGridViewRow(DataGridView dataGridView, BasicCollection basicCollection, List<string> saveValues, List<DatabaseRow> validValues, GetString func)
        {
            dataGridView.Rows.Clear();
            if (saveValues == null) saveValues = new List<string>();
            Dictionary<string, Mapping> mappings = new Dictionary<string, Mapping>();
            foreach (string itemMapping in saveValues)
            {
                var map = DataConnectorManager.ParseMapping(itemMapping);
                mappings.Add(map.InShopCode, map);
            }

            foreach (ISObjectBase item in new SortedCollection(basicCollection).BasicCollection)
            {
                ItemObject itemObject = new ItemObject(item, func(item));
                DatabaseRow shopItem = null;
                if (mappings.ContainsKey(item.UniqueID))
                {
                    // With a non-empty list of valid values, the saved ExternalCode is matched
                    // against each row's ID, and Find gives null when nothing matches. Otherwise a
                    // DatabaseRow is built from the code alone.
                    if (validValues != null && validValues.Count > 0)
                        shopItem = validValues.Find(r => r.ID == mappings[item.UniqueID].ExternalCode);
                    else
                        shopItem = new DatabaseRow(mappings[item.UniqueID].ExternalCode ?? string.Empty);
                }
                else
                {
                    // An unmapped item is matched by Code equal to its UniqueID. An empty list
                    // still gives null, and only a null list gives an empty DatabaseRow.
                    if (validValues != null)
                        shopItem = validValues.Find(r => r.Code == item.UniqueID);
                    else
                        shopItem = new DatabaseRow(string.Empty, string.Empty);
                }
                List<object> items = new List<object>();
                items.Add(itemObject);
                items.Add(shopItem);
                // Parameter values are added in saved order without their names, so they must line
                // up with the grid's parameter columns.
                if (mappings.ContainsKey(item.UniqueID))
                    foreach (Parameter param in mappings[item.UniqueID].Parameters)
                    {
                        items.Add(param.Value);
                    }
                dataGridView.Rows.Add(items.ToArray());
            }
        }

        public static void AddItemsToContextMenu(DataGridView source, ContextMenuStrip contextMenuStrip, List<DatabaseRow> collection)
        {
            ToolStripMenuItem item;
            foreach (DatabaseRow s in collection)
            {
                item = new ToolStripMenuItem(s.Code);
                // The click handler writes the DatabaseRow stored in the menu item's Tag into
                // column 1 of the grid's current row.
                item.Click += new System.EventHandler((object sender, System.EventArgs e) => { source.CurrentRow.Cells[1].Value = (DatabaseRow)((System.Windows.Forms.ToolStripMenuItem)sender).Tag; });
                item.Tag = s;
                contextMenuStrip.Items.Add(item);
            }
        }

        public static void CreateContextMenu(DataGridView source, List<DatabaseRow> collection)
        {
            // A null or empty collection removes any existing menu instead of leaving an empty
            // one.
            if (collection == null || collection.Count == 0)
            {
                source.ContextMenuStrip = null;
                return;
            }
            ContextMenuStrip menu = new ContextMenuStrip();
            AddItemsToContextMenu(source, menu, collection);
            source.ContextMenuStrip = menu;
        }

        public static void AddToContextMenu(DataGridView source, List<DatabaseRow> collection)
        {
            // A null or empty collection leaves the current menu untouched; otherwise items are
            // appended to the existing menu, or a new menu is created.
            if (collection == null || collection.Count == 0) return;
            if (source.ContextMenuStrip == null)
            {
                CreateContextMenu(source, collection);
            }
            else
                AddItemsToContextMenu(source, source.ContextMenuStrip, collection);
        }
    }
}
