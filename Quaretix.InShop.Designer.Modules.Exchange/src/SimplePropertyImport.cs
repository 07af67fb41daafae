/*
 * Wizard page that maps up to five CSV import fields onto properties picked from the properties
 * codebook. LoadConfig reads the field names from the import schema in ImportData and enables only
 * the slots that have a field. Each "..." button opens the codebook, stores the chosen property in
 * its slot and refreshes the five text boxes. ValidateForm then requires a property for every slot
 * with a field and, on success, FillData writes the property IDs into the import's special
 * conditions. Slot i matches the controls suffixed i, schema node i+1 and label number i+1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    public partial class SimplePropertyImport : UserControl, IWizzardItem
    {
        public struct BindProperty
        {
            public Property Property;
            public string CSVField;
        }

        /// <summary>
        /// One entry per slot, indexed 0 to 4. Because this is a struct array, entries are changed
        /// in place through properties[i]. CSVField comes from LoadConfig and Property from the
        /// button handler.
        /// </summary>
        BindProperty[] properties = new BindProperty[5];

        /// <summary>
        /// Set by LoadConfig; ValidateForm and FillData dereference it, so LoadConfig must run
        /// first.
        /// </summary>
        ImportData data = null;

        public SimplePropertyImport()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Fails on the first slot that names a CSV field but has no property; slots without a
        /// field pass either way. For example, fields {"Color", "", "", "", ""} with no property
        /// chosen for slot 0 return false and leave the data untouched, while choosing one returns
        /// true after FillData has run.
        /// </summary>
        public bool ValidateForm()
        {
            bool retVal = true;
            foreach (BindProperty item in properties)
            {
                if (!string.IsNullOrEmpty(item.CSVField))
                {
                    if (item.Property == null)
                    {
                        retVal = false;
                        break;
                    }
                }
            }

            if (retVal) this.FillData();

            return retVal;
        }

        private void UpdateGui()
        {
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        public void LoadConfig(IExchangeData ExchangeData)
        {
            (this.ParentForm as WizzForm).PictureVisible = true;
            // Localizes first, so the slot label texts formatted below are set after it and are
            // not replaced.
            this.UpdateGui();

            data = ExchangeData as ImportData;

            System.Xml.XmlNode node;
            string fromDB = string.Empty;

            // fromDB is reset on every pass, so a missing node gives an empty field.
            for (int i = 0; i < 5; ++i )
            {
                fromDB = string.Empty;
                // Schema nodes are numbered from 1, so slot i reads IMPORTEDPROPERTYVALUE{i+1}
                // from anywhere below the document root.
                node = data.ImportCSVSchema.DocumentElement.SelectSingleNode(string.Format("//*/IMPORTEDPROPERTYVALUE{0}", i+1));
                if (node != null)
                    fromDB = Misc.General.StaticFunctions.GetAttributeValue(node, "ImportField");

                properties[i].CSVField = fromDB;
            }

            // The localized pattern is formatted with the 1-based slot number and the CSV field
            // name.
            string pattern = InstanceInfo.Infrastructure.LanguageManager.GetString("SimplePropertyImport.lPropertyTitle");

            // A slot without a CSV field has its label, box and button disabled, so no property
            // can be chosen for it, and its label keeps its designer text.
            lProp0.Enabled = !string.IsNullOrEmpty(properties[0].CSVField);
            txProperty0.Enabled = !string.IsNullOrEmpty(properties[0].CSVField);
            btnProperty0.Enabled = !string.IsNullOrEmpty(properties[0].CSVField);
            if (!string.IsNullOrEmpty(properties[0].CSVField)) lProp0.Text = string.Format(pattern, 1, properties[0].CSVField);

            lProp1.Enabled = !string.IsNullOrEmpty(properties[1].CSVField);
            txProperty1.Enabled = !string.IsNullOrEmpty(properties[1].CSVField);
            btnProperty1.Enabled = !string.IsNullOrEmpty(properties[1].CSVField);
            if (!string.IsNullOrEmpty(properties[1].CSVField)) lProp1.Text = string.Format(pattern, 2, properties[1].CSVField);

            lProp2.Enabled = !string.IsNullOrEmpty(properties[2].CSVField);
            txProperty2.Enabled = !string.IsNullOrEmpty(properties[2].CSVField);
            btnProperty2.Enabled = !string.IsNullOrEmpty(properties[2].CSVField);
            if (!string.IsNullOrEmpty(properties[2].CSVField)) lProp2.Text = string.Format(pattern, 3, properties[2].CSVField);

            lProp3.Enabled = !string.IsNullOrEmpty(properties[3].CSVField);
            txProperty3.Enabled = !string.IsNullOrEmpty(properties[3].CSVField);
            btnProperty3.Enabled = !string.IsNullOrEmpty(properties[3].CSVField);
            if (!string.IsNullOrEmpty(properties[3].CSVField)) lProp3.Text = string.Format(pattern, 4, properties[3].CSVField);

            lProp4.Enabled = !string.IsNullOrEmpty(properties[4].CSVField);
            txProperty4.Enabled = !string.IsNullOrEmpty(properties[4].CSVField);
            btnProperty4.Enabled = !string.IsNullOrEmpty(properties[4].CSVField);
            if (!string.IsNullOrEmpty(properties[4].CSVField)) lProp4.Text = string.Format(pattern, 5, properties[4].CSVField);
        }

        public void FillData()
        {
            // Existing special conditions are kept; only their Properties array is replaced below.
            if (this.data.SpecialConds == null) this.data.SpecialConds = new SpecialImportProduct();

            // A fresh array replaces any earlier one on each call, so unmapped slots stay 0. With
            // only slot 2 mapped to a property whose IDProperty is 17, the result is {0, 0, 17, 0,
            // 0}.
            this.data.SpecialConds.Properties = new int[5];

            for (int i = 0; i < properties.Length; i++)
            {
                if (properties[i].Property != null)  this.data.SpecialConds.Properties[i] = properties[i].Property.IDProperty;
            }
        }

        /// <summary>
        /// Always allows cancelling and changes no state.
        /// </summary>
        public bool CancelAction()
        {
            return true;
        }

        #region GUI events

        /// <summary>
        /// All five buttons share this handler; the slot is picked from the lower-cased Name of the
        /// clicked button.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> items = Quaretix.InShop.Designer.Codebooks.CodebookHelper.ShowCodebookForSelection(
                           false, new Codebooks.PropertiesCodebook(), InstanceInfo.Infrastructure, null);

            // An empty selection leaves every slot as it was; otherwise only the first returned
            // item is used.
            if (items.Count > 0)
            {
                Property p = items[0] as Property;
                string tye = ((Control) sender).Name.ToLower();
                switch ( tye )
                {
                    case "btnproperty0":
                        this.properties[0].Property = p;
                        break;
                    case "btnproperty1":
                        this.properties[1].Property = p;
                        break;
                    case "btnproperty2":
                        this.properties[2].Property = p;
                        break;
                    case "btnproperty3":
                        this.properties[3].Property = p;
                        break;
                    case "btnproperty4":
                        this.properties[4].Property = p;
                        break;
                }

                // Rewrites all five boxes, not only the changed slot.
                this.UpdateGuidData();
            }
        }

        private void UpdateGuidData()
        {
            // An unmapped slot shows an empty box.
            txProperty0.Text = properties[0].Property != null ? properties[0].Property.Name : string.Empty;
            txProperty1.Text = properties[1].Property != null ? properties[1].Property.Name : string.Empty;
            txProperty2.Text = properties[2].Property != null ? properties[2].Property.Name : string.Empty;
            txProperty3.Text = properties[3].Property != null ? properties[3].Property.Name : string.Empty;
            txProperty4.Text = properties[4].Property != null ? properties[4].Property.Name : string.Empty;
        }

        #endregion
    }
}
