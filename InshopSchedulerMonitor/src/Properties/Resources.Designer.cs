namespace Quaretix.InShop.Modules.Scheduler.Service.Properties {
    /// <summary>
    ///   Trida rozhrani pro lokalizovane prostredky, pouzivane ke zjisteni textu atd.
    /// </summary>
    // Generovano tridou StronglyTypedResourceBuilder
    // na zaklade nastroje, napr. ResGen nebo Visual Studio.
    // Pro pridani nebo odebrani clenu upravte soubor .ResX a znovu spustte ResGen
    // se zadanou moznosti /str nebo znovu zpustte sestaveni ve Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Vrati ukladaciprostor teto tridy ulozene v mezipameti.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quaretix.InShop.Modules.Scheduler.Service.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Prepise vlastnost CurrentUICulture aktualniho vlakna pro vsechna
        ///   vyhledani prostredku pomoci teto silne typovane tridy Resources.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap advanced {
            get {
                object obj = ResourceManager.GetObject("advanced", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap arrow_left_10x10 {
            get {
                object obj = ResourceManager.GetObject("arrow_left_10x10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap arrow_right_10x10 {
            get {
                object obj = ResourceManager.GetObject("arrow_right_10x10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_play_32x32_greenDark {
            get {
                object obj = ResourceManager.GetObject("btn_play_32x32_greenDark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_play_gray_32x32 {
            get {
                object obj = ResourceManager.GetObject("btn_play_gray_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_stop_32x32_redDark {
            get {
                object obj = ResourceManager.GetObject("btn_stop_32x32_redDark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btn_stop_gray_32x32 {
            get {
                object obj = ResourceManager.GetObject("btn_stop_gray_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap criticalError_36x36 {
            get {
                object obj = ResourceManager.GetObject("criticalError_36x36", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap done {
            get {
                object obj = ResourceManager.GetObject("done", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap exclamation {
            get {
                object obj = ResourceManager.GetObject("exclamation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap execute {
            get {
                object obj = ResourceManager.GetObject("execute", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap play {
            get {
                object obj = ResourceManager.GetObject("play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon Service_executing {
            get {
                object obj = ResourceManager.GetObject("Service_executing", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Service_notFound {
            get {
                object obj = ResourceManager.GetObject("Service_notFound", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Service_started {
            get {
                object obj = ResourceManager.GetObject("Service_started", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Service_stopped {
            get {
                object obj = ResourceManager.GetObject("Service_stopped", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Service_stopping {
            get {
                object obj = ResourceManager.GetObject("Service_stopping", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap stop_2 {
            get {
                object obj = ResourceManager.GetObject("stop_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stop_24x24 {
            get {
                object obj = ResourceManager.GetObject("Stop_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stop_30x30 {
            get {
                object obj = ResourceManager.GetObject("Stop_30x30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap success_36x36 {
            get {
                object obj = ResourceManager.GetObject("success_36x36", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
