namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Plain holder for the directory paths the designer uses: application root, binaries,
    /// languages, modules, temp, application data, local user, cache and log. Every property is a
    /// read-write string with no default or check. Each path is null until it is assigned, and
    /// nothing here creates the folders or verifies that they exist. Whoever builds the instance
    /// must fill in each path before modules read it.
    /// </summary>
    public class DesignerPaths
    {
        private string applicationRoot;
        private string bin;
        private string languages;
        private string modules;
        private string temp;
        private string appdata;
        private string localUser;
        private string cache;
        private string log;

        public string ApplicationRoot
        {
            get { return applicationRoot; }
            set { applicationRoot = value; }
        }

        public string Bin
        {
            get { return bin; }
            set { bin = value; }
        }

        public string Languages
        {
            get { return languages; }
            set { languages = value; }
        }

        public string Modules
        {
            get { return modules; }
            set { modules = value; }
        }

        public string Temp
        {
            get { return temp; }
            set { temp = value; }
        }

        public string Appdata
        {
            get { return appdata; }
            set { appdata = value; }
        }

        public string Cache
        {
            get { return cache; }
            set { cache = value; }
        }

        public string LocalUser
        {
            get { return localUser; }
            set { localUser = value; }
        }

        public string Log
        {
            get { return log; }
            set { log = value; }
        }
    }
}
