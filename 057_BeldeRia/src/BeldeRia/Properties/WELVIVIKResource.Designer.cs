namespace BeldeRia.Properties {
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класса посредством такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class WELVIVIKResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WELVIVIKResource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BeldeRia.Properties.WELVIVIKResource", typeof(WELVIVIKResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string _copy {
            get {
                return ResourceManager.GetString("_copy", resourceCulture);
            }
        }
        
        public static string AboutWarning {
            get {
                return ResourceManager.GetString("AboutWarning", resourceCulture);
            }
        }
        
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        public static string BtnExitMC {
            get {
                return ResourceManager.GetString("BtnExitMC", resourceCulture);
            }
        }
        
        public static string BtnShowLicenseManager {
            get {
                return ResourceManager.GetString("BtnShowLicenseManager", resourceCulture);
            }
        }
        
        public static string BtnTerminateSession {
            get {
                return ResourceManager.GetString("BtnTerminateSession", resourceCulture);
            }
        }
        
        public static string Build {
            get {
                return ResourceManager.GetString("Build", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string CmbShowLicenseManagerOnStart {
            get {
                return ResourceManager.GetString("CmbShowLicenseManagerOnStart", resourceCulture);
            }
        }
        
        public static string CmbUseCurrentLicense {
            get {
                return ResourceManager.GetString("CmbUseCurrentLicense", resourceCulture);
            }
        }
        
        public static string ComputerID {
            get {
                return ResourceManager.GetString("ComputerID", resourceCulture);
            }
        }
        
        public static string ConnectionError {
            get {
                return ResourceManager.GetString("ConnectionError", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string DescriptionGroup {
            get {
                return ResourceManager.GetString("DescriptionGroup", resourceCulture);
            }
        }
        
        public static string DownLoad {
            get {
                return ResourceManager.GetString("DownLoad", resourceCulture);
            }
        }
        
        public static string Enter {
            get {
                return ResourceManager.GetString("Enter", resourceCulture);
            }
        }
        
        public static string Error_AppDisabled {
            get {
                return ResourceManager.GetString("Error_AppDisabled", resourceCulture);
            }
        }
        
        public static string Error_AppNotFound {
            get {
                return ResourceManager.GetString("Error_AppNotFound", resourceCulture);
            }
        }
        
        public static string Error_DataAccessDenied {
            get {
                return ResourceManager.GetString("Error_DataAccessDenied", resourceCulture);
            }
        }
        
        public static string Error_InvalidUserOrPassword {
            get {
                return ResourceManager.GetString("Error_InvalidUserOrPassword", resourceCulture);
            }
        }
        
        public static string Error_LicInvalidStatus {
            get {
                return ResourceManager.GetString("Error_LicInvalidStatus", resourceCulture);
            }
        }
        
        public static string Error_LicNotFound {
            get {
                return ResourceManager.GetString("Error_LicNotFound", resourceCulture);
            }
        }
        
        public static string Error_LogonConnectionError {
            get {
                return ResourceManager.GetString("Error_LogonConnectionError", resourceCulture);
            }
        }
        
        public static string Error_OfflineExpired {
            get {
                return ResourceManager.GetString("Error_OfflineExpired", resourceCulture);
            }
        }
        
        public static string Error_UnknownAuthErrorCode {
            get {
                return ResourceManager.GetString("Error_UnknownAuthErrorCode", resourceCulture);
            }
        }
        
        public static string Error_UnknownError {
            get {
                return ResourceManager.GetString("Error_UnknownError", resourceCulture);
            }
        }
        
        public static string Error_UpdateFailed {
            get {
                return ResourceManager.GetString("Error_UpdateFailed", resourceCulture);
            }
        }
        
        public static string Error_UpdateNotEnoughSpace {
            get {
                return ResourceManager.GetString("Error_UpdateNotEnoughSpace", resourceCulture);
            }
        }
        
        public static string Error_UserDisabled {
            get {
                return ResourceManager.GetString("Error_UserDisabled", resourceCulture);
            }
        }
        
        public static string ETypeLicense_Lifetime {
            get {
                return ResourceManager.GetString("ETypeLicense_Lifetime", resourceCulture);
            }
        }
        
        public static string ETypeLicense_Month {
            get {
                return ResourceManager.GetString("ETypeLicense_Month", resourceCulture);
            }
        }
        
        public static string ETypeLicense_TrialContext {
            get {
                return ResourceManager.GetString("ETypeLicense_TrialContext", resourceCulture);
            }
        }
        
        public static string ETypeLicense_Unknown {
            get {
                return ResourceManager.GetString("ETypeLicense_Unknown", resourceCulture);
            }
        }
        
        public static string ETypeLicense_Year {
            get {
                return ResourceManager.GetString("ETypeLicense_Year", resourceCulture);
            }
        }
        
        public static string ETypeLicense_Years {
            get {
                return ResourceManager.GetString("ETypeLicense_Years", resourceCulture);
            }
        }
        
        public static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        public static string ExpirationDateGroup {
            get {
                return ResourceManager.GetString("ExpirationDateGroup", resourceCulture);
            }
        }
        
        public static string Expired {
            get {
                return ResourceManager.GetString("Expired", resourceCulture);
            }
        }
        
        public static string Expires {
            get {
                return ResourceManager.GetString("Expires", resourceCulture);
            }
        }
        
        public static string FeaturesGroup {
            get {
                return ResourceManager.GetString("FeaturesGroup", resourceCulture);
            }
        }
        
        public static string ForgotPassword {
            get {
                return ResourceManager.GetString("ForgotPassword", resourceCulture);
            }
        }
        
        public static string Host {
            get {
                return ResourceManager.GetString("Host", resourceCulture);
            }
        }
        
        public static string Instance {
            get {
                return ResourceManager.GetString("Instance", resourceCulture);
            }
        }
        
        public static string Instances {
            get {
                return ResourceManager.GetString("Instances", resourceCulture);
            }
        }
        
        public static string License {
            get {
                return ResourceManager.GetString("License", resourceCulture);
            }
        }
        
        public static string Licensed {
            get {
                return ResourceManager.GetString("Licensed", resourceCulture);
            }
        }
        
        public static string LicenseDescription {
            get {
                return ResourceManager.GetString("LicenseDescription", resourceCulture);
            }
        }
        
        public static string LicensedID {
            get {
                return ResourceManager.GetString("LicensedID", resourceCulture);
            }
        }
        
        public static string LicensedTo {
            get {
                return ResourceManager.GetString("LicensedTo", resourceCulture);
            }
        }
        
        public static string LicenseExceeded {
            get {
                return ResourceManager.GetString("LicenseExceeded", resourceCulture);
            }
        }
        
        public static string LicenseExceededExtMessage {
            get {
                return ResourceManager.GetString("LicenseExceededExtMessage", resourceCulture);
            }
        }
        
        public static string LifeTime {
            get {
                return ResourceManager.GetString("LifeTime", resourceCulture);
            }
        }
        
        public static string Log_In {
            get {
                return ResourceManager.GetString("Log_In", resourceCulture);
            }
        }
        
        public static string Log_In_OffLine {
            get {
                return ResourceManager.GetString("Log_In_OffLine", resourceCulture);
            }
        }
        
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        public static string LoginGroup {
            get {
                return ResourceManager.GetString("LoginGroup", resourceCulture);
            }
        }
        
        public static string MsgActualVersion {
            get {
                return ResourceManager.GetString("MsgActualVersion", resourceCulture);
            }
        }
        
        public static string MsgErrorStartUrl {
            get {
                return ResourceManager.GetString("MsgErrorStartUrl", resourceCulture);
            }
        }
        
        public static string MsgForgot {
            get {
                return ResourceManager.GetString("MsgForgot", resourceCulture);
            }
        }
        
        public static string MsgForgotBody {
            get {
                return ResourceManager.GetString("MsgForgotBody", resourceCulture);
            }
        }
        
        public static string MsgForgotTitle {
            get {
                return ResourceManager.GetString("MsgForgotTitle", resourceCulture);
            }
        }
        
        public static string MsgLoadMC {
            get {
                return ResourceManager.GetString("MsgLoadMC", resourceCulture);
            }
        }
        
        public static string MsgPayAwaitAutorization {
            get {
                return ResourceManager.GetString("MsgPayAwaitAutorization", resourceCulture);
            }
        }
        
        public static string MsgPayAwaitNewLicense {
            get {
                return ResourceManager.GetString("MsgPayAwaitNewLicense", resourceCulture);
            }
        }
        
        public static string MsgPayCancelAutorization {
            get {
                return ResourceManager.GetString("MsgPayCancelAutorization", resourceCulture);
            }
        }
        
        public static string MsgPayCancelNewLicense {
            get {
                return ResourceManager.GetString("MsgPayCancelNewLicense", resourceCulture);
            }
        }
        
        public static string MsgUnsubscribeBody {
            get {
                return ResourceManager.GetString("MsgUnsubscribeBody", resourceCulture);
            }
        }
        
        public static string MsgUnsubscribeTitle {
            get {
                return ResourceManager.GetString("MsgUnsubscribeTitle", resourceCulture);
            }
        }
        
        public static string msgWrongSymbolLogin {
            get {
                return ResourceManager.GetString("msgWrongSymbolLogin", resourceCulture);
            }
        }
        
        public static string msgWrongSymbolPassword {
            get {
                return ResourceManager.GetString("msgWrongSymbolPassword", resourceCulture);
            }
        }
        
        public static string NewLicense {
            get {
                return ResourceManager.GetString("NewLicense", resourceCulture);
            }
        }
        
        public static string NextPay {
            get {
                return ResourceManager.GetString("NextPay", resourceCulture);
            }
        }
        
        public static string NoAvaibleLicensesWithNoConnection {
            get {
                return ResourceManager.GetString("NoAvaibleLicensesWithNoConnection", resourceCulture);
            }
        }
        
        public static string NoFeatures {
            get {
                return ResourceManager.GetString("NoFeatures", resourceCulture);
            }
        }
        
        public static string NoLicenses {
            get {
                return ResourceManager.GetString("NoLicenses", resourceCulture);
            }
        }
        
        public static string NoteProxyHttpPrefix {
            get {
                return ResourceManager.GetString("NoteProxyHttpPrefix", resourceCulture);
            }
        }
        
        public static string OfflineDesc {
            get {
                return ResourceManager.GetString("OfflineDesc", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        public static string RememberMe {
            get {
                return ResourceManager.GetString("RememberMe", resourceCulture);
            }
        }
        
        public static string RememberPassword {
            get {
                return ResourceManager.GetString("RememberPassword", resourceCulture);
            }
        }
        
        public static string RememberSelectedLicense {
            get {
                return ResourceManager.GetString("RememberSelectedLicense", resourceCulture);
            }
        }
        
        public static string Sign_Up {
            get {
                return ResourceManager.GetString("Sign_Up", resourceCulture);
            }
        }
        
        public static string SignOut {
            get {
                return ResourceManager.GetString("SignOut", resourceCulture);
            }
        }
        
        public static string SupportUri {
            get {
                return ResourceManager.GetString("SupportUri", resourceCulture);
            }
        }
        
        public static string TitleLicenseManager {
            get {
                return ResourceManager.GetString("TitleLicenseManager", resourceCulture);
            }
        }
        
        public static string Unsubscribe {
            get {
                return ResourceManager.GetString("Unsubscribe", resourceCulture);
            }
        }
        
        public static string UnsubscribeFailed {
            get {
                return ResourceManager.GetString("UnsubscribeFailed", resourceCulture);
            }
        }
        
        public static string UnsubscribeSuccess {
            get {
                return ResourceManager.GetString("UnsubscribeSuccess", resourceCulture);
            }
        }
        
        public static string UpdateQuestion {
            get {
                return ResourceManager.GetString("UpdateQuestion", resourceCulture);
            }
        }
        
        public static string UriComplete {
            get {
                return ResourceManager.GetString("UriComplete", resourceCulture);
            }
        }
        
        public static string urlPurchase {
            get {
                return ResourceManager.GetString("urlPurchase", resourceCulture);
            }
        }
        
        public static string UseProxy {
            get {
                return ResourceManager.GetString("UseProxy", resourceCulture);
            }
        }
        
        public static string UseProxyAuth {
            get {
                return ResourceManager.GetString("UseProxyAuth", resourceCulture);
            }
        }
        
        public static string UserID {
            get {
                return ResourceManager.GetString("UserID", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string Volume {
            get {
                return ResourceManager.GetString("Volume", resourceCulture);
            }
        }
        
        public static string WaitingForEntry {
            get {
                return ResourceManager.GetString("WaitingForEntry", resourceCulture);
            }
        }
        
        public static string YourUserID {
            get {
                return ResourceManager.GetString("YourUserID", resourceCulture);
            }
        }
    }
}
