/*
 * Dropdown editor for a configuration parameter that only takes values from a fixed list. Setting
 * TagProperty fills the combo box, from PossibleTexts when that list is non-empty and otherwise
 * from PossibleValues. The selected index is mapped back into PossibleValues, so both lists must
 * line up by index. SetDefault writes DefaultValue while suppressing the selection handler, so
 * IsDefault stays true until the user picks another item.
 */
using System;
using System.Windows.Forms;

using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <summary>
    /// Ovládací prvek pro editaci konfiguračního parametru, který může nabývat striktních hodnot
    /// (např. typ modulu nebo pozice loga)
    /// </summary>
    public partial class TagValueEditControlStringValues : UserControl, ITagValueEditControl
    {
        /// <summary>
        /// Must be assigned through TagProperty before TagValue or SetDefault is used, since both
        /// read it.
        /// </summary>
        private Quaretix.InShop.LayoutModule.TagProperties tagProperty;

        private bool _IsDefault = false;

        /// <summary>
        /// True only inside SetDefault, so the selection change caused by its own assignment does
        /// not clear _IsDefault.
        /// </summary>
        private bool eventDisabled = false;

        public TagValueEditControlStringValues()
        {
            InitializeComponent();
        }

        #region ITagValueEditControl Members

        /// <summary>
        /// Hodnota konfiguračního parametru
        /// </summary>
        public object TagValue
        {
            get
            {
                // An index of -1 (nothing selected) yields null; otherwise item 2 returns
                // PossibleValues[2] even when PossibleTexts[2] is displayed.
                if (this.cbValues.SelectedIndex < 0)
                    return null;
                return this.tagProperty.PossibleValues[this.cbValues.SelectedIndex];
            }
            set
            {
                // With display texts the items are texts, so the value's position in
                // PossibleValues is selected, and IndexOf gives -1 (no selection) when absent;
                // without texts the items are the values themselves and SelectedItem matches
                // directly.
                if((this.tagProperty.PossibleTexts != null) && (this.tagProperty.PossibleTexts.Count > 0))
                {
                    this.cbValues.SelectedIndex = this.tagProperty.PossibleValues.IndexOf((string)value);
                }
                else
                    this.cbValues.SelectedItem =  value;
            }
        }

        /// <summary>
        /// Konfigurační parametr
        /// </summary>
        public Quaretix.InShop.LayoutModule.TagProperties TagProperty
        {
            get
            {
                return this.tagProperty;
            }
            set
            {
                this.tagProperty = value;
                // Repopulates the items so they match the newly assigned parameter.
                this.UpdateGUIData();
            }
        }

        private void UpdateGUIData()
        {
            // Suspends redrawing while items are added, and the finally block resumes it even if
            // filling throws.
            this.cbValues.BeginUpdate();
            try
            {
                this.cbValues.Items.Clear();
                if ((this.tagProperty.PossibleTexts != null) && (this.tagProperty.PossibleTexts.Count > 0))
                {
                    for (int i = 0; i <= this.tagProperty.PossibleTexts.Count - 1; i++)
                    {
                        this.cbValues.Items.Add(this.tagProperty.PossibleTexts[i]);
                    }
                }
                else
                {
                    for (int i = 0; i <= this.tagProperty.PossibleValues.Count - 1; i++)
                    {
                        this.cbValues.Items.Add(this.tagProperty.PossibleValues[i]);
                    }
                }
            }
            finally
            {
                this.cbValues.EndUpdate();
            }

        }


        #endregion

        #region ITagValueEditControl Members


        /// <summary>
        /// Vrací hodnotu zdalipak je hodnota konfiguračního parametru
        /// nastavená výchozí.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return this._IsDefault;
            }
        }

        /// <summary>
        /// Metoda pro nastavení hodnoty konfiguračního parametru na výchozí hodnotu
        /// </summary>
        public void SetDefault()
        {
            this._IsDefault = true;
            this.eventDisabled = true;
            this.TagValue = this.tagProperty.DefaultValue;
            this.eventDisabled = false;
        }

        #endregion

        /// <summary>
        /// Any selection change outside SetDefault marks the value as no longer the default.
        /// </summary>
        private void cbValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.eventDisabled)
                this._IsDefault = false;
        }
    }
}
