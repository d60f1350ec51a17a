/*
 * Maps strategy, order and export enum values to display text from Properties.Resources, and
 * decides which columns each export table offers, shows by default, sorts by, and how each
 * column's type and size are declared. The ToResourceName and ToResourceDescription overloads only
 * translate values and keep no state. The export part works as a chain: GetTypeExportAllColumns
 * and GetTypeExportDefaultColumns each build a fixed list per table and then subtract
 * GetTypeExportNotAvailable. GetTypeSortingDefault, GetTypeADODB and GetTypeSizeADODB then
 * describe the columns that remain. A new ETypeExport value has to be added to both numeric
 * mappings, or those methods throw InvalidCastException for it.
 */
using System;
using System.Linq;
using FTOProxy.EnumsType;
using FTOProxy.Model.Settings;

using StrategyOrdersMonitor.Interop;

namespace FTOProxy.Helper
{
    /// <summary>
    /// Дополнительные функции
    /// </summary>
    public static class Utils
    {

        #region [.ResourceName.]

        /// <summary>
        /// Returns the resource text for a general strategy column. Any value not listed falls
        /// through to the literal "None" instead of throwing, so callers always get a non-null
        /// label even for new enum members.
        /// </summary>
        public static string ToResourceName(this ETypeGeneralColumn type)
        {
            switch (type)
            {
                case ETypeGeneralColumn.StrategyStartTime: return Properties.Resources.ETypeGeneralColumn_StrategyStartTime;
                case ETypeGeneralColumn.StrategyStopTime: return Properties.Resources.ETypeGeneralColumn_StrategyStopTime;
                case ETypeGeneralColumn.Inputs: return Properties.Resources.ETypeGeneralColumn_Inputs;
                case ETypeGeneralColumn.Mode: return Properties.Resources.ETypeGeneralColumn_Mode;
                case ETypeGeneralColumn.NetProfit: return Properties.Resources.ETypeGeneralColumn_NetProfit;
                case ETypeGeneralColumn.Equity: return Properties.Resources.ETypeGeneralColumn_Equity;
                case ETypeGeneralColumn.MarketPosition: return Properties.Resources.ETypeGeneralColumn_MarketPosition;
                case ETypeGeneralColumn.AverageEntryPrice: return Properties.Resources.ETypeGeneralColumn_AverageEntryPrice;
                case ETypeGeneralColumn.OpenProfit: return Properties.Resources.ETypeGeneralColumn_OpenProfit;
                // Unlisted general columns get "None", unlike most other overloads here, which use
                // "N/A" or throw.
                default: return "None";
            }
        }

        /// <summary>
        /// Returns the display name of a strategy calculation mode. The two off modes return the
        /// name of their base mode, so FT_SCM_Off shows as AA and FT_SCM_SA_OFF shows as SA.
        /// Whether the mode is off can only be seen through ToResourceDescription.
        /// </summary>
        public static string ToResourceName(this FTO_StrategyCalcMode type)
        {
            switch (type)
            {
                case FTO_StrategyCalcMode.FT_SCM_AA: return Properties.Resources.FTO_StrategyCalcMode_FT_SCM_AA;
                case FTO_StrategyCalcMode.FT_SCM_BT: return Properties.Resources.FTO_StrategyCalcMode_FT_SCM_BT;
                case FTO_StrategyCalcMode.FT_SCM_DTAA: return Properties.Resources.FTO_StrategyCalcMode_FT_SCM_DTAA;
                case FTO_StrategyCalcMode.FT_SCM_DTSA: return Properties.Resources.FTO_StrategyCalcMode_FT_SCM_DTSA;
                case FTO_StrategyCalcMode.FT_SCM_FWT: return Properties.Resources.FTO_StrategyCalcMode_FT_SCM_FWT;
                case FTO_StrategyCalcMode.FT_SCM_SA: return Properties.Resources.FTO_StrategyCalcMode_FT_SCM_SA;
                // FT_SCM_Off deliberately shares the AA name, and the next case shares the SA
                // name, so on and off states display the same title.
                case FTO_StrategyCalcMode.FT_SCM_Off: return Properties.Resources.FTO_StrategyCalcMode_FT_SCM_AA;
                case FTO_StrategyCalcMode.FT_SCM_SA_OFF: return Properties.Resources.FTO_StrategyCalcMode_FT_SCM_SA;
                default: return "N/A";
            }
        }

        /// <summary>
        /// Returns the description of a calculation mode. For AA, DTAA, DTSA and SA, isOff picks
        /// the _On or _Off text; for example, FT_SCM_SA with isOff true gives Desc_..._SA_Off. BT
        /// and FWT have one text and ignore isOff. The explicit off modes always give the off text
        /// of their base mode, whatever isOff says.
        /// </summary>
        public static string ToResourceDescription(this FTO_StrategyCalcMode type, bool isOff)
        {
            switch (type)
            {
                // isOff == false selects the _On resource, and any true value selects _Off.
                case FTO_StrategyCalcMode.FT_SCM_AA: return isOff == false ? Properties.Resources.Desc_FTO_StrategyCalcMode_FT_SCM_AA_On : Properties.Resources.Desc_FTO_StrategyCalcMode_FT_SCM_AA_Off;
                case FTO_StrategyCalcMode.FT_SCM_BT: return Properties.Resources.Desc_FTO_StrategyCalcMode_FT_SCM_BT;
                case FTO_StrategyCalcMode.FT_SCM_DTAA: return isOff == false ? Properties.Resources.Desc_FTO_StrategyCalcMode_FT_SCM_DTAA_On : Properties.Resources.Desc_FTO_StrategyCalcMode_FT_SCM_DTAA_Off;
                case FTO_StrategyCalcMode.FT_SCM_DTSA: return isOff == false ? Properties.Resources.Desc_FTO_StrategyCalcMode_FT_SCM_DTSA_On : Properties.Resources.Desc_FTO_StrategyCalcMode_FT_SCM_DTSA_Off;
                case FTO_StrategyCalcMode.FT_SCM_FWT: return Properties.Resources.Desc_FTO_StrategyCalcMode_FT_SCM_FWT;
                case FTO_StrategyCalcMode.FT_SCM_SA: return isOff == false ? Properties.Resources.Desc_FTO_StrategyCalcMode_FT_SCM_SA_On : Properties.Resources.Desc_FTO_StrategyCalcMode_FT_SCM_SA_Off;
                // The explicit off modes ignore the isOff flag and always describe the off state
                // of AA or SA.
                case FTO_StrategyCalcMode.FT_SCM_Off: return Properties.Resources.Desc_FTO_StrategyCalcMode_FT_SCM_AA_Off;
                case FTO_StrategyCalcMode.FT_SCM_SA_OFF: return Properties.Resources.Desc_FTO_StrategyCalcMode_FT_SCM_SA_Off;
                // Unlisted modes yield "N/A" rather than an exception.
                default: return "N/A";
            }
        }

        /// <summary>
        /// Returns the header text for an order-table column. Unknown values return "N/A", so a
        /// missing case shows as a literal header instead of failing.
        /// </summary>
        public static string ToResourceName(this ETypeOrderColumn type)
        {
            switch (type)
            {
                case ETypeOrderColumn.GeneratedTime: return Properties.Resources.OrderColumn_GeneratedTime;
                case ETypeOrderColumn.Instruction: return Properties.Resources.OrderColumn_Instruction;
                case ETypeOrderColumn.Name: return Properties.Resources.OrderColumn_Name;
                case ETypeOrderColumn.State: return Properties.Resources.OrderColumn_State;
                case ETypeOrderColumn.Action: return Properties.Resources.OrderColumn_Action;
                case ETypeOrderColumn.Type: return Properties.Resources.OrderColumn_Type;
                case ETypeOrderColumn.Category: return Properties.Resources.OrderColumn_Category;
                case ETypeOrderColumn.Quantity: return Properties.Resources.OrderColumn_Quantity;
                case ETypeOrderColumn.FromEntry: return Properties.Resources.OrderColumn_FromEntry;
                case ETypeOrderColumn.StopPrice: return Properties.Resources.OrderColumn_StopPrice;
                case ETypeOrderColumn.LimitPrice: return Properties.Resources.OrderColumn_LimitPrice;
                case ETypeOrderColumn.IogMode: return Properties.Resources.OrderColumn_IogMode;
                case ETypeOrderColumn.FinalizedTime: return Properties.Resources.OrderColumn_FinalizedTime;
                case ETypeOrderColumn.FilledQuantity: return Properties.Resources.OrderColumn_FilledQuantity;
                case ETypeOrderColumn.FillPrice: return Properties.Resources.OrderColumn_FillPrice;
                default: return "N/A";
            }
        }

        /// <summary>
        /// Translates an order status into its localized label. Any status not in the eight cases
        /// becomes "N/A".
        /// </summary>
        public static string ToResourceName(this FTO_OrderStatus type)
        {
            switch (type)
            {
                case FTO_OrderStatus.FTOS_Activated: return Properties.Resources.OrderStatus_Activated;
                case FTO_OrderStatus.FTOS_Pending: return Properties.Resources.OrderStatus_Pending;
                case FTO_OrderStatus.FTOS_Cancelled: return Properties.Resources.OrderStatus_Cancelled;
                case FTO_OrderStatus.FTOS_Filled: return Properties.Resources.OrderStatus_Filled;
                case FTO_OrderStatus.FTOS_Generated: return Properties.Resources.OrderStatus_Generated;
                case FTO_OrderStatus.FTOS_Rejected: return Properties.Resources.OrderStatus_Rejected;
                case FTO_OrderStatus.FTOS_Unknown: return Properties.Resources.OrderStatus_Unknown;
                case FTO_OrderStatus.FTOS_Working: return Properties.Resources.OrderStatus_Working;
                default: return "N/A";
            }
        }

        /// <summary>
        /// Translates a buy/sell side into a label. FTBS_Unknown is grouped with default on
        /// purpose, so it also yields "N/A" rather than an exception.
        /// </summary>
        public static string ToResourceName(this FTO_BuySell type)
        {
            switch (type)
            {
                case FTO_BuySell.FTBS_Buy: return Properties.Resources.Buy;
                case FTO_BuySell.FTBS_Sell: return Properties.Resources.Sell;
                // Unknown falls through to the default branch and shares its "N/A" result.
                case FTO_BuySell.FTBS_Unknown:
                default: return "N/A";
            }
        }

        /// <summary>
        /// Single-argument entry/exit label; any other value returns "N/A". The two-argument
        /// overloads below throw instead.
        /// </summary>
        public static string ToResourceName(this FTO_EntryExit type)
        {
            switch (type)
            {
                case FTO_EntryExit.FTEX_Entry: return Properties.Resources.Entry;
                case FTO_EntryExit.FTEX_Exit: return Properties.Resources.Exit;
                default: return "N/A";
            }
        }

        /// <summary>
        /// Combines entry/exit with the side into one of four action codes: Entry+Buy gives LE,
        /// Entry+Sell gives SE, Exit+Buy gives LX and Exit+Sell gives SX. Any unknown or unlisted
        /// side or direction throws ArgumentException, so callers must filter FTBS_Unknown first.
        /// </summary>
        public static string ToResourceName(this FTO_EntryExit type, FTO_BuySell bsType)
        {
            switch (type)
            {
                case FTO_EntryExit.FTEX_Entry:
                    switch (bsType)
                    {
                        case FTO_BuySell.FTBS_Buy: return Properties.Resources.ActionType_LE;
                        case FTO_BuySell.FTBS_Sell: return Properties.Resources.ActionType_SE;
                        case FTO_BuySell.FTBS_Unknown:
                        // An entry with an unknown side has no action code, so the call fails with
                        // ArgumentException.
                        default: throw new ArgumentException();
                    }
                case FTO_EntryExit.FTEX_Exit:
                    switch (bsType)
                    {
                        case FTO_BuySell.FTBS_Buy: return Properties.Resources.ActionType_LX;
                        case FTO_BuySell.FTBS_Sell: return Properties.Resources.ActionType_SX;
                        case FTO_BuySell.FTBS_Unknown:
                        default: throw new ArgumentException();
                    }
                // Entry/exit values other than Entry and Exit have no action code and also throw.
                default: throw new ArgumentException();
            }
        }

        /// <summary>
        /// Mirror of the previous overload with the receiver swapped, using the same four-way
        /// mapping; for example, Sell with Exit gives ActionType_SX. The two overloads must stay in
        /// step, or the same order would show different actions depending on which value the call
        /// starts from.
        /// </summary>
        public static string ToResourceName(this FTO_BuySell type, FTO_EntryExit eType)
        {
            switch (type)
            {
                case FTO_BuySell.FTBS_Buy:
                    switch (eType)
                    {
                        case FTO_EntryExit.FTEX_Entry: return Properties.Resources.ActionType_LE;
                        case FTO_EntryExit.FTEX_Exit: return Properties.Resources.ActionType_LX;
                        default: throw new ArgumentException();
                    }
                case FTO_BuySell.FTBS_Sell:
                    switch (eType)
                    {
                        case FTO_EntryExit.FTEX_Entry: return Properties.Resources.ActionType_SE;
                        case FTO_EntryExit.FTEX_Exit: return Properties.Resources.ActionType_SX;
                        default: throw new ArgumentException();
                    }
                // An unknown side throws instead of returning "N/A", unlike the single-argument
                // side overload.
                case FTO_BuySell.FTBS_Unknown:
                default: throw new ArgumentException();
            }
        }

        /// <summary>
        /// Returns the label for an order category. Unlike its neighbours, an unlisted category
        /// returns an empty string, which leaves a blank cell rather than "N/A".
        /// </summary>
        public static string ToResourceName(this FTO_OrderCategory type)
        {
            switch (type)
            {
                case FTO_OrderCategory.FTOC_Close: return Properties.Resources.OrderCategory_Close;
                case FTO_OrderCategory.FTOC_Limit: return Properties.Resources.OrderCategory_Limit;
                case FTO_OrderCategory.FTOC_Market: return Properties.Resources.OrderCategory_Market;
                case FTO_OrderCategory.FTOC_MarketRangeClose: return Properties.Resources.OrderCategory_MarketRangeClose;
                case FTO_OrderCategory.FTOC_MarketRangeOpen: return Properties.Resources.OrderCategory_MarketRangeOpen;
                case FTO_OrderCategory.FTOC_Open: return Properties.Resources.OrderCategory_Open;
                case FTO_OrderCategory.FTOC_Stop: return Properties.Resources.OrderCategory_Stop;
                case FTO_OrderCategory.FTOC_StopLimit: return Properties.Resources.OrderCategory_StopLimit;
                case FTO_OrderCategory.FTOC_ChangeMarketPosition: return Properties.Resources.OrderCategory_ChangeMarketPosition;
                // Empty string, not "N/A", for unlisted categories.
                default: return "";
            }
        }

        /// <summary>
        /// Returns the label for an IOG calculation mode; unlisted values give "N/A".
        /// </summary>
        public static string ToResourceName(this FTO_IOGCalculationMode type)
        {
            switch (type)
            {
                case FTO_IOGCalculationMode.FTIG_AllowAll: return Properties.Resources.IOGCalculationMode_AllowAll;
                case FTO_IOGCalculationMode.FTIG_CMP: return Properties.Resources.IOGCalculationMode_CMP;
                case FTO_IOGCalculationMode.FTIG_Disabled: return Properties.Resources.IOGCalculationMode_Disabled;
                case FTO_IOGCalculationMode.FTIG_LimitAll: return Properties.Resources.IOGCalculationMode_LimitAll;
                case FTO_IOGCalculationMode.FTIG_LimitSame: return Properties.Resources.IOGCalculationMode_LimitSame;
                default: return "N/A";
            }
        }

        /// <summary>
        /// Returns the title of an export table. Any value outside the five tables throws
        /// InvalidCastException, which is the failure used by every export-related method in this
        /// class.
        /// </summary>
        public static string ToResourceName(this ETypeTableExport typeTableExport)
        {
            switch (typeTableExport)
            {
                case ETypeTableExport.ActiveOrders: return Properties.Resources.ETypeTableExport_ActiveOrders;
                case ETypeTableExport.CanceledOrders: return Properties.Resources.ETypeTableExport_CanceledOrders;
                case ETypeTableExport.FilledOrders: return Properties.Resources.ETypeTableExport_FilledOrders;
                case ETypeTableExport.GeneratedOrders: return Properties.Resources.ETypeTableExport_GeneratedOrders;
                case ETypeTableExport.OpenPositions: return Properties.Resources.ETypeTableExport_OpenPositions;
                default: throw new InvalidCastException();
            }
        }

        /// <summary>
        /// Returns the column header for an export field. Every ETypeExport value, including Empty,
        /// must have a case here. Otherwise export setup fails with InvalidCastException instead of
        /// showing a placeholder.
        /// </summary>
        public static string ToResourceName(this ETypeExport typeExport)
        {
            switch (typeExport)
            {
                case ETypeExport.Empty: return Properties.Resources.ETypeExport_Empty;
                case ETypeExport.AvgFillPrice: return Properties.Resources.ETypeExport_AvgFillPrice;
                case ETypeExport.Category: return Properties.Resources.ETypeExport_Category;
                case ETypeExport.EntryPrice: return Properties.Resources.ETypeExport_EntryPrice;
                case ETypeExport.EntryTime: return Properties.Resources.ETypeExport_EntryTime;
                case ETypeExport.FillTime: return Properties.Resources.ETypeExport_FillTime;
                case ETypeExport.FuturesExpirationDate: return Properties.Resources.ETypeExport_FuturesExpirationDate;
                case ETypeExport.FuturesIndex: return Properties.Resources.ETypeExport_FuturesIndex;
                case ETypeExport.FuturesMonth: return Properties.Resources.ETypeExport_FuturesMonth;
                case ETypeExport.Generated: return Properties.Resources.ETypeExport_Generated;
                case ETypeExport.Instruction: return Properties.Resources.ETypeExport_Instruction;
                case ETypeExport.LastPrice: return Properties.Resources.ETypeExport_LastPrice;
                case ETypeExport.LimitPrice: return Properties.Resources.ETypeExport_LimitPrice;
                case ETypeExport.Name: return Properties.Resources.ETypeExport_Name;
                case ETypeExport.Action: return Properties.Resources.ETypeExport_Action;
                case ETypeExport.OrderType: return Properties.Resources.ETypeExport_OrderType;
                case ETypeExport.ActionType: return Properties.Resources.ETypeExport_ActionType;
                case ETypeExport.PositionDescription1: return Properties.Resources.ETypeExport_PositionDescription1;
                case ETypeExport.PositionDescription2: return Properties.Resources.ETypeExport_PositionDescription2;
                case ETypeExport.PositionDirection: return Properties.Resources.ETypeExport_PositionDirection;
                case ETypeExport.PositionSize: return Properties.Resources.ETypeExport_PositionSize;
                case ETypeExport.Profit: return Properties.Resources.ETypeExport_Profit;
                case ETypeExport.Qty: return Properties.Resources.ETypeExport_Qty;
                case ETypeExport.QtyFilled: return Properties.Resources.ETypeExport_QtyFilled;
                case ETypeExport.SeriesResolution: return Properties.Resources.ETypeExport_SeriesResolution;
                case ETypeExport.State: return Properties.Resources.ETypeExport_State;
                case ETypeExport.StopPrice: return Properties.Resources.ETypeExport_StopPrice;
                case ETypeExport.Strategy: return Properties.Resources.ETypeExport_Strategy;
                case ETypeExport.SymbolDescription: return Properties.Resources.ETypeExport_SymbolDescription;
                case ETypeExport.SymbolRoot: return Properties.Resources.ETypeExport_SymbolRoot;
                case ETypeExport.Symbol: return Properties.Resources.ETypeExport_Symbol;
                case ETypeExport.Workspace: return Properties.Resources.ETypeExport_Workspace;
                // Unlisted export fields throw InvalidCastException rather than falling back to
                // "N/A".
                default: throw new InvalidCastException();
            }
        }

        #endregion

        #region [.Type Export to FTOPro.]

        /// <summary>
        /// Builds the full list of columns a table can export, in display order, and then removes
        /// the fields GetTypeExportNotAvailable marks for that table. For ActiveOrders, the 20
        /// listed fields lose SymbolDescription, SymbolRoot, FuturesMonth, FuturesIndex and
        /// LastPrice, which leaves 15. Enumerable.Except keeps the order of this list and drops
        /// repeats, so the result has no duplicates.
        /// </summary>
        public static ETypeExport[] GetTypeExportAllColumns(this ETypeTableExport typeTableExport)
        {
            // Every branch of the switch either assigns this or throws, so the later Except never
            // sees null.
            ETypeExport[] exports = null;
            switch (typeTableExport)
            {
                // Active and generated orders share one column set. CanceledOrders adds FillTime,
                // and FilledOrders also adds QtyFilled and AvgFillPrice.
                case ETypeTableExport.ActiveOrders:
                case ETypeTableExport.GeneratedOrders:
                    exports = new ETypeExport[]
                    {
                        ETypeExport.Symbol,
                        ETypeExport.SymbolDescription,
                        ETypeExport.SeriesResolution,
                        ETypeExport.SymbolRoot,
                        ETypeExport.FuturesMonth,
                        ETypeExport.FuturesIndex,

                        ETypeExport.LastPrice,
                        ETypeExport.StopPrice,
                        ETypeExport.LimitPrice,
                        ETypeExport.Action,
                        ETypeExport.OrderType,
                        ETypeExport.ActionType,
                        ETypeExport.Instruction,
                        ETypeExport.Qty,
                        ETypeExport.Generated,
                        ETypeExport.Name,
                        ETypeExport.State,
                        ETypeExport.Category,
                        ETypeExport.Strategy,
                        ETypeExport.Workspace,
                    };
                    break;

                // Same fields as active orders plus FillTime at the end.
                case ETypeTableExport.CanceledOrders:
                    exports = new ETypeExport[]
                    {
                        ETypeExport.Symbol,
                        ETypeExport.SymbolDescription,
                        ETypeExport.SeriesResolution,
                        ETypeExport.SymbolRoot,
                        ETypeExport.FuturesMonth,
                        ETypeExport.FuturesIndex,

                        ETypeExport.LastPrice,
                        ETypeExport.StopPrice,
                        ETypeExport.LimitPrice,
                        ETypeExport.Action,
                        ETypeExport.OrderType,
                        ETypeExport.ActionType,
                        ETypeExport.Instruction,
                        ETypeExport.Qty,
                        ETypeExport.Generated,
                        ETypeExport.Name,
                        ETypeExport.State,
                        ETypeExport.Category,
                        ETypeExport.Strategy,
                        ETypeExport.Workspace,
                        ETypeExport.FillTime,
                    };
                    break;

                // Same fields as active orders plus QtyFilled, AvgFillPrice and FillTime at the
                // end.
                case ETypeTableExport.FilledOrders:
                    exports = new ETypeExport[]
                    {
                        ETypeExport.Symbol,
                        ETypeExport.SymbolDescription,
                        ETypeExport.SeriesResolution,
                        ETypeExport.SymbolRoot,
                        ETypeExport.FuturesMonth,
                        ETypeExport.FuturesIndex,

                        ETypeExport.LastPrice,
                        ETypeExport.StopPrice,
                        ETypeExport.LimitPrice,
                        ETypeExport.Action,
                        ETypeExport.OrderType,
                        ETypeExport.ActionType,
                        ETypeExport.Instruction,
                        ETypeExport.Qty,
                        ETypeExport.Generated,
                        ETypeExport.Name,
                        ETypeExport.State,
                        ETypeExport.Category,
                        ETypeExport.Strategy,
                        ETypeExport.Workspace,
                        ETypeExport.QtyFilled,
                        ETypeExport.AvgFillPrice,
                        ETypeExport.FillTime,
                    };
                    break;

                // Positions use their own set with direction, size, descriptions, entry data and
                // profit. After filtering, 18 fields become 9: Symbol, SeriesResolution,
                // PositionDirection, PositionSize, EntryPrice, EntryTime, Profit, Strategy and
                // Workspace.
                case ETypeTableExport.OpenPositions:
                    exports = new ETypeExport[]
                    {
                        ETypeExport.Symbol,
                        ETypeExport.SymbolDescription,
                        ETypeExport.SeriesResolution,
                        ETypeExport.SymbolRoot,
                        ETypeExport.FuturesMonth,
                        ETypeExport.FuturesIndex,
                        ETypeExport.FuturesExpirationDate,
                        ETypeExport.PositionDirection,
                        ETypeExport.PositionSize,
                        ETypeExport.PositionDescription1,
                        ETypeExport.PositionDescription2,
                        ETypeExport.EntryPrice,
                        ETypeExport.EntryTime,
                        ETypeExport.Profit,
                        ETypeExport.LastPrice,
                        ETypeExport.Name,
                        ETypeExport.Strategy,
                        ETypeExport.Workspace,
                    };
                    break;
                // Unknown tables throw, consistent with the other export methods.
                default: throw new InvalidCastException();
            }
            // Except is applied to the table's own not-available set, so a field listed in both
            // arrays is silently left out of the result.
            return exports.Except(typeTableExport.GetTypeExportNotAvailable()).ToArray();
        }

        /// <summary>
        /// Builds the smaller set of columns pre-selected for a table and filters it through
        /// GetTypeExportNotAvailable in the same way. For ActiveOrders, 14 fields lose
        /// SymbolDescription and LastPrice, which leaves 12. For OpenPositions, 11 fields lose
        /// SymbolDescription, PositionDescription1, LastPrice and Name, which leaves 7. Each
        /// default list is a subset of the matching full list, so the defaults are always valid
        /// choices.
        /// </summary>
        public static ETypeExport[] GetTypeExportDefaultColumns(this ETypeTableExport typeTableExport)
        {
            ETypeExport[] exports = null;
            switch (typeTableExport)
            {
                case ETypeTableExport.ActiveOrders:
                case ETypeTableExport.GeneratedOrders:
                    exports = new ETypeExport[]
                    {
                        ETypeExport.Symbol,
                        ETypeExport.SymbolDescription,
                        ETypeExport.SeriesResolution,

                        ETypeExport.LastPrice,
                        ETypeExport.StopPrice,
                        ETypeExport.LimitPrice,
                        ETypeExport.ActionType,
                        ETypeExport.Qty,
                        ETypeExport.Generated,
                        ETypeExport.Name,
                        ETypeExport.State,
                        ETypeExport.Category,
                        ETypeExport.Strategy,
                        ETypeExport.Workspace,
                    };
                    break;

                case ETypeTableExport.CanceledOrders:
                    exports = new ETypeExport[]
                    {
                        ETypeExport.Symbol,
                        ETypeExport.SymbolDescription,
                        ETypeExport.SeriesResolution,

                        ETypeExport.LastPrice,
                        ETypeExport.StopPrice,
                        ETypeExport.LimitPrice,
                        ETypeExport.ActionType,
                        ETypeExport.Qty,
                        ETypeExport.Generated,
                        ETypeExport.Name,
                        ETypeExport.State,
                        ETypeExport.Category,
                        ETypeExport.Strategy,
                        ETypeExport.Workspace,
                        ETypeExport.FillTime,
                    };
                    break;

                case ETypeTableExport.FilledOrders:
                    exports = new ETypeExport[]
                    {
                        ETypeExport.Symbol,
                        ETypeExport.SymbolDescription,
                        ETypeExport.SeriesResolution,

                        ETypeExport.LastPrice,
                        ETypeExport.StopPrice,
                        ETypeExport.LimitPrice,
                        ETypeExport.ActionType,
                        ETypeExport.Qty,
                        ETypeExport.Generated,
                        ETypeExport.Name,
                        ETypeExport.State,
                        ETypeExport.Category,
                        ETypeExport.Strategy,
                        ETypeExport.Workspace,
                        ETypeExport.QtyFilled,
                        ETypeExport.AvgFillPrice,
                        ETypeExport.FillTime,
                    };
                    break;

                // Several of these defaults, such as PositionDescription1, LastPrice and Name, are
                // removed by the not-available filter, so positions end up with seven default
                // columns.
                case ETypeTableExport.OpenPositions:
                    exports = new ETypeExport[]
                    {
                        ETypeExport.Symbol,
                        ETypeExport.SymbolDescription,
                        ETypeExport.SeriesResolution,
                        ETypeExport.PositionDescription1,
                        ETypeExport.EntryPrice,
                        ETypeExport.EntryTime,
                        ETypeExport.Profit,
                        ETypeExport.LastPrice,
                        ETypeExport.Name,
                        ETypeExport.Strategy,
                        ETypeExport.Workspace,
                    };
                    break;
                default: throw new InvalidCastException();
            }
            // Same filtering as the full list, so defaults can never include a field that the full
            // list hides.
            return exports.Except(typeTableExport.GetTypeExportNotAvailable()).ToArray();
        }

        /// <summary>
        /// Returns the fields that are withheld from export for a table and subtracted by both
        /// column builders. The four order tables share one list, and OpenPositions adds Name.
        /// SymbolDescription appears twice in each array, which has no effect because Except treats
        /// the second array as a set.
        /// </summary>
        public static ETypeExport[] GetTypeExportNotAvailable(this ETypeTableExport typeTableExport)
        {
            switch (typeTableExport)
            {
                case ETypeTableExport.ActiveOrders:
                case ETypeTableExport.GeneratedOrders:
                case ETypeTableExport.FilledOrders:
                case ETypeTableExport.CanceledOrders:
                    // Applies to all four order tables; FuturesExpirationDate and the position
                    // descriptions are listed even though the order column lists do not contain
                    // them.
                    return new ETypeExport[]
                    {
                        ETypeExport.SymbolDescription,
                        ETypeExport.SymbolRoot,
                        ETypeExport.FuturesMonth,
                        ETypeExport.FuturesIndex,
                        ETypeExport.LastPrice,
                        ETypeExport.FuturesExpirationDate,
                        ETypeExport.PositionDescription1,
                        ETypeExport.PositionDescription2,

                        ETypeExport.SymbolDescription
                    };

                // Positions also hide Name, which the order tables keep.
                case ETypeTableExport.OpenPositions:
                    return new ETypeExport[]
                    {
                        ETypeExport.SymbolDescription,
                        ETypeExport.SymbolRoot,
                        ETypeExport.FuturesMonth,
                        ETypeExport.FuturesIndex,
                        ETypeExport.LastPrice,
                        ETypeExport.FuturesExpirationDate,
                        ETypeExport.PositionDescription1,
                        ETypeExport.PositionDescription2,
                        ETypeExport.SymbolDescription,
                        ETypeExport.Name
                    };

                default: throw new InvalidCastException();
            }
        }

        #endregion

        #region [.Type Sorting default.]

        /// <summary>
        /// Returns the initial sort for a table as a single ascending column: Generated for the
        /// four order tables and EntryTime for positions. Both fields survive the not-available
        /// filter for their tables, so the sort column is always among the exportable columns.
        /// </summary>
        public static ExportColumn[] GetTypeSortingDefault(this ETypeTableExport typeTableExport)
        {
            switch (typeTableExport)
            {
                case ETypeTableExport.ActiveOrders:
                case ETypeTableExport.GeneratedOrders:
                case ETypeTableExport.FilledOrders:
                case ETypeTableExport.CanceledOrders:
                    // Order tables sort oldest-generated first.
                    return new ExportColumn[] { new ExportColumn(ETypeExport.Generated, ETypeSorting.Ascending) };

                case ETypeTableExport.OpenPositions:
                    // Positions sort by earliest entry.
                    return new ExportColumn[] { new ExportColumn(ETypeExport.EntryTime, ETypeSorting.Ascending) };

                default: throw new InvalidCastException();
            }
        }

        #endregion

        #region [.Type ADODB.]

        /// <summary>
        /// Maps an export field to the integer type code used when declaring its column. Fields
        /// fall into four groups, coded 200, 3, 5 and 7. These groups match those in
        /// GetTypeSizeADODB, and any field outside them throws InvalidCastException.
        /// </summary>
        public static int GetTypeADODB(this ETypeExport typeExport)
        {
            switch (typeExport)
            {
                case ETypeExport.Empty:
                case ETypeExport.Symbol:
                case ETypeExport.SymbolDescription:
                case ETypeExport.SeriesResolution:
                case ETypeExport.SymbolRoot:
                case ETypeExport.FuturesMonth:
                case ETypeExport.FuturesIndex:
                case ETypeExport.Action:
                case ETypeExport.OrderType:
                case ETypeExport.ActionType:
                case ETypeExport.Instruction:
                case ETypeExport.Name:
                case ETypeExport.State:
                case ETypeExport.Category:
                case ETypeExport.Strategy:
                case ETypeExport.Workspace:
                case ETypeExport.PositionDirection:
                case ETypeExport.PositionDescription1:
                case ETypeExport.PositionDescription2:
                    // Text-like fields, including Empty and the position descriptions, share code
                    // 200.
                    return 200;
                case ETypeExport.Qty:
                case ETypeExport.QtyFilled:
                case ETypeExport.PositionSize:
                    // Quantity and position-size fields share code 3.
                    return 3;
                case ETypeExport.LastPrice:
                case ETypeExport.StopPrice:
                case ETypeExport.LimitPrice:
                case ETypeExport.AvgFillPrice:
                case ETypeExport.EntryPrice:
                case ETypeExport.Profit:
                    // Price and profit fields share code 5.
                    return 5;
                case ETypeExport.Generated:
                case ETypeExport.FillTime:
                case ETypeExport.FuturesExpirationDate:
                case ETypeExport.EntryTime:
                    // Time and date fields share code 7.
                    return 7;

                // A new ETypeExport value without a case here fails at export time with
                // InvalidCastException.
                default: throw new InvalidCastException();
            }
        }

        /// <summary>
        /// Returns the declared column size for each export field, using the same grouping as
        /// GetTypeADODB. Given the same field, the two methods must agree, so a field moved between
        /// groups in one must be moved in the other.
        /// </summary>
        public static int GetTypeSizeADODB(this ETypeExport typeExport)
        {
            switch (typeExport)
            {
                case ETypeExport.Empty:
                case ETypeExport.Symbol:
                case ETypeExport.SymbolDescription:
                case ETypeExport.SeriesResolution:
                case ETypeExport.SymbolRoot:
                case ETypeExport.FuturesMonth:
                case ETypeExport.FuturesIndex:
                case ETypeExport.Action:
                case ETypeExport.OrderType:
                case ETypeExport.ActionType:
                case ETypeExport.Instruction:
                case ETypeExport.Name:
                case ETypeExport.State:
                case ETypeExport.Category:
                case ETypeExport.Strategy:
                case ETypeExport.Workspace:
                case ETypeExport.PositionDirection:
                case ETypeExport.PositionDescription1:
                case ETypeExport.PositionDescription2:
                    // Text-like fields are declared 700 wide.
                    return 700;
                case ETypeExport.Qty:
                case ETypeExport.QtyFilled:
                case ETypeExport.PositionSize:
                    // Quantity fields are declared with size 4.
                    return 4;
                case ETypeExport.LastPrice:
                case ETypeExport.StopPrice:
                case ETypeExport.LimitPrice:
                case ETypeExport.AvgFillPrice:
                case ETypeExport.EntryPrice:
                case ETypeExport.Profit:
                    // Prices and times are separate case groups but both return 8, so a change to
                    // one group does not affect the other.
                    return 8;
                case ETypeExport.Generated:
                case ETypeExport.FillTime:
                case ETypeExport.FuturesExpirationDate:
                case ETypeExport.EntryTime:
                    return 8;

                // Unlisted fields throw InvalidCastException, just as they do in GetTypeADODB.
                default: throw new InvalidCastException();
            }
        }

        #endregion
    }
}
