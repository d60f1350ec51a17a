/*
 * Represents one license row for the license manager: its product, dates, seat count, purchase id
 * and the features it covers, plus derived display strings. Most setters also raise notifications
 * for the dependent properties they affect, such as IsRenewal or NameLicenseView, so bound text
 * refreshes. The license code, purchase id, description and trial flag have private setters and
 * are fixed from outside once constructed. The parent LicenseManagerVM supplies the static
 * unsubscribe list that IsEnableRenewal checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Input;
using BrineLia;

namespace BeldeRia.WELVIVIK.LicenseManager.ViewModel
{
    public class LicenseVM : Notify
    {
        private string _productName = "";
        /// <summary>
        /// Mirrors ExpireTimeView, so a list that shows Name displays the expiry text.
        /// </summary>
        public string Name
        {
            get { return ExpireTimeView; }
        }
        public string ProductName
        {
            get
            {
                return _productName;
            }
            set
            {
                _productName = value;
                this.OnPropertyChanged(() => ProductName);
                this.OnPropertyChanged(() => IsProductNET);
                this.OnPropertyChanged(() => ProductLicense);
            }
        }
        public string ProductLicense
        {
            get
            {
                // Formats only the product name, so the result equals ProductName; LicenseCode
                // changes still notify it.
                return string.Format("{0}", ProductName);
            }
        }

        public bool IsProductNET
        {
            get
            {
                // Case-insensitive substring test: "Suite .NET" and "x.Net" both yield true.
                return ProductName.ToLowerInvariant().Contains(".net");
            }
        }
        private DateTime _activated;


        private bool _isActive;
        public DateTime Activated
        {
            get
            {
                return _activated;
            }
            set
            {
                _activated = value;
                this.OnPropertyChanged(() => Activated);
                this.OnPropertyChanged(() => IsActive);
            }
        }

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
                this.OnPropertyChanged(() => IsActive);
                this.OnPropertyChanged(() => IsRenewal);
            }
        }

        private bool _isLifeTime;
        public bool IsLifeTime
        {
            get
            {
                // An active trial hides the lifetime flag from readers, but IsRenewal reads the
                // raw field.
                return IsTrialActivate ? false : _isLifeTime;
            }
            set
            {
                _isLifeTime = value;
                this.OnPropertyChanged(() => IsLifeTime);
                this.OnPropertyChanged(() => IsRenewal);
            }
        }
        private bool _isTrialActivate;
        public bool IsTrialActivate
        {
            get
            {
                return _isTrialActivate;
            }
            private set
            {
                _isTrialActivate = value;
                this.OnPropertyChanged(() => IsTrialActivate);
            }
        }

        private bool _isRenewal = true;
        public bool IsRenewal
        {
            get
            {
                // All four conditions must hold. Example: stored flag true, not lifetime,
                // PurchaseId "A1" and active gives true. A blank or whitespace PurchaseId, an
                // inactive license or a lifetime license gives false whatever was stored.
                return _isRenewal && !(_isLifeTime) && !string.IsNullOrWhiteSpace(PurchaseId) && IsActive;
            }
            set
            {
                _isRenewal = value;
                this.OnPropertyChanged(() => IsRenewal);
            }
        }

        public bool IsEnableRenewal
        {
            get
            {
                // True unless this license's code appears in the manager's static UnsubscribeCodes
                // collection.
                return !WELVIVIK.LicenseManager.ViewModel.LicenseManagerVM.UnsubscribeCodes.Contains(LicenseCode);
            }
            // The assigned value is discarded; setting this only makes bindings read the getter
            // again.
            set
            {
                this.OnPropertyChanged(() => IsEnableRenewal);
            }
        }

        private DateTime _expirationDate;
        private DateTime _trialExpirationDate;

        public DateTime ExpirationDate
        {
            get
            {
                return _expirationDate;
            }
            set
            {
                _expirationDate = value;
                this.OnPropertyChanged(() => ExpirationDate);
            }
        }
        public DateTime TrialExpirationDate
        {
            get
            {
                return _trialExpirationDate;
            }
            set
            {
                _trialExpirationDate = value;
                this.OnPropertyChanged(() => TrialExpirationDate);
            }
        }
        public string ExpireTimeView
        {
            get
            {
                // Inactive licenses show the expired text, and active non-trial lifetime licenses
                // show the lifetime text. Any other license shows a prefix plus a short date. The
                // prefix is next-pay when IsRenewal holds and expires otherwise, with the trial
                // date during a trial and the regular expiration date outside one.
                if (IsActive)
                {
                    if (!IsTrialActivate && IsLifeTime)
                    {
                        return Properties.WELVIVIKResource.LifeTime;
                    }
                    else
                    {
                        return string.Format("{0} {1}", IsRenewal ? Properties.WELVIVIKResource.NextPay : Properties.WELVIVIKResource.Expires, IsTrialActivate ? TrialExpirationDate.ToShortDateString() : ExpirationDate.ToShortDateString());
                    }

                }
                else
                {
                    return Properties.WELVIVIKResource.Expired;
                }
            }
        }
        public string ActivatedView
        {
            get
            {
                // Formatted with the current culture's short date pattern.
                return Activated.ToShortDateString();
            }
        }

        /// <summary>
        /// Defaults to one seat; values of one or less keep NameLicenseView to the bare
        /// description.
        /// </summary>
        private int _countUsers = 1;

        public int CountUsers
        {
            get
            {
                return _countUsers;
            }
            set
            {
                _countUsers = value;
                this.OnPropertyChanged(() => CountUsers);
                this.OnPropertyChanged(() => NameLicenseView);
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                this.OnPropertyChanged(() => IsSelected);
            }
        }

        private string _licenseCode = "";
        public string LicenseCode
        {
            get
            {
                return _licenseCode;
            }
            private set
            {
                _licenseCode = value;
                this.OnPropertyChanged(() => LicenseCode);
                this.OnPropertyChanged(() => ProductLicense);
            }
        }

        private string _purchaseId = "";
        public string PurchaseId
        {
            get
            {
                return _purchaseId;
            }
            private set
            {
                _purchaseId = value;
                this.OnPropertyChanged(() => PurchaseId);
                this.OnPropertyChanged(() => IsRenewal);
            }
        }
        private string _description = "";
        public string Description
        {
            get
            {
                return _description;
            }
            private set
            {
                _description = value;
                this.OnPropertyChanged(() => Description);
                this.OnPropertyChanged(() => NameLicenseView);

            }
        }

        /// <summary>
        /// Each pair holds a feature and whether this license uses it.
        /// </summary>
        private Tuple<FeatureVM, bool>[] _features;
        public Tuple<FeatureVM, bool>[] Features
        {
            get
            {
                return _features;
            }
            set
            {
                _features = value;
                this.OnPropertyChanged(() => Features);
                this.OnPropertyChanged(() => FeaturesUse);
                this.OnPropertyChanged(() => IsAnyFeaturesUse);
            }
        }
        public IEnumerable<Tuple<FeatureVM, bool>> FeaturesUse
        {
            get
            {
                // Filters lazily over the current array; Where throws ArgumentNullException when
                // Features is null.
                return Features.Where(f => f.Item2);
            }
        }
        public bool IsAnyFeaturesUse
        {
            get
            {
                return FeaturesUse.Any();
            }
        }

        private bool _isOpen;
        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }
            set
            {
                _isOpen = value;
                this.OnPropertyChanged(() => IsOpen);
            }
        }
        public string FeaturesUseDescription
        {
            get
            {
                if (this.FeaturesUse == null) return "";
                // Joins the names of used features with a comma and space, for example "Alerts,
                // Backtesting"; no used features give an empty string.
                return string.Join(", ", FeaturesUse.Select(s => s.Item1.Name));
            }

        }

        public string NameLicenseView
        {
            get
            {
                // Example: Description "Pro" with CountUsers 3 gives "Pro 3" followed by the
                // Instances resource text.
                if (CountUsers <= 1)
                {
                    return Description;
                }
                else
                {
                    return string.Format("{0} {1} {2}", Description, CountUsers, Properties.WELVIVIKResource.Instances);
                }
            }
        }
        private LicenseManagerVM _licenseManager;
        public LicenseManagerVM LicenseManager
        {
            get
            {
                return _licenseManager;
            }
            set
            {
                _licenseManager = value;
                this.OnPropertyChanged(() => LicenseManager);
            }
        }

        public LicenseVM(LicenseManagerVM licenseManager, string purchaseId, string licenseCode, string productName, bool isLifeTime, DateTime activated, bool isTrialActivate, bool isRenewal, int countUsers, bool isSelected, string description, Tuple<FeatureVM, bool>[] features, DateTime expirationDate, DateTime trialExpirationDate, bool isActive)
        {
            // Fields assigned directly here raise no notifications. The setters used below do
            // raise them, but no handler can be attached yet during construction.
            this.LicenseManager = licenseManager;
            _purchaseId = purchaseId;
            _licenseCode = licenseCode;
            _isActive = isActive;
            // IsOpen starts equal to IsActive, so active licenses start open and inactive ones
            // closed.
            _isOpen = isActive;
            _expirationDate = expirationDate;
            _trialExpirationDate = trialExpirationDate;
            this.ProductName = productName;
            _isLifeTime = isLifeTime;
            this.Activated = activated;
            this.IsTrialActivate = isTrialActivate;
            this.IsRenewal = isRenewal;
            this.CountUsers = countUsers;
            this.IsSelected = isSelected;
            // Description is written after CountUsers, so the NameLicenseView notification raised
            // by CountUsers fires before the description is set.
            this._description = description;
            _features = features;

        }
        public ICommand SelectCommand
        {
            get
            {
                // The command only ever sets IsSelected to true, and a new command is built on
                // every read.
                return new BaseCommand(() => IsSelected = true);
            }
        }
    }
}
