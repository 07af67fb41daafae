namespace Quaretix.InShop.Designer.Properties {
    /// <summary>
    ///   Trida zdroju pro vyhledavani lokalizovanych retezcu atp.
    /// </summary>
    // Trida byla vygenerovana automaticky pomoci nastroje StronglyTypedResourceBuilder
    // pomoci nastroje jako ResGen nebo Visual Studio.
    // Pro pridani nebo odebrani clenu upravte soubor .ResX a pak spustte nastroj ResGen
    // s prepinacem /str nebo znovu sestavte projekt VS.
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
        ///   Vraci ukladane instance ResourceManager pouzivane teto tridou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quaretix.InShop.Designer.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Prepisuje vlastnost CurrentUICulture aktualniho vlakna pro vsechna
        ///   vyhledani zdroju pomoci teto tridy zdroje.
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
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_and {
            get {
                object obj = ResourceManager.GetObject("btn_and", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_and_16 {
            get {
                object obj = ResourceManager.GetObject("btn_and_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_constraint {
            get {
                object obj = ResourceManager.GetObject("btn_constraint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_equal {
            get {
                object obj = ResourceManager.GetObject("btn_equal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_higher {
            get {
                object obj = ResourceManager.GetObject("btn_higher", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_higher_equal {
            get {
                object obj = ResourceManager.GetObject("btn_higher_equal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_isnull {
            get {
                object obj = ResourceManager.GetObject("btn_isnull", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_less_equal {
            get {
                object obj = ResourceManager.GetObject("btn_less_equal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_lessthan {
            get {
                object obj = ResourceManager.GetObject("btn_lessthan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_like {
            get {
                object obj = ResourceManager.GetObject("btn_like", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_nand {
            get {
                object obj = ResourceManager.GetObject("btn_nand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_nand_16 {
            get {
                object obj = ResourceManager.GetObject("btn_nand_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_nonequal {
            get {
                object obj = ResourceManager.GetObject("btn_nonequal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_nor {
            get {
                object obj = ResourceManager.GetObject("btn_nor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_nor_16 {
            get {
                object obj = ResourceManager.GetObject("btn_nor_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_notnull {
            get {
                object obj = ResourceManager.GetObject("btn_notnull", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_or {
            get {
                object obj = ResourceManager.GetObject("btn_or", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btn_or_16 {
            get {
                object obj = ResourceManager.GetObject("btn_or_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hleda lokalizovany prostredek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
