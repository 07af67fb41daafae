/*
 * Holds five independently settable values describing a server instance, with no validation, so
 * unset strings stay null and IsLocal stays false.
 */
using System;

namespace Quaretix.InShop.Designer.Modules
{
    public class SQLServerInstanceInfo
    {
        private string fullName;
        private string serverName;
        private string instanceName;
        private string version;
        private bool isLocal;

        /// <summary>
        /// FullName is stored on its own and never derived from ServerName and InstanceName, so
        /// callers must keep the three consistent themselves.
        /// </summary>
        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }

        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; }
        }

        public string InstanceName
        {
            get { return instanceName; }
            set { instanceName = value; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }        

        /// <summary>
        /// Nothing here checks this flag against ServerName.
        /// </summary>
        public bool IsLocal
        {
            get { return isLocal; }
            set { isLocal = value; }
        }
        

    }
}
