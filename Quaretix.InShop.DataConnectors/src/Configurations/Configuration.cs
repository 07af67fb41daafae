/*
 * Holds the connector's configuration, which is read from and written to an XML file, and saves
 * that file when an execution ends. Configuration is the root object, mapped to a
 * "ConfigurationFile" element. Its constructor fills each serialized section with an empty
 * instance, so a new object is usable and serializes with empty sections.
 * ConfigurationManagerListener receives connector execution events and writes the configuration to
 * its Path through ConfigurationManager.Save, either after a completion flagged as done or after a
 * failure. getItemByType returns the Channels, PreferenceSection or DefaultRelationDatabase
 * section for a ConfigurationItemType value wrapped in an IConfigurationItemTypeParam.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    #region class ConfigurationManagerListener

    /// <summary>
    /// Execution listener that saves the configuration it was given. It holds a reference to that
    /// object, so changes made in memory during the run are what gets written.
    /// </summary>
    internal class ConfigurationManagerListener : IDataConnectorListener
    {
        /// <summary>
        /// The configuration to save. When it is null or has an empty Path, both handlers do
        /// nothing.
        /// </summary>
        private Configuration actualConfiguration;

        internal ConfigurationManagerListener(Configuration configuration)
        {
            actualConfiguration = configuration;
        }

        //----------------------------------------------------------------------

        public void ExecuteBeginHandler(object sender, ExecutedBeginEventArgs e)
        {

        }

        //----------------------------------------------------------------------

        public void ExecuteCompletedHandler(object sender, ExecutedCompletedEventArgs e)
        {
            // Saves only when the event reports IsExecuteCompleted as true. Otherwise the file on
            // disk is left as it was.
            if (e.IsExecuteCompleted)
            {
                if (actualConfiguration != null && !String.IsNullOrEmpty(actualConfiguration.Path))
                    ConfigurationManager.Save(actualConfiguration, actualConfiguration.Path);
            }
        }

        //----------------------------------------------------------------------

        public void ExecuteFailedHandler(object sender, ExecutedFailEventArgs e)
        {
            // A failure saves whenever a path is set, without checking the event, so state changed
            // before the failure is still written out.
            if (actualConfiguration != null && !String.IsNullOrEmpty(actualConfiguration.Path))
                ConfigurationManager.Save(actualConfiguration, actualConfiguration.Path);
        }
    }

    #endregion class ConfigurationManagerListener


    #region class Configuration


    /// <summary>
    /// Selector for getItemByType. Channels, PreferenceSection and DefaultRelationDatabase each
    /// return the property of the same name.
    /// </summary>
    public enum ConfigurationItemType
    {
        Channels,
        PreferenceSection,
        DefaultRelationDatabase
    }

    interface IConfigurationItemType
    {
        object getItemByType(IConfigurationItemTypeParam param);
    }


    /// <summary>
    /// XmlSerializer writes and expects "ConfigurationFile" as the root element name, not the class
    /// name.
    /// </summary>
    [XmlRoot(ElementName = "ConfigurationFile")]
    public sealed class Configuration : IConfigurationItemType
    {
        #region static constant

        /// <summary>
        /// Composite format for configuration file names; for example, the name "Shop" gives
        /// "Shop.config.xml".
        /// </summary>
        public const string NamePattern = "{0}.config.xml";

        #endregion static constant

        #region instance fields

        private string _path;
        private List<StandaloneConfiguration> _standaloneConfigurations;
        private Runtime _runtime;
        private LogService _logService;
        private Channels _channels;
        private List<Preference> _preferenceSection;
        private List<Mapping> _paymentTypesMapping;
        private List<Mapping> _deliveryMethodsMapping;
        private List<Mapping> _defaultStandardRateMapping;
        private List<Mapping> _rateTypesMapping;
        private List<Mapping> _countryMapping;
        private List<Mapping> _pricelistMapping;
        private List<Mapping> _currencyMapping;
        private List<Mapping> _languagesMapping;
        private List<Mapping> _orderStateMapping;
        private XmlRelationDatabase _defaultRelationDatabase;
        private PreferenceWraper _preferenceWraper;
        private TransferRulesSetting _transferRulesSetting;
        #endregion instance fields



        /// <summary>
        /// XmlSerializer calls this constructor and then sets only the members present in the XML.
        /// As a result, a file that lacks a section keeps the empty default here instead of null.
        /// </summary>
        public Configuration()
        {
            this.StandaloneConfigurations = new List<StandaloneConfiguration>();
            this.Runtime = new Runtime();
            this.LogService = new LogService();
            this.Channels = new Channels();
            this.PreferenceSection = new List<Preference>();
            this.PaymentTypesMapping = new List<Mapping>();
            this.DeliveryMethodsMapping = new List<Mapping>();
            this.DefaultStandardRateMapping = new List<Mapping>();
            this.RateTypesMapping = new List<Mapping>();
            this.CountryMapping = new List<Mapping>();
            this.PricelistMapping = new List<Mapping>();
            this.CurrencyMapping = new List<Mapping>();
            this.LanguagesMapping = new List<Mapping>();
            this.OrderStateMapping = new List<Mapping>();
            this.DefaultRelationDatabase = new XmlRelationDatabase();
            this.TransferRulesSetting = new TransferRulesSetting();
        }


        #region instance properties


        /// <summary>
        /// Target path for the listener's saves. XmlIgnore keeps it out of the file, and the
        /// internal setter lets only this assembly assign it.
        /// </summary>
        [XmlIgnore]
        public string Path
        {
            get { return _path; }
            internal set { _path = value; }
        }

        [XmlArray]
        [StandaloneDisable]
        public List<StandaloneConfiguration> StandaloneConfigurations
        {
            get { return _standaloneConfigurations; }
            set { _standaloneConfigurations = value; }
        }


        public Runtime Runtime
        {
            get { return _runtime; }
            set { _runtime = value; }
        }

        [XmlElement]
        public LogService LogService
        {
            get { return _logService; }
            set { _logService = value; }
        }

        [XmlElement]
        public Channels Channels
        {
            get { return _channels; }
            set { _channels = value; }
        }

        [XmlArray]
        public List<Preference> PreferenceSection
        {
            get { return _preferenceSection; }
            set { _preferenceSection = value; }
        }

        [XmlElement]
        public TransferRulesSetting TransferRulesSetting
        {
            get { return _transferRulesSetting; }
            set { _transferRulesSetting = value; }
        }

        [XmlElement]
        public XmlRelationDatabase DefaultRelationDatabase
        {
            get { return _defaultRelationDatabase; }
            set { _defaultRelationDatabase = value; }
        }

        /// <summary>
        /// The two XmlArrayItem attributes let the list hold both Mapping and DefaultMapping
        /// entries, each under its own element name. The other mapping lists below follow the same
        /// rule.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> PaymentTypesMapping
        {
            get { return _paymentTypesMapping; }
            set { _paymentTypesMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> DeliveryMethodsMapping
        {
            get { return _deliveryMethodsMapping; }
            set { _deliveryMethodsMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> DefaultStandardRateMapping
        {
            get { return _defaultStandardRateMapping; }
            set { _defaultStandardRateMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> RateTypesMapping
        {
            get { return _rateTypesMapping; }
            set { _rateTypesMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> CountryMapping
        {
            get { return _countryMapping; }
            set { _countryMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> PricelistMapping
        {
            get { return _pricelistMapping; }
            set { _pricelistMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> CurrencyMapping
        {
            get { return _currencyMapping; }
            set { _currencyMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> LanguagesMapping
        {
            get { return _languagesMapping; }
            set { _languagesMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> OrderStateMapping
        {
            get { return _orderStateMapping; }
            set { _orderStateMapping = value; }
        }

        /// <summary>
        /// Built on first access over the PreferenceSection list current at that moment, then
        /// cached. Replacing PreferenceSection later, by the setter or by deserialization, does not
        /// rebuild it.
        /// </summary>
        public PreferenceWraper PreferenceWraper
        {
            get
            {
                if (_preferenceWraper == null) _preferenceWraper = new PreferenceWraper(this.PreferenceSection);
                return _preferenceWraper;
            }
        }
        #endregion instance properties

        /// <summary>
        /// Creates a new wrapper by reflection on every call, passing PreferenceSection to T's
        /// constructor. Unlike PreferenceWraper it is not cached. Activator throws if T has no
        /// constructor that accepts that list.
        /// </summary>
        public T GetPreferenceWraper<T>() where T : PreferenceWraper
        {
            return (T)Activator.CreateInstance(typeof(T), this.PreferenceSection);
        }

        /// <summary>
        /// Linear scan that returns the first preference whose Name equals name under ordinal,
        /// case-sensitive comparison. With duplicates the earliest wins. Returns null if there is
        /// no match or the section is null.
        /// </summary>
        public Preference getPreference(string name)
        {
            if (this.PreferenceSection != null)
                foreach (Preference item in this.PreferenceSection)
                    if (item.Name == name) return item;


            return null;
        }


        #region IConfigurationItemType Members

        /// <summary>
        /// param must not be null. An EnumItemType that is null or of any other type gives null.
        /// </summary>
        public object getItemByType(IConfigurationItemTypeParam param)
        {

            if (param.EnumItemType != null && param.EnumItemType is ConfigurationItemType)
            {
                // Round-trips the value through its name. For an undefined value such as
                // (ConfigurationItemType)7, ToString gives "7", Enum.Parse turns that back into 7,
                // no case matches, and the method returns null.
                switch ((ConfigurationItemType)Enum.Parse(typeof(ConfigurationItemType), param.EnumItemType.ToString()))
                {
                    case ConfigurationItemType.Channels:
                        return this.Channels;
                    case ConfigurationItemType.DefaultRelationDatabase:
                        return this.DefaultRelationDatabase;
                    case ConfigurationItemType.PreferenceSection:
                        // Returns the live list itself, so callers that edit it change this
                        // configuration.
                        return this.PreferenceSection;

                }



            }
            return null;
        }
        #endregion
    }

    //-------------------------------------------------------------------------

    #endregion class Configuration


    #region class IConfigurationItemTypeParam

    public class IConfigurationItemTypeParam
    {
        /// <summary>
        /// Holds the lookup key passed to getItemByType, plus an optional name and id.
        /// </summary>
        private object _enumItemType;
        private string _name;
        private int _id;
 

        /// <summary>
        /// The other constructors chain here. Name stays null and Id stays 0 unless given, so a
        /// param built without an id also reports Id 0.
        /// </summary>
        public IConfigurationItemTypeParam(object enumItemType)
        {
            _enumItemType = enumItemType;
        }

        public IConfigurationItemTypeParam(object enumItemType, string name)
            : this(enumItemType)
        {
            _name = name;
        }

        public IConfigurationItemTypeParam(object enumItemType, int id)
            : this(enumItemType)
        {
            _id = id;
        }

        public IConfigurationItemTypeParam(object enumItemType, string name, int id)
            : this(enumItemType, name)
        {
            _id = id;
        }

        public object EnumItemType
        {
            get { return _enumItemType; }
        }

        public string Name
        {
            get { return _name; }
        }

        public int Id
        {
            get { return _id; }
        }
            

    }

    #endregion class IConfigurationItemTypeParam
}
