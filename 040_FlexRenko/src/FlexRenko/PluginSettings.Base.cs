/*
 * Gives the host the plugin's identity strings and a short text label for a parameter set. Name
 * and Guid are constants, while Description, Vendor and LocalName come from the resource file, so
 * they follow the resource culture. FormatParams reads four values from the host parameter store.
 * It uses the DefaultSettings value for any that are absent and joins them into one line such as a
 * chart caption.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Win32;

using CustomResolutionsTypes;
using Renko;

namespace FlexRenko
{
    [System.Runtime.InteropServices.Guid("80C034B6-CB08-48CF-BF9C-6A3A92EDDE82")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class Plugin : PluginBase, CustomResolutionsTypes.ICustomPluginFormatParams, CustomResolutionsTypes.ICustomPluginLocalInfo
    {
        /// <summary>
        /// Settings panel shared by CreatePanel and ValidatePanel; it is null until the first
        /// successful CreatePanel and is reset to null if creating it throws.
        /// </summary>
        PluginSettingsPanel m_panel = null;

        /// <summary>
        /// Имя плагина
        /// </summary>
        override public string Name
        {
            get
            {
                return "FlexRenko";
            }
        }

        /// <summary>
        /// Идентификатор плагина
        /// </summary>
        override public string Guid
        {
            get
            {
                return "8BAEC8F7-FB48-40B5-9509-E19E99BBFBCD";
            }
        }

        /// <summary>
        /// Описание плагина
        /// </summary>
        override public string Description
        {
            get
            {
                return FlexRenko.Properties.Resources.Description;
            }
        }

        /// <summary>
        /// Провайдер плагина
        /// </summary>
        override public string Vendor
        {
            get
            {
                return FlexRenko.Properties.Resources.Vendor;
            }
        }

        /// <summary>
        /// Имя плагина для локализации
        /// </summary>
        public string LocalName
        {
            get
            {
                return FlexRenko.Properties.Resources.LocalName;
            }
        }

        /// <summary>
        /// Each value starts from its DefaultSettings counterpart and is replaced only when the
        /// store returns a non-null value, so a missing key still yields a complete label. The
        /// price scale argument is not read.
        /// </summary>
        public void FormatParams(IParams customParams, IPriceScale ps, out string formattedParams)
        {
            object val = null;
            customParams.GetValue((int)EParamType.BoxSize, out val);
            double dBoxSize = DefaultSettings.BoxSize;
            if (val != null)
            {
                dBoxSize = (double)val;
            }

            val = null;
            customParams.GetValue((int)EParamType.BoxSizeType, out val);
            EBoxSizeType boxSizeType = DefaultSettings.BoxSizeType;
            if (val != null)
            {
                boxSizeType = (EBoxSizeType)val;
            }

            val = null;
            customParams.GetValue((int)EParamType.TrendOffset, out val);
            double dTrendOffset = DefaultSettings.TrendOffset;
            if (val != null)
            {
                dTrendOffset = (double)val;
            }

            val = null;
            customParams.GetValue((int)EParamType.ReversalOffset, out val);
            double dReversalOffset = DefaultSettings.ReversalOffset;
            if (val != null)
            {
                dReversalOffset = (double)val;
            }

            // Only Percent and Points get a unit suffix; any other type leaves it empty, and the
            // trailing space from the format string stays.
            string strSuffix = "";
            switch (boxSizeType)
            {
                case EBoxSizeType.Percent:
                    strSuffix = "%";
                break;
                case EBoxSizeType.Points:
                    strSuffix = "pt";
                break;
            }

            // The doubles are formatted with the current culture. For example, box size 10, trend
            // offset 0.5, reversal offset 0 and Points give "FlexRenko 10-0.5-0 pt".
            formattedParams = string.Format("{0} {1}-{2}-{3} {4}", Name, dBoxSize, dTrendOffset, dReversalOffset, strSuffix);
        }
    }
}
