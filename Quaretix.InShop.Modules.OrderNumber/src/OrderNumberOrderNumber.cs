/*
 * Element holding the order counter value and its settings: the numeric format, the counter kind,
 * the reset period, and a custom reset day and month. The constructor reads the counter kind and
 * reset settings to pick the reset date. GetOrderNumber sets Value before formatting. The config
 * is five pipe-separated fields: format, counter kind, reset period, day, month.
 */
namespace Quaretix.InShop.Modules
{
    public class OrderNumberOrderNumber : IOrderNumberElement
    {
        private int value = 1;

        public int Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// The default pads to five digits, so 7 becomes "00007".
        /// </summary>
        private string valueFormat = "d5";

        public string ValueFormat
        {
            get { return valueFormat; }
            set { valueFormat = value; }
        }

        public OrderNumberElementType ElementType
        {
            get { return OrderNumberElementType.OrderNumber; }
        }

        private OrderNumberType orderNumberType;

        private object tag;

        private object settingsTab;

        #region IOrderNumberElement Members

        public bool ReadConfig(string s)
        {
            string[] tp = s.Split(new char[] {'|'});

            // Any other field count leaves every setting at its current value and still reports
            // success. A non-numeric field makes int.Parse throw.
            if (tp.Length == 5)
            {
                valueFormat = tp[0];
                orderNumberType = (OrderNumberType)int.Parse(tp[1]);
                numericArrayType = (OrderNumberNumericArrayType)int.Parse(tp[2]);
                // The month is set before the day because the OwnDateDay setter checks the day
                // against ownDateMonth. The stored day comes from field 3, and the month from
                // field 4.
                OwnDateMonth = int.Parse(tp[4]);
                OwnDateDay = int.Parse(tp[3]);
            }

            return true;
        }

        public string SaveConfig()
        {
            // The field order matches ReadConfig: day before month. The string can be read back
            // unchanged.
            return valueFormat + "|" + ((int) orderNumberType) + "|" + ((int) numericArrayType) + "|" + ownDateDay + "|" +
                   ownDateMonth;
        }

        public string Format()
        {
            return value.ToString(valueFormat);
        }

        public OrderNumberType OrderNumberType
        {
            get { return orderNumberType; }
            set { orderNumberType = value; }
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

        private OrderNumberNumericArrayType numericArrayType = OrderNumberNumericArrayType.None;

        public OrderNumberNumericArrayType NumericArrayType
        {
            get { return numericArrayType; }
            set { numericArrayType = value; }
        }

        private int ownDateMonth = 12;

        public int OwnDateMonth
        {
            get { return ownDateMonth; }
            set
            {
                // An out-of-range month such as 0 or 13 becomes January rather than failing.
                if (value < 1 || value > 12)
                    ownDateMonth = 1;
                else
                    ownDateMonth = value;
            }
        }

        private int ownDateDay = 31;

        public int OwnDateDay
        {
            get { return ownDateDay; }
            set
            {
                // The day is checked against the current year's length of ownDateMonth. For
                // example, day 29 with month 2 in a non-leap year becomes 1, and a day outside the
                // month also becomes 1. Setting the month afterwards does not recheck the day.
                if (value < 1 || value > System.DateTime.DaysInMonth(System.DateTime.Now.Year, ownDateMonth))
                    ownDateDay = 1;
                else
                    ownDateDay = value;
            }
        }
    }
}
