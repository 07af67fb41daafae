/*
 * Edits a boolean tag value through a drop-down list. Setting TagProperty refills the list, and
 * the Format handler turns each boolean item into display text. SetDefault selects the property's
 * DefaultValue and marks the value as default. Any later selection change clears that mark, while
 * eventDisabled keeps SetDefault's own change from clearing it. TagProperty must be set before
 * SetDefault or any formatting, since both read it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <inheritdoc/>
    public partial class TagValueEditControlBooleanValues : UserControl, ITagValueEditControl
    {
        #region Fields
        private Quaretix.InShop.LayoutModule.TagProperties tagProperty;

        /// <summary>
        /// True only from SetDefault until the next selection change made outside it.
        /// </summary>
        private bool _IsDefault = false;
        private bool eventDisabled = false;
        #endregion
        #region Contructors
        /// <summary>
        /// Constructor
        /// </summary>
        public TagValueEditControlBooleanValues()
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
        public bool IsDefault
        {
            get { return _IsDefault; }
        }
        /// <inheritdoc/>
        public void SetDefault()
        {
            _IsDefault = true;
            // Assigning TagValue can raise SelectedIndexChanged, which would reset the flag just
            // set, so the handler is muted around the assignment.
            this.eventDisabled = true;
            this.TagValue = this.tagProperty.DefaultValue;
            this.eventDisabled = false;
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

        #endregion
        #region Private methods
        private void UpdateGUIData()
        {
            this.cbValues.BeginUpdate();
            try
            {
                this.cbValues.Items.Clear();
                // With no possible values given, the list falls back to the two booleans, with
                // true listed first.
                if ((this.tagProperty.PossibleValues == null) || (this.tagProperty.PossibleValues.Count == 0))
                {
                    this.cbValues.Items.Add(true);
                    this.cbValues.Items.Add(false);
                }
                else
                {
                    for (int i = 0; i < this.tagProperty.PossibleValues.Count; i++)
                        this.cbValues.Items.Add(this.tagProperty.PossibleValues[i]);
                }
            }
            finally
            {
                this.cbValues.EndUpdate();
            }
        }
        #endregion

        private void cbValues_Format(object sender, ListControlConvertEventArgs e)
        {
            if ((this.tagProperty.PossibleTexts != null) && (this.tagProperty.PossibleTexts.Count >= 2))
            {
                // Each item is unboxed to bool, so every list item must be a boolean. True takes
                // the first text and false the second, so texts Yes, No show true as Yes.
                if ((bool)e.ListItem)
                    e.Value = this.tagProperty.PossibleTexts[0];
                else
                    e.Value = this.tagProperty.PossibleTexts[1];
            }
            else
            {
                // With fewer than two texts, the display falls back to the language manager's
                // strings, 1156 for true and 1157 for false.
                if ((bool)e.ListItem)
                    e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1156);
                else
                    e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1157);
            }
        }

        #region events
        private void cbValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(!this.eventDisabled)
                this._IsDefault = false;
        }
        #endregion
    }
}
