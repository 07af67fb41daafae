namespace Quaretix.InShop.Designer.GUI.Components.Properties {
    /// <summary>
    ///   Třída prostředku se silnými typy pro vyhledávání místních prostředků atd.
    /// </summary>
    // Tato třída byla vygenerována automaticky programem StronglyTypedResourceBuilder
    // třídou pomocí nástroje jako ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a potom znovu spusťte nástroj ResGen
    // s volbou /str nebo znovu sestavte projekt VS.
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
        ///   Vrací vnitřní instanci ResourceManager třídy, která se používá touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quaretix.InShop.Designer.GUI.Components.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepíše vlastnost CurrentUICulture aktuálního vlákna pro všechna
        ///   vyhledávání prostředků pomocí této třídy se silnými typy.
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
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap arrow_left_10x10 {
            get {
                object obj = ResourceManager.GetObject("arrow_left_10x10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap arrow_right_10x10 {
            get {
                object obj = ResourceManager.GetObject("arrow_right_10x10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap arrow_rightstop_10x10 {
            get {
                object obj = ResourceManager.GetObject("arrow_rightstop_10x10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btnDeleteFilter {
            get {
                object obj = ResourceManager.GetObject("btnDeleteFilter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btnMassReplace {
            get {
                object obj = ResourceManager.GetObject("btnMassReplace", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap btnSearch {
            get {
                object obj = ResourceManager.GetObject("btnSearch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Calendar_16x16 {
            get {
                object obj = ResourceManager.GetObject("Calendar_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap changeCalendar_24x24 {
            get {
                object obj = ResourceManager.GetObject("changeCalendar_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Filter2HS {
            get {
                object obj = ResourceManager.GetObject("Filter2HS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap filterCalendar_16x16 {
            get {
                object obj = ResourceManager.GetObject("filterCalendar_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap filterCalendarOff_16x16 {
            get {
                object obj = ResourceManager.GetObject("filterCalendarOff_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FilterOff {
            get {
                object obj = ResourceManager.GetObject("FilterOff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FilterOn {
            get {
                object obj = ResourceManager.GetObject("FilterOn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap kostka {
            get {
                object obj = ResourceManager.GetObject("kostka", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap kostka_change {
            get {
                object obj = ResourceManager.GetObject("kostka_change", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap kostka_red {
            get {
                object obj = ResourceManager.GetObject("kostka_red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap kostka_small_orange {
            get {
                object obj = ResourceManager.GetObject("kostka_small_orange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap nezarazeny_vyrobek01 {
            get {
                object obj = ResourceManager.GetObject("nezarazeny-vyrobek01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap nezarazeny_vyrobek011 {
            get {
                object obj = ResourceManager.GetObject("nezarazeny-vyrobek011", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap search_glyph {
            get {
                object obj = ResourceManager.GetObject("search_glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap sync {
            get {
                object obj = ResourceManager.GetObject("sync", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap tsbAddFilter {
            get {
                object obj = ResourceManager.GetObject("tsbAddFilter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap tsbEditFilter {
            get {
                object obj = ResourceManager.GetObject("tsbEditFilter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap tsbEditGrid {
            get {
                object obj = ResourceManager.GetObject("tsbEditGrid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap tsbRefresh {
            get {
                object obj = ResourceManager.GetObject("tsbRefresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap tsChangeCurrency {
            get {
                object obj = ResourceManager.GetObject("tsChangeCurrency", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá místizlněný prostředek vyhledaný jako System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap tsRate {
            get {
                object obj = ResourceManager.GetObject("tsRate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
