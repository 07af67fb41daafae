namespace PreviewModul.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PreviewModul.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Instalacni balicek Cassini Exploreru (MSI).
        /// </summary>
        internal static byte[] CassiniExplorerSetup {
            get {
                object obj = ResourceManager.GetObject("CassiniExplorerSetup", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Instalacni balicek Cassini Web Serveru (MSI).
        /// </summary>
        internal static byte[] CassiniServer2Setup {
            get {
                object obj = ResourceManager.GetObject("CassiniServer2Setup", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Sablona config.xml nahledu obchodu.
        /// </summary>
        internal static string config {
            get {
                return ResourceManager.GetString("config", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Stranka "cekejte" (MHT).
        /// </summary>
        internal static byte[] indexmht {
            get {
                object obj = ResourceManager.GetObject("indexmht", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap nahled_obchodu_nadpis {
            get {
                object obj = ResourceManager.GetObject("nahled_obchodu_nadpis", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
