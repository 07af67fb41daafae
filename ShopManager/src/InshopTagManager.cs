/*
 * Registers advanced tags found in a plug-in assembly into the database. RegisterTag loads the
 * assembly from a file and creates an instance of each public concrete type that implements
 * IInShopAdvancedTag. It writes each tag, its parameters and their per-profile default values
 * through three stored procedures, passing each new row's ID down to the next level. Each tag gets
 * its own transaction on the shared DBEngine, so a tag that fails is rolled back without undoing
 * tags already committed. Default values are turned into text by GetStringRepresentationOfValue
 * and stored with their CLR type name.
 */
using System;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;

using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.BusinessLayer;


using System.Web.SessionState;
using Quaretix.InShop.ShopManager.WebServices;
using Quaretix.InShop.Global;
using Quaretix.InShop.Modules;
using System.Reflection;

namespace Quaretix.InShop.ShopManager {
    public class InshopTagManager {
        
        #region Private properties

        /// <summary>
        /// Shared engine whose BeginTransaction, CommitTransaction and RollbackTransaction calls
        /// bracket each tag's registration; all stored-procedure calls for a tag are issued between
        /// them.
        /// </summary>
        private DBEngine dbEngine;
        
        /// <summary>
        /// Manager pro kesovani objektu a stranek
        /// </summary>
        private CacheManager cacheManager;
        
        /// <summary>
        /// Pokladna pro logvani
        /// </summary>
        private LogObject logObject;
        
        /// <summary>
        /// Manager konfigurace
        /// </summary>
        private ConfigManager configManager;
        
        /// <summary>
        /// Zakladni biznis objekt
        /// </summary>
        private BusinessCore businessCore;
        
        /// <summary>
        /// Objekt predavajici nam rezii frontendove session
        /// </summary>
        private HttpSessionState frontEndSession;
        private IBaseShopManager shopManager;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Konstruktor, v nazev kterehoz manager. Potrebuje predevsim pro 
        /// inicialiozaci, protoze v pripade nejasnosti nejde pouzit normalni konstruktor
        /// </summary>
        public InshopTagManager(
                    DBEngine dbEngine,
                    CacheManager cacheManager,
                    LogObject logObject,
                    ConfigManager configManager,
                    BusinessCore businessCore,
                    HttpSessionState frontEndSession,
                    IBaseShopManager shopManager) {
            
            this.dbEngine = dbEngine;
            this.cacheManager = cacheManager;
            this.logObject = logObject;
            this.configManager = configManager;
            this.businessCore = businessCore;
            this.frontEndSession = frontEndSession;
            this.shopManager = shopManager;
        }
        #endregion
        #region tag registration

        /// <summary>
        /// Metoda zaregistruje tag
        /// </summary>
        /// <param name="tagAssemblyFileName"></param>
        /// <returns></returns>
        public bool RegisterTag(string tagAssemblyFileName) {

            // Stays true unless registering some tag throws; an assembly with no matching types
            // also returns true.
            bool result = true;

            // Loading and type enumeration sit outside any try block, so a missing file or a type
            // that cannot be loaded throws to the caller instead of returning false.
            Assembly asmQuestions = Assembly.LoadFrom(tagAssemblyFileName); 
            Type[] types = asmQuestions.GetTypes(); 

            foreach (Type type in types) { 
                if (type.IsPublic && !type.IsAbstract) { 
                    // The interface is looked up by its full name; types that do not implement it
                    // are skipped silently.
                    if (type.GetInterface("Quaretix.InShop.Modules.IInShopAdvancedTag") != null) { 

                        // Needs a public parameterless constructor; this call comes before the
                        // transaction and its try, so a failure here throws out of RegisterTag and
                        // skips any remaining types.
                        IInShopAdvancedTag inShopAdvancedTag = (IInShopAdvancedTag)System.Activator.CreateInstance(type);

                        // One transaction per tag: if a later step throws, only this tag's rows
                        // are rolled back and the loop goes on to the next type.
                        dbEngine.BeginTransaction();
                        try {

                            InShopAdvancedTagInfo info = inShopAdvancedTag.GetAdvancedTagInfo();

                            //vlozime zaznam do tabulky tagy
                            int TagID = Convert.ToInt32(dbEngine.ExecuteScalar(
                                CommandType.StoredProcedure,
                                "sp_register_AdvancedTag",
                                new SqlParameter("@strName", info.TagName),
                                new SqlParameter("@strDescription", info.TagDescription),
                                new SqlParameter("@intIDTagGroups", info.TagGroupID)
                                ));

                            //parametry
                            foreach (InShopAdvancedTagParamInfo param in info.TagParams) {

                                // The scalar returned by each procedure is taken as the new row's
                                // ID: TagID links each parameter to its tag, and TagParamID links
                                // each default value to its parameter.
                                int TagParamID = Convert.ToInt32(dbEngine.ExecuteScalar(
                                    CommandType.StoredProcedure,
                                    "sp_register_AdvancedTagParam",
                                    new SqlParameter("@strName", param.ParamName),
                                    new SqlParameter("@strDescription", param.ParamDescription),
                                    new SqlParameter("@intIDTag", TagID)
                                ));

                                //vychozi hodnoty pro jednotlive pozice produktu
                                foreach (InShopAdvancedTagParamValueInfo paramValue in param.ParamValues) {

                                    // One row per profile, storing the default as text plus its
                                    // CLR type name, e.g. an Int32 of 5 becomes "5" with
                                    // "System.Int32". DefaultValue must not be null, since GetType
                                    // is called on it.
                                    dbEngine.ExecuteNonQuery(
                                        "sp_register_AdvancedTagParamValue",
                                        new SqlParameter("@intIDTagProperties", TagParamID),
                                        new SqlParameter("@intIDProfile", paramValue.ProfileID),
                                        new SqlParameter("@strValue", GetStringRepresentationOfValue(paramValue.DefaultValue)),
                                        new SqlParameter("@strType", paramValue.DefaultValue.GetType().FullName)
                                    );
                                }
                            }

                            dbEngine.CommitTransaction();
                        }
                        catch {
                            dbEngine.RollbackTransaction();
                            // Any exception, including one from GetAdvancedTagInfo, marks the
                            // whole call as failed but does not stop the loop over types.
                            result = false;
                        }
                    } 
                } 
            }
            asmQuestions = null;
            return result;
        }
        #endregion
        #region private methods

        /// <summary>
        /// Handles string, the signed integer types, bool, float, double and DateTime; any other
        /// type, e.g. decimal or byte, yields an empty string. value must be non-null because
        /// GetType is called on it.
        /// </summary>
        private string GetStringRepresentationOfValue(object value) {

            if (value.GetType() == typeof(string) ||
                value.GetType() == typeof(Int16) ||
                value.GetType() == typeof(Int32) ||
                value.GetType() == typeof(Int64)) {
                return (string)Convert.ChangeType(value, typeof(string));

            }
            else if (value.GetType() == typeof(bool)) {

                // Lowercase literals are used rather than bool.ToString, which would give "True"
                // or "False".
                return ((bool)value) ? "true" : "false";
            }
            else if (value.GetType() == typeof(float)) {
                // en-US formatting fixes the decimal separator as a dot, so 1.5 is stored as "1.5"
                // even where the server culture would write "1,5".
                return ((float)value).ToString(new CultureInfo("en-US"));
            }
            else if (value.GetType() == typeof(double)) {
                return ((double)value).ToString(new CultureInfo("en-US"));
            }
            else if (value.GetType() == typeof(DateTime)) {
                // Stored as the tick count, a culture-free integer string.
                return ((DateTime)value).Ticks.ToString();
            }

            return string.Empty;
        }

        #endregion
    }

}
