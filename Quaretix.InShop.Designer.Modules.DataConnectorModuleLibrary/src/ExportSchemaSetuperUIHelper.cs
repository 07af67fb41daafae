 /*
  * Shows an object's transfer property rules as a drop-down tree and writes the user's
  * per-property choice back into those rule objects. FillDropDownTreeView first loads the stored
  * rule values from the database through the connector manager's ExportSchemaSetuper. It then
  * builds a pattern tree whose node Tags are the rule objects themselves. The value-changed
  * handler parses the picked item into UseableRules and sets it on the tagged rule, greys nodes
  * set to None and keeps parents consistent. SaveSchema then persists the same edited objects, so
  * it belongs after the tree has been filled and edited.
  */
 using System;
using System.Drawing;
using System.Text;

using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using UIMappingHelper = Quaretix.InShop.DataExchange.DataConnectors.UIMappingHelper;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    public class ExportSchemaSetuperUIHelper
    {
        /// <summary>
        /// Compared against UseableRules.ToString() results and used as image keys; no image is
        /// registered for OnlyUpdate.
        /// </summary>
        public const string AlwaysValue = "Always";
        public const string NoneValue = "None";
        public const string OnlyNewValue = "OnlyNew";
        public const string OnlyUpdateValue = "OnlyUpdate";

        private LanguageManager languageManager = null;
        private DataConnectorManager connectorManager = null;

        public ExportSchemaSetuperUIHelper(LanguageManager languageManager,
            DataConnectorManager connectorManager)
        {
            this.languageManager = languageManager;
            this.connectorManager = connectorManager;
        }

        public void FillDropDownTreeView(DropDownTreeView treeView, ObjectOfTransferPropertyRules objectOfTransferPropertyRules)
        {
            connectorManager.ExportSchemaSetuper.LoadSchemaValuesFromDb(objectOfTransferPropertyRules);

            // Each image is registered under its rule name, so setting a node's ImageKey to the
            // rule name shows the matching icon.
            treeView.ImageList = new ImageList();
            treeView.ImageList.Images.Add(AlwaysValue, Properties.Resources.Always);
            treeView.ImageList.Images.Add(NoneValue, Properties.Resources.None);
            treeView.ImageList.Images.Add(OnlyNewValue, Properties.Resources.OnlyNew);

            // Edits reach the TransferPropertyRule objects only through this handler, which is why
            // SaveSchema needs no tree argument.
            treeView.ValueChanged += new EventHandler<ValueChangedEventArgs>(treeView_ValueChanged);
            treeView.CreateTreeNodes(GetPatternNode(objectOfTransferPropertyRules));
        }

        public void SaveSchema(ObjectOfTransferPropertyRules objectOfTransferPropertyRules)
        {
            connectorManager.ExportSchemaSetuper.SaveSchemaValuesToDb(objectOfTransferPropertyRules);
        }

        /// <summary>
        /// Builds the root: a hidden node tagged with the whole object, with one child per
        /// top-level property.
        /// </summary>
        private DropDownTreeViewPatternNode GetPatternNode(ObjectOfTransferPropertyRules objectOfTransferPropertyRules)
        {
            DropDownTreeViewPatternNode result = new DropDownTreeViewPatternNode();
            result.Tag = objectOfTransferPropertyRules;
            result.Visible = false;
            foreach (TransferPropertyRule p in objectOfTransferPropertyRules.Properties)
            {
                result.Items.Add(GetPatternNode(p));
            }
            return result;
        }

        /// <summary>
        /// Builds one node per rule recursively: its selectable values come from the rule's
        /// AvailableRules, and its children come from nested Properties.
        /// </summary>
        private DropDownTreeViewPatternNode GetPatternNode(TransferPropertyRule transferPropertyRule)
        {
            DropDownTreeViewPatternNode result = new DropDownTreeViewPatternNode();
            result.Tag = transferPropertyRule;

            foreach (UseableRules val in TransferPropertyRule.GetAvailableRules(transferPropertyRule.AvailableRules))
            {
                string valStr = val.ToString();
                UIMappingHelper.ItemObject valItemObj = new UIMappingHelper.ItemObject(val);

                // Always uses string 3903 and OnlyNew uses 3904; OnlyUpdate keeps its raw name,
                // and any other value uses 3905.
                if (valStr == ExportSchemaSetuperUIHelper.AlwaysValue)
                    valItemObj.Text = this.languageManager.GetString(3903);
                else if (valStr == ExportSchemaSetuperUIHelper.OnlyNewValue)
                    valItemObj.Text = this.languageManager.GetString(3904);
                else if (valStr == ExportSchemaSetuperUIHelper.OnlyUpdateValue)
                    valItemObj.Text = ExportSchemaSetuperUIHelper.OnlyUpdateValue; // nepreložit v designeru. Nechápe to řeč.
                else
                    valItemObj.Text = this.languageManager.GetString(3905);

                result.AvailableValues.Add(valItemObj);
            }

            // Name is read as a numeric string resource ID. For example, a Name of "1234" shows
            // GetString(1234). A non-numeric Name, or any exception from parsing or lookup, falls
            // back to PropertyID.
            try
            {
                result.DisplayText = this.languageManager.GetString(int.Parse(transferPropertyRule.Name));
            }
            catch
            {
                result.DisplayText = transferPropertyRule.PropertyID;
            }

            // Wraps the current Rule so the node opens showing the stored choice.
            result.SetValue = new UIMappingHelper.ItemObject(transferPropertyRule.Rule);
            result.Visible = true;

            foreach (TransferPropertyRule p in transferPropertyRule.Properties)
            {
                result.Items.Add(GetPatternNode(p));
            }

            return result;
        }

        void treeView_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                UIMappingHelper.ItemObject newValue = (UIMappingHelper.ItemObject)e.NewValue;
                // An item without a value falls back to Always.
                string newStringValue = newValue.Item != null ? newValue.Item.ToString() : ExportSchemaSetuperUIHelper.AlwaysValue;

                /* <Nastavení hodnoty v objektu TransferPropertyRule> */
                ((TransferPropertyRule)e.DropDownTreeNode.PatternNode.Tag).Rule =
                    (UseableRules)Enum.Parse(typeof(UseableRules), newStringValue, true);
                /* </Nastavení hodnoty v objektu TransferPropertyRule> */

                if (newStringValue == ExportSchemaSetuperUIHelper.NoneValue)
                {
                    // A None node is greyed, and the same None item is pushed to each direct
                    // child.
                    e.DropDownTreeNode.ForeColor = Color.Gray;
                    foreach (TreeNode child in e.DropDownTreeNode.Nodes)
                    {
                        ((DropDownTreeView)sender).SetupNodeValue(child, e.NewValue);
                    }
                }
                else
                {
                    e.DropDownTreeNode.ForeColor = Color.Black;
                    // Stops an active child from sitting under an inactive parent. For example, a
                    // child set to OnlyNew under a parent that is None or has no value sets the
                    // parent to OnlyNew as well.
                    DropDownTreeNode parent = e.DropDownTreeNode.Parent as DropDownTreeNode;
                    if (parent != null)
                        if (parent.PatternNode.SetValue == null ||
                            ((UIMappingHelper.ItemObject)parent.PatternNode.SetValue).Item.ToString() == NoneValue)
                            ((DropDownTreeView)sender).SetupNodeValue(parent, e.NewValue);
                }
                // The key is the rule name, so OnlyUpdate finds no registered image.
                e.DropDownTreeNode.ImageKey = newStringValue;
                e.DropDownTreeNode.SelectedImageKey = newStringValue;
            }
        }
    }
}
