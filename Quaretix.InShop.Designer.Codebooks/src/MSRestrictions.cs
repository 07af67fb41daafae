using System;
using System.Collections.Generic;

using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Global;
using Quaretix.InShop.Misc.Configuration;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Jedno licencni omezeni tak, jak ho ctou agendy Designeru: klic (napr. "pricelist_count"),
    /// povolena hodnota (jiz prevedena na svuj typ, u poctu int) a licence, ktera vyssi hodnotu povoluje.
    /// </summary>
    public class MSRestrictionProxy
    {
        private string key;
        private object value;
        private string licence;

        public MSRestrictionProxy(string key, object value, string licence)
        {
            this.key = key;
            this.value = value;
            this.licence = licence;
        }

        public string Key
        {
            get { return key; }
        }

        public object Value
        {
            get { return value; }
        }

        public string Licence
        {
            get { return licence; }
        }
    }

    /// <summary>
    /// Licencni omezeni obchodu pro Designer a datovou vymenu. Omezeni se ctou z tabulky
    /// Global_Restrictions (Quaretix.InShop.Global.Restrictions); agendy podle nich odmitaji nebo
    /// hlasi prekroceni (pocty jazyku, ceniku, vyrobku, ...). Dokud se omezeni nepodari nacist,
    /// obchod neni povazovan za demo, takze volajici, ktere vyzaduji nactena omezeni, odmitnou.
    /// </summary>
    public class MSRestrictions
    {
        private static MSRestrictions instance;
        private static readonly object instanceLock = new object();

        private DesignerInfrastructure infrastructure;
        private List<MSRestrictionProxy> restrictionProxyList;
        private string serverUser = string.Empty;
        private string serverPassword = string.Empty;
        private string configPath = string.Empty;
        private string storeRoom = string.Empty;

        private MSRestrictions()
        {
            Restrictions.OnLoadDataFromDBException += new Restrictions.ExceptionHandler(Restrictions_OnException);
            Restrictions.OnReadItemFromDBException += new Restrictions.ExceptionHandler(Restrictions_OnException);
        }

        public static MSRestrictions Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                            instance = new MSRestrictions();
                    }
                }
                return instance;
            }
        }

        #region Properties
        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        /// <summary>
        /// Prihlaseni k serveru obchodu a cesta k nastaveni programu datove vymeny, ktera omezeni kontroluje.
        /// </summary>
        public string ServerUser
        {
            get { return serverUser; }
            set { serverUser = value; }
        }

        public string ServerPassword
        {
            get { return serverPassword; }
            set { serverPassword = value; }
        }

        public string ConfigPath
        {
            get { return configPath; }
            set { configPath = value; }
        }

        public string StoreRoom
        {
            get { return storeRoom; }
            set { storeRoom = value; }
        }

        /// <summary>
        /// Omezeni jsou nactena z databaze.
        /// </summary>
        public bool Loaded
        {
            get { return Restrictions.Loaded; }
        }

        /// <summary>
        /// Demo obchodu (bez omezeni agend) plati jen podle nactenych omezeni (demo_state).
        /// Nenactena omezeni se pred odpovedi zkusi nacist pres Infrastructure.
        /// </summary>
        public bool IsDemo
        {
            get
            {
                if (!Restrictions.Loaded)
                    TryLoadData();
                return Restrictions.Loaded && Restrictions.IsDemo;
            }
        }

        /// <summary>
        /// Nazev licence obchodu (version_name).
        /// </summary>
        public string Licence
        {
            get { return Restrictions.VersionName; }
        }

        /// <summary>
        /// Nactena omezeni; null, dokud se nenactou.
        /// </summary>
        public List<MSRestrictionProxy> RestrictionProxyList
        {
            get { return restrictionProxyList; }
        }
        #endregion

        #region Loading
        /// <summary>
        /// Nacte omezeni z databaze Designeru (Infrastructure).
        /// </summary>
        public void TryLoadData()
        {
            if (infrastructure == null)
                return;
            TryLoadData(infrastructure.DbEngine, infrastructure.ConfigManager);
        }

        /// <summary>
        /// Nacte omezeni z dane databaze (datova vymena nema infrastrukturu Designeru).
        /// Jednou nactena omezeni zustavaji v pameti.
        /// </summary>
        public void TryLoadData(DBEngine dbEngine, ConfigManager configManager)
        {
            if (dbEngine == null)
                return;

            if (!Restrictions.Loaded)
                Restrictions.LoadData(dbEngine);

            if (Restrictions.Loaded)
            {
                List<MSRestrictionProxy> list = new List<MSRestrictionProxy>();
                lock (Restrictions.Table)
                {
                    foreach (KeyValuePair<string, RestrictionValue> pair in Restrictions.Table)
                        list.Add(new MSRestrictionProxy(pair.Key, pair.Value.Value, pair.Value.Version));
                }
                restrictionProxyList = list;
            }
        }

        private void Restrictions_OnException(Exception ex)
        {
            ProtocolSender.Instance.LogException(ex, infrastructure);
        }
        #endregion

        /// <summary>
        /// Carkou oddeleny seznam nazvu porusenych omezeni (neznamy klic se uvede, jak je).
        /// </summary>
        public string GetBrokenRestrictionsText(List<RestrictionChecker.RestrictionValidityInfo> brokenRestrictionsList)
        {
            List<string> names = new List<string>();
            foreach (RestrictionChecker.RestrictionValidityInfo rvi in brokenRestrictionsList)
                names.Add(GetRestrictionName(rvi.Key));
            return string.Join(", ", names.ToArray());
        }

        /// <summary>
        /// Nazev omezeni v jazyce Designeru; bez infrastruktury klic.
        /// </summary>
        public string GetRestrictionName(string key)
        {
            int textID;
            switch (key.ToLower())
            {
                case "accountgroup_count": textID = 3801; break;
                case "currentmanager_count": textID = 3833; break;
                case "googleanalytics_enabled": textID = 3120; break;
                case "heureka_enabled": textID = 3805; break;
                case "inputcondition_count": textID = 3806; break;
                case "language_count": textID = 3807; break;
                case "pricelist_count": textID = 3809; break;
                case "product_count": textID = 3810; break;
                case "rss_enabled": textID = 3811; break;
                case "skinconditions_count": textID = 3803; break;
                case "smssender_enabled": textID = 3549; break;
                case "visualsearch_enabled": textID = 2971; break;
                case "volumediscount_count": textID = 3804; break;
                case "paymentmethod_select": textID = 950; break;
                case "webadminorders_enabled": textID = 3580; break;
                default: textID = -1; break;
            }

            if (textID < 0 || infrastructure == null || infrastructure.LanguageManager == null)
                return key;
            string name = infrastructure.LanguageManager.GetString(textID);
            return string.IsNullOrEmpty(name) ? key : name;
        }
    }
}
