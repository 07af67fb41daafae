/*
 * Edits a CSS length for width, min-width or max-width as a number in a numeric box plus a unit
 * chosen from a list. The Value setter splits a string such as "12.5px" into the box and the unit
 * combo, and the getter joins them back using en-US number formatting. A counter-based lock keeps
 * the handlers and ShowPreview silent while the code itself changes the controls. User edits save
 * through the parent window and refresh the preview, which the parent may render from the XML
 * element before a generated width sample is used.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// UC k nastavení šířky
    /// </summary>
    [CssElementIdentifier("width, min-width, max-width")]
    public partial class Width : UserControl, ICssSettingsClientComponent
    {
        #region Private variables

        DesignerInfrastructure infrastructure;
        ICssSettingsParentWindow parentWindow;

        string styleName;
        string defaultValue;
        string elementName;
        CssXmlElement cssXmlElement;

        /// <summary>
        /// A counter rather than a flag, so locks nest: each lockEvents needs its own unlockEvents,
        /// and an inner unlock leaves an outer lock in force.
        /// </summary>
        int eventsLock = 0;

        #endregion

        #region Constructors

        /// <summary>
        /// Implicitní konstruktor
        /// </summary>
        public Width()
        {
            InitializeComponent();
        }

        #endregion

        #region Private methods

        void lockEvents()
        {
            eventsLock++;
        }

        void unlockEvents()
        {
            // Never goes below zero, so an extra unlock has no effect.
            if (eventsLock > 0)
                --eventsLock;
        }

        bool eventsLocked()
        {
            return eventsLock > 0;
        }

        #endregion

        #region Properties

        /// <summary>
        /// UC tohoto okna
        /// </summary>
        public UserControl Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Infrastruktura designeru
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get
            {
                return infrastructure;
            }
            set
            {
                infrastructure = value;
            }
        }

        /// <summary>
        /// Okno, ke kterému je komponenta navázána
        /// </summary>
        public ICssSettingsParentWindow ParentWindow
        {
            get
            {
                return parentWindow;
            }
            set
            {
                parentWindow = value;
            }
        }

        /// <summary>
        /// Název editovaného stylu
        /// </summary>
        public string StyleName
        {
            get
            {
                return styleName;
            }
            set
            {
                styleName = value;
            }
        }

        /// <summary>
        /// Název editovaného elemntu
        /// </summary>
        public string ElementName
        {
            get
            {
                return elementName;
            }
            set
            {
                elementName = value;
            }
        }

        /// <summary>
        /// Defaultní hodnota
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }

        /// <summary>
        /// XML objekt editovaného elementu nastavení CSS stylu
        /// </summary>
        public CssXmlElement CssXmlElement
        {
            get
            {
                return cssXmlElement;
            }
            set
            {
                cssXmlElement = value;
            }
        }

        #endregion

        #region ICssSettingsClientComponent Members

        /// <summary>
        /// Uložení dat z prvků z UC
        /// </summary>
        public void SaveData()
        {
            // Passes this component to the parent window; skipped when no parent is set.
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Vrací nastavenou hodnotu
        /// </summary>
        public string Value
        {
            get
            {
                // An empty numeric box produces an empty string whatever unit is chosen.
                if ( ceValue.IsNull() ) return String.Empty;

                // The number is always printed with a period as decimal point, for example 12.5
                // and px give "12.5px", whatever the user's culture.
                if (cbUnits.SelectedItem != null)
                    return ceValue.Value.ToString( System.Globalization.CultureInfo.GetCultureInfo("en-US") ) + cbUnits.SelectedItem.ToString();
                else
                {
                    // Reached only when no unit is selected: debug builds assert, the event is
                    // logged, and an empty string is returned.
                    System.Diagnostics.Debug.Assert( !ceValue.IsNull(),"!IsNull() > 26889252-b683-11df-8d81-0800200c9a66");
                    System.Diagnostics.Debug.Assert( cbUnits.SelectedItem != null, "cbUnits.SelectedItem != null");

                    if (cbUnits.SelectedItem == null)
                        ProtocolSender.Instance.LogEvent("cbUnits.SelectedItem == null !!! > 26889320-b683-11df-8d81-0800200c9a66", Infrastructure);

                    return String.Empty;
                }
            }
            set
            {
                // Locked for the whole parse so the events raised by setting ceValue and cbUnits
                // do not save a half-updated state.
                lockEvents();

                try
                {
                    string strValue  = string.Empty;
                    string strBlocks = string.Empty;
                    // Characters are sorted one by one: digits and periods form the number and
                    // everything else the unit, so "12.5px" gives "12.5" and "px", while "-10px"
                    // gives "10" and "-px".
                    for ( int i = 0; i <= value.Length-1; i++ )
                    {
                        if ( ".0123456789".IndexOf(value[i]) > -1 )
                            strValue  += value[i];
                        else
                            strBlocks += value[i];
                    }

                    strValue  = strValue.Trim();
                    strBlocks = strBlocks.Trim().ToLower();

                    // With no digits, for example "auto", the box gets -2147483648.0, the same
                    // value the change handler refuses to copy from CurrentValue.
                    if ( string.IsNullOrEmpty(strValue) )
                    {
                        ceValue.Value = -2147483648.0;
                    }
                    else
                    {
                        double numVal;
                        // Parsed with the invariant culture to match the periods kept above; text
                        // such as "1.2.3" fails to parse and becomes 0.
                        if ( !Double.TryParse(strValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out numVal) ) numVal = 0.0;
                        ceValue.Value = numVal;
                    }

                    // The unit text was lower-cased above, so "PX" matches the "px" item.
                    cbUnits.SelectedItem = strBlocks;
                }
                finally
                {
                    // Released in finally so an exception while parsing leaves no lock behind.
                    unlockEvents();
                }

                // Runs after the unlock, since ShowPreview returns at once while events are
                // locked.
                ShowPreview();

            }
        }

        /// <summary>
        /// Обновить элементы содержимого формы средствами локализации
        /// </summary>
        public void UpdateGUI()
        {
            lockEvents();

            try
            {
                lblInfo.Text = infrastructure.LanguageManager.GetString(1503); //"Zadejte šířku elementu"
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Před zobrazením komponenty
        /// </summary>
        public void BeforeControlShow()
        {
            // Builds a key from the edited element, for example
            // "CssWidthSettingComponent.max-width", so width, min-width and max-width can each get
            // their own caption.
            string str = infrastructure.LanguageManager.GetString("Normal", "CssWidthSettingComponent." + elementName);

            // An empty lookup keeps the caption set by UpdateGUI.
            if (!String.IsNullOrEmpty(str))
                lblInfo.Text = str;

            return;
        }

        /// <summary>
        /// Uložení dat z prvků z UC
        /// </summary>
        public void SetDefaultValue()
        {
            Value = defaultValue;
        }

        #endregion

        #region Event handlers

        void ShowPreview()
        {
            if (eventsLocked()) return;

            // The parent may render the XML element itself; otherwise a width sample is generated,
            // with the current value passed as both arguments.
            if (parentWindow.ShowPreview(CssXmlElement) == true)
            {
                //no extened Preview
            }
            else
            {
                string val = Value;
                parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForWidth(val, val));
            }
        }

        private void ceValue_OnValueChanged(object sender, EventArgs e)
        {
            // Wired to both OnValueChanged and TextChanged of ceValue, so typing alone also saves
            // and previews.
            if (eventsLocked()) return;

            if (sender is CurrencyEdit)
            {
                CurrencyEdit curr = sender as CurrencyEdit;

                // The lock stops the assignment below from re-entering this handler through
                // ceValue's own events.
                lockEvents();
                try
                {
                    try
                    {
                        // Copies CurrentValue into Value when they differ, except for
                        // -2147483648.0; any exception from the copy is swallowed and the save
                        // below still runs.
                        if (curr.Value != curr.CurrentValue && curr.CurrentValue != -2147483648.0)
                            curr.Value = curr.CurrentValue;
                    }
                    catch { }
                }
                finally
                {
                    unlockEvents();
                }
            }

            SaveData();
            ShowPreview();
        }

        private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            SaveData();
            ShowPreview();
        }

        private void Width_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape moves selection to the parent through SelectParent and is marked handled so
            // later handlers do not act on it again.
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }
        #endregion

    }
}
