namespace Quaretix.InShop.Designer.Modules.Aukro.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap aukro32x32 {
            get {
                object obj = ResourceManager.GetObject("aukro32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap aukroitem {
            get {
                object obj = ResourceManager.GetObject("aukroitem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap brokenlink {
            get {
                object obj = ResourceManager.GetObject("brokenlink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap editovat_detail {
            get {
                object obj = ResourceManager.GetObject("editovat_detail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap folder {
            get {
                object obj = ResourceManager.GetObject("folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap folder_bw {
            get {
                object obj = ResourceManager.GetObject("folder_bw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap link {
            get {
                object obj = ResourceManager.GetObject("link", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap status_blue {
            get {
                object obj = ResourceManager.GetObject("status_blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap status_dark_blue {
            get {
                object obj = ResourceManager.GetObject("status_dark_blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap status_gray {
            get {
                object obj = ResourceManager.GetObject("status_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap status_green {
            get {
                object obj = ResourceManager.GetObject("status_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap status_light_green {
            get {
                object obj = ResourceManager.GetObject("status_light_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap status_orange {
            get {
                object obj = ResourceManager.GetObject("status_orange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap status_orange_fail {
            get {
                object obj = ResourceManager.GetObject("status_orange_fail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap status_orange_ok {
            get {
                object obj = ResourceManager.GetObject("status_orange_ok", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap status_pink {
            get {
                object obj = ResourceManager.GetObject("status_pink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap status_red {
            get {
                object obj = ResourceManager.GetObject("status_red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap status_violet {
            get {
                object obj = ResourceManager.GetObject("status_violet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static System.Drawing.Bitmap status_yellow {
            get {
                object obj = ResourceManager.GetObject("status_yellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
