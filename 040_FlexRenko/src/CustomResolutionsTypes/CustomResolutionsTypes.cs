// The host's custom-resolution contracts (the CustomResolutionsTypes interop library of the charting
// host, which no part holds), declared from their use in FlexRenko: the host loads the plug-in,
// hands it its parameters, the price scale and the bar being built, and asks for its styles.
// No part's GUIDS gives the ids of these interfaces, so they carry no [Guid]/[ComImport].
using System;

namespace CustomResolutionsTypes
{
    /// <summary>Direction of a custom bar.</summary>
    public enum ECustomBarTrendType
    {
        Trend_UP,
        Trend_DOWN
    }

    /// <summary>Chart styles a plug-in lets the user set for its bars.</summary>
    public enum EStyleType
    {
        CandleOH,
        CandleCL,
        CandleUpBody,
        CandleUpBorder,
        CandleUpWick
    }

    /// <summary>The plug-in's stored parameters, keyed by the plug-in's own parameter numbers.</summary>
    public interface IParams
    {
        void GetValue(int id, out object value);
        void SetValue(int id, object value);
    }

    /// <summary>The price scale of the instrument the settings are edited for.</summary>
    public interface IPriceScale
    {
        double PointValue { get; }
        long MinMovement { get; }
    }

    /// <summary>The instrument options the host starts a plug-in with.</summary>
    public interface IBaseOptions
    {
        double PointValue { get; }
        long MinMovement { get; }
    }

    /// <summary>The bar the host draws; the plug-in updates it and closes it.</summary>
    public interface ICustomBar
    {
        void UpdateBar(long time_in_ticks, int tickId, double open, double high, double low, double close, long volume, long upVolume, long downVolume, ECustomBarTrendType trend, bool isRealTick, bool replaceOHLC);
        void CloseBar();
    }

    public interface ICustomResolutionPlugin
    {
        string Name { get; }
        string Guid { get; }
        string Vendor { get; }
        string Description { get; }
        void Init(IBaseOptions baseOptions, IParams customParams);
        void OnData(ICustomBar Bar, long time_in_ticks, int tickId, double open, double high, double low, double close, long volumeAdded, long upVolumeAdded, long downVolumeAdded, ECustomBarTrendType trend, bool isBarClose);
        void Reset();
    }

    public interface ICustomResolutionPluginSettings
    {
        void CreatePanel(IntPtr hWnd, out IntPtr hPanelWnd, IParams _params, IPriceScale priceScale);
        bool ValidatePanel();
    }

    public interface ICustomResolutionStyles
    {
        int StyleCount { get; }
        EStyleType GetStyle(int Idx);
    }

    public interface ICustomPluginFormatParams
    {
        void FormatParams(IParams customParams, IPriceScale ps, out string formattedParams);
    }

    public interface ICustomPluginLocalInfo
    {
        string LocalName { get; }
    }
}

namespace CustomResolutionsTypes.Controls
{
    /// <summary>The host's error provider for settings panels: an ErrorProvider that counts the
    /// controls that show an error.</summary>
    public class mcErrorProvider : System.Windows.Forms.ErrorProvider
    {
        private readonly System.Collections.Generic.HashSet<System.Windows.Forms.Control> m_errors = new System.Collections.Generic.HashSet<System.Windows.Forms.Control>();

        public int CountErrors
        {
            get { return m_errors.Count; }
        }

        public new void SetError(System.Windows.Forms.Control control, string value)
        {
            if (string.IsNullOrEmpty(value))
                m_errors.Remove(control);
            else
                m_errors.Add(control);
            base.SetError(control, value);
        }
    }
}
