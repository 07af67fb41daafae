using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using UIMappingHelper = Quaretix.InShop.DataExchange.DataConnectors.UIMappingHelper;
using Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Binds the setup values of an import schema (the SchemaSetuper annotations of the XML schema
    /// file) to a drop-down tree, writes each choice back to its schema item and persists the
    /// values through the connector manager's SchemaSetuper.
    /// </summary>
    public class ImportSchemaSetuperUIHelper
    {
        private LanguageManager languageManager = null;
        private DataConnectorManager connectorManager = null;

        /// <summary>
        /// Loaded schema trees by schema path; SaveSchema stores the one filled for the same path.
        /// </summary>
        private Dictionary<string, SchemaSetuperItem> schemas = new Dictionary<string, SchemaSetuperItem>();

        public ImportSchemaSetuperUIHelper(LanguageManager languageManager,
            DataConnectorManager connectorManager)
        {
            this.languageManager = languageManager;
            this.connectorManager = connectorManager;
        }

        public void FillDropDownTreeView(DropDownTreeView treeView, string schemaPath)
        {
            // Stored values are read with the schema, so each node starts with the value held in
            // the database.
            SchemaSetuperItem schema = connectorManager.SchemaSetuper.GeSchemaWithDBValues(schemaPath);
            schemas[schemaPath] = schema;

            treeView.ImageList = new ImageList();
            treeView.ImageList.Images.Add(ExportSchemaSetuperUIHelper.AlwaysValue, Properties.Resources.Always);
            treeView.ImageList.Images.Add(ExportSchemaSetuperUIHelper.NoneValue, Properties.Resources.None);
            treeView.ImageList.Images.Add(ExportSchemaSetuperUIHelper.OnlyNewValue, Properties.Resources.OnlyNew);

            treeView.ValueChanged += new EventHandler<ValueChangedEventArgs>(treeView_ValueChanged);
            treeView.CreateTreeNodes(GetPatternNode(schema, true));
        }

        public void SaveSchema(string schemaPath)
        {
            SchemaSetuperItem schema;
            if (schemas.TryGetValue(schemaPath, out schema))
                connectorManager.SchemaSetuper.SaveSchemaValuesToDb(schemaPath, schema);
        }

        private DropDownTreeViewPatternNode GetPatternNode(SchemaSetuperItem item, bool root)
        {
            DropDownTreeViewPatternNode result = new DropDownTreeViewPatternNode();
            result.Tag = item;
            // The root element only carries the schema and stays hidden; an item without a setup
            // attribute has nothing to choose, its children are shown in its place.
            result.Visible = !root && item.Visible && !string.IsNullOrEmpty(item.SetupAttribute);

            if (result.Visible)
            {
                foreach (string val in item.AvailableValues)
                    result.AvailableValues.Add(new UIMappingHelper.ItemObject(val, GetValueText(val)));

                try
                {
                    // A display text that is a number is a text id of the language manager.
                    result.DisplayText = this.languageManager.GetString(int.Parse(item.DisplayText));
                }
                catch
                {
                    result.DisplayText = string.IsNullOrEmpty(item.DisplayText) ? item.Path : item.DisplayText;
                }

                if (item.DisplayValue != null)
                    result.SetValue = new UIMappingHelper.ItemObject(item.DisplayValue, GetValueText(item.DisplayValue));
            }

            foreach (SchemaSetuperItem child in item.Items)
            {
                result.Items.Add(GetPatternNode(child, false));
            }

            return result;
        }

        private string GetValueText(string value)
        {
            if (value == ExportSchemaSetuperUIHelper.AlwaysValue)
                return this.languageManager.GetString(3903);
            if (value == ExportSchemaSetuperUIHelper.OnlyNewValue)
                return this.languageManager.GetString(3904);
            if (value == ExportSchemaSetuperUIHelper.NoneValue)
                return this.languageManager.GetString(3905);
            return value;
        }

        void treeView_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                UIMappingHelper.ItemObject newValue = (UIMappingHelper.ItemObject)e.NewValue;
                string newStringValue = newValue.Item != null ? newValue.Item.ToString() : string.Empty;

                ((SchemaSetuperItem)e.DropDownTreeNode.PatternNode.Tag).DisplayValue = newStringValue;

                e.DropDownTreeNode.ForeColor = newStringValue == ExportSchemaSetuperUIHelper.NoneValue ? Color.Gray : Color.Black;
                e.DropDownTreeNode.ImageKey = newStringValue;
                e.DropDownTreeNode.SelectedImageKey = newStringValue;
            }
        }
    }
}
