using HistoryBrowserProxy.Interface;
using System.Windows.Media;
using System.Windows;
using HistoryBrowserProxy.Properties;

namespace eltavio
{
    /// <summary>
    /// Продукт ATSwitchCmd
    /// </summary>
    public class CChartATSwitchCmd : IMCCommand, IChartEvent, IViewHistoryOrder
    {
        /// <summary>
        /// Идентификатор команды
        /// </summary>
        public int cmdID { get; set; }

        /// <summary>
        /// идентификатор визуализации
        /// </summary>
        public int chartID { get; set; }

        /// <summary>
        /// включить функцию 
        /// </summary>
        public bool turnOn { get; set; }

        /// <summary>
        /// Получить свойства для отображения в истории
        /// </summary>
        /// <returns></returns>
        public string GetHistoryOrderToolTip()
        {
            // The tooltip resource gets the enabled or disabled text as its single argument.
            return string.Format(HistoryOrderResources.CA_Desc, this.turnOn ? HistoryOrderResources._enabled : HistoryOrderResources._disabled);
        }


        /// <summary>
        /// название продукта для отображения в истории
        /// </summary>
        /// <returns></returns>
        public string GetHistoryOrderTitle()
        {
            // Formatting with no arguments returns the resource text, which therefore must hold no
            // unescaped braces, or string.Format throws.
            return string.Format(HistoryOrderResources.ButtonPressed);
        }

        /// <summary>
        /// Фон отображения элемента
        /// </summary>
        /// <returns></returns>
        public Brush GetBackground()
        {
            // No background of its own is given for this record.
            return null;
        }

        /// <summary>
        /// Создать продукт ATSwitchCmd
        /// </summary>
        public CChartATSwitchCmd()
        {

        }
        #region static

        /// <summary>
        /// Property names kept as strings; renaming a property needs the same change here, since
        /// nothing ties them together at compile time.
        /// </summary>
        public static string[] properties = new string[] {

            "cmdID",
            "chartID",
            "turnOn"
        };
        #endregion
    }




    /// <summary>
    /// Продукт OnTACommandMenu
    /// </summary>
    public class OnTACommandMenuEvent : IEvent, IViewHistoryOrder
    {
        /// <summary>
        /// Идентификатор события
        /// </summary>
        public int eventID { get; set; }
        /// <summary>
        /// команда совершенная в мнею
        /// </summary>
        public string menuItem { get; set; }

        /// <summary>
        /// идентификатор команды
        /// </summary>
        public int commandID { get; set; }


        /// <summary>
        /// Получить свойства для отображения в истории
        /// </summary>
        /// <returns></returns>
        public string GetHistoryOrderToolTip()
        {
            // A null menuItem formats as an empty string.
            return string.Format(HistoryOrderResources.CB_Desc, this.menuItem);
        }


        /// <summary>
        /// название продукта для отображения в истории
        /// </summary>
        /// <returns></returns>
        public string GetHistoryOrderTitle()
        {
            // The title is the resource text, with no formatting.
            return HistoryOrderResources.MenuChoice;
        }

        /// <summary>
        /// Фон отображения элемента
        /// </summary>
        /// <returns></returns>
        public Brush GetBackground()
        {
            return null;
        }


        /// <summary>
        /// Создать продукт OnTACommandMenu
        /// </summary>
        public OnTACommandMenuEvent()
        { 
        }

        #region static

        public static string[] properties = new string[] {

            "eventID",
            "menuItem",
            "commandID"
        };
        #endregion
    }




    /// <summary>
    /// Продукт ChartManagerCmd
    /// </summary>
    public class CChartManagerCmd : IMCCommand, IViewHistoryOrder
    {
        /// <summary>
        /// Идентификатор команды
        /// </summary>
        public int cmdID { get; set; }

        /// <summary>
        /// идентификатор визуализации
        /// </summary>
        public int chartID { get; set; }

        /// <summary>
        /// идентификатор команды визуализации
        /// </summary>
        public int chartCmdID { get; set; }

        /// <summary>
        /// имя команды
        /// </summary>
        public string name { get; set; }


        /// <summary>
        /// Получить свойства для отображения в истории
        /// </summary>
        /// <returns></returns>
        public string GetHistoryOrderToolTip()
        {

            // The command name and the chart id fill the tooltip resource, in that order.
            return string.Format(HistoryOrderResources.CC_Desc, name, chartID);
        }


        /// <summary>
        /// название продукта для отображения в истории
        /// </summary>
        /// <returns></returns>
        public string GetHistoryOrderTitle()
        {

            return HistoryOrderResources.CC;
        }

        /// <summary>
        /// Фон отображения элемента
        /// </summary>
        /// <returns></returns>
        public Brush GetBackground()
        {
            return null;
        }


        /// <summary>
        /// Создать продукт ChartManagerCmd
        /// </summary>
        public CChartManagerCmd()
        {
        }


        #region static

        public static string[] properties = new string[] {

            "cmdID",
            "chartID",
            "chartCmdID",
            "name"
        };
        #endregion
    }




    /// <summary>
    /// Продукт ChartStartStopATMultiWindowCmd
    /// </summary>
    public class CChartStartStopATMultiWindowCmd : IMCCommand, IViewHistoryOrder
    {
        /// <summary>
        /// Идентификатор команды
        /// </summary>
        public int cmdID { get; set; }

        /// <summary>
        /// включить при нажатии 
        /// </summary>
        public bool turnOn { get; set; }


        /// <summary>
        /// Получить свойства для отображения в истории
        /// </summary>
        /// <returns></returns>
        public string GetHistoryOrderToolTip()
        {

            // Uses the Enable/Disable resources, not the _enabled/_disabled pair used by
            // CChartATSwitchCmd.
            return string.Format(HistoryOrderResources.CD_Desc, this.turnOn ? HistoryOrderResources.Enable : HistoryOrderResources.Disable);
        }


        /// <summary>
        /// название продукта для отображения в истории
        /// </summary>
        /// <returns></returns>
        public string GetHistoryOrderTitle()
        {

            // Same braces rule as CChartATSwitchCmd.GetHistoryOrderTitle.
            return string.Format(HistoryOrderResources.ButtonPressed);
        }

        /// <summary>
        /// Фон отображения элемента
        /// </summary>
        /// <returns></returns>
        public Brush GetBackground()
        {
            return null;
        }



        /// <summary>
        /// Создать продукт ChartStartStopATMultiWindowCmd
        /// </summary>
        public CChartStartStopATMultiWindowCmd()
        {
        }


        #region static

        /// <summary>
        /// Must list the same names as the properties of this class.
        /// </summary>
        public static string[] properties = new string[] {

            "cmdID",
            "turnOn"
        };
        #endregion
    }




    /// <summary>
    /// Продукт OnChartCtxMenu
    /// </summary>
    public class OnChartCtxMenu : IMCCommand
    {
        /// <summary>
        /// Идентификатор команды
        /// </summary>
        public int cmdID { get; set; }
        /// <summary>
        /// индитифнакатор продукта
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Создать продукт OnChartCtxMenu
        /// </summary>
        public OnChartCtxMenu()
        {
        }

        #region static

        /// <summary>
        /// Unlike the types above, this one has no history view methods; its names must still match
        /// its properties.
        /// </summary>
        public static string[] properties = new string[] {

            "cmdID",
            "name"
        };
        #endregion
    }




    /// <summary>
    /// Продукт OnSignalFormatContainerCmd  
    /// </summary>
    public class OnSignalFormatContainerCmd : IMCCommand
    {
        /// <summary>
        /// Идентификатор команды
        /// </summary>
        public int cmdID { get; set; }

        /// <summary>
        /// действие
        /// </summary>
        public CSGeneratorEnums.CSignalFormatContainerACTIONS action { get; set; }

        /// <summary>
        /// Создать продукт OnSignalFormatContainerCmd
        /// </summary>
        public OnSignalFormatContainerCmd()
        {
        }

        #region static

        /// <summary>
        /// The action is an enum value, while the other entries are plain values.
        /// </summary>
        public static string[] properties = new string[] {

            "cmdID",
            "action"
        };
        #endregion
    }


}
