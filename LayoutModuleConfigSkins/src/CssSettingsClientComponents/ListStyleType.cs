/*
 * Edits the CSS list-style-type property with a drop-down of Czech labels that map by index onto
 * eleven CSS keywords. The host fills the list through UpdateGUI and sets values through Value.
 * Changes reach the host through SaveData, which passes this control to the parent window's
 * SaveCssValue. Choosing an item writes its keyword through the Value setter, then saves and
 * previews. Escape hands selection back to the parent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [ CssElementIdentifier("list-style-type")]
    public partial class ListStyleType : UserControl, ICssSettingsClientComponent  
    {
        private DesignerInfrastructure _Infrastructure = null;
        private ICssSettingsParentWindow _ParentWindow = null;
        /// <summary>
        /// Set to true only while the Value setter changes the combo selection; ShowPreview returns
        /// early while it is set.
        /// </summary>
        private bool disableEvents = false;
        /// <summary>
        /// Parallel arrays: index i holds the CSS keyword here and its display label in
        /// listStyleTypeLabel. The combo index reads both, so the two orders must stay the same.
        /// </summary>
        private static string[] listStyleType;
        private static string[] listStyleTypeLabel;

        #region postup pri vytvareni noveho prvku stylu
        // 1.) vytvorim objekt a nastavim mu zakladni vlast.
        public ListStyleType()
        {
            InitializeComponent();
        }
        #endregion postup pri vytvareni noveho prvku stylu

        #region IcssStyleControl implementace

        DesignerInfrastructure ICssSettingsClientComponent.Infrastructure
        {
            get { return _Infrastructure; }
            set { _Infrastructure = value; }
        }

        ICssSettingsParentWindow ICssSettingsClientComponent.ParentWindow
        {
            get { return _ParentWindow; }
            set { _ParentWindow = value; }
        }
        // 2.) kontrolu na formulari, pozor musi to byt System.Windows.Forms.UserControl
        UserControl ICssSettingsClientComponent.Control
        {
            get { return this; }
        }
        // 3.) priradim objektu jeho vlastnosti
        private string styleName; //stylovy atribut, pod kterym se bude uklada 
        string ICssSettingsClientComponent.StyleName
        {
            get { return styleName; }
            set { styleName = value; }
        }

        private string defaultValue; // uchovava defaultni hodnotu selectu
        string ICssSettingsClientComponent.DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }
        private string elementName;


        /// <summary>
        /// Element passed to the parent's ShowPreview(CssXmlElement) before the HTML fallback is
        /// used.
        /// </summary>
        private CssXmlElement da = null;
        public CssXmlElement CssXmlElement
        {
            set { da = value; }
            get{ return da; }
        }
        
        /// <summary>
        /// Zpracovani nova hodnota stylu a nastaveni vlastnosti na prislusny objekt
        /// </summary>
        public string Value
        {
            get
            {
                // With nothing selected (index -1, also before UpdateGUI has filled the list), the
                // stored default is returned instead, so index 2 gives "disc" and no selection
                // gives defaultValue.
                if (cbListStyle.SelectedIndex > -1)
                {
                    return listStyleType[cbListStyle.SelectedIndex];
                }
                else
                    return defaultValue;
            }
            set
            {
                disableEvents = true;
                // Matching uses the lowercased value, so "Square" selects index 4. A value not in
                // the list clears the selection to -1.
                bool found = false;
                for (int i = 0; i < listStyleType.Length; i++)
                    if (listStyleType[i] == value.ToLower())
                    {
                        found = true;
                        cbListStyle.SelectedIndex = i;
                        break;
                    }
                if (!found)
                    cbListStyle.SelectedIndex = -1;

                disableEvents = false;
                // Called after disableEvents is cleared so that the preview is not skipped.
                ShowPreview(); //Preview
            }
        }
        string ICssSettingsClientComponent.ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }

        void ICssSettingsClientComponent.SetDefaultValue()
        {
            // Goes through the Value setter so the selection and the preview follow the default.
            Value = defaultValue;
        }
        #endregion IcssStyleControl implementace

        void ICssSettingsClientComponent.UpdateGUI()
        {
            // Items are appended without clearing, so each call adds all eleven labels again.
            for (int i = 0; i < listStyleType.Length; i++)
                cbListStyle.Items.Add(listStyleTypeLabel[i]);
        }

        private void ShowPreview()
        {
            if (disableEvents)
                return;

            // The parent may render the CSS element itself; only when it returns false is a
            // generated HTML list shown for the current keyword.
            if (_ParentWindow.ShowPreview(CssXmlElement))
                return;
            else
                _ParentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForList( this.Value ));
        }

        public void SaveData()
        {
            // Without a parent window nothing is saved.
            if( _ParentWindow != null )
                _ParentWindow.SaveCssValue( this );           
        }
 
        void ICssSettingsClientComponent.BeforeControlShow()
        {
            // do nothing...
        }
        #region Eventy
        private void cbListStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbListStyle.SelectedIndex > -1)
            {
                // Reads the keyword for the new index and pushes it through the setter before
                // saving and previewing.
                this.Value = listStyleType[cbListStyle.SelectedIndex];
                if (disableEvents)
                    return;
                SaveData();
                ShowPreview();
            }
        }

        private void ListStyleType_KeyDown(object sender, KeyEventArgs e)
        {
            // Only an unhandled Escape moves selection to the parent, and it is marked handled so
            // it takes effect once.
            if (e.KeyCode == Keys.Escape)
                if (!e.Handled)
                {
                    _ParentWindow.SelectParent();
                    e.Handled = true;
                }
        }

        #endregion Eventy

        static ListStyleType()
        {
            // The order must match the labels below, because the combo index is used in both
            // arrays.
            listStyleType = new String[] {"none", "inherit", "disc", "circle", "square", 
                "decimal", "decimal-leading-zero", "lower-roman", "upper-roman", 
                "lower-latin", "upper-latin" };
            listStyleTypeLabel = new String[] {	"Bez symbolu", "inherit", "plný kruh", "kružnice", "čtverec", 
                "číslo (1. 2. 3.)", "číslo z nevýznamnými nulami (001. 002. 003.)", "malá římská abeceda (i. ii. iii. iv.)", 
                "velká římská abeceda (I. II. III. IV.)", "latinka malými písmeny (a. b. c. d.)", "latinka velkými písmeny (A. B. C. D.)" };
        }
    }
}
