/*
 * Applies a host parameter set to the plugin's working fields and manages the settings panel. Init
 * copies point value and minimum movement from the base options, then reads each parameter. It
 * overwrites the matching field only when a value is present, so absent keys keep whatever the
 * field held before. CreatePanel builds the panel once and hands its window handle to the host,
 * and ValidatePanel later asks that same panel to check its inputs.
 */
using System;

using Renko;

namespace FlexRenko
{
    public partial class Plugin : PluginBase
    {
        override public void Init(CustomResolutionsTypes.IBaseOptions baseOptions, CustomResolutionsTypes.IParams customParams)
        {
            if (baseOptions != null)
            {
                m_PointValue = baseOptions.PointValue;
                m_MinMovement = baseOptions.MinMovement;
            }

            object val = null;
            customParams.GetValue((int)EParamType.ShowPhantomBars, out val);
            if (val != null)
            {
                m_bShowFantomBar = (bool)val;
            }
            customParams.GetValue((int)EParamType.ShowWick, out val);
            if (val != null)
            {
                m_bShowWick = (bool)val;
            }
            customParams.GetValue((int)EParamType.ShowRealOpen, out val);
            if (val != null)
            {
                bool bRealOpen = (bool)val;
                // Real open is kept only when wicks are on, so ShowWick must be read before this
                // line; for example, ShowRealOpen true with ShowWick false yields false.
                m_bRealOpen = bRealOpen && m_bShowWick;
            }
            customParams.GetValue((int)EParamType.NewBarWhenExceeded, out val);
            if (val != null)
            {
                m_bNewBarWhenExceeded = (bool)val;
            }

            customParams.GetValue((int)EParamType.InputType, out val);
            if (val != null)
            {
                m_bNeedOHLC = (EInputType)val == EInputType.OHLC;
            }
            customParams.GetValue((int)EParamType.BoxSize, out val);
            if (val != null)
            {
                m_BoxSize = (double)val;
            }
            customParams.GetValue((int)EParamType.BoxSizeType, out val);
            if (val != null)
            {
                m_BoxSizeType = (EBoxSizeType)val;
            }
            customParams.GetValue((int)EParamType.TrendOffset, out val);
            if (val != null)
            {
                TrendOffset = (double)val;
            }
            customParams.GetValue((int)EParamType.ReversalOffset, out val);
            if (val != null)
            {
                ReversalOffset = (double)val;
            }
            
            // Only an Unknown box size type is clamped, raising the box to at least PointValue *
            // MinMovement. For example, point value 0.01 and minimum movement 5 turn a box of 0.02
            // into 0.05. When baseOptions is null, the clamp uses the point values already held
            // from before.
            if (m_BoxSizeType == EBoxSizeType.Unknown)
            {
                if (m_BoxSize < m_PointValue * m_MinMovement)
                {
                    m_BoxSize = m_PointValue * m_MinMovement;
                }
            }
            
            customParams.GetValue((int)EParamType.ShowTrendRealPriceOnly, out val);
            if (val != null)
            {
                bool bShowTrendRealPriceOnly = (bool)val;
                m_bShowTrendRealPriceOnly = bShowTrendRealPriceOnly;
            }

            // Logs every effective setting after all reads, so the output includes values kept
            // from earlier state as well as newly read ones.
            System.Diagnostics.Trace.TraceInformation(string.Format("Init {0}: PointValue={1}, MinMovement={2}, ShowFantomBar={3}, RealOpen={4}, howWick={5}, NeedOHLC={6}, BoxSize={7}, BoxSizeType={8}, TrendOffset={9}, ReversalOffset={10}, ShowTrendRealPriceOnly={11}",
                                                                ToString(), m_PointValue, m_MinMovement, m_bShowFantomBar, m_bRealOpen, m_bShowWick, m_bNeedOHLC, m_BoxSize, m_BoxSizeType, TrendOffset, ReversalOffset, m_bShowTrendRealPriceOnly));
        }

        /// <summary>
        /// Создание панели этого плагина
        /// </summary>
        /// <param name="hWnd">#HWND родительского окна</param>
        /// <param name="hPanelWnd">#HWND панели плагина</param>
        /// <param name="_params">Параметры плагина</param>
        public override void CreatePanel(System.IntPtr hWnd, out System.IntPtr hPanelWnd, CustomResolutionsTypes.IParams _params, CustomResolutionsTypes.IPriceScale priceScale)
        {
            try
            {
                // The panel is created on the first call only; later calls return the existing
                // handle and ignore the parameters and price scale they pass.
                if (m_panel == null)
                {
                    m_panel = new PluginSettingsPanel(_params, priceScale);
                }

                // Reading Handle creates the underlying window if it does not exist yet, so this
                // line belongs inside the try as well.
                hPanelWnd = m_panel.Handle;
            }
            catch (Exception ex)
            {
                // Обработка ошибки или исключения
                m_panel = null;

                // On failure the host receives a zero handle, and the cleared field lets the next
                // call try to build the panel again.
                hPanelWnd = System.IntPtr.Zero;

                System.Diagnostics.Trace.TraceError(string.Format("CreatePanel {0}: {1}\r{2}", ToString(), ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Проверка корректности заполнения панели параметров
        /// </summary>
        public override bool ValidatePanel()
        {
            // With no panel there is nothing to check, so the parameters are accepted.
            if (m_panel == null)
            {
                return true;
            }
            // ValidateChildren runs the panel's Validating handlers and returns false when any of
            // them cancels, that is, when a box size or offset text is out of range.
            return m_panel.ValidateChildren();
        }
    }
}
