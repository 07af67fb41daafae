using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Date/time picker that can hold no date. DateTime.MinValue (DBEngine.DATETIME_NULL_VALUE), or
    /// any value below MinDate, stands for "no date": Value then returns DateTime.MinValue and the
    /// field shows NullValue. Picking a date in the drop-down leaves the null state.
    /// </summary>
    public class NullableDateTimePicker : DateTimePicker
    {
        private bool isNull = false;
        private bool changingFormat = false;
        private string nullValue = String.Empty;
        private DateTimePickerFormat format = DateTimePickerFormat.Long;
        private string customFormat = null;

        /// <summary>
        /// Text shown while there is no date.
        /// </summary>
        public string NullValue
        {
            get { return nullValue; }
            set
            {
                nullValue = value ?? String.Empty;
                if (isNull)
                    applyFormat();
            }
        }

        public new DateTime Value
        {
            get { return isNull ? DateTime.MinValue : base.Value; }
            set
            {
                if (value == DateTime.MinValue || value < MinDate)
                {
                    if (!isNull)
                    {
                        isNull = true;
                        applyFormat();
                        OnValueChanged(EventArgs.Empty);
                    }
                }
                else
                {
                    bool wasNull = isNull;
                    bool raise = wasNull && base.Value == value;
                    isNull = false;
                    if (wasNull)
                        applyFormat();
                    base.Value = value;
                    if (raise)
                        OnValueChanged(EventArgs.Empty);
                }
            }
        }

        public new DateTimePickerFormat Format
        {
            get { return format; }
            set
            {
                format = value;
                applyFormat();
            }
        }

        public new string CustomFormat
        {
            get { return customFormat; }
            set
            {
                customFormat = value;
                applyFormat();
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            // A date picked or typed by the user while null ends the null state.
            if (isNull && !changingFormat && Focused)
            {
                isNull = false;
                applyFormat();
            }
            base.OnValueChanged(eventargs);
        }

        protected override void OnCloseUp(EventArgs eventargs)
        {
            if (isNull)
            {
                isNull = false;
                applyFormat();
                OnValueChanged(EventArgs.Empty);
            }
            base.OnCloseUp(eventargs);
        }

        private void applyFormat()
        {
            changingFormat = true;
            try
            {
                if (isNull)
                {
                    base.Format = DateTimePickerFormat.Custom;
                    // Text in quotes is shown literally; an empty text still needs one character.
                    base.CustomFormat = nullValue.Length == 0 ? " " : "'" + nullValue.Replace("'", "''") + "'";
                }
                else
                {
                    base.CustomFormat = customFormat;
                    base.Format = format;
                }
            }
            finally
            {
                changingFormat = false;
            }
        }
    }
}
