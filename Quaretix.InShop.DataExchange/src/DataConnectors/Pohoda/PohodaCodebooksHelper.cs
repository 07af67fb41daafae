/*
 * Loads codebooks from Pohoda into a target folder and reads them back. Load validates the
 * generated connector configuration, loads it and runs a connector import with ImportCodebooks set
 * to Mode.All. When the import completes, each route's target data file is copied from the import
 * target location into targetPath. Results reach the caller through LoadCompleted, not a return
 * value. Deserialize then reads such an XML file as a list of DatabaseRow.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.PohodaConnectors;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataExchange.DataConnectors.Pohoda
{
    public class PohodaCodebooksHelper
    {
        /// <summary>
        /// Carries either a success flag or an exception. It can be raised from inside the
        /// connector's own completion and failure callbacks.
        /// </summary>
        public event EventHandler<ExecuteCompletedEventArgs> LoadCompleted;

        public void Load(PohodaConnectorManager connectorManager, string targetPath)
        {
            try
            {
                // Validation messages are joined one per line into the exception. That exception
                // is caught at the end of Load and reported through LoadCompleted, not rethrown.
                var validResult = connectorManager.GenerateConfig();
                if (!validResult.IsValid)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var valid in validResult)
                        sb.AppendLine(valid);
                    throw new Exception(string.Format("Kofigurační soubor nemá validní nastavení : {0}", sb.ToString()));
                }

                // The configuration is read from the setuper's path only after validation has
                // passed.
                var configuration = Quaretix.InShop.DataConnectors.Configurations.ConfigurationManager.Load(connectorManager.Setuper.ConfigurationPath);
                PohodaConnector pohodaConnector = new PohodaConnector(configuration, new XmlRelationDatabase(), null);

                pohodaConnector.ImportCodebooks = Mode.All;
                // A connector failure is forwarded as completed args that carry its exception.
                pohodaConnector.ExecuteFailed += (object sender, ExecutedFailEventArgs e) =>
                {
                   OnLoadCompleted(new ExecuteCompletedEventArgs(e.Exception));                    
                };

                pohodaConnector.ExecuteCompleted += (object sender, ExecutedCompletedEventArgs e) => 
                {
                    // When IsExecuteCompleted is false, this handler raises no LoadCompleted at
                    // all.
                    if (e.IsExecuteCompleted)
                    {
                        ExecuteCompletedEventArgs args = new ExecuteCompletedEventArgs();
                        try
                        {
                            foreach (var exchangeEnity in e.ExchangeEntites)
                            {
                                foreach (var transfer in exchangeEnity.Transfers)
                                {
                                    // Every transfer is assumed to be a Transform. Any other type
                                    // throws InvalidCastException, which the catch below turns
                                    // into IsSuccess false.
                                    Transform transform = (Transform)transfer;

                                    foreach (var route in transform.Routes)
                                    {
                                        // The file keeps its name and overwrites any copy already
                                        // in targetPath. A route file r.xml is copied from
                                        // TargetDataLocation\r.xml to targetPath\r.xml.
                                        System.IO.File.Copy(System.IO.Path.Combine(configuration.Channels.Import.Locations.TargetDataLocation, route.TargetDataFile), System.IO.Path.Combine(targetPath, route.TargetDataFile), true);
                                    }
                                }

                                // Set only inside the entity loop. With no exchange entities,
                                // IsSuccess keeps whatever the parameterless constructor gave it.
                                args.IsSuccess = true;    
                            }
                        }
                        catch (Exception exception)
                        {
                            // The first failed copy stops the remaining copies, and files copied
                            // before it stay in targetPath.
                            args.IsSuccess = false;
                            args.Exception = exception;
                        }
                       

                        OnLoadCompleted(args);                        
                    }
                };
                // Both handlers are attached before the import starts, so they receive its events.
                pohodaConnector.ExecuteImport();
            }
            catch (Exception exception)
            {
                // Exceptions thrown synchronously are reported the same way as asynchronous
                // failures. These come from validation, configuration loading or starting the
                // import.
                OnLoadCompleted(new ExecuteCompletedEventArgs(exception));
            }
        }

        /// <summary>
        /// Returns null both when the file is missing and when it cannot be read or parsed, so the
        /// caller cannot tell these cases apart. A valid file with no rows gives an empty list.
        /// </summary>
        public static List<DatabaseRow> Deserialize(string path)
        {
            if (!System.IO.File.Exists(path))
                return null;
           
            try
            {
                XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<DatabaseRow>));
                // The stream is disposed once deserialization finishes or throws.
                using (System.IO.FileStream fs = System.IO.File.OpenRead(path))
                    return (List<DatabaseRow>)serializer.Deserialize(fs);
                 
            }
            catch (Exception)
            { 
                return null;
            }
        }

        protected void OnLoadCompleted(ExecuteCompletedEventArgs args)
        {
            // Copying the delegate first keeps a handler removed between the null check and the
            // call from causing a null invocation.
            EventHandler<ExecuteCompletedEventArgs> handler = LoadCompleted;
            if (handler != null) handler(this, args);
        }
    }
}
