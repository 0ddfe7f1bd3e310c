namespace ArtOfTest.Licensing.Properties {
    
    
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
                    resourceMan = new global::System.Resources.ResourceManager("ArtOfTest.Licensing.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        internal static string ActivationServiceUri {
            get { return ResourceManager.GetString("ActivationServiceUri", resourceCulture); }
        }
        
        internal static string LicenseSigningKey {
            get { return ResourceManager.GetString("LicenseSigningKey", resourceCulture); }
        }
        
        internal static string NoInternetError {
            get { return ResourceManager.GetString("NoInternetError", resourceCulture); }
        }
        
        internal static string TrialServiceUri {
            get { return ResourceManager.GetString("TrialServiceUri", resourceCulture); }
        }
        
        internal static string UserAgreementPath {
            get { return ResourceManager.GetString("UserAgreementPath", resourceCulture); }
        }
        
        internal static global::System.Drawing.Bitmap welcome {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("welcome", resourceCulture))); }
        }
    }
}
