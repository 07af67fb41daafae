/*
 * Checks the shop's restrictions through RestrictionChecker and reports problems to a remote
 * logging web service instead of throwing. It is a lazily created singleton. When built, it
 * subscribes to the static Restrictions load and read error events and records the request host as
 * the shop name used in every report. LoadRestrictions fills Restrictions from the database when
 * it is not loaded, RefreshRestrictions clears it, and CheckRestrictions runs the check and sends
 * a text list of any invalid restrictions. ExportForWS flattens check results into string-based
 * proxy objects for a web service response.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Global;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.ShopManager.WebServices;
using System.Web;

namespace Quaretix.InShop.ShopManager {
    /// <summary>
    /// Manager restrikci
    /// </summary>
    public class RestrictionManager {
        /// <summary>
        /// Instance
        /// </summary>
        static private RestrictionManager _Instance = null;
        /// <summary>
        /// instance
        /// </summary>
        /// <returns></returns>
        public static RestrictionManager Instance {
            // Double-checked creation: the outer null test skips the lock once the instance
            // exists, and the inner test keeps two threads that both saw null from each building
            // an instance and subscribing the handlers again.
            get {
                if (_Instance == null) {
                    lock (SyncObject) {
                        if (_Instance == null)
                            _Instance = new RestrictionManager();
                    }
                }
                return _Instance;
            }
        }

        /// <summary>
        /// For lock
        /// </summary>
        public static readonly object SyncObject = new object();

        /// <summary>
        /// Host of the request during which the singleton was created; null if that happened
        /// outside a request, and fixed from then on because only the constructor sets it.
        /// </summary>
        public string ShopName {
            get;
            private set;
        }
        /// <summary>
        /// Konstruktor 
        /// </summary>
        private RestrictionManager() {
            // The handlers are attached to static events and stay attached; since only Instance
            // creates an object, each reported Restrictions failure reaches SendException through
            // one subscription.
            Restrictions.OnLoadDataFromDBException += new Restrictions.ExceptionHandler(Restrictions_OnLoadDataFromDBException);
            Restrictions.OnReadItemFromDBException += new Restrictions.ExceptionHandler(Restrictions_OnReadItemFromDBException);
            // invokuje v threadu
            if (HttpContext.Current != null)
                ShopName = HttpContext.Current.Request.Url.Host;
        }

        private void SendException(string Description, Exception ex) {
            try {
                // Index {3} puts the shop name first, giving "host:CheckRestrictions: message"
                // followed by a line break and the stack trace.
                string Message = string.Format("{3}:{0}: {1} \r\n {2}", Description, ex.Message, ex.StackTrace, ShopName);
                // A new proxy is created per message and the async call is not awaited; any
                // exception while starting it is swallowed, as there is nowhere else to report it.
                RestrictionLoggerService ws = new RestrictionLoggerService();
                // neceka na navrat
                ws.WriteToLogAsync(Message);
            } catch (Exception) {
                // nejnak neresime .. nemame to kam poslat
            }
        }

        /// <summary>
        /// Same fire-and-forget sending as SendException, for text that is already formatted.
        /// </summary>
        private void SendMessage(string message) {
            try {
                RestrictionLoggerService ws = new RestrictionLoggerService();
                // neceka na navrat
                ws.WriteToLogAsync(message);
            } catch (Exception) {
                // nejnak neresime .. nemame to kam poslat
            }
        }

        void Restrictions_OnReadItemFromDBException(Exception ex) {
            SendException("ReadItemFromDb", ex);
        }


        /// <summary>
        /// Zkontroluje restrikce
        /// </summary>
        /// <param name="dbEngine"></param>
        /// <returns></returns>
        public RestrictionsInfo CheckRestrictions(DBEngine dbEngine) {
            // Stays null if the check throws; the exception goes only to the log service, so
            // callers must handle a null result.
            RestrictionsInfo result = null;
            try {
                // kontrola
                result = RestrictionChecker.CheckRestrictions(dbEngine);
                // Only invalid restrictions are reported; the full result is returned either way.
                if (result.InvalidRestrictions.Count > 0) {
                    WriteInvalidRestrictions(result);
                }
            } catch (Exception ex) {
                SendException("CheckRestrictions", ex);
            }
            return result;
        }

        /// <summary>
        /// metoda zrusi serializovatelnou rezii a vrati regulerni objekt
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public List<RestrictionValidityInfoProxy> ExportForWS(List<RestrictionChecker.RestrictionValidityInfo> list) {
            // Builds a new list in the input's order; a null list throws before anything is added.
            List<RestrictionValidityInfoProxy> result = new List<RestrictionValidityInfoProxy>();
            foreach (RestrictionChecker.RestrictionValidityInfo item in list) {
                RestrictionValidityInfoProxy proxyItem = new RestrictionValidityInfoProxy();
                // Null values become empty strings rather than null, e.g. a missing EnabledValue
                // is sent as "".
                if (item.CurrentValue != null) proxyItem.CurrentValue = item.CurrentValue.ToString();
                else proxyItem.CurrentValue = string.Empty;

                if (item.EnabledValue != null) proxyItem.EnabledValue = item.EnabledValue.ToString();
                else proxyItem.EnabledValue = string.Empty;

                proxyItem.State = item.State.ToString();

                // Without an error, the two exception fields are not set here.
                if (item.Error != null) {
                    proxyItem.ExceptionMessage = item.Error.Message;
                    proxyItem.ExceptionType = item.Error.GetType().ToString();
                }
                proxyItem.Key = item.Key;
                proxyItem.Rank = item.Rank;
                proxyItem.BuyEnabled = item.BuyEnabled;
                result.Add(proxyItem);
            }
            return result;
        }

        /// <summary>
        /// Vymaze kolekci restrikci v restrictionsInfo..tim se nacitaaj aktualni info
        /// </summary>
        public void RefreshRestrictions() {
            Restrictions.CleanRestrictions();
        }

        /// <summary>
        /// Napise neplatne restrikce 
        /// </summary>
        /// <param name="validityInfo"></param>
        private void WriteInvalidRestrictions(RestrictionsInfo validityInfo) {
            // If formatting fails partway, the error is reported first and the text built so far
            // is still sent afterwards, since result is already non-empty after the heading.
            string result = string.Empty;
            try {

                result = string.Format("Neplatné restrikce:{0}" + "\r\n", ShopName);
                result += string.Format("-----------------------------" + "\r\n", ShopName);
                foreach (RestrictionChecker.RestrictionValidityInfo vi in validityInfo.InvalidRestrictions) {
                    // Each entry lists key, state and both values; when an error is attached, its
                    // message and stack trace follow directly.
                    string Message = string.Format("Key: {0},State: {1}, Povolena hodnota:{2}, Aktualni hodnota: {3}" + "\n", vi.Key, vi.State.ToString(), vi.EnabledValue, vi.CurrentValue);
                    result += Message;
                    if (vi.Error != null) {
                        Message = string.Format("{0}\r\n{1}", vi.Error.Message, vi.Error.StackTrace);
                        result += Message;
                    }
                }
            } catch (Exception ex) {
                SendException("WriteInvalidRestrictions:", ex);
            }
            if (!string.IsNullOrEmpty(result))
                SendMessage(result);
        }

        void Restrictions_OnLoadDataFromDBException(Exception ex) {
            SendException("LoadDataFromDb", ex);
        }

        /// <summary>
        /// metoda nacte data z DB
        /// </summary>
        /// <param name="dbEngine"></param>
        public void LoadRestrictions(DBEngine dbEngine) {
            try {
                // Loads only while Restrictions reports it is not loaded, so repeated calls do not
                // query the database again.
                if (!Restrictions.Loaded) Restrictions.LoadData(dbEngine);
            } catch (Exception ex) {
                SendException("LoadData", ex);
            }
        }
    }
}
