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
        internal static System.Drawing.Bitmap clubcard_gift_16x16 {
            get {
                object obj = ResourceManager.GetObject("clubcard_gift_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap house {
            get {
                object obj = ResourceManager.GetObject("house", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap kostka {
            get {
                object obj = ResourceManager.GetObject("kostka", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap user_blue_16x16 {
            get {
                object obj = ResourceManager.GetObject("user_blue_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá zdrojový obrázek jazyka Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap user_red {
            get {
                object obj = ResourceManager.GetObject("user_red", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
