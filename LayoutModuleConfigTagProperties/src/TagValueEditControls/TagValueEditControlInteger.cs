using System;
using System.Windows.Forms;

using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <summary>
    /// Ovládací prvek pro editaci hodnoty konfiguračního parametru typu Integer (tj. celé číslo bez desetinné části)
    /// </summary>
    public partial class TagValueEditControlInteger : UserControl, ITagValueEditControl
    {
        private Quaretix.InShop.LayoutModule.TagProperties tagProperty;

        private bool _IsDefault = false;

        private bool eventDisabled = false;

        public TagValueEditControlInteger()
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
                // The value is returned as CurrencyEdit reports it. The empty state is
                // int.MinValue, which the designer code sets as the initial value.
                return this.ceValue.Value;
            }
            set
            {
                // This is an unboxing cast, so the value must be a boxed int. A boxed long, double
                // or string throws InvalidCastException.
                this.ceValue.Value = (int)value;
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
            }
        }

        #endregion

        /// <summary>
        /// InitializeComponent assigns the empty value before attaching this handler, so it does
        /// not fire during construction. It needs TagProperty set, and DefaultValue must be a boxed
        /// int.
        /// </summary>
        private void ceValue_OnValueChanged(object sender, EventArgs e)
        {
            //nedovolíme vymazat hodnotu, náhradní hodnota je výchozí vstupní hodnota
            if (this.ceValue.Value == int.MinValue)
                this.ceValue.Value = (int)this.tagProperty.DefaultValue;
        }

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
            // _IsDefault is set before the write and the flag suppresses ceValue_TextChanged.
            // Without the flag, the text change caused by writing the default would clear
            // _IsDefault again.
            this._IsDefault = true;
            this.eventDisabled = true;
            this.TagValue = this.tagProperty.DefaultValue;
            this.eventDisabled = false;
        }

        #endregion

        /// <summary>
        /// Any text change not made by SetDefault marks the value as user-set. This includes the
        /// substitution of the default in ceValue_OnValueChanged.
        /// </summary>
        private void ceValue_TextChanged(object sender, EventArgs e)
        {
            if (!this.eventDisabled)
                this._IsDefault = false;
        }
    }
}
