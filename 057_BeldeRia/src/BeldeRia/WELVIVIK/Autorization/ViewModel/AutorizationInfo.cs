/*
 * Keeps a snapshot of the nine sign-in fields. ApplyInfo copies them from an AutorizationVM, and
 * Equals compares the snapshot field by field with a view model's current values.
 */
namespace BeldeRia.WELVIVIK.Autorization.ViewModel
{
	/// <summary>
	/// The sign-in fields as they were last loaded from or applied to the licence-server client;
	/// Equals tells whether a view model still shows them unchanged.
	/// </summary>
	public class AutorizationInfo
	{
		/// <summary>
		/// The strings start empty, so before the first ApplyInfo a view model holding null strings
		/// does not match, because string.Equals of "" and null is false.
		/// </summary>
		private string _login = "";
		private string _password = "";
		private bool _rememberPassword;
		private string _proxyHost = "";
		private int? _proxyPort;
		private string _proxyLogin = "";
		private string _proxyPassword = "";
		private bool _isUseProxy;
		private bool _isUseProxyAuth;

		public void ApplyInfo(AutorizationVM vm)
		{
			_login = vm.Login;
			_password = vm.Password;
			_rememberPassword = vm.RememberPassword;
			_proxyHost = vm.ProxyHost;
			_proxyPort = vm.ProxyPort;
			_proxyLogin = vm.ProxyLogin;
			_proxyPassword = vm.ProxyPassword;
			_isUseProxy = vm.IsUseProxy;
			_isUseProxyAuth = vm.IsUseProxyAuth;
		}

		public override bool Equals(object obj)
		{
			var vm = obj as AutorizationVM;
			// Any other object, another AutorizationInfo included, falls back to reference
			// equality.
			if (vm == null)
				return base.Equals(obj);
			return string.Equals(_login, vm.Login) && string.Equals(_password, vm.Password)
				&& _rememberPassword == vm.RememberPassword && string.Equals(_proxyHost, vm.ProxyHost)
				&& _proxyPort == vm.ProxyPort && string.Equals(_proxyLogin, vm.ProxyLogin)
				&& string.Equals(_proxyPassword, vm.ProxyPassword) && _isUseProxy == vm.IsUseProxy
				&& _isUseProxyAuth == vm.IsUseProxyAuth;
		}

		public override int GetHashCode()
		{
			// Only the login feeds the hash, with null taken as empty.
			return (_login ?? "").GetHashCode();
		}
	}
}
