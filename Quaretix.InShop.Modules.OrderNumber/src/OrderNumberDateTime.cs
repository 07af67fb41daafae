/*
 * Element that renders the moment of formatting through a .NET date format string, which is also
 * its saved config.
 */
namespace Quaretix.InShop.Modules
{
    using System;

    public class OrderNumberDateTime : IOrderNumberElement
    {
        /// <summary>
        /// The default gives eight digits: four for the year, then two each for month and day.
        /// </summary>
        private string dateFormat = "yyyyMMdd";

        public string DateFormat
        {
            get { return dateFormat; }
            set { dateFormat = value; }
        }

        public OrderNumberElementType ElementType
        {
            get { return OrderNumberElementType.DateTime; }
        }

        private object tag;

        private object settingsTab;

        #region IOrderNumberElement Members

        public bool ReadConfig(string s)
        {
            dateFormat = s;

            return true;
        }

        public string SaveConfig()
        {
            return dateFormat;
        }

        public string Format()
        {
            // The clock is read on every call, so two numbers built moments apart around midnight
            // can differ here. The current culture applies.
            return DateTime.Now.ToString(dateFormat);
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
