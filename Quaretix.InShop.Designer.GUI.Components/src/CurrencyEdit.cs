using System;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Objekt, coby textbox, ktery vypisuje a pouziva format s penezni castkou.
    /// </summary>
    public class CurrencyEdit: TextBox
	{
        #region Instance variables
        /// <summary>
        /// Prebuzi handler pro a nastavuje vlastni Render.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="value"></param>
        public delegate void OnRender(object sender, out string value);

        /// <summary>
        /// Prebuzi handler pro a nastavuje vlastni Render.
        /// </summary>
        public event OnRender Render;

        /// <summary>
        /// Casovac, ktery kontroluje pozastaveni psani textu. 
        /// Po odezmnuti prestane opet stridat hodnotu v Edtiu
        /// </summary>
        private System.Windows.Forms.Timer _updateTimer;

        /// <summary>
        /// handler pro vyvolani event-u OnValueChanged.
        /// </summary>
        public event EventHandler OnValueChanged;

        /// <summary>
        /// Format string with {0} replaced by the formatted amount.
        /// </summary>
        private string currencyFormat = "{0} Kč";
        private string nullString = "(nezadáno)";
        private string numberFormat = "#,##0.00";		// non-currency number format
        private string truncateNumberFormat = "#,##0.";	// thousand separator format for whole numbers

        /// <summary>
        /// Zda se ma behem editace ignorovat oddelovac desetinnych mist
        /// </summary>
        private bool ignoreDecimalSeparator = false;

        /// <summary>
        /// flag, ktera znaci, zda doslo ke od chycenim klavesy, anebo jde o zmenu
        /// </summary>
        private bool _wasKey = false;
        
        /// <summary>
        /// interval pro autoupdate hodnoty
        /// </summary>
        private int _autoUpdateInterval = 1500;

        /// <summary>
        /// int.MinValue marks "no value"; IsNull tests for it, so that exact amount cannot be
        /// stored as a real number.
        /// </summary>
        private double value = int.MinValue;

        private bool _MinusValueEnabled = false;
        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CurrencyEdit() : base()
        {
            //casovac pro update textu
            _updateTimer = new Timer();
            // Fixed here; OnTextChanged replaces it with AutoUpdateInterval before each start.
            _updateTimer.Interval = 1500;
            _updateTimer.Enabled = false;
            _updateTimer.Tick += new EventHandler(_updateTimer_Tick);

            AutoUpdateValue = false;
            this.TextAlign = HorizontalAlignment.Right;

            this.MaxLength = 20;
            RenderValue();
       }

        /// <summary>
        /// Handler na ukonceni intervalu. Updatuje value podle toho, co je v Text prvku.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _updateTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer is stopped on every tick and restarted only by a later
            // keystroke.
            _updateTimer.Enabled = false;

            if(AutoUpdateValue)
            {
                try
                {
                    NormalizeString();
                    // While focused, only the value is updated, so the text being typed is not
                    // reformatted under the cursor.
                    if(!this.Focused)
                        RenderValue();
                }
                catch
                {
                }
            }
        }
        
        /// <summary>
        /// Zda se ma pri zmene hodnoty provadet automaticky update value.
        /// </summary>
        public bool AutoUpdateValue { get; set; }

        /// <summary>
        /// Vraci nebo nastavuje interval pak ktery se automaticky updatuje zobrazovana hodnota.        
        /// </summary>
        public int AutoUpdateInterval
        {
            get { return _autoUpdateInterval; }
            set { _autoUpdateInterval = value;}
        }

        /// <summary>
        /// Zda se ma behem editace ignorovat oddelovac desetinnych mist
        /// </summary>
        public bool IgnoreDecimalSeparator
        {
            get { return ignoreDecimalSeparator; }
            set 
            { 
                ignoreDecimalSeparator = value;
                if (!this.Focused)
                    RenderValue();
                else
                    NormalizeValueForEdit();
            }
        }

        /// <summary>
        /// Metoda, ktera vykresli na displej aktualni hodnotu Value.
        /// </summary>
        private void RenderValue()
        {
            // Renders either the placeholder in grey or the formatted amount. Text is only
            // assigned when the trimmed text differs, which avoids needless TextChanged events.
            if (!this.IsDisposed)
            {
                String _tmp = String.Empty;

                if (IsNull())
                {
                    _tmp = nullString;
                    int strwidth = 0;
                    int spacewidth = 0;

                    //vypocitam si sirku nullstringu
                   
                      using (Graphics g = Graphics.FromHwnd(this.Handle))
                      {
                          strwidth = (int)g.MeasureString(_tmp, this.Font).Width;
                          spacewidth = (int)g.MeasureString(" ", this.Font).Width;
                      }

                    //pocet mezer, co na prvek vejdou
                    int countspaces = 1 + ((this.ClientSize.Width - strwidth) / spacewidth / 2);

                    _tmp = _tmp.PadRight(_tmp.Length + countspaces, ' ');

                    this.ForeColor = SystemColors.GrayText;
                }
                else
                {
                    if (Render != null) 
                        Render(this, out _tmp);
                    else
                    {
                        // With "." as separator the default ToString is used without grouping;
                        // other cultures get the grouped formats. Whole numbers drop the decimals
                        // either way, e.g. 1234 becomes "1 234 Kč" and 1234.5 becomes "1 234,50
                        // Kč".
                        if (
                            CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator == "."
                            )
                        {
                            // if Value is integer, display it without decimal places
                            if (value - Math.Truncate(value) == 0)
                                _tmp = String.Format(currencyFormat, value.ToString());
                            else
                                _tmp = String.Format(currencyFormat, value.ToString("F"));
                        }
                        else
                        {
                            if (value - Math.Truncate(value) == 0)
                                _tmp = String.Format(currencyFormat, value.ToString(truncateNumberFormat));
                            else
                                _tmp = String.Format(currencyFormat, value.ToString(numberFormat));
                        }
                    }

                    this.ForeColor = SystemColors.ControlText;
                }

                if (Text.Trim() != _tmp.Trim())
                    Text = _tmp;
            }
        }

        /// <summary>
        /// Metoda, ktera upravi hodnotu value pro editaci.
        /// </summary>
        private void NormalizeValueForEdit()
        {
            if(value != int.MinValue)
                Text = value.ToString();
            else
                Text = String.Empty;

            this.ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// Metoda, ktera zajisti, aby vstupni hodnota byla platne cislo, se kterym 
        /// se lze i pocitat.
        /// </summary>
        public void NormalizeString()
        {
            double _newvalue = 0.0;
            double oldValue = value;

            // Removes the separator from Text itself, so "12,50" becomes "1250" and the stored
            // amount grows by that factor.
            if (ignoreDecimalSeparator)
              this.Text = this.Text.Replace(CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator, String.Empty);

            if (Text.Trim() == String.Empty)
                value = int.MinValue;
            else if (Double.TryParse(Text, out _newvalue))
                value = _newvalue;
            else
            {
                Text = Text.Replace(".", ",");
                if(Double.TryParse(Text, out _newvalue))
                    value = _newvalue;
            }
            
            if(OnValueChanged != null && value != oldValue)
                OnValueChanged(this, new EventArgs());
        }

        /// <summary>
        /// vraci aktualni hodnotu, ktera je v Edit controlu. 
        /// Pokud je control uzaven, te vraci aktualni value.
        /// </summary>
        public double CurrentValue
        {
            // While focused, the text is parsed without changing the stored value; unparsable or
            // blank text gives the null marker.
            get
            {
                if(!this.Focused)
                    return value;
                else
                {
                    double d;
                    String _stmp = Text;

                    if (ignoreDecimalSeparator)
                      _stmp = Text.Replace(CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator, String.Empty);

                    if (_stmp.Trim() == String.Empty)
                        return int.MinValue;

                    if(Double.TryParse(_stmp, out d))
                        return d;
                    
                    return int.MinValue;
                }
            }
        }

        #region Events
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Marks the change as user typing, so only then does TextChanged start the auto-update
            // timer. The flag is cleared by the next TextChanged.
            _wasKey = true;
            base.OnKeyDown(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            NormalizeValueForEdit();
            base.OnEnter(e);

            this.SelectAll();
        }

        protected override void OnLeave(EventArgs e)
        {
            _updateTimer.Enabled = false;

            NormalizeString();
            RenderValue();

            base.OnLeave(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if(AutoUpdateValue && _wasKey)
            {
                // Restarting on each keystroke delays the update until typing has paused for the
                // interval.
                _updateTimer.Enabled = false;
                _updateTimer.Interval = _autoUpdateInterval;
                _updateTimer.Enabled = true;
            }
            _wasKey = false;
            base.OnTextChanged(e);
        }

        public bool MinusValueEnabled
        {
            get { return _MinusValueEnabled; }
            set { _MinusValueEnabled = value; }
        }
       
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Filters typed characters: only one "." or "," (none when separators are ignored),
        /// backspace, digits, "-" when negatives are allowed, and anything typed with Ctrl held.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if(e.KeyChar == '.' || e.KeyChar == ',')    // decimal place
            {
                // Looks only for the same character, so a text holding "," still accepts a "."
                if (this.Text.IndexOf(e.KeyChar) > -1 || ignoreDecimalSeparator)
                    e.Handled = true;
            }

            else if(e.KeyChar == 8)                     // backspace
                base.OnKeyPress(e);

            else if(_MinusValueEnabled && "-0123456789".IndexOf(e.KeyChar) > -1)
                base.OnKeyPress(e);

            else if (ModifierKeys != Keys.Control && "0123456789".IndexOf(e.KeyChar) == -1)
                e.Handled = true;
            else
                    base.OnKeyPress(e);
        }

        #endregion

        public double Value
        {
            get
            {
                return value;
            }
            set
            {
                // Raises OnValueChanged only on a real change; while focused the edit form is
                // shown instead of the formatted one.
                if(this.value != value)
                {
                    this.value = value;

                    if (!this.Focused)
                        RenderValue();
                    else
                        NormalizeValueForEdit();

                    if (OnValueChanged != null)
                        OnValueChanged(this, new EventArgs());
                }
            }
        }

        public String CurrencyFormat
        {
            get { return currencyFormat; }
            set 
            { 
                if(currencyFormat != value)
                {
                    currencyFormat = value;
                    if (!this.Focused)
                        RenderValue();
                }
            }
        }

        public bool IsNull()
        {
            return value == int.MinValue;
        }


        public String NullString
        {
            get { return nullString; }
            set 
            {
                if(nullString != value)
                {
                    nullString = value;
                    if (!Focused)
                        RenderValue();
                }
            }
        }


        /// <summary>
        /// metoda, ktera vynuti aktualizaci prvku v Edit
        /// </summary>
        public void UpdateValue()
        {
            RenderValue();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            RenderValue();
        }

        public String NumberFormat
        {
            get { return numberFormat; }
            set
            {
                if (numberFormat != value)
                {
                    numberFormat = value;
                    if (!this.Focused)
                        RenderValue();
                }
            }
        }


        public String TruncateNumberFormat
        {
            get { return truncateNumberFormat; }
            set
            {
                if (truncateNumberFormat != value)
                {
                    truncateNumberFormat = value;
                    if (!this.Focused)
                        RenderValue();
                }
            }
        }
    }
}
