using System;
using BeldeRia.Helper;
using ComAutomationWrappers;

namespace BeldeRia.AutoTrading.ViewModel
{
    /// <summary>
    /// The alerts page of the strategy properties. Its view binds no setting, so the page has
    /// nothing to save or revert.
    /// </summary>
    public class StrategyPropertiesAlertsVM : TabItemComAuto
    {
        public StrategyPropertiesAlertsVM(ContainerWrapper container, bool isContainerRelease = false) : base(container, isContainerRelease)
        {
        }

        public override bool HazErrors { get { return false; } }

        public override string Title { get { return "Alerts"; } }

        public override void SaveSettings(IntPtr hwnd)
        {
        }

        public override void RevertSettings()
        {
        }
    }
}
