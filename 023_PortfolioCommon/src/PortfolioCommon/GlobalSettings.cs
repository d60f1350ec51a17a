using System;
using BrineLia.GridUISettings;

namespace PortfolioCommon
{
    /// <summary>
    /// The look of the portfolio programs' grids, kept in the registry: the real-time backtest grid and
    /// the auto-trading grid.
    /// </summary>
    public class GlobalSettings
    {
        private const string RegName = "GlobalSettings";
        private static GlobalSettings instance;

        public static GlobalSettings Instance
        {
            get { return instance ?? (instance = Load()); }
        }

        public GridSettingsRegistry RTPerfomance_Grid { get; set; } = new GridSettingsRegistry();
        public GridSettingsRegistry RTAutoTrading_Grid { get; set; } = new GridSettingsRegistry();

        /// <summary>Settings that can't be read back give way to the defaults.</summary>
        private static GlobalSettings Load()
        {
            try
            {
                return RegistryUtils.LoadParam(RegName, new GlobalSettings());
            }
            catch (Exception)
            {
                return new GlobalSettings();
            }
        }

        public void Save()
        {
            RegistryUtils.SaveParam(RegName, this);
        }
    }
}
