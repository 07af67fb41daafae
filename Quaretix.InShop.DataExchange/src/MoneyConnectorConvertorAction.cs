/*
 * Converts the product and customer links of one Money agenda so they fit a new Money connection.
 * The shop server is asked through a web service whether the conversion is still needed. If it is,
 * a local Money import runs, its results are gathered into one XML file, and the file is uploaded
 * over FTP. The server then converts its own data, and finally the same file rewrites local
 * external IDs. The steps are chained through event handlers, while ProcessAction polls the shared
 * completed and state fields until a handler ends the run. A row in SVR_GARBAGE records that an
 * agenda is already converted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Xml;

using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Runs once per agenda; the agenda name comes from the action parameters under MoneyAgendaKey.
    /// </summary>
    public class MoneyConnectorConvertorAction : BaseExchangeAction
    {
        public const string MoneyAgendaKey = "MoneyAgenda";

        /// <summary>
        /// File name only; it is sent to the server in ServerConvert, while convertDataPath is the
        /// full local path.
        /// </summary>
        private string convertData;
        private string convertDataPath;
        private Configuration config;
        private Quaretix.InShop.BusinessLayer.BusinessCore core;
        private Quaretix.InShop.DataTransfer.UserData userData;
        private string agenda;
        public string Agenda
        {
            get { return agenda; }
            set { agenda = value; }
        }
        /// <summary>
        /// Web service client shared by every step; it stays logged in from AsynWork until the
        /// server conversion or a failure logs it out.
        /// </summary>
        private global::DataTransfer.DataConnectorConvertors.MoneyConnectorConvertor service;

        /// <summary>
        /// With agenda "A" the SVR_GARBAGE key is "MONEYCONNECTORCONVERTOR_A".
        /// </summary>
        public const string KeyPattern = "MONEYCONNECTORCONVERTOR_{0}";

        #region lock
        /// <summary>
        /// Set by whichever handler finishes the run; ProcessAction waits on it, and state then
        /// holds the result.
        /// </summary>
        private bool completed = false;
        /// <summary>
        /// Stays SKIPPED when the local check finds the agenda already converted, because no
        /// handler runs then.
        /// </summary>
        private EnumFinishState state = EnumFinishState.SKIPPED;
        #endregion

        public MoneyConnectorConvertorAction(Quaretix.InShop.BusinessLayer.BusinessCore core, Quaretix.InShop.DataTransfer.UserData userData)
        {
            this.core = core;
            this.userData = userData;

            // Without this parameter Agenda stays null and ProcessAction throws.
            if (userData.ActionParams.ContainsKey(MoneyAgendaKey))
                Agenda = userData.ActionParams[MoneyAgendaKey].ToString();
        }

        protected override void Load()
        {
            // Progress runs in five steps; Next is called with steps 1, 3, 4 and 5.
            _Count = 5;
            base.Load();
        }

        protected override EnumFinishState ProcessAction()
        {
            if (string.IsNullOrEmpty(Agenda))
                throw new Exception("Nebyla určena Money agenda.");

            // Only an agenda with no SVR_GARBAGE mark starts the chain; otherwise the run returns
            // SKIPPED at once.
            if (IsConvertRequire())
            {
                AsynWork();
                // AsynWork returns once the import has started, so this loop checks every second
                // for a handler to set completed.
                while (!completed)
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }

            RunFinishSubAction(state);
            return state;
        }

        private void AsynWork()
        {
            convertData = string.Format("MoneyConnectorConvertor.{0}.xml", agenda);
            // The file lives in the document root folder of the Money connector, next to its other
            // data.
            convertDataPath = Path.Combine(DataConnectorDeployer.GetDocumentRootFolder(typeof(Quaretix.InShop.MoneyConnectors.MoneyConnector)), convertData);

            service = new global::DataTransfer.DataConnectorConvertors.MoneyConnectorConvertor();
            // 7,200,000 milliseconds, i.e. two hours, because the server conversion can run long.
            service.Timeout = 7200000;
            service.CookieContainer = new CookieContainer();
            service.Proxy = userData.ConfigTable.ProxySettings.WWWProxy;
            service.Url = userData.ConfigTable.WWWAddress + @"/inshop/webservices/MoneyConnectorConvertor.asmx";

            global::DataTransfer.DataConnectorConvertors.RequestResult result = new global::DataTransfer.DataConnectorConvertors.RequestResult();

            // Login and the server check must come before the import, since ServerConvert later
            // depends on this session.
            Next("Kontaktování obchodu", 1, out _Cancel, EnumFinishState.UNDEFINED);
            result = service.Login(userData.ServerUser, userData.ServerPassword);
            if (!string.IsNullOrEmpty(result.Error))
                throw new Exception(string.Format("{0} : {1}", "Přihlášení do obchodu selhalo.", result.Error));

            // The server answers for itself; it may already be converted even while the local mark
            // is missing.
            result = service.IsServerConvertRequire(agenda);
            if (!string.IsNullOrEmpty(result.Error))
                throw new Exception(string.Format("{0} : {1}", "Při zjištování stavu konverze na serveru nastala chyba.", result.Error));

            RunFinishSubAction(EnumFinishState.SUCCESS);

            // The server needs no conversion, so the run ends with SUCCESS without any import. The
            // local data is not marked as converted here.
            if (!result.Result)
            {
                service.LogOut();
                RunFinishSubAction(EnumFinishState.SUCCESS);

                state = EnumFinishState.SUCCESS;
                completed = true;
                return;
            }

            // An earlier file may have been encrypted by the file system; it is decrypted before
            // it is written again.
            if (File.Exists(convertDataPath))
                File.Decrypt(convertDataPath);

            config = ConfigurationManager.Load(DataConnectorDeployer.GetConfigPath(typeof(Quaretix.InShop.MoneyConnectors.MoneyConnector)));
            // The relation database named "MoneyConnector" is kept in the shop database.
            Quaretix.InShop.MoneyConnectors.MoneyConnector connector = new Quaretix.InShop.MoneyConnectors.MoneyConnector(config, new DataConnectorRelationDatabase(core.DBEngineMod, "MoneyConnector"), null);
            
            connector.Conversion = Quaretix.InShop.DataConnectors.Mode.All;
            // Sets the result before throwing, so the polling loop still ends even though the
            // exception escapes into the connector.
            connector.ExecuteFailed += delegate(object sender, ExecutedFailEventArgs e)
            {
                service.LogOut();
                state = EnumFinishState.WITHERRORS;
                completed = true;
                throw new System.Exception(string.Format("Selhal export dat z Money - {0} : {1}", e.Message, e.Exception != null ? e.Exception.ToString() : string.Empty));
            };
            connector.ExecuteCompleted += connector_ExecuteCompleted;

            // Steps 1 and 3 are reported around the import; completion arrives in
            // connector_ExecuteCompleted.
            Next("Spouštění Money.", 3, out _Cancel, EnumFinishState.SUCCESS);
            connector.ExecuteImport();
        }

        void connector_ExecuteCompleted(object sender, ExecutedCompletedEventArgs e)
        {
            // The select and transform steps report completion too, with IsExecuteCompleted false;
            // only an import step that ends without completing ends the session and finishes the
            // action with errors.
            if (e.IsExecuteCompleted)
            {
                // A completed import: its results become one file that is uploaded next.
                RunFinishSubAction(EnumFinishState.SUCCESS);


                // Each route's target XML has its root element stripped, and the children are
                // wrapped in a single data element.
                using (StreamWriter writer = File.CreateText(convertDataPath))
                {
                    writer.WriteLine("<data>");

                    foreach (ExchangeEntity ee in e.ExchangeEntites)
                    {
                        foreach (Transfer transfer in ee.Transfers)
                        {
                            // Each transfer of an import entity is read as a Transform so that its
                            // routes can be reached.
                            Transform transform = (Transform)(object)transfer;
                            foreach (Route route in transform.Routes)
                            {
                                // Route files are relative to the import target folder from the
                                // loaded configuration.
                                string targetFile = Path.Combine(config.Channels.Import.Locations.TargetDataLocation, route.TargetDataFile);
                                XmlDocument doc = new XmlDocument();
                                doc.Load(targetFile);
                                writer.WriteLine(doc.DocumentElement.InnerXml);
                            }
                        }
                    }

                    writer.WriteLine("</data>");
                }

                // The chain goes on in ftpClient_OnFinishUploadFile once the upload reports back.
                FtpUpload();
            }
            else if (e.ActionIdentifier == ActionsIdentifier.Import)
            {
                // Ends the waiting in ProcessAction with errors.
                service.LogOut();
                state = EnumFinishState.WITHERRORS;
                completed = true;
            }
        }

        private void FtpUpload()
        {
            FtpClient transferappl = new FtpClient(userData);
            transferappl.OnFinishUploadFile += ftpClient_OnFinishUploadFile;

            Next("Náhrávání konverzních dat na server", 4, out _Cancel, EnumFinishState.SUCCESS);

            // Relative to the FTP user's start folder, next to the shop's data.
            const string targetPath = @"../inshop_data/in/MoneyConnectorConvertorAction/";
            // Any failure while creating the folder is ignored, so the upload is tried anyway.
            try
            {
                transferappl.MakeDirectory(targetPath);
            }
            catch { }
            transferappl.UploadFile(convertDataPath, Path.Combine(targetPath, convertData));
        }


        void ftpClient_OnFinishUploadFile()
        {
            RunFinishSubAction(EnumFinishState.SUCCESS);

            Next("Konvertování serverových dat.", 5, out _Cancel, EnumFinishState.SUCCESS);

            // Only the file name is sent; the server finds the file in the upload folder.
            global::DataTransfer.DataConnectorConvertors.RequestResult result = service.ServerConvert(agenda, convertData);
            if (!string.IsNullOrEmpty(result.Error))
            {
                service.LogOut();
                state = EnumFinishState.WITHERRORS;
                completed = true;
                throw new Exception(string.Format("{0} : {1}", "Konvertování serverových dat selhalo.", result.Error));
            }

            RunFinishSubAction(EnumFinishState.SUCCESS);

            // The session is no longer needed once the server conversion has finished, so local
            // conversion runs without it.
            service.LogOut();
            RunFinishSubAction(EnumFinishState.SUCCESS);

            Next("Konvertování lokálních dat.", 5, out _Cancel, EnumFinishState.SUCCESS);
            ConvertData();
        }

        /// <summary>
        /// Turns the outcome of the local conversion into state, so every result sets completed and
        /// nothing keeps ProcessAction waiting.
        /// </summary>
        private void ConvertData()
        {
            try
            {
                ConvertData(convertDataPath, agenda, core);

                RunFinishSubAction(EnumFinishState.SUCCESS);
                state = EnumFinishState.SUCCESS;
                completed = true;
            }
            catch (Exception)
            {
                RunFinishSubAction(EnumFinishState.WITHERRORS);
                state = EnumFinishState.WITHERRORS;
                completed = true;
            }
        }


        public bool IsConvertRequire()
        {
            return IsConvertRequire(this.Agenda, this.core);
        }

        /// <summary>
        /// Writes the mark for the given agenda, not for the Agenda property.
        /// </summary>
        public void MarkAgendaAsConvert(string agenda)
        {
            MarkAgendaAsConvert(agenda, this.core);
        }

        /// <summary>
        /// True when no SVR_GARBAGE row holds the agenda's key, meaning the local data is still
        /// unconverted.
        /// </summary>
        public static bool IsConvertRequire(string agenda, Quaretix.InShop.BusinessLayer.BusinessCore businessCore)
        {
            if (string.IsNullOrEmpty(agenda))
                throw new Exception("Nebyla určena Money agenda.");

            return (int)businessCore.DBEngineMod.ExecuteScalar(CommandType.Text, @"SELECT count(*) FROM SVR_GARBAGE WHERE strKey = @key", new SqlParameter("@key", string.Format(KeyPattern, agenda))) == 0;
        }

        /// <summary>
        /// Applies each record of the conversion file to ISObject in one transaction and marks the
        /// agenda as part of it, so either all changes and the mark stay or none do. Any error is
        /// thrown again, wrapped, after a rollback.
        /// </summary>
        public static void ConvertData(string convertFile, string agenda, Quaretix.InShop.BusinessLayer.BusinessCore businessCore)
        {
            if (!File.Exists(convertFile))
                throw new Exception(string.Format("Nebyl nalezen konverzní soubor {0}.", convertFile));

            businessCore.DBEngineMod.BeginTransaction();
            try
            {
                using (XmlReader reader = XmlReader.Create(convertFile))
                {
                    while (reader.Read())
                    {
                        // End tags named "record" carry no attributes, so key is empty for them
                        // and they are skipped below.
                        if (reader.Name == "record")
                        {
                            string key = reader["key"];
                            string key2 = reader["key2"];
                            string uid = reader["uid"];
                            string type = reader["type"];

                            // A record without key is skipped. A record with a missing type makes
                            // ToLower throw, which rolls back the whole transaction.
                            if (string.IsNullOrEmpty(key))
                                continue;

                            string sql = null;
                            // For catalogue records, an item found by its old external ID in key
                            // is updated directly. Otherwise every product under the product base
                            // whose catalogue number equals key2 gets uid.
                            if (type.ToLower() == "catalogue")
                            {
                                sql = @"IF exists (SELECT * from ISObject WHERE strExternalID = @key)
    UPDATE ISObject SET strExternalID = @uid WHERE strExternalID = @key
ELSE
begin  
    UPDATE ISObject SET strExternalID = @uid WHERE intIDISObject in
    (select p.intIDISObject from ProductBase as pb join Product as p on p.intIDProductBase = pb.intIDProductBase and pb.strCatalogueNumber = @key2)
end";
                            }
                            else if (type.ToLower() == "cutomers")
                                sql = @"UPDATE ISObject SET strExternalID = @uid WHERE intIDISObject = (select intIDISObject from Account WHERE strUsername = @key)";

                            // Types matched by neither branch leave sql null and are skipped.
                            if (!string.IsNullOrEmpty(sql))
                                businessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, sql
                                    , new SqlParameter("@uid", uid)
                                    , new SqlParameter("@key", key)
                                    , new SqlParameter("@key2", key2)
                                    );
                        }
                    }
                }

                // Done inside the transaction, so a failed commit leaves the agenda unmarked and
                // the conversion can be run again.
                MarkAgendaAsConvert(agenda, businessCore);

                businessCore.DBEngineMod.CommitTransaction();
            }
            catch (Exception e)
            {
                businessCore.DBEngineMod.RollbackTransaction();
                throw new Exception("Konverze dat pro nové propojení Money selhala.", e);
            }
        }

        public static void MarkAgendaAsConvert(string agenda, Quaretix.InShop.BusinessLayer.BusinessCore businessCore)
        {
            // Inserts only when the key is missing, so repeated calls keep one row with the first
            // time written as its value.
            businessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, @"IF NOT EXISTS (SELECT * FROM SVR_GARBAGE WHERE strKey = @key) INSERT INTO SVR_GARBAGE (strKey, strValue) VALUES (@key, GETDATE())"
                , new SqlParameter("@key", string.Format(KeyPattern, agenda))
                );
        }

        /// <summary>
        /// Returns the agenda mark keys as stored, with the prefix of KeyPattern included.
        /// </summary>
        public static List<string> GetMoneySvrGarbage(Quaretix.InShop.BusinessLayer.BusinessCore businessCore)
        {
            List<string> result = new List<string>();
            using (SqlDataReader rdr = businessCore.DBEngineMod.ExecuteReader(CommandType.Text, @"SELECT strKey FROM SVR_GARBAGE WHERE strKey Like 'MONEYCONNECTORCONVERTOR_%'"))
            {
                while (rdr.Read())
                {
                    result.Add(rdr.GetString(0));
                }
            }
            return result;
        }
    }
}
