/*
 * Moves strategy data through the Windows clipboard under a private format name. Data is stored,
 * probed and read back as opaque objects, so a save and a later restore must agree on the object's
 * type.
 */
using System;
using System.Windows.Forms;
using PMAdapterInterface.portfolio;
using PMAdapterInterface;

namespace PortfolioCommon.Strategies
{
    public sealed class StrategiesBuffer
    {
        private static string strategies_format_string = "AlviZo Strategies Clipboard Format Name 1.0";

        public static void SaveRawDataToClipboard(object strategies)
        {
            Clipboard.SetData(strategies_format_string, strategies);
        }
        /// <summary>
        /// Any exception from the clipboard, for example while another process holds it open, is
        /// swallowed and reported as false.
        /// </summary>
        public static Boolean IsMeInClipboard()
        {
            bool rslt = false;
            try
            {
                rslt = Clipboard.ContainsData(strategies_format_string);
            }
            catch (Exception)
            {
            }
            return rslt;
        }
        /// <summary>
        /// Clipboard.GetData returns null when no data of this format is present.
        /// </summary>
        public static Object RestoreRawDataFromClipBoard() 
        {
           return  Clipboard.GetData(strategies_format_string);
        }

        public StrategiesBuffer()
        { }
    }
}
