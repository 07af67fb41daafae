/*
 * Loads and saves a Configuration as XML, where each StandaloneConfiguration entry moves one part
 * of the object graph, named by a dot-separated property path, into its own XML file. Load and
 * Save both first resolve every entry through GetStandaloneDefinitions into the object that owns
 * the property, its current value, the property and a file path; this step creates instances for
 * null properties along the path, so it changes the configuration it reads. Load reads the main
 * file, then replaces each resolved value with the contents of its separate file when that file
 * exists. Save writes each part to its file, clears the property so the main file omits it, writes
 * the main file, then puts every value back.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    public static class ConfigurationManager 
    {
        /// <summary>
        /// Načítá objekt <see cref="Configuration"/> z xml souboru a v případě atributu <see cref="StandaloneConfiguration"/>, kontroluje existenci konfiguračních souborů.
        /// Pokud konfigurační soubor <see cref="StandaloneConfiguration"/> existuje načte z nho konfiguraci
        /// </summary>
        /// <param name="path">cesta k souboru</param>
        /// <returns>instanci třídy <see cref="Configuration"/></returns>        
        public static Configuration Load(string path)
        {
            Configuration configuration = null;

            try
            {
                // The main file must be read first, because the list of standalone entries comes
                // from it.
                configuration = (Configuration)Load(typeof(Configuration), path);
            }
            catch (Exception ex)
            {
                throw new DataConnectorConfigurationException(string.Format(ExceptionsMessages.DataConnectorConfigurationExceptionLoadFail, path), ex);
            }

            // This call is outside any try, so its own exceptions, including
            // StandaloneDisableException, reach the caller unwrapped, unlike read failures.
            foreach (StandaloneDefinition item in GetStandaloneDefinitions(configuration, path))
            {
                // A missing separate file is not an error: the value read from the main file, or
                // the instance created during resolution, stays in place.
                if (File.Exists(item.ConfigurationFile))
                {
                    try
                    {
                        // The serializer type is the runtime type of the current value, so a
                        // derived type stored in the property is read back as that type.
                        item.PropertyInfo.SetValue(item.Source, Load(item.Data.GetType(), item.ConfigurationFile), null);
                    }
                    catch (Exception ex)
                    {
                        throw new DataConnectorConfigurationException(string.Format(ExceptionsMessages.DataConnectorConfigurationExceptionLoadFail, item.ConfigurationFile), ex);
                    }
                }
            }

            // Path is assigned after deserialization, so it holds the path passed in regardless of
            // what the file contained.
            configuration.Path = path;

            return configuration;
        }
        /// <summary>
        /// Metoda slouží k ukládání konfigurace. Ke správné funkčnosti je zapotřebí do konfiguračních souborů <see cref="StandaloneConfiguration"/> vložit
        /// a nastavit atributy <see cref="StandaloneConfiguration.PropertyPath"/> a <see cref="StandaloneConfiguration.File"/>.
        /// </summary>
        /// <param name="item">Na serializaci</param>
        /// <param name="path">umístění souboru</param>        
        public static void Save(Configuration item, string path)
        {
            try
            {
                // Resolution runs inside the outer try here, so a bad entry is reported as a
                // wrapped save failure and no file has been written yet.
                List<StandaloneDefinition> standaloneDefinitions = GetStandaloneDefinitions(item, path);

                try
                {
                // fáze 1 - nastavit hodnoty všem SD na null, tím se docílí, že nebudou serializovány i v hlavním konfiguračním souboru
                foreach (StandaloneDefinition standaloneDefinition in standaloneDefinitions)
                {
                    // Each part is written before its property is cleared; FileMode.Create
                    // replaces any existing file.
                    Save(standaloneDefinition.Data.GetType(), standaloneDefinition.Data, standaloneDefinition.ConfigurationFile);
                    standaloneDefinition.PropertyInfo.SetValue(standaloneDefinition.Source, null, null);
                }

                // If this or an earlier write throws, the cleared properties are still restored
                // in the caller's object.
                Save(typeof(Configuration), item, path);
                }
                finally
                {
                // fáze 2 - vrácení zpět hodnot pro StandaloneDefinition
                foreach (StandaloneDefinition standaloneDefinition in standaloneDefinitions)
                {
                    // This puts back the value captured during resolution, including instances
                    // created for properties that were null, so those properties stay non-null
                    // after Save.
                    standaloneDefinition.PropertyInfo.SetValue(standaloneDefinition.Source, standaloneDefinition.Data, null);
                }
                }
            }
            catch (Exception ex)
            {
                // Unlike Load, this message carries no path; the inner exception holds the detail.
                throw new DataConnectorConfigurationException(ExceptionsMessages.DataConnectorConfigurationExceptionSaveFail, ex);
            }
        }

        /// <summary>
        /// Načítá objekt definovaný v parametru <paramref name="path"/> z xlm souboru.        
        /// </summary>
        /// <typeparam name="T">Typ objektu, který chcete načíst.</typeparam>
        /// <param name="path">cesta k souboru</param>
        /// <returns>instanci specifikovaného typu</returns>
        public static T Load<T>(string path)
        {
            // Reads a single file with no standalone handling and no exception wrapping, so
            // serializer and file errors reach the caller as thrown.
            return (T)Load(typeof(T), path);
        }

        /// <summary>
        /// One resolved entry: Source owns the property PropertyInfo, whose value was Data when
        /// resolved, and ConfigurationFile is where that value is stored.
        /// </summary>
        private class StandaloneDefinition
        {
            private string _configurationFile;
            private object _source;
            private object _data;
            private PropertyInfo _propertyInfo;

            public StandaloneDefinition(object source, object data, PropertyInfo propertyInfo, string configurationFile)
            {
                this.Source = source;
                this.Data = data;
                this.PropertyInfo = propertyInfo;
                this.ConfigurationFile = configurationFile;
            }

            public object Source
            {
                get { return _source; }
                set { _source = value; }
            }
            public object Data
            {
                get { return _data; }
                set { _data = value; }
            }
            public PropertyInfo PropertyInfo
            {
                get { return _propertyInfo; }
                set { _propertyInfo = value; }
            }
            public string ConfigurationFile
            {
                get { return _configurationFile; }
                set { _configurationFile = value; }
            }
        }
        /// <summary>
        /// A new XmlSerializer is built for each call, and the stream is closed once
        /// deserialization returns.
        /// </summary>
        private static object Load(Type type, string path)
        {
            XmlSerializer x = new XmlSerializer(type);

            using (Stream stream = File.OpenRead(path))
            {
                return x.Deserialize(stream);
            }
        }

        private static void Save(Type type, object item, string path)
        {
            XmlSerializer x = new XmlSerializer(type);

            using (Stream stream = File.Open(path, FileMode.Create, FileAccess.Write))
            {
                x.Serialize(stream, item);
            }
        }

        /// <summary>
        /// The file path is made absolute only when it names no directory: with a main file of
        /// C:\cfg\main.xml, "parts.xml" becomes C:\cfg\parts.xml, while "sub\parts.xml" is used as
        /// given.
        /// </summary>
        private static List<StandaloneDefinition> GetStandaloneDefinitions(Configuration configuration, string configurationPath)
        {
            List<StandaloneDefinition> standaloneDefinitions = new List<StandaloneDefinition>();

            // An empty StandaloneConfigurations list yields an empty result, and Load and Save
            // then handle only the main file.
            foreach(StandaloneConfiguration standaloneConfiguration in configuration.StandaloneConfigurations)
            {
                if (string.IsNullOrEmpty(standaloneConfiguration.PropertyPath))
                    throw new DataConnectorConfigurationException(ExceptionsMessages.StandaloneConfigurationsNotSetPropertyPath);

                if (string.IsNullOrEmpty(standaloneConfiguration.File))
                    throw new DataConnectorConfigurationException(ExceptionsMessages.StandaloneConfigurationsNotSetFile);
                
                object parent = null;
                object data = configuration;
                PropertyInfo pi = null;

                try
                {
                    // For the path "A.B", the first step reads configuration.A, creating it if
                    // null; the second reads B from that object, leaving parent as configuration.A
                    // and pi as B.
                    foreach (string propertyName in standaloneConfiguration.PropertyPath.Split('.'))
                    {
                        pi = data.GetType().GetProperty(propertyName);

                        if (pi == null)
                            throw new DataConnectorConfigurationException(string.Format(ExceptionsMessages.StandaloneConfigurationsPathNotExistst, 
                                standaloneConfiguration.PropertyPath));

                        parent = data;
                        data = pi.GetValue(parent, null);

                        // Pokud je objekt null tak jej vytvořit 
                        if (data == null)
                        {
                            // The created instance is written back into the parent right away; a
                            // type that cannot be created this way throws, and the handler below
                            // reports it as an invalid property path.
                            data = Activator.CreateInstance(pi.PropertyType);

                            pi.SetValue(parent, data, null);
                        }
                    }
                }
                catch (DataConnectorConfigurationException e)
                {
                    // The library's own exceptions are rethrown as they are, so the specific
                    // message about a missing property is not replaced by the generic one.
                    throw e;
                }
                catch (Exception e)
                {
                    throw new DataConnectorConfigurationException(string.Format(ExceptionsMessages.StandaloneConfigurationsInvalidPropertyPath, standaloneConfiguration.PropertyPath), e);
                }

                // Nalezená vlastnost nesmí mít atribut StandaloneDisable
                object[] attributes = pi.GetCustomAttributes(typeof(StandaloneDisableAttribute), true);

                // Only the final property of the path is checked, and inherited attributes count.
                if (attributes.Length > 0)
                    throw new StandaloneDisableException(string.Format(ExceptionsMessages.StandaloneDisableException, standaloneConfiguration.PropertyPath));

                // Zajistí vytvoření absolutní cesty osoubor i v případě že je file udaný jako relativní. 
                standaloneDefinitions.Add(
                    new StandaloneDefinition(parent, data, pi, string.IsNullOrEmpty(Path.GetDirectoryName(standaloneConfiguration.File)) ? 
                   Path.Combine(Path.GetDirectoryName(configurationPath), standaloneConfiguration.File) : standaloneConfiguration.File));
            }

            return standaloneDefinitions;
        }

        
    }
}
