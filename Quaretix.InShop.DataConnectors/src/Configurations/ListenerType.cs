/*
 * Holds a type name read as an XML attribute from the data connector configuration and turns a set
 * of such entries into listener instances. GetListenersInstance resolves each name, creates an
 * instance through the public parameterless constructor and checks that it is assignable to T. Any
 * failure, including its own configuration exceptions, is rethrown wrapped in one
 * DataConnectorConfigurationException.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class ListenerType
    {
        string _type;

        public ListenerType()
        { }

        public ListenerType(string type)
        {
            Type=type;
        }

        /// <summary>
        /// Typ UDSP služby
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        internal static List<T> GetListenersInstance<T>(IEnumerable<ListenerType> listenerTypes)
        {
            // The list is returned only if every entry succeeds; one bad entry yields no listeners
            // at all.
            List<T> result = new List<T>();

            try
            {
                // Create Listener from configuration
                Type type;
                object T_instace;
                foreach (ListenerType item in listenerTypes)
                {
                    // v nazvu na konci musí být assembly=conektor.interface  napr.
                    if (string.IsNullOrEmpty(item.Type)) throw new DataConnectorConfigurationException("V konfiguraci datového konektoru nebyla vyplněna hodnota atributu Type definující typ posluchače události.");

                    // Type.GetType returns null instead of throwing when the name cannot be
                    // resolved, which the next line turns into a configuration error.
                    type = System.Type.GetType(item.Type);
                    if (type == null) throw new DataConnectorConfigurationException(string.Format("Typ {0} použitý v konfiguraci datového konektoru pro posluchače událostí nebyl nalezen.", item.Type));

                    T_instace = Activator.CreateInstance(type);
                    // Testing with is before the cast gives a wrong type its own message instead
                    // of an InvalidCastException.
                    if(!(T_instace is T)) throw new DataConnectorConfigurationException(string.Format("Typ {0} použitý v konfiguraci datového konektoru pro posluchače událostí musí implementovat typ {1}.", type, typeof(T)));

                    result.Add((T)T_instace);
                }
            }
            catch (Exception ex)
            {
                // Callers see the specific message only as the InnerException of this one.
                throw new DataConnectorConfigurationException("Z konfigurace datového konektoru se nepovedlo vytvořit některého z posluchačů událostí.", ex);
            }

            return result;
        }
    }
}
