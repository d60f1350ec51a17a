/*
 * About-box view model that formats the product name and version from ProductPathInfo. It shows
 * the login and machine id from an IAUManager when one is given, and TEST otherwise. It offers
 * commands to close the dialog and to copy these details to the clipboard and then close. Dispose
 * releases the manager.
 */
using BeldeRia.Properties;
using torlelio.interop;
using ProductPathInfo;
using BrineLia;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace BeldeRia.WELVIVIK.About.ViewModel
{
    public class AboutVM : BaseViewModel
    {
        private IAUManager _auManager;

        public string ProductDescription
        {
            get
            {
                // Version parts are read by position: "12.1.3456.7" gives the name, the Version
                // resource, 12.1, the revision text for 7 wrapped in spaces if not blank, then the
                // Build resource and 3456 in parentheses. With only "12" it shows 12 and build 0,
                // and an unparsable fourth part leaves the revision number 0.
                string[] ver = ProductPathInfo.ProductPathInfo.ProductVersion.Split('.');
                int rev = 0;
                if (ver.Length >= 4)
                {
                    int.TryParse(ver[3], out rev);
                }
                string productRevision = ProductPathInfo.ProductPathInfo.GetProductRevision(rev);

                return $"{ProductPathInfo.ProductPathInfo.ProductName} {WELVIVIKResource.Version} {String.Join(".", (ver.Length > 1 ? ver.Take(2) : ver))}{(String.IsNullOrWhiteSpace(productRevision) ? "" : $" {productRevision} ")}({WELVIVIKResource.Build} {(ver.Length > 2 ? ver[2] : "0")})";
            }
        }

        private string _login = "";
        public string Login
        {
            get { return _login; }
            set { _login = value; OnPropertyChanged(() => Login); }
        }

        private string _machineId = "";
        public string MachineId
        {
            get { return _machineId; }
            set { _machineId = value; OnPropertyChanged(() => MachineId); }
        }

        public string Copyright
        {
            get
            {
                return $"{ProductPathInfo.ProductPathInfo.ProductCopyright}";
            }
        }

        public Action<Window, bool> DialogResultExt { get; private set; }

        /// <summary>
        /// Case-insensitive test for ".net" anywhere in the product name.
        /// </summary>
        public bool IsProductNET { get { return ProductPathInfo.ProductPathInfo.ProductName.ToLowerInvariant().Contains(".net"); } }

        public AboutVM() : this(null) { }

        public AboutVM(IAUManager auManager) : base(null)
        {
            _auManager = auManager;

            // Without a manager, as from the parameterless constructor, both fields show TEST.
            if (_auManager != null)
            {
                Login = _auManager.AULogon.UserName;
                MachineId = _auManager.MachineId.ToString();
            }
            else
            {
                Login = "TEST";
                MachineId = "TEST";
            }
        }

        public ICommand DialogCancelCommand
        {
            get
            {
                return new BaseCommand(o =>
                {
                    var window = o as Window;
                    if (window != null)
                    {
                        // With no callback set the window closes itself; otherwise the callback
                        // gets the window and false.
                        if (DialogResultExt == null)
                            window.Close();
                        else
                            DialogResultExt(window, false);
                    }
                });
            }
        }


        public ICommand CopyCommand
        {
            get
            {
                return new BaseCommand(o =>
                {
                    string text = $"{WELVIVIKResource.Version}: {ProductDescription} {WELVIVIKResource.LoginGroup} {Login} {WELVIVIKResource.UserID} {MachineId}";

                    ClipboardUtils.SetTextToClipboard(text);
                    // Closes the dialog, using the same parameter, after copying.
                    DialogCancelCommand.Execute(o);
                });
            }
        }

        public override void Dispose()
        {
            COMUtils.ReleaseComRef(_auManager);
            _auManager = null;
        }
    }
}
