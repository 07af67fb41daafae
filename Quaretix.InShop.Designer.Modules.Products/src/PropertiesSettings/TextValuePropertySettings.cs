/*
 * Edits the default text of one product property for the language chosen in the codebook editor.
 * The user either inherits the property's own default text or types an own value, stored in a
 * per-language entry of the refinement's DefaultPropertyTextValue. The host assigns CodebookEdit,
 * then calls ShowData to draw the object and keep originalObject for reset. Typing goes straight
 * to AcceptData, while radio clicks and leaving the text box also run showData to redraw from the
 * object. The disableEvents flag silences the handlers while showData fills the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Properties;


namespace Quaretix.InShop.Designer.Modules.PropertiesSettings
{
    public partial class TextValuePropertySettings : UserControl, IProductPropertyInterface
    {
        /// <summary>
        /// Set through CodebookEdit. Every other member dereferences it, so it must be assigned
        /// before ShowData or any handler runs.
        /// </summary>
        private ProductsCodebookEdit codebookEdit;

        public TextValuePropertySettings()
        {
            InitializeComponent();
        }

        public event EventHandler OnDataChanged;


        private void UpdateGUI()
        {
            cbUseDefault.Text = codebookEdit.Infrastructure.LanguageManager.GetString(775);
            codebookEdit.Infrastructure.LanguageManager.LocalizeControl(this); 
        }

        public ProductsCodebookEdit CodebookEdit
        {
            get
            {
                return codebookEdit;
            }
            set
            {
                codebookEdit = value;
                // Assigning runs UpdateGUI at once, so the value needs a non-null Infrastructure
                // with its LanguageManager.
                UpdateGUI();
            }
        }

        public BusinessLayer.EnumPropertyType PropertyType
        {
            get
            {
                return BusinessLayer.EnumPropertyType.STRING;
            }
        }
        
        /// <summary>
        /// Returns the property's default text in the currently selected language. It returns an
        /// empty string when there is no object, no default text or no value for that language, and
        /// its result only fills the read-only tbDefValue box.
        /// </summary>
        private string getDefaultValue()
        {
            if (codebookEdit.ActualObjectProperty != null)
            {
                if (codebookEdit.ActualObjectProperty.Property.DefaultPropertyTextValue != null)
                {
                    object ret = codebookEdit.ActualObjectProperty.Property.DefaultPropertyTextValue.GetValueForLang(codebookEdit.GetSelectedLanguageID());
                    if (ret != null)
                        return ret.ToString();
                    else
                        return String.Empty;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Source that ResetData copies back onto the edited object. It is null for an INSERTED
        /// object, which makes reset do nothing.
        /// </summary>
        BusinessLayer.ProductPropertyRefinement originalObject;

        /// <summary>
        /// Zobrazi data v GUI.
        /// </summary>
        public void ShowData()
        {
            // showData tolerates a null ActualObjectProperty, but the save-state checks below do
            // not, so an object must be selected.
            showData();
            
            // ulozime si originalni objekt jen pokud je objekt perzistentni (kvuli rychlosti)
            if (codebookEdit.ActualObjectProperty.GetTotalSaveState() != BusinessLayer.EnumSaveState.INSERTED)
            {
                originalObject = new Quaretix.InShop.BusinessLayer.ProductPropertyRefinement(codebookEdit.Infrastructure.BusinessCore, codebookEdit.ActualObjectProperty.PrimaryKey);
            }
            else
                originalObject = null;

            // Reset starts enabled only for an object that already has unsaved updates (UPDATED).
            btnReset.Enabled = codebookEdit.ActualObjectProperty.GetTotalSaveState() == BusinessLayer.EnumSaveState.UPDATED;

            // Selects the value only when the box can take focus, so it is ready to be overwritten
            // once the user enters it.
            if (tbValue.CanFocus)
            {
                tbValue.SelectAll();
            }
            
        }

        /// <summary>
        /// Focus na vhodny control.
        /// </summary>
        public void Focus()
        {
            // Hides the inherited Focus and also selects the whole value, so typing replaces it.
            tbValue.Focus();
            tbValue.SelectAll();
        }

        /// <summary>
        /// Provede reset dat.
        /// </summary>
        private void ResetData()
        {
            if (originalObject != null)
            {
                // Overwrites the edited object with the stored copy and redraws. The save state is
                // read again because the copy may change it.
                originalObject.CopyTo(codebookEdit.ActualObjectProperty);
                showData();

                btnReset.Enabled = codebookEdit.ActualObjectProperty.GetTotalSaveState() == BusinessLayer.EnumSaveState.UPDATED;

                if (OnDataChanged != null)
                    OnDataChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// True while showData fills the controls, so TextChanged and CheckedChanged return without
        /// writing back or redrawing.
        /// </summary>
        private bool disableEvents = false;

        /// <summary>
        /// Zobrazi data v GUI.
        /// </summary>
        private void showData()
        {
            disableEvents = true;

            try
            {
                ulPropertyName.Text = codebookEdit.Infrastructure.LanguageManager.GetString(811);
                bool ok = false;

                tbDefValue.Text = getDefaultValue();

                if (codebookEdit.ActualObjectProperty != null)
                {
                    // The mode is chosen by whether the refinement has its own text value
                    // refinement. With none, the box shows the property's default text for the
                    // selected language.
                    if (codebookEdit.ActualObjectProperty.DefaultProductPropertyTextValueRefinement == null)
                    {
                        cbUseDefault.Checked = true;
                        rbUseDefault.Checked = true;
                        tbValue.Enabled = true;
                        if (codebookEdit.ActualObjectProperty.Property.DefaultPropertyTextValue != null)
                        {
                            // Linear search for the entry of the selected language. The first
                            // match wins, and ok records whether any was found.
                            for (int i = 0; i < codebookEdit.ActualObjectProperty.Property.DefaultPropertyTextValue.PropertyTextValueLangAttrss.Count; i++)
                                if (codebookEdit.ActualObjectProperty.Property.DefaultPropertyTextValue.PropertyTextValueLangAttrss[i].Language.IDLanguage == codebookEdit.GetSelectedLanguageID())
                                {
                                    ok = true;
                                    tbValue.Text = codebookEdit.ActualObjectProperty.Property.DefaultPropertyTextValue.PropertyTextValueLangAttrss[i].Value;
                                    break;
                                }
                        }

                        // With no default text in this language, a localized placeholder is shown
                        // instead. cbUseDefault_CheckedChanged removes that placeholder when
                        // switching to own, before it could be stored as an own value.
                        if (!ok)
                            tbValue.Text = getTextIsEmpty();
                    }
                    else
                    {
                        cbUseDefault.Checked = false;
                        rbUseOwn.Checked = true;
                        tbValue.Enabled = true;
                        ok = false;
                        if (codebookEdit.ActualObjectProperty.DefaultPropertyTextValue != null && codebookEdit.ActualObjectProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss != null)
                        {
                            for (int i = 0; i < codebookEdit.ActualObjectProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss.Count; i++)
                                if (codebookEdit.ActualObjectProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss[i].Language.IDLanguage == codebookEdit.GetSelectedLanguageID())
                                {
                                    ok = true;
                                    tbValue.Text = codebookEdit.ActualObjectProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss[i].Value;
                                    break;
                                }
                        }
                        // An own value without an entry for the selected language shows an empty
                        // box rather than the placeholder.
                        if (!ok)
                            tbValue.Text = String.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failed redraw can leave the controls
                // partly filled, while the finally block still re-enables the handlers.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                disableEvents = false;
            }
        }

        private string getTextIsEmpty()
        {
            return codebookEdit.Infrastructure.LanguageManager.GetString(73);
        }

        /// <summary>
        /// Handles both radio buttons, the hidden check box and tbValue.Leave. Only for the button
        /// senders does it first clear the placeholder when not in default mode. Leaving the box
        /// stores and redraws: typed text such as "  red " is saved as "red" and then shown trimmed
        /// when showData takes the own branch.
        /// </summary>
        private void cbUseDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (disableEvents)
                return;

            if (sender == cbUseDefault || sender == rbUseOwn || sender == rbUseDefault)
            {
                if (!rbUseDefault.Checked)
                    if (tbValue.Text == getTextIsEmpty())
                        tbValue.Text = String.Empty;
            }

            AcceptData();
            showData();
        }

        /// <summary>
        /// Potvrdi data zadana v GUI a ulozi je do objektu.
        /// </summary>
        private void AcceptData()
        {
            // PrepareForUpdate runs before any change is made to the object.
            codebookEdit.ActualObjectProperty.PrepareForUpdate();

            if (rbUseDefault.Checked)
            {
                // Choosing the default drops the whole own text value, with the entries of every
                // language, not only the selected one.
                codebookEdit.ActualObjectProperty.DefaultPropertyTextValue = null;
            }
            else
            {
                BusinessLayer.PropertyTextValueLangAttrs lang = null;
                if (codebookEdit.ActualObjectProperty.DefaultPropertyTextValue == null)
                {
                    // With no own value yet, this creates the refinement's text value and its
                    // first entry, for the selected language.
                    BusinessLayer.ProductPropertyTextValueRefinement defvall =
                        codebookEdit.ActualObjectProperty.AddNewDefaultTextValue();
                    lang =
                        defvall.PropertyTextValue.AddNewLangTextValue(
                            codebookEdit.Infrastructure.BusinessCore.GetLanguage(codebookEdit.GetSelectedLanguageID()));
                }
                else
                {
                    for (int i = 0; i < codebookEdit.ActualObjectProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss.Count; i++)
                        if (codebookEdit.ActualObjectProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss[i].IDLanguage == codebookEdit.GetSelectedLanguageID())
                        {
                            lang = codebookEdit.ActualObjectProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss[i];
                            break;
                        }
                }
                // An existing value lacking the selected language gets a new entry, so the values
                // in other languages stay as they are.
                if (lang == null)
                    lang = codebookEdit.ActualObjectProperty.DefaultPropertyTextValue.
                        AddNewLangTextValue(codebookEdit.Infrastructure.BusinessCore.GetLanguage(codebookEdit.GetSelectedLanguageID()));
                if (lang != null)
                    lang.Value = tbValue.Text.Trim();
            }

            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);

            // After any edit, reset is offered whenever a stored copy exists.
            btnReset.Enabled = originalObject != null;
        }

        private void tbValue_TextChanged(object sender, EventArgs e)
        {
            if (disableEvents) return;
            
            // Typing switches to own mode. When the mode actually changes, checking rbUseOwn runs
            // cbUseDefault_CheckedChanged, which already stores and redraws, and AcceptData then
            // stores the text again.
            rbUseOwn.Checked = true;
            AcceptData();

        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            ResetData();
        }

        private void btnReset_EnabledChanged(object sender, EventArgs e)
        {
            if (btnReset.Enabled)
                btnReset.Image = Resources.Undo_16x16;
            else
                btnReset.Image = Resources.Undo_grey_16x16;
        }

        private void TextValuePropertySettings_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the control becomes visible, the value is selected again, as in ShowData
            // and on Enter.
            if (this.Visible)
            {
                if (tbValue.CanFocus)
                {
                    tbValue.SelectAll();
                }    
            }
        }

        private void TextValuePropertySettings_Load(object sender, EventArgs e)
        {
            
        }

        private void tbValue_Enter(object sender, EventArgs e)
        {
            tbValue.SelectAll();
        }

    }
}
