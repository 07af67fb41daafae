using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{

    /// <summary>
    /// Defines the items related to reference to object. 
    /// The object can be located in different Edit with specified name, in Component specified with name or in DLL.
    /// </summary>
    public class ExchangeEntity : IConfigurationItemType
    {
        /// <summary>
        /// Name, ObjectType, Exchange, Transfers and TransferElements come from configuration XML.
        /// Mode and Finished are runtime state only.
        /// </summary>
        private string _name;
        private string _objectType;
        private Mode _mode;
        private List<Transfer> _transfers;
        private List<Transfer> _transferElements;
	    private Exchange _exchange;

  	  /// <summary>
  	  /// Contains the part of configuration in which other items of entity are specified.
  	  /// </summary>
  	  [XmlElement]
  	  public Exchange Exchange
  	  {
  	  	  get { return this._exchange; }
	  	    set { this._exchange = value; }
  	  }            

        /// <summary>
        /// The name of element. The unique name can be used to retrieve the element by "~Name~" syntax.
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// If the object mode is specified, that exchange entity will be proccessed only if this mode match with current exchange mode. Otherwise the exchange entity is not applicated.
        /// If the object mode is not sepcified, the exchange entity is applicated for both values of exchange mode.
        /// </summary>
        [XmlAttribute]
        public string ObjectType
        {
            get { return this._objectType; }
            set { this._objectType = value; }
        }

        /// <summary>
        /// Not serialized, so it must be set at runtime before the entity is processed.
        /// </summary>
        [XmlIgnore]
        public Mode Mode
        {
            get { return this._mode; }
            set { this._mode = value; }
        }

        /// <summary>
        /// Transfers contained in the exchange entity.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(typeof(Transform))]
        public List<Transfer> Transfers
        {
            get { return this._transfers; }
            set { this._transfers = value; }
        }
        /// <summary>
        /// Transfer elements contained in the exchange entity.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(typeof(TransformElement))]
        public List<Transfer> TransferElements
        {
            get { return this._transferElements; }
            set { this._transferElements = value; }
        }

        public ExchangeEntity()
        {
            // Only Transfers is initialized. TransferElements stays null unless deserialization
            // fills it, so the element methods below throw if it is missing.
            this.Transfers = new List<Transfer>();
            this.Finished = false;
        }

        /// <summary>
        /// Returns the only transfer with this ID, or null if none matches. Two or more matches
        /// throw a configuration exception, so IDs must be unique within the entity.
        /// </summary>
        public Transfer GetTransferByID(string id)
        {
            // An empty ID throws as well as a null one.
            if (string.IsNullOrEmpty(id))
                throw new ArgumentNullException("id");
            Transfer rtn = null;
            foreach (Transfer transfer in Transfers)
            {
                if (transfer.ID == id)
                {
                    if (rtn != null)
                        throw new Exceptions.DataConnectorConfigurationException(String.Format("Too many transfer objects with ID {0}.", id));
                    rtn = transfer;
                }
            }
            return rtn;
        }

        private bool fin;

        [XmlIgnore]
        public bool Finished
        {
            get { return this.fin; }
            set { this.fin = value; }
        }

        /// <summary>
        /// Returns element with specified source file.
        /// </summary>
        public TransformElement getElementBySourceFile(string file)
        {
            // Elements are compared by exact SourceDataFile string, which is case-sensitive. Null
            // entries are skipped, and the first match wins.
            foreach (TransformElement transformElement in this.TransferElements)
            {
                if (transformElement != null)
                {
                    if (transformElement.SourceDataFile == file)
                    {
                        return transformElement;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True when every other element is finished, so the given element is the last one still
        /// open. It is also true for an empty list. Null entries are not skipped.
        /// </summary>
        internal bool isLastElement(TransformElement element)
        {
            foreach (TransformElement eo in this.TransferElements)
            {
                if (!eo.Finished && eo != element)
                    return false;
            }
            return true;
        }

        public object getItemByType(IConfigurationItemTypeParam param)
        {
            // The is-check already limits this to ExchangeEntityItemType, so the Parse over
            // ToString only rebuilds the same enum value.
            if (param.EnumItemType != null && param.EnumItemType is ExchangeEntityItemType)
            {
                ExchangeEntityItemType itemType = (ExchangeEntityItemType)Enum.Parse(typeof(ExchangeEntityItemType), param.EnumItemType.ToString());
                switch (itemType)
                {
                    case ExchangeEntityItemType.Transfers:
                        return this.Transfers;
                    case ExchangeEntityItemType.TransfersById:
                        // param.Name is used as the transfer ID, so an empty name throws
                        // ArgumentNullException.
                        return this.GetTransferByID(param.Name);
                    case ExchangeEntityItemType.TransferElements:
                        return this.TransferElements;
                }
            }
            // Item types the switch does not handle, and params without an enum type, both give
            // null.
            return null;
        }


    }
}
