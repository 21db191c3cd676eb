namespace ElbeVan {
    /// <summary>
    ///   یک کلاس منبع ریسمان تغییر نام یافته و تایپ یافته و غیره ساخته شده است.
    /// </summary>
    // این کلاس خودکار با استفاده از یک ابزار مانند ResGen یا برنامه واسط Visual Studio ایجاد شده است.
    // برای افزودن یا حذف یک عضو، فایل .ResX را ویرایش کنید و سپس ابزار ResGen را دوباره با /str به اجرا درآورید یا پروژه VS را بسازید.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElbeVan.Strings", typeof(Strings).Assembly);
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
        
        internal static string AuthenticationSpecialError {
            get {
                return ResourceManager.GetString("AuthenticationSpecialError", resourceCulture);
            }
        }
        
        internal static string AuthenticationUnknownError {
            get {
                return ResourceManager.GetString("AuthenticationUnknownError", resourceCulture);
            }
        }
        
        internal static string ConnectedStatus {
            get {
                return ResourceManager.GetString("ConnectedStatus", resourceCulture);
            }
        }
        
        internal static string connectingNoUserError {
            get {
                return ResourceManager.GetString("connectingNoUserError", resourceCulture);
            }
        }
        
        internal static string ConnectingStatus {
            get {
                return ResourceManager.GetString("ConnectingStatus", resourceCulture);
            }
        }
        
        internal static string ConnectingToServerError {
            get {
                return ResourceManager.GetString("ConnectingToServerError", resourceCulture);
            }
        }
        
        internal static string DisconnectedStatus {
            get {
                return ResourceManager.GetString("DisconnectedStatus", resourceCulture);
            }
        }
        
        internal static string DisconnectNotConnectedError {
            get {
                return ResourceManager.GetString("DisconnectNotConnectedError", resourceCulture);
            }
        }
        
        internal static string GigabyteLb {
            get {
                return ResourceManager.GetString("GigabyteLb", resourceCulture);
            }
        }
        
        internal static string MegabyteLb {
            get {
                return ResourceManager.GetString("MegabyteLb", resourceCulture);
            }
        }
        
        internal static string PMonth1 {
            get {
                return ResourceManager.GetString("PMonth1", resourceCulture);
            }
        }
        
        internal static string PMonth10 {
            get {
                return ResourceManager.GetString("PMonth10", resourceCulture);
            }
        }
        
        internal static string PMonth11 {
            get {
                return ResourceManager.GetString("PMonth11", resourceCulture);
            }
        }
        
        internal static string PMonth12 {
            get {
                return ResourceManager.GetString("PMonth12", resourceCulture);
            }
        }
        
        internal static string PMonth2 {
            get {
                return ResourceManager.GetString("PMonth2", resourceCulture);
            }
        }
        
        internal static string PMonth3 {
            get {
                return ResourceManager.GetString("PMonth3", resourceCulture);
            }
        }
        
        internal static string PMonth4 {
            get {
                return ResourceManager.GetString("PMonth4", resourceCulture);
            }
        }
        
        internal static string PMonth5 {
            get {
                return ResourceManager.GetString("PMonth5", resourceCulture);
            }
        }
        
        internal static string PMonth6 {
            get {
                return ResourceManager.GetString("PMonth6", resourceCulture);
            }
        }
        
        internal static string PMonth7 {
            get {
                return ResourceManager.GetString("PMonth7", resourceCulture);
            }
        }
        
        internal static string PMonth8 {
            get {
                return ResourceManager.GetString("PMonth8", resourceCulture);
            }
        }
        
        internal static string PMonth9 {
            get {
                return ResourceManager.GetString("PMonth9", resourceCulture);
            }
        }
        
        internal static string ServerRespondError {
            get {
                return ResourceManager.GetString("ServerRespondError", resourceCulture);
            }
        }
        
        internal static string SuccessfullyConnectMsg {
            get {
                return ResourceManager.GetString("SuccessfullyConnectMsg", resourceCulture);
            }
        }
        
        internal static string SuccessfullyDisconnectMsg {
            get {
                return ResourceManager.GetString("SuccessfullyDisconnectMsg", resourceCulture);
            }
        }
        
        internal static string TodayLb {
            get {
                return ResourceManager.GetString("TodayLb", resourceCulture);
            }
        }
        
        internal static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        internal static string Unlimited {
            get {
                return ResourceManager.GetString("Unlimited", resourceCulture);
            }
        }
        
        internal static string UserCheckServerError {
            get {
                return ResourceManager.GetString("UserCheckServerError", resourceCulture);
            }
        }
        
        internal static string UsernameOrPasswordError {
            get {
                return ResourceManager.GetString("UsernameOrPasswordError", resourceCulture);
            }
        }
        
        internal static string VPNConfigError {
            get {
                return ResourceManager.GetString("VPNConfigError", resourceCulture);
            }
        }
        
        internal static string YouAreConnectedError {
            get {
                return ResourceManager.GetString("YouAreConnectedError", resourceCulture);
            }
        }
    }
}
