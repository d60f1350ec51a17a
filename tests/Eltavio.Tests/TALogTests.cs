/*
 * The trace listener's trading activity log is checked: coded messages are written only after
 * EnableTALog. A line is the code, four hex digits, a timestamp and then the message fields split
 * by semicolons. Plain TraceSource events are also written by the listener. Each test writes to
 * its own temp file and deletes it in finally.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using BugSlayerClientNET;
using CSGeneratorEnums;
using eltavio;
using Xunit;

namespace Eltavio.Tests
{
    public class TALogTests
    {
        [Fact]
        public void MessageBecomesItsTradingActivityLogLineOnceTheTALogIsOn()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                using (var listener = new TextWriterTraceListenerExt(path, true))
                {
                    var message = new PortfolioUIAction(5, EUIElementType.eUIMenu, "Close all");
                    // This first call comes before EnableTALog and writes nothing, so the file
                    // ends up with only the second call's line.
                    listener.TraceTradingActivity("P6", new TALogObject(message));
                    listener.EnableTALog();
                    listener.TraceTradingActivity("P6", new TALogObject(message));
                }
                string[] lines = File.ReadAllLines(path);
                Assert.Single(lines);
                // The pattern is code, dash, four hex digits, dd.MM.yyyy/HH:mm:ss.fff, a space,
                // then the fields with the string in quotes.
                Assert.Matches(@"^P6-[0-9A-F]{4}-\d\d\.\d\d\.\d{4}/\d\d:\d\d:\d\d\.\d{3} 5;"
                    + (int)EUIElementType.eUIMenu + ";\"Close all\"$", lines[0]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void APlainMessageFromATraceSourceIsWrittenAsItIs()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                using (var listener = new TextWriterTraceListenerExt(path, true))
                {
                    var source = new TraceSource("Eltavio.Tests", SourceLevels.All);
                    // The default listener is removed so that only the file listener receives the
                    // events.
                    source.Listeners.Clear();
                    source.Listeners.Add(listener);
                    // What TraceInformation passes on: the message as the format, with no argument array.
                    source.TraceEvent(TraceEventType.Information, 0, "Loaded {workspace}", null);
                    // With arguments the format is applied, giving "1 of 3". The braces in the
                    // first event stay as written because it has no arguments.
                    source.TraceEvent(TraceEventType.Warning, 2, "{0} of {1}", 1, 3);
                }
                string[] lines = File.ReadAllLines(path);
                Assert.EndsWith(" Loaded {workspace}", lines[0]);
                // Contains is used because the warning event may not be the second line of the
                // file.
                Assert.Contains(lines, line => line.EndsWith(" 1 of 3"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void FieldsFollowThePropertiesListInTheReadersForm()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes 1.5 as "1,5", so the later expected "1.5" shows that numbers are
            // formatted with the invariant culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // An empty string leaves its slot empty.
                Assert.Equal("1;" + (int)EUIElementType.eUIMenu + ";",
                    TALogObject.ToTALog(new PortfolioUIAction(1, EUIElementType.eUIMenu, "")));

                // Nested messages in braces, arrays in brackets split by spaces, bools as 1/0, numbers invariant.
                var orders = new[] { new ATInternalOrder(true, 1.5, 3, null), new ATInternalOrder(false, 2, 4, 9) };
                var command = new CModifyOrdersActionCmd(7, 2u, EATActionReason.CorrectError, orders);
                // The fields are 7 and 2, then 1 for EATActionReason.CorrectError, then the two
                // orders. The first order has true as 1 and its null as an empty last slot; the
                // second has false as 0 and ends with 9.
                Assert.Equal("7;2;1;[{1;1.5;3;} {0;2;4;9}]", TALogObject.ToTALog(command));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
