/*
 * Edits a free-text tag value through a text box, with TagValue reading and writing its Text.
 * SetDefault copies DefaultValue into the box and sets IsDefault; because of the cast, that value
 * must be a string or null. Typing clears the flag. Setting TagProperty only stores it, and it
 * must be set before SetDefault.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <inheritdoc/>
    public partial class TagValueEditControlString : UserControl, ITagValueEditControl
    {
        #region Fields

        private bool eventDisabled = false;

        private bool _IsDefault = false;
        private Quaretix.InShop.LayoutModule.TagProperties tagProperty;
        #endregion
        #region Contructors
        /// <summary>
        /// Constructor
        /// </summary>
        public TagValueEditControlString()
        {
            InitializeComponent();
        }
        #endregion
        #region ITagValueEditControl
        /// <inheritdoc/>
        public object TagValue
        {
            get { return tbValue.Text; }
            set { tbValue.Text = (string)value; }
        }
        /// <inheritdoc/>
        public Quaretix.InShop.LayoutModule.TagProperties TagProperty
        {
            get { return tagProperty; }
            set { tagProperty = value; }
        }
        #endregion

        #region Events
        private void tbValue_Leave(object sender, EventArgs e)
        {
            // Trimming on leave raises TextChanged whenever spaces are removed, which clears
            // IsDefault.
            tbValue.Text = tbValue.Text.Trim();
        }
        /// <inheritdoc/>
        public bool IsDefault
        {
            get { return _IsDefault; }
        }
        /// <inheritdoc/>
        public void SetDefault()
        {
            _IsDefault = true;
            // Muting the handler keeps the TextChanged raised by this assignment from clearing the
            // flag just set.
            this.eventDisabled = true;
            this.TagValue = this.tagProperty.DefaultValue;
            this.eventDisabled = false;
        }
        #endregion

        private void tbValue_TextChanged(object sender, EventArgs e)
        {
            if (!this.eventDisabled) 
                this._IsDefault = false;
        }
    }
}
