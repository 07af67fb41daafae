/*
 * Edits a tag value chosen from a fixed list through a drop-down. Setting TagProperty fills the
 * list with the property's PossibleValues in order, and TagValue reads and writes the selected
 * item. SetDefault selects DefaultValue and sets IsDefault. A selection change outside SetDefault
 * clears that flag again, while eventDisabled mutes the handler during SetDefault's own
 * assignment.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <inheritdoc/>
    public partial class TagValueEditControlIntegerValues : UserControl, ITagValueEditControl
    {
        #region Fields
        private Quaretix.InShop.LayoutModule.TagProperties tagProperty;

        /// <summary>
        /// Stays true until a selection change made outside SetDefault.
        /// </summary>
        private bool _IsDefault = false;
        private bool eventDisabled = false;

        #endregion
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public TagValueEditControlIntegerValues()
        {
            InitializeComponent();
        }
        #endregion
        #region ITagValueEditControl
        /// <inheritdoc/>
        public object TagValue
        {
            get { return cbValues.SelectedItem; }
            set { cbValues.SelectedItem = value; }
        }
        /// <inheritdoc/>
        public Quaretix.InShop.LayoutModule.TagProperties TagProperty
        {
            get { return tagProperty; }
            set
            {
                tagProperty = value;
                UpdateGUIData();
            }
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
            this.eventDisabled = true;
            // The assignment can raise SelectedIndexChanged; with eventDisabled set, the handler
            // leaves the flag just set at true.
            this.TagValue = this.tagProperty.DefaultValue;
            this.eventDisabled = false;
        }
        #endregion

        #region Private methods
        private void UpdateGUIData()
        {
            this.cbValues.BeginUpdate();
            try
            {
                this.cbValues.Items.Clear();
                // Items are added unconverted, so TagValue returns the same objects PossibleValues
                // holds; an empty list leaves nothing to select.
                for (int i = 0; i <= this.tagProperty.PossibleValues.Count - 1; i++)
                    this.cbValues.Items.Add(this.tagProperty.PossibleValues[i]);
            }
            finally
            {
                this.cbValues.EndUpdate();
            }
        }
        #endregion

        #region events
        private void cbValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.eventDisabled)
                this._IsDefault = false;
        }
        #endregion
    }
}
