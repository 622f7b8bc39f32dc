//------------------------------------------------------------------------------
// Strongly typed access to Resource.resx (the properties the add-in reads).
//------------------------------------------------------------------------------

namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin {
    using System;


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Tortaza.SmartOffice.Client.SmartMailOLPlugin.Resource", typeof(Resource).Assembly);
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

        internal static System.Drawing.Bitmap EZLogo {
            get {
                object obj = ResourceManager.GetObject("EZLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap EmaillogBtn {
            get {
                object obj = ResourceManager.GetObject("EmaillogBtn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap GotoContact {
            get {
                object obj = ResourceManager.GetObject("GotoContact", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap GotoContactMask {
            get {
                object obj = ResourceManager.GetObject("GotoContactMask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Help_24 {
            get {
                object obj = ResourceManager.GetObject("Help_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Help_48 {
            get {
                object obj = ResourceManager.GetObject("Help_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionBtn {
            get {
                object obj = ResourceManager.GetObject("OptionBtn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionBtnMask {
            get {
                object obj = ResourceManager.GetObject("OptionBtnMask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OutlookIcon {
            get {
                object obj = ResourceManager.GetObject("OutlookIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Selection {
            get {
                object obj = ResourceManager.GetObject("Selection", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SmartMailBtn {
            get {
                object obj = ResourceManager.GetObject("SmartMailBtn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SmartMailBtnMask {
            get {
                object obj = ResourceManager.GetObject("SmartMailBtnMask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logtrace {
            get {
                object obj = ResourceManager.GetObject("logtrace", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logtrace_mask {
            get {
                object obj = ResourceManager.GetObject("logtrace_mask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap newbus {
            get {
                object obj = ResourceManager.GetObject("newbus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap refresh {
            get {
                object obj = ResourceManager.GetObject("refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap refresh16 {
            get {
                object obj = ResourceManager.GetObject("refresh16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string DefaultPostingOptions {
            get {
                return ResourceManager.GetString("DefaultPostingOptions", resourceCulture);
            }
        }

        internal static string RibbonMailReadUI {
            get {
                return ResourceManager.GetString("RibbonMailReadUI", resourceCulture);
            }
        }

        internal static string RibbonUI {
            get {
                return ResourceManager.GetString("RibbonUI", resourceCulture);
            }
        }

        internal static string SmartPostParam_Template {
            get {
                return ResourceManager.GetString("SmartPostParam_Template", resourceCulture);
            }
        }
    }
}
