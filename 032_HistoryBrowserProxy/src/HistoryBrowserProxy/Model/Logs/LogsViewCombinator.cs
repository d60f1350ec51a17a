/*
 * Maps record codes from talog_record_type.TalogCodes to the interfaces their types implement and
 * to EGroupContentFromHistoryOrder groups, plus a reverse lookup from a code to its group.
 * Interface matching resolves each known code to a Type and keeps it if that type implements any
 * requested interface name. Group lookup collects and merges codes per enum value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model.HistoryOrder;
using eltavio;
using CSGeneratorEnums;

namespace HistoryBrowserProxy.Model.Logs
{
    /// <summary>
    /// Класс описывает подмножесто отображаемых, отфильтрованных записей 
    /// с их предварительной сортировкой или группированием.
    /// </summary>
    public partial class LogsViewCombinator
    {
        public static string[] GetCodesByInterfase(params Type[] interfaceType)
        {
            if (interfaceType != null)
            {
                // Only the simple names are passed on, so two interfaces sharing a name in
                // different namespaces match alike.
                return GetCodesByInterfase(interfaceType.Select(t => t.Name).ToArray());
            }
            return new string[0];
        }

        public static string[] GetCodesByInterfase(params string[] interfaceName)
        {
            if (interfaceName != null)
                return talog_record_type.TalogCodes.Codes.Where((string code) =>
                {
                    Type type = talog_record_type.TalogCodes.TypeByCode(code);
                    if (type != null)
                    {
                        return interfaceName.Any((iName) => type.GetInterface(iName) != null);
                    }
                    // Codes with no resolvable type are dropped.
                    return false;
                }).ToArray();

            return new string[0];
        }

        public static string[] GetCodesByGroupContentFromHistoryOrder(params EGroupContentFromHistoryOrder[] eTypes)
        {
            if (eTypes == null || !eTypes.Any())
            {
                // A null or empty request means every group.
                eTypes = ((IEnumerable)Enum.GetValues(typeof(EGroupContentFromHistoryOrder))).Cast<EGroupContentFromHistoryOrder>().ToArray();
            }

            return eTypes.SelectMany((eType) =>
            {
                var codes = talog_record_type.TalogCodes.CodesByGroupHistoryOrder(eType.ToString());
                if (codes == null)
                {
                    // A group with no codes contributes an empty array, so SelectMany never
                    // enumerates null.
                    return new string[] { };
                }
                return codes;
            }).Distinct().ToArray();
        }

        public static EGroupContentFromHistoryOrder GetEGroupContentFromHistoryOrderByCode(string code)
        {
            foreach (EGroupContentFromHistoryOrder eType in Enum.GetValues(typeof(EGroupContentFromHistoryOrder)))
            {
                // The first enum value in declaration order whose codes contain the code wins;
                // each pass rebuilds that group's list.
                if (GetCodesByGroupContentFromHistoryOrder(eType).Contains(code))
                    return eType;
            }
            // Reached when no group lists the code.
            return EGroupContentFromHistoryOrder.None;
        }
    }
}
