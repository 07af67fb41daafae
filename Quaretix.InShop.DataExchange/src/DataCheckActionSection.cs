/*
 * Defines the configuration read by DataCheckAction. The section has an isEnable switch that
 * defaults to true and a checkers collection. Each collection element names a checker type, an
 * optional display name and its own isEnable flag, which also defaults to true.
 */
using System.Configuration;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Definice konfiguracni sekce pro kontrolu dat
    /// </summary>
    public class DataCheckActionSection : ConfigurationSection
    {
        /// <summary>
        /// Algoritmy pro kontrolu dat
        /// </summary>
        [ConfigurationCollection(typeof(DataCheckerCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        [ConfigurationProperty("checkers", IsDefaultCollection = false)]

        public DataCheckerCollection DataCheckers
        {
            get
            {
                // Returns the collection parsed from the checkers element.
                return (DataCheckerCollection)base["checkers"];
            }
        }

        /// <summary>
        /// Aktivni akce
        /// </summary>
        [ConfigurationProperty("isEnable", IsRequired = false, DefaultValue = true)]
        public bool IsEnable
        {        
            get
            {
                return (bool)base["isEnable"];
            }
            set
            {
                base["isEnable"] = value;
            }
        }
    }

    public class DataCheckerCollection : ConfigurationElementCollection
    {       
        protected override ConfigurationElement CreateNewElement()
        {
            return new DataCheckerElement();
        }

        /// <summary>
        /// The key comes from the element's hash code, not from its type or name, so neither
        /// attribute acts as a unique key.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return element.GetHashCode();
        }
    }

    public class DataCheckerElement : ConfigurationElement
    {
        /// <summary>
        /// Passed to Type.GetType, so it must be a name that method can resolve from the
        /// DataExchange assembly.
        /// </summary>
        [ConfigurationProperty("type", IsRequired = true)]
        public string Type
        {
            get
            {
                return (string)base["type"];
            }
            set
            {
                base["type"] = value;
            }           
        }

        /// <summary>
        /// Defaults to true, so an entry without isEnable is active.
        /// </summary>
        [ConfigurationProperty("isEnable", IsRequired = false, DefaultValue = true)]
        public bool IsEnable
        {
            get
            {
                return (bool)base["isEnable"];
            }
            set
            {
                base["isEnable"] = value;
            }
        }

        /// <summary>
        /// Used as the progress-step label and as the prefix of the failure message.
        /// </summary>
        [ConfigurationProperty("name", IsRequired = false)]
        public string Name
        {
            get
            {
                return (string)base["name"];
            }
            set
            {
                base["name"] = value;
            }
        }
    }
}
