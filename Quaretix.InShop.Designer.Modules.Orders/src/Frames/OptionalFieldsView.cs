/*
 * Read-only list of an order's optional fields, one row per field with its name and value, in
 * columns 120 and 180 pixels wide.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.Frames
{
    /// <summary>
    /// Náhled volitelných polí objednávky (název a hodnota) v detailu objednávky.
    /// </summary>
    public class OptionalFieldsView : UserControl
    {
        private ListView lvFields;

        public OptionalFieldsView(DesignerInfrastructure infrastructure)
        {
            lvFields = new ListView();
            lvFields.Name = "lvFields";
            lvFields.Dock = DockStyle.Fill;
            lvFields.View = View.Details;
            lvFields.FullRowSelect = true;
            lvFields.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            lvFields.Columns.Add(infrastructure.LanguageManager.GetString(742), 120);
            lvFields.Columns.Add(infrastructure.LanguageManager.GetString(1145), 180);
            Controls.Add(lvFields);
        }

        public void ShowOrderOptionalFields(Order order)
        {
            // Each call replaces the whole contents; a null order leaves the list empty rather
            // than showing the previous order's fields.
            lvFields.Items.Clear();
            if (order == null)
                return;

            OrderOptionalFieldCollection fields = order.OrderOptionalFields;
            // Rows follow the order of the field collection.
            for (int i = 0; i < fields.Count; i++)
                lvFields.Items.Add(new ListViewItem(new string[] { fields[i].Name, fields[i].Value }));
        }
    }
}
