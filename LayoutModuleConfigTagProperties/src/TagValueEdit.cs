using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    /// <summary>
    /// Dialog pro změnu hodnoty jedné vlastnosti tagu. Editor hodnoty se volí podle typu vlastnosti
    /// a jejích možných hodnot; má-li vlastnost text (TextID), edituje se i jeho znění v aktivním jazyce.
    /// Nic neukládá: hodnotu si po OK převezme volající, text zapíše UpdateTextData.
    /// </summary>
    public partial class TagValueEdit : Form
    {
        private Quaretix.InShop.LayoutModule.TagProperties tagProperty;
        private ITagValueEditControl editControl;
        private UserText userText;

        public TagValueEdit(Quaretix.InShop.LayoutModule.TagProperties tagProperty)
        {
            InitializeComponent();
            this.tagProperty = tagProperty;

            UpdateGui();
            CreateEditControl();
            LoadUserText();
        }

        /// <summary>
        /// Hodnota zvolená v editoru (typu vlastnosti)
        /// </summary>
        public object TagValue
        {
            get { return editControl.TagValue; }
        }

        /// <summary>
        /// Zvolena výchozí hodnota (tlačítko Výchozí a od té doby beze změny)
        /// </summary>
        public bool IsDefault
        {
            get { return editControl.IsDefault; }
        }

        /// <summary>
        /// Text vlastnosti (TextID), null když vlastnost text nemá
        /// </summary>
        public UserText UserText
        {
            get { return userText; }
        }

        /// <summary>
        /// Zapíše upravené znění textu v aktivním jazyce a text uloží; znění shodné s výchozím textem
        /// vrací text k výchozímu.
        /// </summary>
        public void UpdateTextData()
        {
            userText.SetTextValue(tbText.Text, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage, true);
            userText.Save(true);
        }

        private void UpdateGui()
        {
            Text = tagProperty.Description;
            lblProperty.Text = tagProperty.Description;
            lblText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1130);
            btnDefault.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1158);
            btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);
            btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(13);
            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// bool: výběr ano/ne; int a double s možnými hodnotami: jejich výběr, int bez nich: číslo;
        /// ostatní s možnými hodnotami: jejich výběr, bez nich: text.
        /// </summary>
        private void CreateEditControl()
        {
            bool hasValues = tagProperty.PossibleValues != null && tagProperty.PossibleValues.Count > 0;
            Type type = tagProperty.Type;
            if (type == typeof(bool))
                editControl = new TagValueEditControlBooleanValues();
            else if (type == typeof(int))
                editControl = hasValues ? (ITagValueEditControl)new TagValueEditControlIntegerValues() : new TagValueEditControlInteger();
            else if (type == typeof(double))
                editControl = new TagValueEditControlDoubleValues();
            else
                editControl = hasValues ? (ITagValueEditControl)new TagValueEditControlStringValues() : new TagValueEditControlString();

            Control control = (Control)editControl;
            control.Location = new System.Drawing.Point(0, 0);
            pnlEditor.Controls.Add(control);

            editControl.TagProperty = tagProperty;
            if (tagProperty.TagValue == null)
                editControl.SetDefault();
            else
                editControl.TagValue = tagProperty.TagValue.Value;
        }

        private void LoadUserText()
        {
            userText = null;
            if (!String.IsNullOrEmpty(tagProperty.TextID))
            {
                try
                {
                    userText = new UserText(InstanceInfo.Infrastructure.BusinessCore, tagProperty.TextID);
                }
                catch (Exception)
                {
                    userText = null;
                }
            }

            lblText.Visible = tbText.Visible = userText != null;
            if (userText != null)
                tbText.Text = userText.GetTextValue();
            else
                Height -= tbText.Bottom - pnlEditor.Bottom;
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            editControl.SetDefault();
        }
    }
}
