/*
 * This is the view model behind the sign-in dialog. It holds the logon and proxy fields, loads
 * them from a `torlelio` logon manager (`_auManager`) and writes them back to it. Setters filter
 * or cap their input, then raise change notifications for the derived flags that drive button
 * visibility and enablement. DialogOKCommand applies the fields, calls Logon and polls Wait on a
 * background Task, using syncContext.Send for UI work; the final status decides whether to close,
 * ask about an update, open license windows or show a warning. `_isJobOKCommand`, guarded by
 * synkCommands, marks a running OK job, and Cancel clears it to stop that job. NewUserCommand
 * registers an account and retries logon every ten seconds until the account becomes usable or
 * new-user mode ends.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using BeldeRia.Helper;
using BeldeRia.WELVIVIK.Autorization.View;
using BeldeRia.WELVIVIK.Autorization.ViewElements;
using BeldeRia.WELVIVIK.Helpers;
using BeldeRia.WELVIVIK.LicenseManager.View;
using BeldeRia.WELVIVIK.LicenseManager.ViewModel;
using BeldeRia.Properties;
using WPFControls;
using ProductPathInfo;
using BrineLia;

namespace BeldeRia.WELVIVIK.Autorization.ViewModel
{
	/// <summary>
	/// Constructed with an optional close callback, a manager and two mode flags; all commands go
	/// through the manager when one is supplied, and otherwise they only close the window or switch
	/// UI state.
	/// </summary>
	public class AutorizationVM : BaseViewModel
	{
		public string Login
		{
			get { return _login; }
			set
			{
				// Accepts up to 64 letters, digits, underscores, spaces, hyphens, dots, at signs
				// or apostrophes. If the input fails, the disallowed characters are stripped and
				// the rest is cut to 64, so "ab#c" is stored as "abc" and the warning flag is set.
				// A null value makes Regex.Match throw.
				var regex = new Regex("^[a-z0-9_ \\-.@']{0,64}$", RegexOptions.IgnoreCase);
				var match = regex.Match(value);
				if (!string.IsNullOrEmpty(value) && !match.Success)
				{
					var newValue = Regex.Replace(value, "[^a-z0-9_ \\-.@']", "", RegexOptions.IgnoreCase);
					if (newValue.Length > 64)
						newValue = newValue.Substring(0, 64);
					_login = newValue;
					IsSetWrongSymbolLogin = true;
				}
				else
				{
					_login = value;
					IsSetWrongSymbolLogin = false;
				}


				// These derived properties all read Login, so each edit has to refresh them for
				// the bound buttons to update.
				OnPropertyChanged(() => Login);
				OnPropertyChanged(() => IsViewOffLine);
				OnPropertyChanged(() => IsOkEnabled);
				OnPropertyChanged(() => IsViewSignUp);
				OnPropertyChanged(() => IsViewSignUpAsHyper);
			}
		}

		/// <summary>
		/// The sign-up button shows only in start mode, for an unauthorized user who is not
		/// waiting, when both fields are blank and Utils reports a new user and license.
		/// </summary>
		public bool IsViewSignUp
		{
			get
			{
				return IsStartMC && !IsUserAutorized && !IsWait
                    && string.IsNullOrWhiteSpace(Login) && string.IsNullOrWhiteSpace(Password) && IsNewUserAndLicense;
			}
		}

		/// <summary>
		/// The hyperlink form is the counterpart of IsViewSignUp: it applies when at least one of
		/// Login or Password holds text, so the same conditions never show both.
		/// </summary>
		public bool IsViewSignUpAsHyper
		{
			get
			{
				if (IsStartMC && !IsUserAutorized)
				{
					if (!string.IsNullOrWhiteSpace(Login) || !string.IsNullOrWhiteSpace(Password))
						return IsNewUserAndLicense;
					return false;
				}
				return false;
			}
		}

		public bool IsSetWrongSymbolLogin
		{
			get { return _isSetWrongSymbolLogin; }
			set { _isSetWrongSymbolLogin = value; OnPropertyChanged(() => IsSetWrongSymbolLogin); }
		}

		public string Password
		{
			get { return _password; }
			set
			{
				// Same filtering as Login, with a different character set and a 32-character cap;
				// a null value throws here too.
				var regex = new Regex("^[a-z0-9!@#$%^&*\\(\\)\\-_+=.]{0,32}$", RegexOptions.IgnoreCase);
				var match = regex.Match(value);
				if (!string.IsNullOrEmpty(value) && !match.Success)
				{
					var newValue = Regex.Replace(value, "[^a-z0-9!@#$%^&*\\(\\)\\-_+=.]", "", RegexOptions.IgnoreCase);
					if (newValue.Length > 32)
						newValue = newValue.Substring(0, 32);
					_password = newValue;
					IsSetWrongSymbolPassword = true;
				}
				else
				{
					_password = value;
					IsSetWrongSymbolPassword = false;
				}

				OnPropertyChanged(() => Password);
				OnPropertyChanged(() => IsViewOffLine);
				OnPropertyChanged(() => IsOkEnabled);
				OnPropertyChanged(() => IsViewSignUp);
				OnPropertyChanged(() => IsViewSignUpAsHyper);
			}
		}

		public bool IsSetWrongSymbolPassword
		{
			get { return _isSetWrongSymbolPassword; }
			set { _isSetWrongSymbolPassword = value; OnPropertyChanged(() => IsSetWrongSymbolPassword); }
		}

		public bool RememberPassword
		{
			get { return _rememberPassword; }
			set { _rememberPassword = value; OnPropertyChanged(() => RememberPassword); OnPropertyChanged(() => IsViewOffLine); }
		}

		public string ProxyHost
		{
			get { return _proxyHost; }
			set
			{
				// The value is cut to 32 characters before CR and LF are removed, so the stored
				// text can end up shorter than 32. A null value throws on Length.
				if (value.Length > 32)
					_proxyHost = value.Substring(0, 32).Replace("\r", "").Replace("\n", "");
				else
					_proxyHost = value.Replace("\r", "").Replace("\n", "");

				OnPropertyChanged(() => ProxyHost);
				OnPropertyChanged(() => IsViewOffLine);
				OnPropertyChanged(() => IsOkEnabled);
			}
		}

		/// <summary>
		/// A null port is never written to the manager: ApplyAULogon sends the port only when it
		/// has a value.
		/// </summary>
		public Int32? ProxyPort
		{
			get { return _proxyPort; }
			set
			{
				_proxyPort = value;
				OnPropertyChanged(() => ProxyPort);
				OnPropertyChanged(() => IsViewOffLine);
			}
		}

		public string ProxyLogin
		{
			get { return _proxyLogin; }
			set
			{
				if (value.Length > 32)
					_proxyLogin = value.Substring(0, 32).Replace("\r", "").Replace("\n", "");
				else
					_proxyLogin = value.Replace("\r", "").Replace("\n", "");
				
				OnPropertyChanged(() => ProxyLogin);
				OnPropertyChanged(() => IsViewOffLine);
				OnPropertyChanged(() => IsOkEnabled);
			}
		}

		public string ProxyPassword
		{
			get { return _proxyPassword; }
			set
			{
				if (value.Length > 32)
					_proxyPassword = value.Substring(0, 32).Replace("\r", "").Replace("\n", "");
				else
					_proxyPassword = value.Replace("\r", "").Replace("\n", "");

				OnPropertyChanged(() => ProxyPassword);
				OnPropertyChanged(() => IsViewOffLine);
				OnPropertyChanged(() => IsOkEnabled);
			}
		}

		public bool IsWait
		{
			get { return _isWait; }
			// Setting this also refreshes IsOkEnabled and IsViewSignUp, which both depend on it,
			// so the buttons lock while a logon job runs.
			private set { _isWait = value; OnPropertyChanged(() => IsWait); OnPropertyChanged(() => IsOkEnabled); OnPropertyChanged(() => IsViewSignUp); }
		}

		public bool IsOkEnabled
		{
			// This reduces to not waiting and either offline mode or both Login and Password
			// non-blank.
			get { return !IsWait && ((!IsViewOffLine && !string.IsNullOrWhiteSpace(Login) && !string.IsNullOrWhiteSpace(Password)) || IsViewOffLine); }
		}

		public bool IsNewUser
		{
			get { return _isNewUser; }
			// Leaving new-user mode clears NewUserUri; Title and IsViewTitle depend on this flag,
			// so both are refreshed.
			set
			{
				_isNewUser = value;
				if (!value) NewUserUri = "";
				OnPropertyChanged(() => IsNewUser);
				OnPropertyChanged(() => Title);
				OnPropertyChanged(() => IsViewTitle);
			}
		}

		public string NewUserUri
		{
			get { return _newUserUri; }
			set { _newUserUri = value; OnPropertyChanged(() => NewUserUri); }
		}

		public bool IsUserAutorized
		{
			get { return _isUserAutorized; }
			set { _isUserAutorized = value; OnPropertyChanged(() => IsUserAutorized); }
		}

		public Action<Window, bool> DialogResultExt { get; private set; }

		/// <summary>
		/// Case-insensitive substring test for ".net" on the product name.
		/// </summary>
		public bool IsProductNET { get { return ProductPathInfo.ProductPathInfo.ProductName.ToLowerInvariant().Contains(".net"); } }

		public bool IsUseProxy
		{
			get { return _isUseProxy; }
			set { _isUseProxy = value; OnPropertyChanged(() => IsUseProxy); OnPropertyChanged(() => IsViewOffLine); }
		}

		public bool IsUseProxyAuth
		{
			get { return _isUseProxyAuth; }
			set { _isUseProxyAuth = value; OnPropertyChanged(() => IsUseProxyAuth); OnPropertyChanged(() => IsViewOffLine);}
		}

		public string Title
		{
			// In new-user mode the product name is placed into the license-manager title resource.
			get { return !IsNewUser ? ProductPathInfo.ProductPathInfo.ProductName : string.Format(WELVIVIKResource.TitleLicenseManager, ProductPathInfo.ProductPathInfo.ProductName); }
		}

		public bool IsViewTitle
		{
			get { return IsNewUser; }
		}

		public bool IsApplyProxyStart
		{
			get { return _isApplyProxyStart; }
			set { _isApplyProxyStart = value; OnPropertyChanged(() => IsApplyProxyStart); }
		}

		public torlelio.interop.EAUWaitStatus JobStatus
		{
			get { return _jobStatus; }
			set { _jobStatus = value; OnPropertyChanged(() => JobStatus); OnPropertyChanged(() => IsViewOffLine); }
		}

	    public bool IsViewOffLine
	    {
	        // True only in start mode, when Login still equals the name loaded from the manager,
	        // the last job ended with ConnectionError, and the snapshot in `_lastAUInfo` compares
	        // equal to this view model. That lets OK close the dialog without contacting the
	        // server, and it explains why so many setters refresh this property.
	        get { return IsStartMC && string.Equals(_initLogin, Login) && JobStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_ConnectionError && _lastAUInfo.Equals(this); }
	    }

		public bool IsStartMC
		{
			get { return _isStartMC; }
		}

		public bool IsStartLogin
		{
			// Requires a remembered, fully filled-in login outside offline mode.
			get { return !IsViewOffLine && IsStartMC && !string.IsNullOrWhiteSpace(Login) && !string.IsNullOrWhiteSpace(Password) && RememberPassword; }
		}

		public bool IsNewUserAndLicense
		{
			get { return Utils.IsNewUserAndLicense(); }
		}

		#region bool IsForgoted - property
		public bool IsForgoted
		{
			get { return _isForgoted; }
			set { _isForgoted = value; OnPropertyChanged( () => IsForgoted ); }
		}
		#endregion

		#region string MachineID - property
		public string MachineID
		{
			get { return _machineID; }
			set { _machineID = value; OnPropertyChanged( () => MachineID ); }
		}
		#endregion

		#region bool IsDefFocusLogIn - property
		/// <summary>
		/// Starts true, so the login field takes default focus.
		/// </summary>
		private bool _isDefFocusLogIn = true;
		public bool IsDefFocusLogIn
		{
			get { return _isDefFocusLogIn; }
			set { _isDefFocusLogIn = value; OnPropertyChanged( () => IsDefFocusLogIn ); }
		}
		#endregion

		/// <summary>
		/// A snapshot of the field values, refreshed at the end of InitAULogon and ApplyAULogon,
		/// that IsViewOffLine compares against.
		/// </summary>
		private AutorizationInfo _lastAUInfo = new AutorizationInfo();
		/// <summary>
		/// The raw user name read from the manager, used by the offline check and to decide whether
		/// RememberLicense survives ApplyAULogon.
		/// </summary>
		private string _initLogin = "";
		private string _login = "";
		private string _password = "";

		private string _proxyHost = "";
		private string _proxyLogin = "";
		private string _proxyPassword = "";

		/// <summary>
		/// The credentials saved before new-user registration, restored when the new-user flow is
		/// cancelled or the new account is disabled.
		/// </summary>
		private string _oldNewUserLogin = "";
		private string _oldNewUserPassword = "";
		private string _newUserUri = "";
		/// <summary>
		/// Guards `_isJobOKCommand`, which the UI thread and the background polling task both read
		/// and write.
		/// </summary>
		private object synkCommands = new object();
		/// <summary>
		/// When false, the next OK run skips ApplyAULogon and Logon and only polls Wait, then
		/// resets itself to true.
		/// </summary>
		private bool _isLogon = true;
		private torlelio.interop.IAUManager _auManager;
		private bool _isSetWrongSymbolLogin;
		private bool _isSetWrongSymbolPassword;
		private bool _initRememberLicense;
		private bool _rememberPassword;
		private int? _proxyPort;
		private bool _isWait;
		private bool _isNewUser;
		private bool _oldNewUserRemember;
		private bool _isUserAutorized;
		/// <summary>
		/// True while an OK polling task is active; clearing it makes the task read UnknownError,
		/// end its loop and skip every later dialog.
		/// </summary>
		private bool _isJobOKCommand;
		/// <summary>
		/// Set while the license manager window is open, so the commands ignore input until it
		/// closes.
		/// </summary>
		private bool _isLockCommand;
		private bool _isUseProxy;
		private bool _isUseProxyAuth;
		/// <summary>
		/// The flag passed to the next Logon call in DialogOKCommand; it is reset to Logon after
		/// each use, and the update and license-exceeded prompts set it to Update or Throw.
		/// </summary>
		private torlelio.interop.EAULogonFlag _flagLogon = torlelio.interop.EAULogonFlag.AULogonFlag_Logon;
		private bool _isApplyProxyStart;
		private torlelio.interop.EAUWaitStatus _jobStatus;
		private bool _isForgoted;

		/// <summary>
		/// No manager, no proxy applied at start, start mode on.
		/// </summary>
		public AutorizationVM()
			: this(null, false, true)
		{
		}


		public AutorizationVM(torlelio.interop.IAUManager auManager, bool isApplyProxyStart, bool isStartMC)
			: this(null, auManager, isApplyProxyStart, isStartMC)
		{
		}

		public AutorizationVM(Action<Window, bool> dialogResultExt, torlelio.interop.IAUManager auManager, bool isApplyProxyStart, bool isStartMC)
            : base((Window)null)
		{
			// These fields are assigned before SetAUManager, which loads the fields from the
			// manager and so raises notifications that read them.
			_isStartMC = isStartMC;
			IsApplyProxyStart = isApplyProxyStart;
			DialogResultExt = dialogResultExt;
			SetAUManager(auManager);
		}

		/// <summary>
		/// Releases the previous COM reference before replacing it, then reloads every field.
		/// Passing null keeps the current values but still refreshes the snapshot.
		/// </summary>
		public void SetAUManager(torlelio.interop.IAUManager auManager)
		{
			if (_auManager != null)
			{
				COMUtils.ReleaseComRef(_auManager);
				_auManager = null;
			}
			_auManager = auManager;
			InitAULogon();
		}

		private bool _isStartMC = true;
		/// <summary>
		/// Default shown when no manager supplies an ID.
		/// </summary>
		private string _machineID = "123456789";

		private void InitAULogon()
		{
		    if (_auManager != null)
            {
                MachineID = _auManager.MachineId.ToString();
                // Login goes through its filtering setter while `_initLogin` keeps the raw name,
                // so a name that filtering changes never matches in IsViewOffLine.
                Login = _initLogin = _auManager.AULogon.UserName;
                Password = _auManager.AULogon.Password;
                ProxyHost = _auManager.AULogon.ProxyHost;
                // A port of zero or less leaves ProxyPort as it was (null by default).
                if(_auManager.AULogon.ProxyPort > 0)
                {
                    ProxyPort = _auManager.AULogon.ProxyPort;
                }
                ProxyLogin = _auManager.AULogon.ProxyUserName;
                ProxyPassword = _auManager.AULogon.ProxyPassword;
                RememberPassword = _auManager.AULogon.RememberPassword;
                IsUseProxy = _auManager.AULogon.UseProxy;
                IsUseProxyAuth = _auManager.AULogon.UseProxyAuth;
                // Wait is called synchronously here. The value is written to the field, so no
                // JobStatus notification is raised. Success or RegOK counts as already authorized.
                _jobStatus = (torlelio.interop.EAUWaitStatus)_auManager.AULogon.Wait();
                IsUserAutorized = _jobStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_Success || _jobStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_RegOK;
                _initRememberLicense = _auManager.AULicenses.RememberLicense;
            }
			// The snapshot is taken even without a manager, so IsViewOffLine compares against the
			// defaults.
			_lastAUInfo.ApplyInfo(this);
		}

		private void ApplyAULogon()
		{
		    if (_auManager != null)
            {
                // The chained assignment also writes the space-trimmed name back into Login, so
                // the view shows what was sent.
                var userName =
                    Login = Login.Trim(' ');

                _auManager.AULogon.UserName = userName;
                _auManager.AULogon.Password = Password;
                _auManager.AULogon.ProxyHost = ProxyHost.Trim(' ');
                if (ProxyPort.HasValue)
                    _auManager.AULogon.ProxyPort = ProxyPort.Value;
                _auManager.AULogon.ProxyUserName = ProxyLogin.Trim(' ');
                _auManager.AULogon.ProxyPassword = ProxyPassword.Trim(' ');
                _auManager.AULogon.RememberPassword = RememberPassword;
                _auManager.AULogon.UseProxy = IsUseProxy;
                _auManager.AULogon.UseProxyAuth = IsUseProxyAuth;
                // The remembered license is kept only if the user name is unchanged. For example,
                // loading "a" and submitting "b" sends false.
                _auManager.AULicenses.RememberLicense = string.Equals(userName, _initLogin) ? _initRememberLicense : false;
            }
			_lastAUInfo.ApplyInfo(this);
		}

		/// <summary>
		/// Pending and UpdateSuccess mean the job is still running; every other status ends a
		/// polling loop.
		/// </summary>
		public bool IsAwaitStatus(torlelio.interop.EAUWaitStatus status)
		{
            return status == torlelio.interop.EAUWaitStatus.AUWaitStatus_Pending ||
				   status == torlelio.interop.EAUWaitStatus.AUWaitStatus_UpdateSuccess;
		}


		public ICommand DialogCancelCommand
		{
			get
			{
				return new BaseCommand(x =>
				{
					// Ignored while the license window holds the lock, or while a wait is in
					// progress that is not an OK job; during an OK job Cancel is allowed and
					// aborts it.
					if (_isLockCommand || (IsWait && !_isJobOKCommand)) return;
					var window = x as Window;
					if (window != null)
					{
						// After confirmation, this restores the pre-registration credentials and
						// leaves new-user mode, which also ends the NewUserCommand polling loop.
						// It then logs on again with the old credentials.
						if (IsNewUser)
						{
							var result = MessageBox.Show(window, String.Format(WELVIVIKResource.MsgPayCancelAutorization, ProductPathInfo.ProductPathInfo.ProductName), ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
							if (result == MessageBoxResult.Yes)
							{
							    Login = _oldNewUserLogin;
							    Password = _oldNewUserPassword;
							    RememberPassword = _oldNewUserRemember;
							    IsNewUser = false;
							    if (_auManager != null)
							    {
							        ApplyAULogon();
							        _auManager.AULogon.Logon((int) torlelio.interop.EAULogonFlag.AULogonFlag_Logon);
							    }
							}
						}
						else
						{
							// If an OK job is running, Cancel only clears its flag so the task
							// stops, and the window stays open; otherwise the window is closed
							// with a false result.
							bool isReturn = true;
                            lock (synkCommands)
							{
								isReturn = !_isJobOKCommand;
								_isJobOKCommand = false;
							}
						    if (isReturn)
						    {
						        if (DialogResultExt != null)
						            DialogResultExt(window, false);
                                else
						            window.Close();
						    }
						}
					}
				});
			}
		}

		public ICommand DialogOKCommand
		{
			get
			{
				return new BaseCommand(x =>
				{
					// Re-entrancy guard: a running job, a wait, new-user mode or the license lock
					// blocks OK.
					bool isReturn = false;
                    lock (synkCommands)
					{
						isReturn = _isJobOKCommand || IsWait || IsNewUser || _isLockCommand;
					}
					if (isReturn) return;
					var wnd = x as Window;
					if (wnd == null) return;

					Action action = null;

					// In offline mode the dialog succeeds at once without contacting the manager;
					// this sets DialogResult directly even when DialogResultExt is set.
					if (IsViewOffLine)
					{
						wnd.DialogResult = true;
						return;
					}
					bool isLogonCalled = false;

					if (_auManager != null)
					{
                        lock (synkCommands)
					    {
					        _isJobOKCommand = true;
					    }

					    // A normal run submits the fields and starts Logon with the pending flag;
					    // a run queued after the license manager only polls.
					    if (_isLogon)
					    {
					        ApplyAULogon();
					        _auManager.AULogon.Logon((int) _flagLogon);
					        isLogonCalled = true;
					        _flagLogon = torlelio.interop.EAULogonFlag.AULogonFlag_Logon;
					    }
					    else
					        _isLogon = true;

						// IsWait disables OK until the poll loop sees a final status.
						IsWait = true;

                        if (action == null)
						action = () =>
							{
                                // The loop polls every 500 ms. The Wait call runs on the UI thread
                                // through Send and only while the job flag is set; once Cancel
                                // clears the flag, UnknownError ends the loop.
                                var waitStatus = torlelio.interop.EAUWaitStatus.AUWaitStatus_Pending;
								var waitStatusHelp = torlelio.interop.EAUWaitStatus.AUWaitStatus_Pending;
								bool isStartPayLicense = false;
								while (IsAwaitStatus(waitStatus))
								{
									System.Threading.Thread.Sleep(500);

									syncContext.Send(obj =>
									{
                                        lock (synkCommands)
									    {
									        if (_isJobOKCommand)
									            waitStatus = (torlelio.interop.EAUWaitStatus) _auManager.AULogon.Wait();
									        else
                                                waitStatus = torlelio.interop.EAUWaitStatus.AUWaitStatus_UnknownError;
									        if (!IsAwaitStatus(waitStatus))
											    IsWait = false;
									    }
									}, null);
								}

								// Setting JobStatus refreshes IsViewOffLine, which the check below
								// reads.
								JobStatus = waitStatus;
							    lock (synkCommands)
							    {
							        // A cancelled job stops silently. A connection error with
							        // unchanged data switches to offline mode and stops, so the
							        // next OK can close offline.
							        if(!_isJobOKCommand) return;
							        if (IsViewOffLine)
							        {
							            _isJobOKCommand = false;
							            return;
							        }
                                }
								// On success the window closes with a true result, through
								// DialogResultExt if one is set.
								if (waitStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_Success)
								{
									syncContext.Send(obj =>
									{
									    if (DialogResultExt == null)
									    {
									        lock (synkCommands)
									        {
									            if (_isJobOKCommand)
									            {
									                wnd.DialogResult = true;
									                _isJobOKCommand = false;
									            }
									        }
									    }
									    else
									        DialogResultExt(wnd, true);
									}, null);

								    lock (synkCommands)
								    {
								        _isJobOKCommand = false;
								    }
								    return;
								}
								// The Update prompt: Yes re-runs OK with the Update logon flag,
								// and No ends the job. isReturn is the outer command's variable,
								// shared by this lambda.
								if (waitStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_Update)
								{
								    isReturn = false;
									syncContext.Send(obj =>
									{
									    bool isReturnLocal = true;
									    lock (synkCommands)
									    {
									        isReturnLocal = _isJobOKCommand;
									    }
									    if (isReturnLocal)
									    {
									        var result = MessageBox.Show(wnd, WELVIVIKResource.UpdateQuestion, ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
									        if (result == MessageBoxResult.Yes)
									        {
									            isReturn = true;
									            _flagLogon = torlelio.interop.EAULogonFlag.AULogonFlag_Update;
									            lock (synkCommands)
									            {
									                _isJobOKCommand = false;
									            }
									            DialogOKCommand.Execute(x);
									        }
									        else
									        {
									            isReturn = true;
									            lock (synkCommands)
									            {
									                _isJobOKCommand = false;
									            }
									        }
									    }
									}, null);
								    if (isReturn) return;
								}
								// LicExceededView decides the next step: Terminate re-runs OK with
								// the Throw flag; either license-manager choice rewrites the
								// status to AmbiguousLicense so the next block opens the license
								// manager, and remembers LicExceeded in waitStatusHelp; anything
								// else cancels.
								if (waitStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_LicExceeded)
								{
								    isReturn = false;
									syncContext.Send(obj =>
									{
									    bool isReturnLocal = true;
									    lock (synkCommands)
									    {
									        isReturnLocal = _isJobOKCommand;
									    }
									    if (isReturnLocal)
									    {
									        var view = new LicExceededView(wnd, IsStartMC);
									        view.ShowDialog();
									        switch (view.ExitResult)
									        {
									            case ExitResultType.Terminate:
									                isReturn = true;
									                _flagLogon = torlelio.interop.EAULogonFlag.AULogonFlag_Throw;
									                lock (synkCommands)
									                {
									                    _isJobOKCommand = false;
									                }
									                DialogOKCommand.Execute(x);
									                break;
									            case ExitResultType.LicenseManager:
									            case ExitResultType.LicenseManagerPay:
									                waitStatusHelp = waitStatus;
									                waitStatus = torlelio.interop.EAUWaitStatus.AUWaitStatus_AmbiguousLicense;
									                isStartPayLicense = view.ExitResult == ExitResultType.LicenseManagerPay;
									                break;
									            default:
									                isReturn = true;
									                DialogCancelCommand.Execute(x);
									                break;
									        }
                                        }
									}, null);
								    if (isReturn) return;
								}

								// Opens the license manager modally, owned by this window through
								// its handle, for ambiguous, missing or expired licenses.
								if (waitStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_AmbiguousLicense ||
									waitStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_NoLicenses ||
									waitStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_LicExpired)
								{
								    isReturn = false;
									syncContext.Send(obj =>
									{
									    bool isReturnLocal = true;
									    lock (synkCommands)
									    {
									        isReturnLocal = _isJobOKCommand;
									    }
									    if (isReturnLocal)
									    {
									        var helpLic = new WindowInteropHelper(wnd);

									        var activeKey = _auManager.AULicenses.ActiveLicenseCode;
											// Sets the command lock before the modal window opens
											// and clears it after the window closes, so clicks on
											// this dialog are ignored meanwhile.
											_isLockCommand = true; 

											// The callback closes the license manager with true
											// only if r is true and at least one license is both
											// active and selected.
											var licManagerVM = new LicenseManagerVM(
												(wndRes, r) => wndRes.DialogResult = r && ((LicenseManagerVM)(wndRes.DataContext)).Licenses != null &&
																						((LicenseManagerVM)(wndRes.DataContext)).Licenses.Any(l => l.IsActive && l.IsSelected),
												_auManager, false, isLogonCalled, true) { AsManager = !IsStartMC, IsSuccessPayOut = IsStartMC, IsAwaitAutorization = true, IsLockCommands = true, IsStartAutoPayLicense = isStartPayLicense };

									        var result = new LicenseManagerView(helpLic.Handle.ToInt64()) { DataContext = licManagerVM }.ShowDialog();
											licManagerVM.Dispose(false);


											_isLockCommand = false; 

											isReturn = true;

											// An accepted license manager, or any path that
											// started from LicExceeded, re-runs OK with `_isLogon`
											// false, so it polls without another Logon. Otherwise
											// the dialog cancels.
											if (result == true || waitStatusHelp == torlelio.interop.EAUWaitStatus.AUWaitStatus_LicExceeded)
											{
												_isLogon = false;

                                                lock (synkCommands)
											    {
											        _isJobOKCommand = false;
											    }
											    DialogOKCommand.Execute(x);
											}
											else
												DialogCancelCommand.Execute(x);
										}
									}, null);
								    if (isReturn) return;
								}

								// Any other final status shows a warning built from the status's
								// message and optional extra view, unless the job was cancelled.
								syncContext.Send(obj =>
								{
								    bool isReturnLocal = true;
								    lock (synkCommands)
								    {
								        isReturnLocal = _isJobOKCommand;
								    }
								    if (!isReturnLocal) return;
								    var viewElement = waitStatus.ToView();
									CustomMessageBox.Show(waitStatus.ToViewMessage(),ProductPathInfo.ProductPathInfo.ProductName, CustomMessageBoxButtons.OK, CustomMessageBoxImage.Warning, CustomMessageBoxResult.OK, wnd, customViewPosition: viewElement != null ? CustomMessageBoxCustomViewPosition.BottomInScroll : CustomMessageBoxCustomViewPosition.None, customView: viewElement);
								}, null);
							    lock (synkCommands)
							    {
							        _isJobOKCommand = false;
							    }
							};

						// The command returns at once; the task does the waiting and reports back
						// through syncContext.
						var task = new Task(action);
					    task.Start();
					}
					else
					{
						// Without a manager, OK simply closes the dialog with success.
						if (DialogResultExt != null)
							DialogResultExt(wnd, true);
						else
							wnd.DialogResult = true;
					}

				});
			}
		}

		public ICommand NewUserCommand
		{
			get
			{
				return new BaseCommand(x =>
				{
					if (IsWait || _isLockCommand) return;
					var wnd = x as Window;
					if (wnd == null) return;

				    if (_auManager != null)
				    {
				        Action action = null;

				        // A handler is added on every run; closing the window leaves new-user
				        // mode, which ends the background retry loop.
				        wnd.Closing += (s, a) => { IsNewUser = false; };
				        ApplyAULogon();
				        string userName = "";
				        string newPass = "";
				        bool isWithTrial = false;
                        var waitStatus = torlelio.interop.EAUWaitStatus.AUWaitStatus_Pending;
				        try
				        {
							// RegNew runs synchronously. It counts as RegOK only if both the name
							// and the password come back non-blank. An exception leaves the status
							// Pending, so the finally block polls Wait every 200 ms.
							_auManager.AULogon.RegNew(out userName, out newPass, out isWithTrial);
                            if (!string.IsNullOrWhiteSpace(userName) && !string.IsNullOrWhiteSpace(newPass))
                                waitStatus = torlelio.interop.EAUWaitStatus.AUWaitStatus_RegOK;
				        }
				        catch (Exception) { } // no action - catch and wait
				        finally
				        {
				            while (IsAwaitStatus(waitStatus))
				            {
				                System.Threading.Thread.Sleep(200);
                                waitStatus = (torlelio.interop.EAUWaitStatus)_auManager.AULogon.Wait();
				            }
				            JobStatus = waitStatus;
				        }
				        if (waitStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_RegOK)
				        {
				            // The current credentials are saved so cancelling or a disabled
				            // account can restore them.
				            _oldNewUserLogin = Login;
				            _oldNewUserPassword = Password;
				            _oldNewUserRemember = RememberPassword;
							// The purchase URL comes from the resource, a registry value can
							// replace it, and its placeholder receives the escaped new user name.
							string url = WELVIVIKResource.urlPurchase;
                            RegHelpers.ReadRegistryString("", "LicenseUrl", ref url);

							url = string.Format(url, Uri.EscapeDataString(userName));

				            if (!isWithTrial)
				            {
				                url += "&notrial=1";
				            }

				            // The view switches to the new account, marked as remembered, and
				            // pushes it to the manager before retries begin.
				            IsNewUser = true;
				            NewUserUri = url;
				            Login = userName;
				            Password = newPass;
				            RememberPassword = true;
				            ApplyAULogon();

				            if(action==null)
				            action = () =>
				            {
				                // Every 10 s the loop calls Logon and polls Wait until the status
				                // is Success, AmbiguousLicense, Update or UserDisabled, or
				                // new-user mode ends.
				                while (IsNewUser && waitStatus != torlelio.interop.EAUWaitStatus.AUWaitStatus_Success &&
				                       waitStatus != torlelio.interop.EAUWaitStatus.AUWaitStatus_AmbiguousLicense &&
				                       waitStatus != torlelio.interop.EAUWaitStatus.AUWaitStatus_Update && waitStatus != torlelio.interop.EAUWaitStatus.AUWaitStatus_UserDisabled)
				                {
				                    System.Threading.Thread.Sleep(10000);
				                    if (!IsNewUser)
				                        break;

				                    syncContext.Send(obj => { _auManager.AULogon.Logon((int) torlelio.interop.EAULogonFlag.AULogonFlag_Logon); }, null);

				                    waitStatus = torlelio.interop.EAUWaitStatus.AUWaitStatus_Pending;
				                    while (IsAwaitStatus(waitStatus))
				                    {
				                        System.Threading.Thread.Sleep(200);
				                        syncContext.Send(obj => { waitStatus = (torlelio.interop.EAUWaitStatus) _auManager.AULogon.Wait(); }
				                            , null);
				                    }

				                    JobStatus = waitStatus;
				                }
				                if (IsNewUser)
				                {
				                    if (waitStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_Success)
				                    {
				                        syncContext.Send(obj =>
				                        {
				                            if (DialogResultExt != null)
				                                DialogResultExt(wnd, true);
				                            else
				                                wnd.DialogResult = true;
				                        }, null);
									    return;
				                    }
				                    // For a disabled new account, the old credentials come back,
				                    // logon runs with them, and a warning with the
				                    // disabled-account control is shown.
				                    if (waitStatus == torlelio.interop.EAUWaitStatus.AUWaitStatus_UserDisabled)
				                    {
				                        Login = _oldNewUserLogin;
				                        Password = _oldNewUserPassword;
				                        RememberPassword = _oldNewUserRemember;
				                        IsNewUser = false;
				                        syncContext.Send(obj =>
				                        {
				                            if (_auManager != null)
				                            {
				                                ApplyAULogon();
				                                _auManager.AULogon.Logon((int) torlelio.interop.EAULogonFlag.AULogonFlag_Logon);
				                            }
				                            CustomMessageBox.Show("", ProductPathInfo.ProductPathInfo.ProductName, CustomMessageBoxButtons.OK, CustomMessageBoxImage.Warning, CustomMessageBoxResult.OK, wnd, customViewPosition: CustomMessageBoxCustomViewPosition.BottomInScroll, customView: new NewAccountDisabledControl());
				                        }, null);
				                        return;
				                    }
				                    // AmbiguousLicense and Update are passed to the OK flow with
				                    // `_isLogon` false, so it handles them without another Logon.
				                    _isLogon = false;
				                    IsNewUser = false;
				                    DialogOKCommand.Execute(x);
				                }
				            };

				            var task = new Task(action);
				            task.Start();
				            return;
				        }
				        // Registration failed or ended in a non-RegOK status, so the matching
				        // warning is shown.
				        var viewElement = waitStatus.ToView();
				        CustomMessageBox.Show(waitStatus.ToViewMessage(), ProductPathInfo.ProductPathInfo.ProductName, CustomMessageBoxButtons.OK, CustomMessageBoxImage.Warning, CustomMessageBoxResult.OK, wnd, customViewPosition: viewElement != null ? CustomMessageBoxCustomViewPosition.BottomInScroll : CustomMessageBoxCustomViewPosition.None, customView: viewElement);
				        return;
				    }

					// Without a manager, only the UI state changes: credentials are saved, a fixed
					// login is set, and the purchase URL is built from it.
					_oldNewUserLogin = Login;
					_oldNewUserPassword = Password;
					_oldNewUserRemember = RememberPassword;
					string purchaseUrl = WELVIVIKResource.urlPurchase;
                    RegHelpers.ReadRegistryString("", "LicenseUrl", ref purchaseUrl);

					Login = "MCUSER";

					NewUserUri = string.Format(purchaseUrl, Uri.EscapeDataString(Login));
					IsNewUser = true;
				});
			}
		}

		public ICommand NewUserOrCancelCommand
		{
			get
			{
				// Acts as sign-up while the sign-up button is visible, and as Cancel otherwise.
				return new BaseCommand(x =>
				{
					if (_isLockCommand) return;
					if (IsViewSignUp)
						NewUserCommand.Execute(x);
					else
						DialogCancelCommand.Execute(x);
				});
			}
		}

		public ICommand SignOutCommand
		{
			get
			{
				// Sign-out clears the password, applies the fields and logs on again through the
				// manager, then closes the dialog with a true result.
				return new BaseCommand(x =>
				{
					if (IsWait) return;
					var wnd = x as Window;
					if (wnd != null)
					{

						if (_auManager != null)
						{
							Password = "";

							ApplyAULogon();
							_auManager.AULogon.Logon((int)torlelio.interop.EAULogonFlag.AULogonFlag_Logon);

							if (DialogResultExt != null)
								DialogResultExt(wnd, true);
							else
								wnd.DialogResult = true;
						}
						else
						{
							if (DialogResultExt != null)
								DialogResultExt(wnd, true);
							else
								wnd.DialogResult = true;
						}
					}
				});
			}
		}

		public ICommand ForgotPasswordCommand
		{
			get
			{
				return new BaseCommand(x =>
				{
					if (IsWait) return;
					
					var wnd = x as Window;
					if (wnd != null)
					{
						try
						{
							// The flag is set before launching the mail client and reset if
							// ShellExecute throws; the message body includes the login when one is
							// entered.
							IsForgoted = true;
							WinApiUtils.ShellExecute( IntPtr.Zero, "open", string.Format("mailto:support@vendor.example?subject={0}&body={1}",
								Uri.EscapeDataString(WELVIVIKResource.MsgForgotTitle),
								Uri.EscapeDataString(String.Format( WELVIVIKResource.MsgForgotBody, ProductPathInfo.ProductPathInfo.ProductName) + (string.IsNullOrWhiteSpace(Login) ? "" : string.Format( ", {0} {1}", WELVIVIKResource.LoginGroup, Login)))),"", "", 4);
						}
						catch (Exception e)
						{
						    IsForgoted = false;
							Trace.TraceError(e.Message);
							MessageBox.Show(wnd, WELVIVIKResource.MsgForgot, ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
						}
					}
				});
			}
		}

		public ICommand MachineIDToClipboardCommand
		{
			get
			{
				// A blank ID is not copied.
				return new BaseCommand(x =>
				{
					if ( !String.IsNullOrWhiteSpace( MachineID ) ) 
						ClipboardUtils.SetTextToClipboard(MachineID);
				});
			}
		}

		/// <summary>
		/// Releases the manager's COM reference; later commands see a null manager.
		/// </summary>
		public override void Dispose()
		{
			COMUtils.ReleaseComRef(_auManager);
			_auManager = null;
		}
	}
}
