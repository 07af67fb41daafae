/*
 * Holds the database, login and display settings of one warehouse and moves lists of them to and
 * from numbered configuration sections. ReadWareHouses clears the caller's list and rebuilds it
 * from the CSCount key in "Shop.DatabaseLayer.Config", then from
 * "Shop.DatabaseLayer.ConnectionString.{i}" and the optional "Shop.Connection.{i}" for each index.
 * SaveWarehouses writes the list back under the same keys, deletes connection-string sections
 * beyond the new count, and saves the whole configuration to Config\config.xml under the
 * application root. A warehouse's position in the list is its section index on both paths.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Trida predstavuje plne informace o existujicim warehouse
    /// </summary>
    public class FullWarehouseInfo
    {
        /// <summary>
        /// Every string field starts as an empty string, so an instance that was never filled from
        /// configuration yields empty values rather than null.
        /// </summary>
        private string warehouseName = string.Empty;
        /// <summary>
        /// Nazev warehouse
        /// </summary>
        public string WarehouseName
        {
          get { return warehouseName; }
          set { warehouseName = value; }
        }

        private string warehouseDescription = string.Empty;
        /// <summary>
        /// Popis warehouse
        /// </summary>
        public string WarehouseDescription
        {
          get { return warehouseDescription; }
          set { warehouseDescription = value; }
        }

        private string databaseName = string.Empty;
        /// <summary>
        /// Jmeno databaze
        /// </summary>
        public string DatabaseName
        {
          get { return databaseName; }
          set { databaseName = value; }
        }

        private string serverName = string.Empty;
        /// <summary>
        /// Jmeno DB serveru
        /// </summary>
        public string ServerName
        {
          get { return serverName; }
          set { serverName = value; }
        }

        private string serverLogin = string.Empty;
        /// <summary>
        /// Serverove jmeno
        /// </summary>
        public string ServerLogin
        {
          get { return serverLogin; }
          set { serverLogin = value; }
        }

        private string serverPassword = string.Empty;
        /// <summary>
        /// Serverove heslo
        /// </summary>
        public string ServerPassword
        {
          get { return serverPassword; }
          set { serverPassword = value; }
        }

        /// <summary>
        /// UserLogin and UserPassword are stored under BusinessLayerUID and BusinessLayerPWD, and
        /// SaveWarehouses trims both before writing them.
        /// </summary>
        private string userLogin = string.Empty;
        /// <summary>
        /// Uzivatelske login
        /// </summary>
        public string UserLogin
        {
          get { return userLogin; }
          set { userLogin = value; }
        }

        private string userPassword = string.Empty;
        /// <summary>
        /// Uzivetelove heslo
        /// </summary>
        public string UserPassword
        {
          get { return userPassword; }
          set { userPassword = value; }
        }

        /// <summary>
        /// Tag is never read or written by the configuration methods and is not part of Equals, so
        /// it only carries caller data while the object lives.
        /// </summary>
        private object tag;
        /// <summary>
        /// Volne pouzitelny item
        /// </summary>
        public object Tag
        {
          get { return tag; }
          set { tag = value; }
        }

        /// <summary>
        /// The full connection string is stored under key "CS", separate from ServerName and
        /// DatabaseName, and the two are never derived from each other here.
        /// </summary>
        private string connectionString = string.Empty;
        /// <summary>
        /// Kompletni connection string instance
        /// </summary>
        public string ConnectionString
        {
          get { return connectionString; }
          set { connectionString = value; }
        }

        /// <summary>
        /// ReadWareHouses always sets this to false, and SaveWarehouses does not write it, so it
        /// only marks entries created in memory.
        /// </summary>
        private bool isNew = false;
        /// <summary>
        /// Priznak nove vytvorene instance
        /// </summary>
        public bool IsNew
        {
          get { return isNew; }
          set { isNew = value; }
        }

        /// <summary>
        /// Stays -1 until ReadWareHouses sets it to the section index; SaveWarehouses ignores it
        /// and uses the list position, so after reordering or removing entries it no longer matches
        /// the index written.
        /// </summary>
        private int sectionID = -1;
        /// <summary>
        /// ID sekce v konfiguraci
        /// </summary>
        public int SectionID
        {
          get { return sectionID; }
          set { sectionID = value; }
        }

        /// <summary>
        /// Created up front so ReadWareHouses can fill it without a null check; when the
        /// "Shop.Connection.{i}" section is absent, its fields stay empty strings.
        /// </summary>
        private ConnectionInfo _ConnectionInfo = new ConnectionInfo();
        /// <summary>
        /// Parametry connection serveru
        /// </summary>
        public ConnectionInfo ConnectionInfo
        {
          get { return _ConnectionInfo; }
          set { _ConnectionInfo = value; }
        }

        /// <summary>
        /// Vraci, zda jsou dva objekty shodna
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
          // The exact type check means an instance of a derived type never equals a
          // FullWarehouseInfo, even with the same values.
          if (obj == null || obj.GetType() != this.GetType()) return false;

          // Only the connection string, the two credential pairs, the server and the database are
          // compared, with ordinal string equality. Name, description, Tag, IsNew, SectionID and
          // ConnectionInfo are left out, so two entries that differ only in name are equal.
          return(
                  this.ConnectionString == ((FullWarehouseInfo)obj).ConnectionString &&
                  this.UserPassword == ((FullWarehouseInfo)obj).UserPassword &&
                  this.UserLogin == ((FullWarehouseInfo) obj).UserLogin &&
                  this.ServerPassword == ((FullWarehouseInfo) obj).ServerPassword &&
                  this.ServerLogin== ((FullWarehouseInfo) obj).ServerLogin &&
                  this.ServerName == ((FullWarehouseInfo)obj).ServerName &&
                  this.DatabaseName == ((FullWarehouseInfo)obj).DatabaseName
                 );
        }

        /// <summary>
        /// Nactene obsahu warehouse a vraceni v seznamu
        /// </summary>
        public static void ReadWareHouses(List<FullWarehouseInfo> warehouses, DesignerInfrastructure infrastructure)
        {
          // Resolves the configuration manager and the localized default-name string from the
          // infrastructure, then delegates to the overload below.
          ReadWareHouses(warehouses, infrastructure.ConfigManager, infrastructure.LanguageManager.GetString(Quaretix.InShop.Designer.Resources.StringsKeys.SQLB_DEFAULT_NAME));
        }
        public static void ReadWareHouses(List<FullWarehouseInfo> warehouses, Quaretix.InShop.Misc.Configuration.ConfigManager ConfigManager, string defName)
        {
          // The list is cleared first, so afterwards it reflects only what the configuration
          // holds.
          warehouses.Clear();
          int sectionCount = -1;
          // If CSCount is missing or not a number, TryParse sets sectionCount to 0 and overwrites
          // the -1, so the loop does not run and the list stays empty.
          int.TryParse(ConfigManager.ReadValue("Shop.DatabaseLayer.Config", "CSCount"), out sectionCount);
          // Sections are read from index 0 up to count - 1; for example, CSCount "3" reads
          // sections 0, 1 and 2.
          for (int i = 0; i <= sectionCount - 1; i++)
          {
            string bookmark = string.Format("Shop.DatabaseLayer.ConnectionString.{0}", i);
            FullWarehouseInfo warhouse = new FullWarehouseInfo();
            warhouse.SectionID = i;
            warhouse.DatabaseName = ConfigManager.ReadValue(bookmark, "DATABASENAME");
            warhouse.ServerLogin = ConfigManager.ReadValue(bookmark, "UID");
            warhouse.ServerPassword = ConfigManager.ReadValue(bookmark, "PWD");
            warhouse.ServerName = ConfigManager.ReadValue(bookmark, "SQLSERVER");
            warhouse.UserLogin = ConfigManager.ReadValue(bookmark, "BusinessLayerUID");
            warhouse.UserPassword = ConfigManager.ReadValue(bookmark, "BusinessLayerPWD");
            warhouse.WarehouseName = ConfigManager.ReadValue(bookmark, "ShopName");
            warhouse.WarehouseDescription = ConfigManager.ReadValue(bookmark, "Description");
            warhouse.ConnectionString = ConfigManager.ReadValue(bookmark, "CS");
            warhouse.IsNew = false;
            // The placeholder description "%DEFAULT%" is replaced by the localized default name.
            // SaveWarehouses writes the description as it stands, so after a save the config holds
            // the localized text instead of the placeholder.
            if (warhouse.WarehouseDescription == "%DEFAULT%") warhouse.WarehouseDescription = defName;

            //Connection server info
            bookmark = string.Format("Shop.Connection.{0}", i);
            // The connection section is optional per warehouse; without it the ConnectionInfo
            // keeps its empty defaults.
            if (ConfigManager.SectionExists(bookmark))
            {
             warhouse.ConnectionInfo.FtpAddress = ConfigManager.ReadValue(bookmark, "FtpAddress");
             warhouse.ConnectionInfo.FtpIsEnabled = ConfigManager.ReadValue(bookmark, "FtpIsEnabled");
             warhouse.ConnectionInfo.FtpPassword = ConfigManager.ReadValue(bookmark, "FtpPassword");
             warhouse.ConnectionInfo.FtpUser = ConfigManager.ReadValue(bookmark, "FtpUser");
             warhouse.ConnectionInfo.ServerPassword = ConfigManager.ReadValue(bookmark, "ServerPassword");
             warhouse.ConnectionInfo.ServerUser = ConfigManager.ReadValue(bookmark, "ServerUser");
             warhouse.ConnectionInfo.WWWAddress = ConfigManager.ReadValue(bookmark, "WWWAddress");
            }

            warehouses.Add(warhouse);
          }
        }

        /// <summary>
        /// Ulozeni obsahu warehuse do konfigurace
        /// </summary>
        /// <param name="warehouses"></param>
        public static void SaveWarehouses(List<FullWarehouseInfo> warehouses, DesignerInfrastructure infrastructure)
        {
          int origCSCount = -1;
          int.TryParse(infrastructure.ConfigManager.ReadValue("Shop.DatabaseLayer.Config", "CSCount"), out origCSCount);
          // Removes surplus sections from the old count down to the new one. For example, an old
          // count of 5 and 3 warehouses deletes sections 4 and 3. Only
          // "Shop.DatabaseLayer.ConnectionString.{i}" sections are deleted; "Shop.Connection.{i}"
          // sections with those indexes are left in place.
          for (int i = origCSCount - 1; i > warehouses.Count - 1; i--)
          {
            infrastructure.ConfigManager.DeleteSection(string.Format("Shop.DatabaseLayer.ConnectionString.{0}", i));
          }

          // The new count is written before the sections, matching the range ReadWareHouses will
          // later iterate.
          infrastructure.ConfigManager.WriteValue("Shop.DatabaseLayer.Config", "CSCount", warehouses.Count.ToString());

          for (int i = 0; i <= warehouses.Count - 1; i++)
          {
            string bookmark = string.Format("Shop.DatabaseLayer.ConnectionString.{0}", i);

            // The warehouse at list position i is written to section i, regardless of its
            // SectionID.
            FullWarehouseInfo warehouse = warehouses[i];
            infrastructure.ConfigManager.WriteValue(bookmark, "CS", warehouse.ConnectionString);
            infrastructure.ConfigManager.WriteValue(bookmark, "SQLSERVER", warehouse.ServerName, true);
            infrastructure.ConfigManager.WriteValue(bookmark, "DATABASENAME", warehouse.DatabaseName);
            infrastructure.ConfigManager.WriteValue(bookmark, "UID", warehouse.ServerLogin, true);
            infrastructure.ConfigManager.WriteValue(bookmark, "PWD", warehouse.ServerPassword, true);
            infrastructure.ConfigManager.WriteValue(bookmark, "Description", warehouse.WarehouseDescription);
            infrastructure.ConfigManager.WriteValue(bookmark, "ShopName", warehouse.WarehouseName);
            // Login and password are trimmed here, while every other value is written unchanged.
            infrastructure.ConfigManager.WriteValue(bookmark, "BusinessLayerUID", warehouse.UserLogin.Trim(), true);
            infrastructure.ConfigManager.WriteValue(bookmark, "BusinessLayerPWD", warehouse.UserPassword.Trim(), true);

            // A "Shop.Connection.{i}" section is written for every warehouse, even one whose
            // section was absent when read, so after a save each index has one.
            bookmark = string.Format("Shop.Connection.{0}", i);
            //Connection info
            infrastructure.ConfigManager.WriteValue(bookmark, "FtpAddress", warehouse.ConnectionInfo.FtpAddress, true);
            infrastructure.ConfigManager.WriteValue(bookmark, "FtpIsEnabled", warehouse.ConnectionInfo.FtpIsEnabled, false);
            infrastructure.ConfigManager.WriteValue(bookmark, "FtpPassword", warehouse.ConnectionInfo.FtpPassword, true);
            infrastructure.ConfigManager.WriteValue(bookmark, "FtpUser", warehouse.ConnectionInfo.FtpUser, true);
            infrastructure.ConfigManager.WriteValue(bookmark, "ServerPassword", warehouse.ConnectionInfo.ServerPassword, true);
            infrastructure.ConfigManager.WriteValue(bookmark, "ServerUser", warehouse.ConnectionInfo.ServerUser, true);
            infrastructure.ConfigManager.WriteValue(bookmark, "WWWAddress", warehouse.ConnectionInfo.WWWAddress, true);
            
          }

          // The file is saved once, after all deletes and writes, to Config\config.xml under
          // ApplicationRoot.
          infrastructure.ConfigManager.SaveConfig(System.IO.Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, @"Config\config.xml"));
        }
    }
}
