/*
 * Exception for a configuration file the application needs but cannot find. It keeps only the file
 * name passed to the constructor and builds its fixed two-line Message from that name each time
 * Message is read.
 */
using System;

namespace Quaretix.InShop.Designer.Exceptions
{
    public class EConfigFileNoExists : Exception
    {
        #region public fields

        public override string Message
        {
            get
            {
                // The stored name is placed between the quotes as given. String.Format writes a
                // null argument as an empty string, so a null name gives empty quotes rather than
                // an exception.
                return String.Format("Konfigurační soubor '{0}' neexistuje!\r\nAplikace jej ovšem vyžaduje ke svému běhu.", configFileName);
            }
        }

        #endregion

        #region private fields

        /// <summary>
        /// The name of the config file which doesn't exist
        /// </summary>
        private string configFileName;

        #endregion

        #region constructors

        public EConfigFileNoExists(string configFileName)
        {
            this.configFileName = configFileName;
        }

        #endregion
    }
}
