/*
 * View model for a tab with one bindable flag, IsUseBarMagnifier, and a title read from
 * GeneralResource. HazErrors is always false. Init and SaveSettings only return early when
 * IsContainerInit is false, and RevertSettings and Dispose are empty, so the flag is never loaded
 * or saved here.
 */
using System;
using ComAutomationWrappers;
using BeldeRia.Helper;
using BeldeRia.Properties;

namespace BeldeRia.AutoTrading.ViewModel
{
    public class StrategyPropertiesBacktestingVM : TabItemComAuto
    {
        private bool _isUseBarMagnifier;

        public override bool HazErrors
        {
            get
            {
                return false;
            }
        }

        public override string Title
        {
            get
            {
                return GeneralResource.TitleBacktesting;
            }
        }

        public bool IsUseBarMagnifier
        {
            get
            {
                return _isUseBarMagnifier;
            }
            set
            {
                _isUseBarMagnifier = value;
                // The change notification is raised after the field is set, so bound controls read
                // the new value.
                OnPropertyChanged(() => IsUseBarMagnifier);
            }
        }

        /// <summary>
        /// Creates its own ContainerWrapper and passes true for isContainerRelease, where the other
        /// constructor defaults to false.
        /// </summary>
        public StrategyPropertiesBacktestingVM()
            : this(new ContainerWrapper(), true)
        {
        }

        public StrategyPropertiesBacktestingVM(ContainerWrapper container, bool isContainerRelease = false)
            : base(container, isContainerRelease)
        {
            Init();
        }

        private void Init()
        {
            if (!IsContainerInit)
            {
                return;
            }
        }

        public override void SaveSettings(IntPtr hwnd)
        {
            if (!IsContainerInit)
            {
                return;
            }
        }

        public override void RevertSettings()
        {
        }

        public override void Dispose()
        {
        }
    }
}
