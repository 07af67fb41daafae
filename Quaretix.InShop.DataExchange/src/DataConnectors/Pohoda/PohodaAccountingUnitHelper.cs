/*
 * Fetches the list of accounting units through a Pohoda import, stores it as an XML file, and
 * reads that file back as a list. Load prepares and validates the connector configuration, runs a
 * PohodaConnector import and copies the exported XML to targetFile. Its outcome is reported only
 * through the LoadCompleted event, raised from the connector's failure or completion callback or
 * from the outer catch. Deserialize is the reading side and turns a missing or unreadable file
 * into null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Relations;
using System.Xml.Serialization;
using System.Text;
using Quaretix.InShop.PohodaConnectors;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataExchange.DataConnectors.Pohoda
{
    public class PohodaAccountingUnitHelper
    {
        public event EventHandler<ExecuteCompletedEventArgs> LoadCompleted;

        public void Load(PohodaConnectorManager connectorManager, string targetFile)
        {
            try
            {
                // Removing the old file first means that if this run fails, Deserialize finds no
                // file and returns null instead of reading an earlier result.
                if (File.Exists(targetFile))
                    File.Delete(targetFile);

                if (String.IsNullOrEmpty(connectorManager.Settings.Level))
                    connectorManager.Settings.Level = "BLIND_LEVEL";

                Quaretix.InShop.DataConnectors.Configurations.Designer.ValidResult result = connectorManager.GenerateConfig();
                if (!result.IsValid)
                {
                    StringBuilder strBuild = new StringBuilder();
                    foreach (string str in result)
                    {
                        strBuild.AppendLine(str);
                    };

                    // The exception is thrown only to reach the outer catch, which passes it to
                    // LoadCompleted, so callers receive it through the event rather than from
                    // Load.
                    throw new Exception(
                        string.Format(
                            "Kofigurační soubor nemá validní nastavení : {0}",
                            strBuild.ToString()
                            )
                        );
                };

                Configuration configuration = ConfigurationManager.Load(((BaseSetuper)connectorManager.Setuper).ConfigurationPath);

                // Clears the value of the import binding's database metadata on the loaded
                // configuration object before the connector is built from it.
                configuration.Channels.Import.Binding.GetMetadata("database").Value = string.Empty;

                PohodaConnector conn = new PohodaConnector(configuration, new XmlRelationDatabase(), null);

                conn.ListAccountingUnit = Mode.All;
                conn.ExecuteFailed += delegate(object sender, ExecutedFailEventArgs e)
                {
                    OnLoadCompleted(new ExecuteCompletedEventArgs(e.Exception));
                };

                conn.ExecuteCompleted += delegate(object sender, ExecutedCompletedEventArgs e)
                {

                    // When IsExecuteCompleted is false, this handler raises nothing.
                    if (e.IsExecuteCompleted)
                    {
                        ExecuteCompletedEventArgs outArgs = new ExecuteCompletedEventArgs();
                        try
                        {
                            // Every entity's file is copied onto the same targetFile with
                            // overwrite, so with entities A and B the file ends up as a copy of
                            // B.xml. With no entities, nothing is copied and this loop never sets
                            // IsSuccess.
                            foreach (ExchangeEntity item in e.ExchangeEntites)
                            {
                                string sourceFile = Path.Combine(configuration.Channels.Import.Locations.TargetDataLocation,
                                    string.Format("{0}.xml", item.Name));

                                File.Copy(sourceFile, targetFile, true);

                                outArgs.IsSuccess = true;
                            };
                        }
                        catch (Exception ex)
                        {
                            outArgs.IsSuccess = false;
                            outArgs.Exception = ex;
                        };

                        OnLoadCompleted(outArgs);
                    }
                };

                conn.ExecuteImport();
            }
            catch (Exception ex)
            {
                OnLoadCompleted(new ExecuteCompletedEventArgs(ex));
            };
        }

        public static List<PohodaAccountingUnit> Deserialize(string path)
        {

            // A missing file and any serializer or IO failure both give null, so null alone does
            // not tell the two cases apart.
            if (!File.Exists(path)) return null;
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(List<PohodaAccountingUnit>));

                using (FileStream fs = File.OpenRead(path))
                {
                    return (List<PohodaAccountingUnit>)xs.Deserialize(fs);
                };
            }
            catch (Exception) { };

            return null;
        }

        protected void OnLoadCompleted(ExecuteCompletedEventArgs args)
        {
            if (LoadCompleted != null)
                LoadCompleted(this, args);
        }
    }
}
