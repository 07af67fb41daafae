/*
 * Decides whether local data is in step with a list of stamp keys held on the server behind the
 * MoneyConnectorConvertor web service. LoadStamps logs in, fetches the server's keys, removes each
 * key already stored under the MONEYCONNECTORCONVERTOR_ prefix in the local SVR_GARBAGE table, and
 * logs out. What is left are the keys not yet recorded locally. CheckData passes when that list is
 * empty, or earlier for certain direction and export type combinations. MarkLocalDataAsCheck
 * writes the remaining keys into SVR_GARBAGE, so the next LoadStamps no longer returns them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataTransfer;
using DataTransfer.DataConnectorConvertors;

namespace Quaretix.InShop.DataExchange
{
    public class MoneyConnectorDataChecker : IDataChecker
    {
        #region Private fields

        private const string DbPrefix = "MONEYCONNECTORCONVERTOR_";

        private readonly BusinessCore businessCore;
        private readonly UserData userData;

        // Settable
        private bool _isEnable = false;
        private string _name;

        #endregion

        #region Constructors and destructors

        public MoneyConnectorDataChecker(BusinessCore businessCore, UserData userData)
        {
            this.businessCore = businessCore;
            this.userData = userData;
        }

        #endregion

        #region Public properties

        public string Name
        {
            // Falls back to the class name when no name has been set.
            get { return string.IsNullOrEmpty(_name) ? GetType().Name : _name; }
            set { _name = value; }
        }

        public bool IsEnable
        {
            get { return _isEnable; }
            set { _isEnable = value; }
        }

        public string FailedReason
        {
            get { return "Je nutno stáhnout zákazníky a katalog v módu datové vyměny Vše."; }
        }

        #endregion

        #region Public methods

        public bool CheckData(bool isContextCheck)
        {
            if (isContextCheck)
            {
                // Passes without contacting the server for an upload or synchronisation in ALL
                // mode whose export type names both customers and catalogue.
                if (((userData.ExchangeDirect == (int)EnumExchangeDirect.UPLOAD)
                    || (userData.ExchangeDirect == (int)EnumExchangeDirect.SYNCHRONISATION))
                    && ((userData.ExchangeMode == EnumExchangeMode.ALL)
                    && (!string.IsNullOrEmpty(userData.ExportType) && (userData.ExportType.ToLower().Contains("customers"))
                    && (userData.ExportType.ToLower().Contains("catalogue"))))) return true;

                // Also passes for a download or synchronisation whose export type is empty or
                // names neither customers nor catalogue; every other case falls through to the
                // stamp check.
                if (((userData.ExchangeDirect == (int)EnumExchangeDirect.DOWNLOAD)
                    || (userData.ExchangeDirect == (int)EnumExchangeDirect.SYNCHRONISATION))
                    && ((string.IsNullOrEmpty(userData.ExportType)
                    || (!userData.ExportType.ToLower().Contains("customers")) && (!userData.ExportType.ToLower().Contains("catalogue"))))) return true;
            }

            // With isContextCheck false the stamps are always checked, and any stamp not yet
            // recorded locally fails the check.
            List<string> stamps = LoadStamps();
            return stamps.Count == 0;
        }

        public void MarkLocalDataAsCheck()
        {
            // Stamps are recorded only when the direction is not download and the export type
            // names both customers and catalogue.
            if (userData.ExchangeDirect != (int)EnumExchangeDirect.DOWNLOAD
                      && (!string.IsNullOrEmpty(userData.ExportType))
                      && (userData.ExportType.ToLower().Contains("customers"))
                      && (userData.ExportType.ToLower().Contains("catalogue")))
            {
                foreach (string stamp in LoadStamps())
                {
                    // GETDATE stores the database server's current time as the value; LoadStamps
                    // compares only the keys.
                    string query = "INSERT INTO SVR_GARBAGE (strKey, strValue) VALUES (@key, GETDATE())";

                    businessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, query, new SqlParameter("@key", stamp));
                }
            }
        }

        #endregion

        #region Private method

        private List<string> LoadStamps()
        {
            List<string> serverStamps = new List<string>();
            // With no site address, or only the bare scheme, no web call is made and the empty
            // list lets CheckData pass.
            if (string.IsNullOrEmpty(userData.ConfigTable.WWWAddress) || (userData.ConfigTable.WWWAddress == "http://")) return serverStamps;

            MoneyConnectorConvertor con = new MoneyConnectorConvertor();
            con.Timeout = 7200000; // 2 Hours
            con.CookieContainer = new System.Net.CookieContainer();
            con.Proxy = userData.ConfigTable.ProxySettings.WWWProxy;

            con.Url = userData.ConfigTable.WWWAddress + "/inshop/webservices/MoneyConnectorConvertor.asmx";

            global::DataTransfer.DataConnectorConvertors.RequestResult result = con.Login(userData.ServerUser, userData.ServerPassword);

            // A login error raises an exception before any stamps are read.
            if (!string.IsNullOrEmpty(result.Error)) throw new Exception(string.Format("Web login : {0}", result.Error));

            serverStamps = new List<string>(con.GetServerMoneySvrGarbage());
            using (SqlDataReader reader = businessCore.DBEngineMod.ExecuteReader(CommandType.Text, string.Format("SELECT strKey FROM SVR_GARBAGE WHERE strKey Like '{0}%'", DbPrefix)))
            {
                while (reader.Read())
                {
                    // List.Remove drops only the first occurrence, so a key listed twice by the
                    // server needs two local rows to disappear.
                    serverStamps.Remove(reader.GetString(0));
                }
            }

            con.LogOut();

            return serverStamps;
        }

        #endregion
    }
}
