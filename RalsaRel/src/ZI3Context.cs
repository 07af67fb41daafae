/*
 * Holds the settings shared by the conversions: the source directory, import mode, picture file
 * name and database engine, all set by the constructor. The price category fields and
 * DefaultCountry stay null until assigned directly.
 */
using System;
using Quaretix.InShop.DatabaseLayer;

namespace RalsaRel
{
    public class ZI3Context
    {
        public String SourceDataDir;
        public String PriceCatA;
        public String PriceCatB;
        public String PriceCatC;
        public String PriceCatD;
        public string DefaultCountry;
        public bool ImportFromInshop3;
        public String CSVImportPictureFile;
        public Quaretix.InShop.DatabaseLayer.DBEngine DBEngine;

        public ZI3Context(string sourceDataDir, bool importFromInshop3, 
            string csvImportPictureFile, Quaretix.InShop.DatabaseLayer.DBEngine dbEngine)
        {
            this.SourceDataDir = sourceDataDir;
            this.ImportFromInshop3 = importFromInshop3;
            this.CSVImportPictureFile = csvImportPictureFile;
            this.DBEngine = dbEngine;
        }
    }
}
