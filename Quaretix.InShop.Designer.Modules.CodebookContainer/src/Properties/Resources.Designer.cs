namespace Quaretix.InShop.Designer.Modules.Properties {
    /// <summary>
    ///   Třída prostředků s vhodným typem pro vyhledání lokalizovaných řetězců atp.
    /// </summary>
    // Tato třída byla automaticky generována programem StronglyTypedResourceBuilder
    // class pomocí nástroje jako ResGen nebo Visual Studio.
    // K přidání nebo odebrání člena upravte soubor .ResX a pak znovu spusťte program ResGen
    // s vypínačem /str nebo přestavte projekt VS.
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
        ///   Vrátí zpět ukládanou instanci ResourceManager použitou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quaretix.InShop.Designer.Modules.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepíše vlastnost CurrentUICulture aktuálního vlákna pro všechna
        ///   vyhledání prostředků pomocí této třídy s vhodným pořadím (Strongly Typed).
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
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap _filter {
            get {
                object obj = ResourceManager.GetObject("_filter", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap _filter_condition {
            get {
                object obj = ResourceManager.GetObject("_filter_condition", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap _filter_root {
            get {
                object obj = ResourceManager.GetObject("_filter_root", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap countries {
            get {
                object obj = ResourceManager.GetObject("countries", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap currencies {
            get {
                object obj = ResourceManager.GetObject("currencies", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap currencies2 {
            get {
                object obj = ResourceManager.GetObject("currencies2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap dockpanel {
            get {
                object obj = ResourceManager.GetObject("dockpanel", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap dorucovaci_metody {
            get {
                object obj = ResourceManager.GetObject("dorucovaci_metody", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap house_2_small {
            get {
                object obj = ResourceManager.GetObject("house_2_small", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap komponenta_sestavy {
            get {
                object obj = ResourceManager.GetObject("komponenta_sestavy", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap languages {
            get {
                object obj = ResourceManager.GetObject("languages", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap orders {
            get {
                object obj = ResourceManager.GetObject("orders", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap platebni_metody {
            get {
                object obj = ResourceManager.GetObject("platebni_metody", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap sazbydph {
            get {
                object obj = ResourceManager.GetObject("sazbydph", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settings {
            get {
                object obj = ResourceManager.GetObject("settings", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settings_blue {
            get {
                object obj = ResourceManager.GetObject("settings_blue", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap skupiny_zakazniku_strom {
            get {
                object obj = ResourceManager.GetObject("skupiny_zakazniku_strom", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap user_green_16x16 {
            get {
                object obj = ResourceManager.GetObject("user_green_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
