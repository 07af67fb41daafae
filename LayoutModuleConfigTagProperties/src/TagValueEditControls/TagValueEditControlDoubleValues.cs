/*
 * A combo-box editor for tag properties with a fixed set of allowed values. Setting TagProperty
 * refills the list from PossibleValues, and TagValue reads or selects the chosen item. SetDefault
 * raises _IsDefault, and any selection change clears it again. eventDisabled keeps that clearing
 * from happening while SetDefault changes the selection itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    public partial class TagValueEditControlDoubleValues : UserControl,ITagValueEditControl
    {
        bool _IsDefault = false;

        public TagValueEditControlDoubleValues()
        {
            
            InitializeComponent();
        }
        private bool eventDisabled = false;

        #region ITagValueEditControl Members


        public object TagValue
        {
            get
            {
                return cbValues.SelectedItem;
            }
            set
            {
                cbValues.SelectedItem = value;
            }
        }

        /// <summary>
        /// SetDefault reads DefaultValue from this field, so TagProperty must be assigned first.
        /// </summary>
        private Quaretix.InShop.LayoutModule.TagProperties tagProperty;
        public Quaretix.InShop.LayoutModule.TagProperties TagProperty
        {
            get
            {
                return tagProperty;
            }
            set
            {
                tagProperty = value;
                UpdateGUIData();
            }

        }

        public bool IsDefault
        {
            get {
                return _IsDefault;
            }
        }

        public void SetDefault()
        {
            _IsDefault = true;
            eventDisabled = true;
            TagValue = tagProperty.DefaultValue;
            eventDisabled = false;
        }
        #endregion

        private void UpdateGUIData() {
            cbValues.BeginUpdate();
            try
            {
                // Clearing the items also drops the current selection, so a TagValue set earlier
                // is lost when TagProperty is reassigned.
                cbValues.Items.Clear();
                for (int i = 0; i < tagProperty.PossibleValues.Count; i++)
                    cbValues.Items.Add(tagProperty.PossibleValues[i]);
            }
            finally
            {
                cbValues.EndUpdate();
            }
        
        }

        private void cbValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(!eventDisabled)
             _IsDefault = false;
        }
    }
}
