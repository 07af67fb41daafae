/*
 * Loads a connector configuration from a file when constructed and exposes parts of it as get/set
 * or get-only pass-through properties: log service, backup, mapping lists, import and export
 * locations and transfer rules. Every property reads or writes the one Configuration object loaded
 * in the constructor, so changes stay in memory until Save runs. Derived setups override Valid,
 * IsConnected, GetDirectAccess and PrepareToSave. Save calls them in a fixed order: validate, then
 * prepare, then write back to the same path the configuration was loaded from.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.Configurations.Designer
{
    /// <summary>
    /// Třída implementující zápis své konfigurace pro externí DataConnector
    /// </summary>
    public class BaseSetuper
    {
        /// <param name="configurationPath">cesta k souboru s konfigurací</param>
        public BaseSetuper(string configurationPath)
        {
            // The configuration is loaded before the path is stored, so if Load throws, no
            // instance exists. All later properties rely on this object.
            Configuration=ConfigurationManager.Load(configurationPath);
            this.configurationPath = configurationPath;
        }

        public const int DefaultTimeout = 10;

        private Configuration _configuration;
        /// <summary>
        /// The private setter means only the constructor assigns the configuration. Derived classes
        /// can read it and change its contents, but cannot swap it for another object.
        /// </summary>
        protected Configuration Configuration
        {
            get { return _configuration; }
            private set { _configuration = value; }
        }

        private string configurationPath;

        #region properties

        public string ConfigurationPath
        {
            get { return configurationPath; }
        }

        public bool IsLogServiceEnable
        {
            // Log and backup properties go through nested objects (LogService, LogService.Backup),
            // so both getters and setters need those sub-objects to be present in the loaded
            // configuration.
            get { return Configuration.LogService.IsEnable; }
            set { Configuration.LogService.IsEnable = value; }
        }
        public string LogFolder
        {
            get { return Configuration.LogService.Folder; }
            set { Configuration.LogService.Folder = value; }
        }
        public string OldLogFolder
        {
            get { return Configuration.LogService.OldFolder; }
            set { Configuration.LogService.OldFolder = value; }
        }
        public bool IsBackupIsEnable
        {
            get { return Configuration.LogService.Backup.IsEnable; }
            set { Configuration.LogService.Backup.IsEnable = value; }
        }
        public int BackupStayTime
        {
            get { return Configuration.LogService.Backup.StayTime; }
            set { Configuration.LogService.Backup.StayTime = value; }
        }
        public int BackupAttempt
        {
            get { return Configuration.LogService.Backup.Attempt; }
            set { Configuration.LogService.Backup.Attempt = value; }
        }

        /// <summary>
        /// Each mapping property hands out the list held by the configuration rather than building
        /// a new one. A caller adding or removing items works on that list, and Save writes the
        /// changes.
        /// </summary>
        public List<Mapping> PaymentTypesMapping
        {
            get { return Configuration.PaymentTypesMapping; }
        }

        public List<Mapping> DeliveryMethodsMapping
        {
            get { return Configuration.DeliveryMethodsMapping; }
        }

        public List<Mapping> DefaultStandardRateMapping
        {
            get { return Configuration.DefaultStandardRateMapping; }
        }

        public List<Mapping> RateTypesMapping
        {
            get { return Configuration.RateTypesMapping; }
        }

        public List<Mapping> CountryMapping
        {
            get { return Configuration.CountryMapping; }
        }

        public List<Mapping> PricelistMapping
        {
            get { return Configuration.PricelistMapping; }
        }

        public List<Mapping> CurrencyMapping
        {
            get { return Configuration.CurrencyMapping; }
        }

        public List<Mapping> LanguagesMapping
        {
            get { return Configuration.LanguagesMapping; }
        }

        public List<Mapping> OrderStateMapping
        {
            get { return Configuration.OrderStateMapping; }
        }
        
        public Locations ImportLocations
        {
            get { return Configuration.Channels.Import.Locations; }
        }

        public Locations ExportLocations
        {
            get { return Configuration.Channels.Export.Locations; }
        }

        #endregion properties
       
        public TransferRulesSetting TransferRulesSetting
        {
            get { return Configuration.TransferRulesSetting; }
        }


        /// <summary>
        /// The base class has no direct access and always throws NotImplementedException. A derived
        /// setup must override this before anything calls it.
        /// </summary>
        public virtual ExternalDataSourceAccess GetDirectAccess()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// The base check returns a fresh ValidResult. Save decides only by its IsValid flag, so
        /// derived classes add their own checks by overriding this.
        /// </summary>
        public virtual ValidResult Valid()
        {
            return new ValidResult();
        }

        /// <summary>
        /// The base setup always reports itself as connected. Derived classes with a real external
        /// source override it.
        /// </summary>
        public virtual bool IsConnected()
        {
            return true;
        }

        /// <summary>
        /// Provede zapsani konfigurace do souboru
        /// </summary>
        public void Save()
        {
            // Validation runs before PrepareToSave, so it sees the configuration before any last
            // merge from the user interface. An invalid result throws and nothing is written to
            // disk.
            var validationResult = Valid();
            if (!validationResult.IsValid) throw new InvalidConfigurationException(ExceptionsMessages.BaseSetuperSaveException, validationResult);

            // Runs only after validation passes and just before the write, so overrides can copy
            // pending user-interface values into Configuration at this point.
            PrepareToSave();
            // Writes to the same configurationPath given to the constructor, overwriting the file
            // that was loaded.
            ConfigurationManager.Save(Configuration, configurationPath);
        }

        /// <summary>
        /// Metoda slouci informace mezi uzivatelskym rozhrani a konfiguracnim objektem
        /// </summary>
        protected virtual void PrepareToSave()
        {
        }
    }

}
