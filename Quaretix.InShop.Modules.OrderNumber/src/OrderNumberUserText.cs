/*
 * Element that emits fixed text. The saved config is exactly that text, unescaped, so a tab in it
 * would split the entry when the mask is read back.
 */
namespace Quaretix.InShop.Modules
{
    public class OrderNumberUserText : IOrderNumberElement
    {
        /// <summary>
        /// Null until set. Format then returns null, which appends nothing to the built number. It
        /// also saves as an empty config, which reads back as an empty string.
        /// </summary>
        private string text;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public OrderNumberElementType ElementType
        {
            get { return OrderNumberElementType.UserText; }
        }

        private object tag;

        private object settingsTab;

        #region IOrderNumberElement Members

        public bool ReadConfig(string s)
        {
            text = s;

            return true;
        }

        public string SaveConfig()
        {
            return text;
        }

        public string Format()
        {
            return text;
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
