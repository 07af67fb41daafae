/*
 * Serializable group of transfer property rules, identified by ObjectID and Name attributes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public class ObjectOfTransferPropertyRules
    {
        private string _objectID;
        private string _name;
        private List<TransferPropertyRule> _properties;

        /// <summary>
        /// Starts with an empty list so GetByID works on a new object. Assigning null to Properties
        /// makes GetByID throw.
        /// </summary>
        public ObjectOfTransferPropertyRules()
        {
            this.Properties = new List<TransferPropertyRule>();
        }

        [XmlAttribute]
        public string ObjectID
        {
            get { return this._objectID; }
            set { this._objectID = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        [XmlArray]
        public List<TransferPropertyRule> Properties
        {
            get { return this._properties; }
            set { this._properties = value; }
        }

        /// <summary>
        /// Checks the rules in list order and delegates to each rule's own GetByID. Returns the
        /// first non-null match, or null when the list is empty or nothing matches.
        /// </summary>
        public TransferPropertyRule GetByID(string propertyId)
        {
            TransferPropertyRule result = null;
            
            foreach (TransferPropertyRule rule in Properties)
            {
                if ((result = rule.GetByID(propertyId)) != null) return result;
            }

            return result;
        }
    }
}
