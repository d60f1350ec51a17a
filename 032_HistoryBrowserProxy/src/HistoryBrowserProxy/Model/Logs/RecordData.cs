/*
 * Turns one log line into a typed record and can print that record back as text. FuncCreator
 * matches a line against the module's header pattern and reads the record code and timestamp from
 * it. It passes the rest of the line to GetRecordData, which looks up the class for the code and
 * fills it through ParseCodeObject. ParseCodeObject splits the text with ParseDataToList and
 * assigns the pieces in the order GetAllProperties returns. ToStringFormat walks a parsed object
 * by reflection to print it, and the serialize pair keeps only the code and raw text and re-parses
 * on the way back. GetIsDataRelationReverce links records that share command, event, package or
 * host ids, using the static FF matchers and a matcher list cached on each instance.
 */
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model.DataContractObjects;
using HistoryBrowserProxy.Model.HistoryOrder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using eltavio;

namespace HistoryBrowserProxy.Model.Logs
{
    /// <summary>
    /// One parsed log record. Equality is based on time, module path, code, raw text and index, so
    /// two records built from the same line compare equal even though their Data objects are
    /// separate instances.
    /// </summary>
    public class RecordData : BrineLia.TreeBase, IEquatable<RecordData>
    {
        /// <summary>
        /// Null until LogCultureInfo is first read, then reused by every later parse.
        /// </summary>
        private static System.Globalization.CultureInfo _logCultureInfo = null;        
        /// <summary>
        /// Number culture used when ParseCodeObject converts scalar fields. It is cloned from the
        /// current culture on first access and cached, so later changes to CurrentCulture do not
        /// reach it.
        /// </summary>
        public static System.Globalization.CultureInfo LogCultureInfo
        {
            get
            {
                if (_logCultureInfo == null)
                {
                    _logCultureInfo = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
                    // Forces "." as the decimal separator so a value written as "1.5" parses the
                    // same way on any machine locale.
                    _logCultureInfo.NumberFormat.NumberDecimalSeparator = 
                        _logCultureInfo.NumberFormat.CurrencyDecimalSeparator =
                        _logCultureInfo.NumberFormat.PercentDecimalSeparator = 
                        ".";
                    // Group separators are cleared so a group separator from the current culture
                    // does not apply to these currency and percent formats.
                    _logCultureInfo.NumberFormat.CurrencyGroupSeparator = 
                        _logCultureInfo.NumberFormat.CurrencyGroupSeparator = 
                        _logCultureInfo.NumberFormat.PercentGroupSeparator =
                        "";
                }
                return _logCultureInfo;
            }
        }

        /// <summary>
        /// Timestamp taken from the line header, not the time the record was parsed.
        /// </summary>
        public DateTime RecTime { get; private set; }
        /// <summary>
        /// Source module. Equals compares it by LogsPath, and the relation matchers read its
        /// ProcessId.
        /// </summary>
        public ILogsModuleExt Module { get; private set; }

        /// <summary>
        /// The code is recomputed from the runtime type of Data, not stored. A record whose parse
        /// left Data null therefore reports "" even if its line had a code.
        /// </summary>
        public string Code
        {
            get
            {
                if (Data == null)
                {
                    return "";
                }
                else
                {
                    return talog_record_type.TalogCodes.CodeByType(Data.GetType());
                }
            }
        }
        
        /// <summary>
        ///Message data. Generic object type because can contain structure of any definition and type. Used for not skip unknown fields in logs which has own formatter
        /// </summary>
        public object Data { get; private set; }        
        /// <summary>
        /// Raw message data without any messages header
        /// </summary>
        public string StrData { get; private set; }
        /// <summary>
        /// Set once by the constructors and compared in Equals and GetHashCode alongside the time.
        /// </summary>
        public long IndexFromModule { get; private set; }
        /// <summary>
        ///Z value for working with sorted collection and avoid collisions at one time
        /// </summary>
        public int OrderZ { get; set; }
        /// <summary>
        /// Can be used for comment messages * 
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        /// Used when Data has already been parsed, so no parsing happens here.
        /// </summary>
        private RecordData(ILogsModuleExt module, long indexFromModule, DateTime recTime, object data, string strData)
        {
            Module = module;
            IndexFromModule = indexFromModule;            
            RecTime = recTime;
            Data = data;
            StrData = strData;
        }
        /// <summary>
        /// Looks up the type from the code and parses strData itself. The parse error flag and
        /// message are discarded, so Data may end up null or only partly filled. Blank text leaves
        /// Data null.
        /// </summary>
        private RecordData(ILogsModuleExt module, long indexFromModule, DateTime recTime, string code, string strData)
        {
            Module = module;
            IndexFromModule = indexFromModule;
            RecTime = recTime;
            StrData = strData;
            if (!string.IsNullOrWhiteSpace(strData))
            {
                bool isErr = false;
                string error = "";
                Data = ParseCodeObject(talog_record_type.TalogCodes.TypeByCode(code), strData, ref isErr, ref error);
            }
        }
        /// <summary>
        /// Checking is data taglogs classes has relations between selves. For example if one class contain order ID and another contain new order ID which has relation from first class
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool GetIsDataRelationReverce(RecordData other)
        {
            // Only a record that is not later than this one can be its source. Equal timestamps
            // are still checked.
            if (other == null || other.RecTime > RecTime)
            {
                return false;
            }
            else
            {
                #region construct
                // The matcher list depends only on Data, which is set only in the constructors. It
                // is built once per instance and reused for every later comparison.
                if (_listFuncsInvokeHelper == null)
                {
                    #region lock
                    // Double-checked initialisation: the unlocked check above skips the lock once
                    // the list exists, and this inner check stops two threads from both building
                    // it.
                    lock (_syncInitFuncs)
                    {
                        if (_listFuncsInvokeHelper == null)
                        {
                            List<StructHelper<Func<RecordData, int, int, bool>, int, int>> l = new List<StructHelper<Func<RecordData, int, int, bool>, int, int>>();
                            // A plain command or event matches other records carrying the same id
                            // in this record's own process.
                            if (Data is eltavio.IMCCommand || Data is eltavio.IEvent)
                            {
                                bool isCmd = Data is eltavio.IMCCommand;
                                // A link type can be both a command and an event.
                                // CommandGenerateEvent is then matched as a command and
                                // EventGenerateCommand as an event.
                                if (Data is eltavio.ICommandEventLink)
                                {
                                    if (Data is eltavio.CommandGenerateEvent)
                                    {
                                        isCmd = true;
                                    }
                                    else if (Data is eltavio.EventGenerateCommand)
                                    {
                                        isCmd = false;
                                    }
                                }
                                if (isCmd)
                                {
                                    l.Add(new StructHelper<Func<RecordData, int, int, bool>, int, int>(FFIMCCommand, Module.ProcessId, (Data as eltavio.IMCCommand).cmdID));
                                }
                                else
                                {
                                    l.Add(new StructHelper<Func<RecordData, int, int, bool>, int, int>(FFIEvent, Module.ProcessId, (Data as eltavio.IEvent).eventID));
                                }
                            }
                            // Links point back to their source id. For example, a link with
                            // SrcCmdID 42 in process 7 matches an earlier record in process 7
                            // whose cmdID or NewCmdID is 42.
                            if (Data is eltavio.ICommandGenCommandLink)
                            {
                                l.Add(new StructHelper<Func<RecordData, int, int, bool>, int, int>(FFIMCCommand, Module.ProcessId, (Data as eltavio.ICommandGenCommandLink).SrcCmdID));
                            }
                            if (Data is eltavio.IEventGenEventLink)
                            {
                                l.Add(new StructHelper<Func<RecordData, int, int, bool>, int, int>(FFIEvent, Module.ProcessId, (Data as eltavio.IEventGenEventLink).SrcEventID));
                            }
                            // Package matching needs two ids, so it does not fit the list shape
                            // and goes into the separate single slot.
                            if (Data is eltavio.IATOrderPackage)
                            {
                                funkInvokeHelper = new StructHelper<Func<RecordData, int, uint, int, bool>, int, uint, int>(FFIATOrderPackage, Module.ProcessId, (Data as eltavio.IATOrderPackage).packageID, (Data as eltavio.IATOrderPackage).m_controller_id);
                            }
                            // Cross-process links match against the source process named in the
                            // data, not the process of this record's module.
                            if (Data is eltavio.IFromProcessCommandGenCommandLink)
                            {                                
                                l.Add(new StructHelper<Func<RecordData, int, int, bool>, int, int>(FFIMCCommand, (int)(Data as eltavio.IFromProcessCommandGenCommandLink).SrcProcessID, (Data as eltavio.IFromProcessCommandGenCommandLink).SrcCmdID));
                            }
                            if (Data is eltavio.IFromProcessEventGenEventLink)
                            {
                                l.Add(new StructHelper<Func<RecordData, int, int, bool>, int, int>(FFIEvent, (int)(Data as eltavio.IFromProcessEventGenEventLink).SrcProcessID, (Data as eltavio.IFromProcessEventGenEventLink).SrcEventID));
                            }
                            // Matches an earlier record whose atmHostID equals this record's
                            // parentAtmHostID.
                            if (Data is eltavio.ParentATMCreateATMHostCmd)
                            {
                                l.Add(new StructHelper<Func<RecordData, int, int, bool>, int, int>(FFIATMHostID, Module.ProcessId, (Data as eltavio.ParentATMCreateATMHostCmd).parentAtmHostID));
                            }
                            // The list is published last, after funkInvokeHelper, because the
                            // unlocked check above looks only at this list.
                            _listFuncsInvokeHelper = l; 
                        }
                    }
                    #endregion
                }
                #endregion
                
                // Each list entry carries its matcher in Val1 and the process id and target id in
                // Val2 and Val3. The result is true if any list entry or the package matcher
                // accepts the other record.
                return _listFuncsInvokeHelper.Any(f=> f.Val1(other, f.Val2, f.Val3)) ||
                    (funkInvokeHelper != null && funkInvokeHelper.Val1(other, funkInvokeHelper.Val2, funkInvokeHelper.Val3, funkInvokeHelper.Val4));
            }
        }

        /// <summary>
        /// Data itself is compared only for being null or not; its content is covered by Code and
        /// StrData.
        /// </summary>
        public bool Equals(RecordData other)
        {
            if (other == null)
            {
                return false;
            }
            else
            {
                // The modules count as the same when both are null or when their LogsPath values
                // are equal.
                return RecTime.Equals(other.RecTime) &&
                    ((Module == null && other.Module == null) || (Module != null && other.Module != null && Module.LogsPath.Equals(other.Module.LogsPath))) &&
                    Code.Equals(other.Code) &&                    
                    ((Data == null && other.Data == null) || (Data != null && other.Data != null)) &&
                    StrData.Equals(other.StrData) &&                    
                    IndexFromModule.Equals(other.IndexFromModule)
                    ;
            }
        }

        /// <summary>
        /// Returns false for null and for objects that are not RecordData, because the `as` cast
        /// yields null.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as RecordData);
        }

        /// <summary>
        /// Folds each field in with a multiply-and-add step. A null Module is skipped rather than
        /// hashed.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 352033288;
            hashCode = hashCode * -1521134295 + RecTime.GetHashCode();
            if (Module != null)
            {
                hashCode = hashCode * -1521134295 + Module.GetHashCode();
            }
            hashCode = hashCode * -1521134295 + Code.GetHashCode();
            hashCode = hashCode * -1521134295 + StrData.GetHashCode();            
            hashCode = hashCode * -1521134295 + IndexFromModule.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Formats this record's Data, or returns "Data null" when Data is null.
        /// </summary>
        public string ToStringFormat(bool isLineBreakCollections = false, bool isLineBreakFields = false, bool isUseCustomFormat = true)
        {
            return ToStringFormat(Data, isLineBreakCollections, isLineBreakFields, isUseCustomFormat);
        }

        #region static
        /// <summary>
        /// Data is not copied. The receiving side rebuilds it from Code and StrData. The module is
        /// reduced to its path and process id, and rData.Module must be non-null because it is
        /// dereferenced here.
        /// </summary>
        public static SerializeRecordData ToSerializeRecordData(RecordData rData)
        {
            return new SerializeRecordData()
            {
                RecTime = rData.RecTime,
                Code = rData.Code,
                StrData = rData.StrData,   
                IndexFromModule = rData.IndexFromModule,
                OrderZ = rData.OrderZ,
                Module = new SerializeLogsModule(rData.Module.LogsPath, rData.Module.ProcessId),
                Info = rData.Info
            };
        }

        /// <summary>
        /// Public entry point. It marks the call as the top level, so the outer object is printed
        /// without braces and the result is trimmed.
        /// </summary>
        public static string ToStringFormat(object data, bool isLineBreakCollections = false, bool isLineBreakFields = false, bool isUseCustomFormat = true)
        {
            return ToStringFormat(data, isLineBreakCollections, isLineBreakFields, isUseCustomFormat, true);
        }

        /// <summary>
        /// Recursive formatter. Objects become "Name=value" pairs and arrays become bracketed
        /// lists; nested objects get braces and top-level ones do not. With line breaks on, each
        /// nested line is indented by four spaces.
        /// </summary>
        static string ToStringFormat(object data, bool isLineBreakCollections, bool isLineBreakFields, bool isUseCustomFormat, bool isStart)
        {
            string res = "";
            string BreakStr = "";
            if (data != null)
            {
                var tp = data.GetType();
                // Covers reference types other than arrays and strings. Such types print through
                // ITaLogCustomFormat when they implement it and custom format is allowed, and
                // otherwise property by property.
                if (tp.IsClass && !tp.IsArray && tp.Name != "String")
                {
                    if (isUseCustomFormat && tp.GetInterface("ITaLogCustomFormat") != null)
                    {
                        res = (data as ITaLogCustomFormat).GetLogCustomFormat(isLineBreakCollections, isLineBreakFields);
                    }
                    else
                    {
                        // Properties come from GetAllProperties, so printing uses the same order
                        // as parsing.
                        var propArr = GetAllProperties(tp);
                        StringBuilder sbRes = new StringBuilder();
                        if (!isStart)
                        {
                            if (isLineBreakFields)
                            {
                                BreakStr += "    ";
                                sbRes.Append("\n{\n");
                            }
                            else
                            {
                                sbRes.Append("{");
                            }
                        }
                        for (int i = 0; i < propArr.Length; i++)
                        {
                            // The child text is trimmed and then re-split on line breaks, so its
                            // lines can be joined with the current indent. A multi-line nested
                            // value thus stays aligned under its property name.
                            string pArr = ToStringFormat(propArr[i].GetValue(data, null), isLineBreakCollections, isLineBreakFields, isUseCustomFormat, false).Trim('\n', ' ');
                            sbRes.Append(BreakStr);
                            sbRes.Append(string.Format("{0}={1}", propArr[i].Name, string.Join(string.Format("\n{0}", BreakStr), pArr.Split('\n'))));
                            if (i + 1 < propArr.Length)
                            {
                                if (!isLineBreakFields)
                                {
                                    sbRes.Append(", ");
                                }
                                else
                                {
                                    sbRes.Append(",\n");
                                }
                            }
                        }
                        // Only nested objects are closed with a brace, matching the opening brace
                        // added above for non-top-level calls.
                        if (!isStart)
                        {
                            sbRes.Append(isLineBreakFields ? "\n}" : "}");
                        }
                        res = sbRes.ToString();
                    }
                }
                else if (tp.IsArray)
                {
                    // A null or empty array leaves res as "". A property holding it then prints as
                    // "Name=".
                    var arr = data as System.Collections.IList;
                    if (arr != null && arr.Count > 0)
                    {
                        StringBuilder sbRes = new StringBuilder();
                        // With collection line breaks each element goes on its own indented line
                        // between "\n[" and "\n]". Otherwise the output looks like "[1, 2, 3]".
                        if (isLineBreakCollections)
                        {
                            BreakStr = "    ";
                            sbRes.Append("\n[\n");
                        }
                        else
                        {
                            sbRes.Append("[");
                        }
                        for (int i = 0; i < arr.Count; i++)
                        {
                            sbRes.Append(BreakStr);
                            sbRes.Append(string.Join(string.Format("\n{0}", BreakStr), ToStringFormat(arr[i], isLineBreakCollections, isLineBreakFields, isUseCustomFormat, false).Trim('\n', ' ').Split('\n')));
                            if (i + 1 < arr.Count)
                            {
                                if (!isLineBreakCollections)
                                {
                                    sbRes.Append(", ");
                                }
                                else
                                {
                                    sbRes.Append(",\n");
                                }
                            }
                        }
                        sbRes.Append(isLineBreakCollections ? "\n]" : "]");
                        res = sbRes.ToString();
                    }
                }
                else if (string.Equals(tp.Name, "String", StringComparison.InvariantCultureIgnoreCase))
                {
                    res = string.Format("\"{0}\"", data.ToString());
                }
                else if (!TaLogViewUtility.SpecTypeValue(data, out res))
                {
                    res = data.ToString();
                }
            }
            else
            {
                // A null nested value prints as an empty string, so only a null top-level value
                // gives the "Data null" text.
                if (isStart)
                {
                    res = "Data null";
                }
            }
            return isStart ? res.Trim('\n', ' ') : res;
        }

        /// <summary>
        /// Convenience overload: it drops the error text and returns null on any parse failure.
        /// </summary>
        public static RecordData GetRecordData(SerializeRecordData srData)
        {
            bool isError = false;
            string error = null;
            var rd = GetRecordData(srData, out isError, ref error);
            if (isError)
            {
                rd = null;
            }
            return rd;
        }
        /// <summary>
        /// The module is wrapped in a FakeLogsModule built from the serialized path and process id,
        /// and the type is looked up again from the stored code.
        /// </summary>
        public static RecordData GetRecordData(SerializeRecordData srData, out bool isError, ref string error)
        {
            return GetRecordData(talog_record_type.TalogCodes.TypeByCode(srData.Code), new FakeLogsModule(srData.Module), srData.IndexFromModule, srData.RecTime, srData.StrData, out isError, ref error, srData.Info);
        }
        /// <summary>
        /// Builds the record from parsed text. isError is reset here, and when ParseCodeObject
        /// reports an error the partly built record is discarded and null is returned.
        /// </summary>
        public static RecordData GetRecordData(Type _type, ILogsModuleExt module, long indexFromModule, DateTime recTime, string strData, out bool isError, ref string error, string info = null)
        {
            isError = false;
            RecordData rd = new RecordData(module, indexFromModule, recTime, ParseCodeObject(_type, strData, ref isError, ref error), strData);
            rd.Info = info;
            if (isError)
            {
                rd = null;
            }
            return rd;
        }
        /// <summary>
        /// Gives properties in the order their values are laid out in log text. If the type has a
        /// public field named "properties" that yields a non-empty string[] when read with a null
        /// target, those names fix the order. Otherwise reflection order from GetProperties is
        /// used.
        /// </summary>
        private static System.Reflection.PropertyInfo[] GetAllProperties(Type type)
        {
            System.Reflection.PropertyInfo[] res = null;
            bool isFind = false;
            try
            {
                var prFi = type.GetField("properties");
                if (prFi != null)
                {
                    var prNames = prFi.GetValue(null) as string[];
                    if (prNames != null && prNames.Length > 0)
                    {
                        if (type.BaseType != null && type.BaseType.Name != "Object")
                        {
                            // The type's own names come first and the base type's properties
                            // follow. For example, Derived names {A, B} over Base names {X} give
                            // [A, B, X].
                            var PrList = GetAllProperties(type.BaseType);
                            res = new System.Reflection.PropertyInfo[PrList.Length + prNames.Length];
                            PrList.CopyTo(res, prNames.Length);
                        }
                        else
                        {
                            res = new System.Reflection.PropertyInfo[prNames.Length];
                        }
                        for (int i = 0; i < prNames.Length; i++)
                        {
                            res[i] = type.GetProperty(prNames[i]);
                        }
                        isFind = true;
                    }
                }
            }
            catch (Exception) { }
            if (!isFind)
            {
                res = type.GetProperties();
            }
            return res;
        }
        /// <summary>
        /// Recursively parses text into an instance of type. Errors are reported through the ref
        /// flag and message, which are shared across the whole recursion, so once isError is set it
        /// stays set. The return value can still be a partly filled object, so callers must check
        /// isError.
        /// </summary>
        public static object ParseCodeObject(Type type, string data, ref bool isError, ref string error)
        {
            if (type == null)
            {
                error = string.Format("Type can not be null! Data = {0}", !string.IsNullOrWhiteSpace(data) ? data : "NULL");
                isError = true;
                return null;
            }
            else if (string.IsNullOrWhiteSpace(data))
            {
                error = "";
            }
            object res = null;

            bool isCollection = false;
            // Splits the text at the top level only. Nested braces and brackets stay inside a
            // single field for the recursive call to split again.
            string[] dataFileds = ParseDataToList(data, out isCollection);

            if (type.IsClass && !type.IsArray && type.Name != "String")
            {
                // The type needs a public parameterless constructor, because the instance is
                // created before any field is read.
                res = Activator.CreateInstance(type);
                var PrArr = GetAllProperties(type);
                //with virtual methods
                if (dataFileds.Length - 1 == PrArr.Length && string.IsNullOrEmpty(dataFileds[0]))
                {
                    dataFileds = dataFileds.Where((v, i) => i > 0).ToArray();
                }

                // Fields map to properties by position. An empty field leaves its property at the
                // default value from the constructor.
                if (dataFileds.Length == PrArr.Length)
                {
                    for (int i = 0; i < PrArr.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(dataFileds[i]))
                        {
                            var pVal = ParseCodeObject(PrArr[i].PropertyType, dataFileds[i], ref isError, ref error);
                            if (!isError)
                            {
                                PrArr[i].SetValue(res, pVal, null);
                            }
                            else
                            {
                                error += string.Format("Error parse item type \"{0}\", data = {1}, item index = {2}\r\n", PrArr[i].PropertyType.FullName, dataFileds[i], i);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    error += string.Format("The number of parsed elements ({0})\"{1}\" does not match the number of class fields ({2})\"{3}\"\r\n", dataFileds.Length, data, PrArr.Length, type.FullName);
                    isError = true;
                }
            }
            else if (type.IsArray)
            {
                try
                {
                    // Space-separated text is a collection of that many elements. For example, "3
                    // 4 5" for int[] gives three elements, while text with no top-level space
                    // gives a one-element array.
                    int count = isCollection ? dataFileds.Length : 1;
                    var arr = (System.Collections.IList)Activator.CreateInstance(type, count);
                    for (int i = 0; i < count; i++)
                    {
                        // When the split count does not match a one-element array, the whole text
                        // is passed down so the element can split it itself.
                        arr[i] = ParseCodeObject(type.GetElementType(), dataFileds.Length == count || isCollection ? dataFileds[i] : data, ref isError, ref error);
                        if (isError)
                        {
                            error += string.Format("Error parse array item type \"{0}\", data = {1}, item index = {2}\r\n", type.GetElementType().FullName, isCollection ? dataFileds[i] : data, i);
                            break;
                        }
                    }
                    if (!isError)
                    {
                        res = arr;
                    }
                }
                catch (Exception e1)
                {
                    error += e1.Message;
                    isError = true;
                }
            }
            else if (dataFileds.Length == 1)
            {
                try
                {
                    if (type.Name == "Boolean")
                    {
                        res = (dataFileds[0] == "0" ? false : true);
                    }
                    else
                    {
                        // Other scalars go through the type's TypeConverter with LogCultureInfo. A
                        // conversion exception is turned into an error message instead of being
                        // thrown.
                        res = System.ComponentModel.TypeDescriptor.GetConverter(type).ConvertFromString(null, LogCultureInfo, dataFileds[0]);
                    }
                }
                catch (Exception e1)
                {
                    error += e1.Message;
                    isError = true;
                }
            }
            else
            {
                error += string.Format("Type = {0}, The number of parsed elements ({1})\"{2}\" \r\n", type.FullName, dataFileds.Length, data);
                isError = true;
            }
            return res;
        }

        /// <summary>
        /// Tokeniser for log payloads. Semicolons separate fields, spaces separate collection
        /// items, and separators inside braces, brackets or double quotes are ignored. str must not
        /// be null, because its Length is read straight away.
        /// </summary>
        public static string[] ParseDataToList(string str, out bool isDetectCollection)
        {
            List<string> res = new List<string>();
            List<string> list = new List<string>();
            int si = 0, spaceIndex = 0;
            // Depth counter: openers decrease it and closers increase it, so 0 means top level and
            // nested text gives a negative value.
            int isObj = 0;
            bool isString = false;

            isDetectCollection = false;
            for (int i = 0; i < str.Length; i++)
            {
                char val = str[i];
                switch (val)
                {
                    case '\\':
                        break;
                    case '|':
                        break;
                    // For example, "1;2;{3;4}" splits into "1", "2" and "{3;4}", and the outer
                    // braces are stripped afterwards. A trailing ";" adds an empty last field.
                    case ';':
                        if (isObj == 0 && !isString)
                        {
                            if (i - si > 0)
                            {
                                res.Add(str.Substring(si, i - si));
                            }
                            else
                            {
                                res.Add("");
                            }
                            si = i + 1;
                        }
                        break;
                    case '{':
                    case '[':
                        if (!isString)
                        {
                            isObj--;
                        }
                        break;
                    case '}':
                    case ']':
                        if (!isString)
                        {
                            isObj++;
                        }
                        break;
                    // Quotes toggle string mode only at the top level, so quotes inside a nested
                    // object do not hide its separators here.
                    case '"':
                        if (isObj == 0)
                        {
                            isString = !isString;
                        }
                        break;
                    // Top-level spaces are collected in a separate list that replaces the
                    // semicolon split when at least one space is found.
                    case ' ':
                        if (isObj == 0 && !isString)
                        {

                            if (i - spaceIndex > 0)
                            {
                                list.Add(str.Substring(spaceIndex, i - spaceIndex));
                            }
                            else
                            {
                                list.Add("");
                            }
                            spaceIndex = i + 1;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Any top-level space makes the whole text a collection. For example, "5 6 7" gives
            // "5", "6", "7", and the semicolon fields found above are discarded.
            if (spaceIndex > 0)
            {
                if (str.Length - spaceIndex > 0)
                {
                    list.Add(str.Substring(spaceIndex, str.Length - spaceIndex));
                }
                else
                {
                    list.Add("");
                }
                isDetectCollection = true;
                res = list;
            }
            else if (str.Length - si > 0)
            {
                string s1 = str.Substring(si, str.Length - si);
                // A lone token has its surrounding backslashes and quotes removed, so "\"abc\""
                // becomes abc. An empty input reaches the else branch below and yields a single
                // "".
                if (res.Count == 0)
                {
                    res.Add(s1.Trim('\\', '"'));
                }
                else
                {
                    res.Add(s1);
                }
            }
            else
            {
                res.Add("");
            }

            // Removes one outer pair of braces or brackets from each part, so the recursive parse
            // sees only the inner fields.
            for (int j = 0; j < res.Count; j++)
            {
                if ((res[j].StartsWith("{") && res[j].EndsWith("}")) || (res[j].StartsWith("[") && res[j].EndsWith("]")))
                {
                    res[j] = res[j].Substring(1, res[j].Length - 2);
                }
            }

            return res.ToArray();
        }

        /// <summary>
        /// Line parser. Line breaks are stripped before matching against LogsModule.patNewWithCode.
        /// It returns null when the header does not match, when the code is "ZZ", or when the
        /// payload fails to parse.
        /// </summary>
        public static Func<string, double, double, ILogsModuleExt, long, RecordData> FuncCreator = (string line, double linePos, double linePosScroll, ILogsModuleExt module, long indexFromModule) =>
        {
            string newLine = line.Replace("\r", "").Replace("\n", "");
            Regex regex = new Regex(LogsModule.patNewWithCode);
            var newMatch = regex.Match(newLine);
            if (newMatch.Success)
            {
                string code = newMatch.Groups[1].Value;
                uint time = (uint)LogsModule.GetNum(newMatch.Groups[2].Value, System.Globalization.NumberStyles.HexNumber);
                // Groups 5, 4 and 3 give year, month and day, and groups 6 to 9 give hour, minute,
                // second and millisecond.
                DateTime rt = new DateTime(int.Parse(newMatch.Groups[5].Value), int.Parse(newMatch.Groups[4].Value), int.Parse(newMatch.Groups[3].Value), int.Parse(newMatch.Groups[6].Value), int.Parse(newMatch.Groups[7].Value), int.Parse(newMatch.Groups[8].Value), int.Parse(newMatch.Groups[9].Value));

                if (code != "ZZ")
                {
                    // The payload starts right after the first occurrence of the matched header
                    // text.
                    int index = newLine.IndexOf(newMatch.Value) + newMatch.Value.Length;

                    bool isErr = false;
                    string err = "";
                    return RecordData.GetRecordData(talog_record_type.TalogCodes.TypeByCode(code), module, indexFromModule, rt, newLine.Substring(index), out isErr, ref err);
                }
            }
            return null;
        };

        #region actions
        /// <summary>
        /// Matches a record whose command id, or whose newly generated command id, equals v in the
        /// given process. That lets a link's source id find either the original command or an
        /// earlier link that produced it.
        /// </summary>
        public static Func<RecordData, int, int, bool> FFIMCCommand = (RecordData r, int processID, int v) =>
        {
            if (!r.Module.ProcessId.Equals(processID)) return false;
            if (r.Data is eltavio.IMCCommand)
            {
                return v.Equals((r.Data as eltavio.IMCCommand).cmdID);
            }
            else if (r.Data is eltavio.ICommandGenCommandLink)
            {
                return v.Equals((r.Data as eltavio.ICommandGenCommandLink).NewCmdID);
            }
            else if (r.Data is eltavio.IFromProcessCommandGenCommandLink)
                {
                    return v.Equals((r.Data as eltavio.IFromProcessCommandGenCommandLink).NewCmdID);
                }
                else
            {
                return false;
            }
        };
        /// <summary>
        /// Event counterpart of FFIMCCommand. It compares v with eventID or with the NewEventID of
        /// either event link kind.
        /// </summary>
        public static Func<RecordData, int, int, bool> FFIEvent = (RecordData r, int processID, int v) =>
        {
            if (!r.Module.ProcessId.Equals(processID)) return false;
            if (r.Data is eltavio.IEvent)
            {
                return v.Equals((r.Data as eltavio.IEvent).eventID);
            }
            else if (r.Data is eltavio.IEventGenEventLink)
            {
                return v.Equals((r.Data as eltavio.IEventGenEventLink).NewEventID);
            }
            else if (r.Data is eltavio.IFromProcessEventGenEventLink)
                {
                    return v.Equals((r.Data as eltavio.IFromProcessEventGenEventLink).NewEventID);
                }
            else
            {
                return false;
            }
        };
        /// <summary>
        /// A package matches only when both the package id and the controller id agree.
        /// </summary>
        public static Func<RecordData, int, uint, int, bool> FFIATOrderPackage = (RecordData r, int processID, uint v1, int v2) =>
        {
            if (!r.Module.ProcessId.Equals(processID)) return false;
            if (r.Data is eltavio.IATOrderPackage)
            {
                return v1.Equals((r.Data as eltavio.IATOrderPackage).packageID) && v2.Equals((r.Data as eltavio.IATOrderPackage).m_controller_id);
            }
            else
            {
                return false;
            }
        };
        /// <summary>
        /// Matches a record whose atmHostID equals v in the given process.
        /// </summary>
        public static Func<RecordData, int, int, bool> FFIATMHostID = (RecordData r, int processID, int v) =>
        {
            if (!r.Module.ProcessId.Equals(processID)) return false;
            if (r.Data is eltavio.IATMHostID)
            {
                return v.Equals((r.Data as eltavio.IATMHostID).atmHostID);
            }
            else
            {
                return false;
            }
        };

        /// <summary>
        /// Lock object for this instance only, which guards the one-time build of its matcher list.
        /// </summary>
        private object _syncInitFuncs = new object();
        /// <summary>
        /// Null until the first relation check. After that it holds every single-id matcher that
        /// applies to this record's Data, possibly none.
        /// </summary>
        private List<StructHelper<Func<RecordData, int, int, bool>, int, int>> _listFuncsInvokeHelper = null;
        /// <summary>
        /// Stays null unless Data is an IATOrderPackage. It is set inside the same locked build as
        /// the list.
        /// </summary>
        private StructHelper<Func<RecordData, int, uint, int, bool>, int, uint, int> funkInvokeHelper = null;
        #endregion
        #endregion
    }
}
