/*
 * Gives the designer access to price lists and VAT rates of one Money agenda and year. The
 * constructor checks its arguments, resolves the agenda ini, year ini and price DAT paths through
 * MoneySetuper, and loads a helper for each. A missing price DAT file is tolerated. GetPrices and
 * GetVatRates then read the loaded ini helpers only.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Text;

using Quaretix.InShop.DataConnectors.Configurations.Designer;
using System.Collections.Generic;

namespace Quaretix.InShop.MoneyConnectors.Utils
{
    public class MoneyAccess : ExternalDataSourceAccess
    {
        #region Fields

        MoneyDatIniFileHelper agendaIniFileHelper;
        MoneyDatIniFileHelper yaerIniFileHelper;

        /// <summary>
        /// Remains null when the constructor finds no price DAT file.
        /// </summary>
        MoneyDatPricesFileHelper priceDatFileHelper;

        string appPath;
        string agenda;
        string year;

        #endregion
        #region Constructors

        public MoneyAccess(string appPath, string agenda, string year)
        {
            if (string.IsNullOrEmpty(appPath))
                throw new ArgumentNullException("appPath");

            if (string.IsNullOrEmpty(agenda))
                throw new ArgumentNullException("agenda");

            if (string.IsNullOrEmpty(year))
                throw new ArgumentNullException("year");

            // File.Exists is false for directories, so appPath must name an existing file, not the
            // Money folder.
            if (!File.Exists(appPath))
                throw new FileNotFoundException(string.Format("Aplikace Money nebyla na zadané cestě {0} nalezena.", appPath));

            this.appPath = appPath;
            this.agenda = agenda;
            this.year = year;

            string agendaIniFile = MoneySetuper.GetAgendaIniFile(appPath, agenda);

            agendaIniFileHelper = new MoneyDatIniFileHelper(agendaIniFile);

            string yearIniFile = MoneySetuper.GetYearIniFile(appPath, agenda, year);

            // The year ini is decoded as windows-1250. Its VAT keys read in GetVatRates contain
            // Czech diacritics ("Základní sazba DPH"), so the decoding has to match for those
            // lookups to find their values.
            yaerIniFileHelper = new MoneyDatIniFileHelper(yearIniFile, Encoding.GetEncoding("windows-1250"));

            try
            {
                string datPriceFile = MoneySetuper.GetDatPriceFile(appPath, agenda);

                priceDatFileHelper = new MoneyDatPricesFileHelper(datPriceFile);
            }
            catch (FileNotFoundException)
            { /*Dat prices file neexistuje nemusí se jednat o fatální chybu.*/}
        }

        #endregion
        #region Methods

        public override List<DatabaseRow> GetPrices()
        {
             // The dictionary serves as a set, so a shortcut configured under several keys is
             // listed once. The order follows BasicPrice, then DealerA to DealerD: BasicPrice "A",
             // DealerA "A" and DealerB "B" give rows A and B.
             Dictionary<string, string> priceShortCuts = new Dictionary<string, string>(); //kontrola duplicit

             List<DatabaseRow> result = new List<DatabaseRow>();
             
            //Získání ceníků ze souboru iMoney.ini
             string priceShortCut = agendaIniFileHelper[@"[iMoney]"]["BasicPrice"];
             if (!priceShortCuts.ContainsKey(priceShortCut))
             {
                 result.Add(new DatabaseRow(priceShortCut));
                 priceShortCuts.Add(priceShortCut, priceShortCut);
             }
             priceShortCut = agendaIniFileHelper[@"[iMoney]"]["DealerA"];
             if (!priceShortCuts.ContainsKey(priceShortCut))
             {
                 result.Add(new DatabaseRow(priceShortCut));
                 priceShortCuts.Add(priceShortCut, priceShortCut);
             }
             priceShortCut = agendaIniFileHelper[@"[iMoney]"]["DealerB"];
             if (!priceShortCuts.ContainsKey(priceShortCut))
             {
                 result.Add(new DatabaseRow(priceShortCut));
                 priceShortCuts.Add(priceShortCut, priceShortCut);
             }
             priceShortCut = agendaIniFileHelper[@"[iMoney]"]["DealerC"];
             if (!priceShortCuts.ContainsKey(priceShortCut))
             {
                 result.Add(new DatabaseRow(priceShortCut));
                 priceShortCuts.Add(priceShortCut, priceShortCut);
             }
             priceShortCut = agendaIniFileHelper[@"[iMoney]"]["DealerD"];
             if (!priceShortCuts.ContainsKey(priceShortCut))
             {
                 result.Add(new DatabaseRow(priceShortCut));
                 priceShortCuts.Add(priceShortCut, priceShortCut);
             }

            return result;
        }

        public List<DatabaseRow> GetExtendPrices()
        {
            return new List<DatabaseRow>();
        }

        public List<DatabaseRow> GetExtendPricesWithoutStandardPrices()
        {
            return new List<DatabaseRow>();
        }

        public override List<DatabaseRow> GetCountries()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override List<DatabaseRow> GetCurrencies()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override List<DatabaseRow> GetPaymentTypes()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override List<DatabaseRow> GetVatRates()
        {
            // Two rates come from the [Global] section of the year ini; the zero rate is fixed.
            // Each row pairs the rate value with its label.
            List<DatabaseRow> rates = new List<DatabaseRow>();

            rates.Add(new DatabaseRow(yaerIniFileHelper[@"[Global]"]["Základní sazba DPH"], "Základní sazba DPH"));
            rates.Add(new DatabaseRow(yaerIniFileHelper[@"[Global]"]["Snížená sazba DPH"], "Snížená sazba DPH"));
            rates.Add(new DatabaseRow(@"0","Nulová sazba DPH"));
            return rates;
        }

        #endregion
    }
}
