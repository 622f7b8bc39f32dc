namespace Tortaza.SmartOffice.Client.SmartLinkForQuikForms {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SmartLinkForQuikForms {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SmartLinkForQuikForms() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Tortaza.SmartOffice.Client.SmartLinkForQuikForms.SmartLinkForQuikForms", typeof(SmartLinkForQuikForms).Assembly);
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
        
        internal static string dummydata {
            get {
                return ResourceManager.GetString("dummydata", resourceCulture);
            }
        }
        
        internal static string IDS_BROWSERFLAGS {
            get {
                return ResourceManager.GetString("IDS_BROWSERFLAGS", resourceCulture);
            }
        }
        
        internal static string IDS_CSVFILENAME {
            get {
                return ResourceManager.GetString("IDS_CSVFILENAME", resourceCulture);
            }
        }
        
        internal static string IDS_EDITFLAGS {
            get {
                return ResourceManager.GetString("IDS_EDITFLAGS", resourceCulture);
            }
        }
        
        internal static string IDS_ETI_QUIKEXE {
            get {
                return ResourceManager.GetString("IDS_ETI_QUIKEXE", resourceCulture);
            }
        }
        
        internal static string IDS_EXTENSION {
            get {
                return ResourceManager.GetString("IDS_EXTENSION", resourceCulture);
            }
        }
        
        internal static string IDS_EXTNAME {
            get {
                return ResourceManager.GetString("IDS_EXTNAME", resourceCulture);
            }
        }
        
        internal static string IDS_FILENAME {
            get {
                return ResourceManager.GetString("IDS_FILENAME", resourceCulture);
            }
        }
        
        internal static string IDS_INIPATH {
            get {
                return ResourceManager.GetString("IDS_INIPATH", resourceCulture);
            }
        }
        
        internal static string IDS_NoOpen {
            get {
                return ResourceManager.GetString("IDS_NoOpen", resourceCulture);
            }
        }
        
        internal static string IDS_QUIKFORMS {
            get {
                return ResourceManager.GetString("IDS_QUIKFORMS", resourceCulture);
            }
        }
        
        internal static string IDS_REGKEY_CLASSES {
            get {
                return ResourceManager.GetString("IDS_REGKEY_CLASSES", resourceCulture);
            }
        }
        
        internal static string IDS_REGKEY_COMMAND {
            get {
                return ResourceManager.GetString("IDS_REGKEY_COMMAND", resourceCulture);
            }
        }
        
        internal static string IDS_REGKEY_PATH {
            get {
                return ResourceManager.GetString("IDS_REGKEY_PATH", resourceCulture);
            }
        }
        
        internal static string IDS_REGVAL_PATH {
            get {
                return ResourceManager.GetString("IDS_REGVAL_PATH", resourceCulture);
            }
        }
        
        internal static string IDS_REGVAL_QUIKPATH {
            get {
                return ResourceManager.GetString("IDS_REGVAL_QUIKPATH", resourceCulture);
            }
        }
    }
}
