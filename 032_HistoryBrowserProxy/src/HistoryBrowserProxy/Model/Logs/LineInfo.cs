/*
 * Parses one raw log line into a header part (ServiceLine) and a text part (MessageLine), and
 * exposes the header fields as display columns. The constructor strips line breaks and tries three
 * LogsModule regular expressions in a fixed order. From the first match it reads the thread id and
 * timestamp. For the coded layout it also reads a record code and turns the rest of the line into
 * a RecordData and its formatted text. The static GetServiseLine overloads render chosen header
 * fields as strings, and the instance overloads only pass this to them.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using HistoryBrowserProxy.EnumTypes;
using HistoryBrowserProxy.ViewModel;
using talog_record_type;
using System.Collections.Generic;
using System.Globalization;
using HistoryBrowserProxy.Interface;
using System.Text;

namespace HistoryBrowserProxy.Model.Logs
{
    public class LineInfo
    {
        public string MessageLine { get; private set; }

        public string ServiceLine { get; private set; }

        /// <summary>
        /// Stored exactly as passed to the constructor; nothing in this class reads it.
        /// </summary>
        public double LinePos { get; private set; }
        
        public double LinePosScroll { get; private set; }

        public DateTime ServiceTime { get; private set; }

        /// <summary>
        /// Parsed from a hexadecimal group of the matched header; stays 0 when no pattern matched.
        /// </summary>
        public Int32 ServiceThreadId { get; private set; }

        /// <summary>
        /// Set only when the coded pattern matched; null for every other line.
        /// </summary>
        public string ServiceCode { get; private set; }

        /// <summary>
        /// Name of the type that TalogCodes maps the code to, or "" when the code is blank or
        /// unknown.
        /// </summary>
        public string ServiceNameTypeCode { get
            {
                if (!string.IsNullOrWhiteSpace(ServiceCode) &&
                    TalogCodes.TypeByCode(ServiceCode) != null)
                {
                    return TalogCodes.TypeByCode(ServiceCode).Name;
                }
                return "";
            } 
        }

        /// <summary>
        /// Lists the interface names of the mapped type in parentheses with a trailing comma; for
        /// interfaces IA and IB this gives "(IA, IB),", and a type with none gives "(),".
        /// </summary>
        public string ServiceInterfacesTypeCode
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ServiceCode) &&
                    TalogCodes.TypeByCode(ServiceCode) != null)
                {
                    return string.Format("({0}),",
                        string.Join(", ", TalogCodes.TypeByCode(ServiceCode).GetInterfaces().Select(i => i.Name).ToArray()));
                }
                return "";
            }
        }

        public ILogsModuleExt Module { get; private set; }

        public long IndexFromModule { get; private set; }
        
        /// <summary>
        /// Null unless the coded pattern matched with a code other than "ZZ" and record decoding
        /// did not throw.
        /// </summary>
        public RecordData RData { get; private set; }

        public LineInfo(string line, double linePos, double linePosScroll, ILogsModuleExt module, long indexFromModule)
        {
            IndexFromModule = indexFromModule;
            Module = module;
            LinePos = linePos;
            LinePosScroll = linePosScroll;
            // Removes CR and LF anywhere in the line, so "abc\r\n" becomes "abc" before any
            // pattern is tried.
            string msg = line.Replace("\r", "").Replace("\n", "");

            // Patterns are tried as patNewNotCode, then patNewWithCode, then pat. Only a
            // patNewWithCode match sets isNewType, so a match of either other pattern is read with
            // the code-less group layout below.
            Regex reg = new Regex(LogsModule.patNewNotCode);
            Match match = reg.Match(msg);
            bool isOk = match.Success;

            bool isNewType = false;
            if (!isOk)
            {
                reg = new Regex(LogsModule.patNewWithCode);
                match = reg.Match(msg);
                isOk = match.Success;
                if (!isOk)
                {
                    reg = new Regex(LogsModule.pat);
                    match = reg.Match(msg);
                    isOk = match.Success;
                }
                else
                {
                    isNewType = true;
                }
            }

            if (isOk)
            {
                // Header ends where the first occurrence of the matched text ends; a 20-character
                // match at index 0 gives pos 20, so ServiceLine is msg[0..20) and the message
                // starts at 20.
                int pos = msg.IndexOf(match.Value) + match.Value.Length;
                ServiceLine = msg.Substring(0, pos);

                if (!isNewType)
                {
                    // Code-less layout: group 1 is the hex thread id, groups 2, 3 and 4 are day,
                    // month and year, and groups 5 to 8 are hour, minute, second and millisecond.
                    // A non-numeric group or an impossible date throws out of the constructor.
                    ServiceThreadId = (int)LogsModule.GetNum(match.Groups[1].Value, NumberStyles.HexNumber);
                    ServiceTime = new DateTime(
                        Int32.Parse(match.Groups[4].Value),
                        Int32.Parse(match.Groups[3].Value),
                        Int32.Parse(match.Groups[2].Value),
                        Int32.Parse(match.Groups[5].Value),
                        Int32.Parse(match.Groups[6].Value),
                        Int32.Parse(match.Groups[7].Value),
                        Int32.Parse(match.Groups[8].Value));
                    MessageLine = msg.Substring(pos);
                }
                else
                {
                    // Coded layout shifts every group by one: group 1 is the code, group 2 the
                    // thread id, and groups 3 to 9 the date and time in the same order as above.
                    ServiceCode = match.Groups[1].Value;
                    ServiceThreadId = (int)LogsModule.GetNum(match.Groups[2].Value, NumberStyles.HexNumber);
                    ServiceTime = new DateTime(
                    Int32.Parse(match.Groups[5].Value),
                    Int32.Parse(match.Groups[4].Value),
                    Int32.Parse(match.Groups[3].Value),
                    Int32.Parse(match.Groups[6].Value),
                    Int32.Parse(match.Groups[7].Value),
                    Int32.Parse(match.Groups[8].Value),
                    Int32.Parse(match.Groups[9].Value));

                    bool ok = false;
                    string info = "";

                    // Lines with code "ZZ" skip record decoding and keep the raw text after the
                    // header.
                    if (ServiceCode != "ZZ")
                    {
                        try
                        {
                            // Any exception from decoding or formatting falls back to the raw text
                            // and leaves RData null, so one bad record never fails the whole line.
                            RData = RecordData.GetRecordData(TalogCodes.TypeByCode(match.Groups[1].Value), Module, indexFromModule, ServiceTime, msg.Substring(pos), out ok, ref info, null);
                            MessageLine = RData.ToStringFormat(false, false, true);
                        }
                        catch
                        {
                            RData = null;
                            MessageLine = msg.Substring(pos);
                        }                        
                    }
                    else
                    {
                        MessageLine = msg.Substring(pos);
                        return;
                    }
                }
            }
            else
            {
                // Unmatched line: the whole text is the message and ServiceLine is empty, which
                // makes every GetServiseLine call return "".
                MessageLine = msg;
                ServiceLine = string.Empty;
            }
        }

        public string GetServiseLine(LogsTreeViewHelper moduleView, IEnumerable<SelectPropertyHelper> settingsView)
        {
            return GetServiseLine(this, moduleView, settingsView);
        }

        public string GetServiseLine(LogsTreeViewHelper moduleView, TextViewType type)
        {
            return GetServiseLine(this, moduleView, type);
        }

        /// <summary>
        /// Public, reassignable factory whose default simply calls the constructor; code that
        /// builds lines through it can be given another creator.
        /// </summary>
        public static Func<string, double, double, ILogsModuleExt, long, LineInfo> FuncCreator = (line, linePos, linePosScroll, module, indexFromModule) => 
            new LineInfo(line, linePos, linePosScroll, module, indexFromModule);

        /// <summary>
        /// Joins the string of each selected column, in settingsView order, with tabs; blank values
        /// are skipped, so no empty columns or doubled tabs appear. Null line, empty header or null
        /// settings give "".
        /// </summary>
        public static string GetServiseLine(LineInfo li, LogsTreeViewHelper moduleView, IEnumerable<SelectPropertyHelper> settingsView)
        {
            StringBuilder sb = new StringBuilder();
            if (li != null)
            {
                if (!string.IsNullOrWhiteSpace(li.ServiceLine) &&
                    settingsView != null)
                {
                    string val = "";
                    foreach (SelectPropertyHelper item in settingsView)
                    {
                        if (item.IsSelected)
                        {
                            // Tag is unboxed to TextViewType, so a selected item whose Tag holds
                            // another type throws InvalidCastException.
                            val = GetServiseLine(li, moduleView, (TextViewType)item.Tag);
                            if (!string.IsNullOrWhiteSpace(val))
                            {
                                if (sb.Length > 0) sb.Append("\t");
                                sb.Append(val);
                            }
                        }
                    }
                }
            }

            return sb.ToString(); ;
        }

        public static string GetServiseLine(LineInfo li, LogsTreeViewHelper moduleView, TextViewType type)
        {
            if (li != null)
            {
                if (!string.IsNullOrWhiteSpace(li.ServiceLine))
                {
                    switch (type)
                    {
                        case TextViewType.Date: return li.ServiceTime.ToShortDateString();
                        // Long time text plus three-digit milliseconds, e.g. "14:05:09.007" under
                        // a culture whose long time format is HH:mm:ss.
                        case TextViewType.Time: return string.Format("{0}.{1}", li.ServiceTime.ToLongTimeString(), li.ServiceTime.ToString("fff"));
                        case TextViewType.ModName: return moduleView == null ? "" : moduleView.Name;
                        // Returns "" without a tree node, "None" for a node without a parent,
                        // otherwise the parent's name.
                        case TextViewType.DirName: return moduleView == null ? "" : moduleView.Parent == null ? "None" : moduleView.Parent.Name;
                        case TextViewType.ProcessIdDec: return li.Module.ProcessId.ToString();
                        case TextViewType.ProcessIdHex: return li.Module.ProcessId.ToString("X");
                        // Thread id is shown in uppercase hex, so 26 becomes "1A".
                        case TextViewType.ThreadId: return li.ServiceThreadId.ToString("X");
                        case TextViewType.Code: return li.ServiceCode;
                        case TextViewType.NameTypeCode: return li.ServiceNameTypeCode;
                        case TextViewType.InterfacesTypeCode: return li.ServiceInterfacesTypeCode;
                        // Any TextViewType value not listed above throws instead of returning an
                        // empty column.
                        default: throw new KeyNotFoundException($"Not found {type.ToString()}");
                    }
                }
            }

            return "";
        }
    }
}
