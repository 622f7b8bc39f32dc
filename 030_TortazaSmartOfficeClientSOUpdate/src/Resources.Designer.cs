namespace Tortaza.SmartOffice.Client.SOUpdater {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Tortaza.SmartOffice.Client.SOUpdater.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up the server request templates (&lt;SIRequests&gt;&lt;SIRequest id=...&gt;&lt;request&gt;...).
        /// </summary>
        internal static string SIRequests {
            get {
                return ResourceManager.GetString("SIRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the response templates (&lt;SIResponses&gt;&lt;SIResponse requestid=...&gt;).
        /// </summary>
        internal static string SIResponsetemplates {
            get {
                return ResourceManager.GetString("SIResponsetemplates", resourceCulture);
            }
        }
    }
}
