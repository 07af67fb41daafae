/*
 * Number element that renders the customer number. GetOrderNumber sets Value before each Format
 * call. The config string is the .NET numeric format, stored unchanged.
 */
namespace Quaretix.InShop.Modules
{
    public class OrderNumberCustomerNumber : IOrderNumberElement
    {
        /// <summary>
        /// Starts at 1 until GetOrderNumber overwrites it.
        /// </summary>
        private int value = 1;

        public int Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// "d" prints the plain integer. A format like "d6" pads it, so 42 becomes "000042".
        /// </summary>
        private string valueFormat = "d";

        public string ValueFormat
        {
            get { return valueFormat; }
            set { valueFormat = value; }
        }

        public OrderNumberElementType ElementType
        {
            get { return OrderNumberElementType.CustomerNumber; }
        }

        private object tag;

        private object settingsTab;

        #region IOrderNumberElement Members

        public bool ReadConfig(string s)
        {
            // Any string is accepted. An invalid format only surfaces as a FormatException when
            // Format runs.
            valueFormat = s;

            return true;
        }

        public string SaveConfig()
        {
            return valueFormat;
        }

        public string Format()
        {
            return value.ToString(valueFormat);
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public object SettingsTab
        {
            get { return settingsTab; }
            set { settingsTab = value; }
        }

        #endregion
    }
}
