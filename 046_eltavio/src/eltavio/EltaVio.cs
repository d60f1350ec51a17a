/*
 * Defines plain data classes for strategy settings, symbol and position identity, and a set of
 * command and event messages built from them. None of the classes does anything beyond storing
 * what it is given. Each class follows the same pattern: a private backing field and a public
 * get/set property per value, a public static properties array of the property names in
 * declaration order, and one constructor taking every value in that order. Messages nest by
 * reference: command classes hold StrategyProperties or PositionID objects, and both position id
 * classes hold an ATCSSymbol. Most numeric and flag values are typed System.ValueType, so they are
 * stored boxed and may be null.
 */
using System;

namespace eltavio { 
/// <summary>
/// Holds 33 strategy settings as one flat record. The static properties array and the constructor
/// list them in the same order, so entry n of the array names the n-th constructor argument.
/// Adding, removing or reordering a setting means editing the field, the property, the array entry
/// and the constructor parameter together. Otherwise code that works by position will pair names
/// with the wrong values.
/// </summary>
public class StrategyProperties
{
 /// <summary>
 /// This is the only string member of the class; until it is assigned it is null, and the
 /// constructor passes a null argument through unchanged.
 /// </summary>
 private string _CommissionName;
 public string CommissionName
 {
  get
  {
   return _CommissionName;
  }
  set
  {
   _CommissionName = value;
  }
 }
 /// <summary>
 /// Typed System.ValueType, so any struct can be assigned and it is kept boxed, and a reader must
 /// unbox to the exact stored type. Example: if the double 0.5 is stored, (double)m_dSlippage gives
 /// 0.5, but (float)m_dSlippage throws InvalidCastException, so unbox first and convert afterwards.
 /// Null is accepted too, and unboxing null into a struct throws NullReferenceException.
 /// </summary>
 private System.ValueType _m_dSlippage;
 public System.ValueType m_dSlippage
 {
  get
  {
   return _m_dSlippage;
  }
  set
  {
   _m_dSlippage = value;
  }
 }
 private System.ValueType _m_lSlippageType;
 public System.ValueType m_lSlippageType
 {
  get
  {
   return _m_lSlippageType;
  }
  set
  {
   _m_lSlippageType = value;
  }
 }
 private System.ValueType _m_ulBarReference;
 public System.ValueType m_ulBarReference
 {
  get
  {
   return _m_ulBarReference;
  }
  set
  {
   _m_ulBarReference = value;
  }
 }
 private System.ValueType _m_dInitCapital;
 public System.ValueType m_dInitCapital
 {
  get
  {
   return _m_dInitCapital;
  }
  set
  {
   _m_dInitCapital = value;
  }
 }
 private System.ValueType _m_dInterestRate;
 public System.ValueType m_dInterestRate
 {
  get
  {
   return _m_dInterestRate;
  }
  set
  {
   _m_dInterestRate = value;
  }
 }
 /// <summary>
 /// Nothing limits this to bool: an int 1 can be stored just as well, and a later (bool) unbox of
 /// that value throws InvalidCastException.
 /// </summary>
 private System.ValueType _m_bEnablePositionLimit;
 public System.ValueType m_bEnablePositionLimit
 {
  get
  {
   return _m_bEnablePositionLimit;
  }
  set
  {
   _m_bEnablePositionLimit = value;
  }
 }
 private System.ValueType _m_ulAllowEntryCount;
 public System.ValueType m_ulAllowEntryCount
 {
  get
  {
   return _m_ulAllowEntryCount;
  }
  set
  {
   _m_ulAllowEntryCount = value;
  }
 }
 /// <summary>
 /// Unlike its boxed neighbours, an enum-typed member is held unboxed and can never be null.
 /// Without a cast the compiler accepts only this enum type, but an integer cast to it outside the
 /// named values is still stored.
 /// </summary>
 private CSGeneratorEnums.EPositionLimitType _m_lLimitType;
 public CSGeneratorEnums.EPositionLimitType m_lLimitType
 {
  get
  {
   return _m_lLimitType;
  }
  set
  {
   _m_lLimitType = value;
  }
 }
 private System.ValueType _m_ulMaximumPerPosition;
 public System.ValueType m_ulMaximumPerPosition
 {
  get
  {
   return _m_ulMaximumPerPosition;
  }
  set
  {
   _m_ulMaximumPerPosition = value;
  }
 }
 private CSGeneratorEnums.ETradeSizeType _m_lTradeSizeType;
 public CSGeneratorEnums.ETradeSizeType m_lTradeSizeType
 {
  get
  {
   return _m_lTradeSizeType;
  }
  set
  {
   _m_lTradeSizeType = value;
  }
 }
 private System.ValueType _m_ulFixedContracts;
 public System.ValueType m_ulFixedContracts
 {
  get
  {
   return _m_ulFixedContracts;
  }
  set
  {
   _m_ulFixedContracts = value;
  }
 }
 private System.ValueType _m_dDollarsPerTrade;
 public System.ValueType m_dDollarsPerTrade
 {
  get
  {
   return _m_dDollarsPerTrade;
  }
  set
  {
   _m_dDollarsPerTrade = value;
  }
 }
 private System.ValueType _m_ulRoundDown;
 public System.ValueType m_ulRoundDown
 {
  get
  {
   return _m_ulRoundDown;
  }
  set
  {
   _m_ulRoundDown = value;
  }
 }
 private System.ValueType _m_ulMinimumContracts;
 public System.ValueType m_ulMinimumContracts
 {
  get
  {
   return _m_ulMinimumContracts;
  }
  set
  {
   _m_ulMinimumContracts = value;
  }
 }
 private System.ValueType _m_dPercentOfEquity;
 public System.ValueType m_dPercentOfEquity
 {
  get
  {
   return _m_dPercentOfEquity;
  }
  set
  {
   _m_dPercentOfEquity = value;
  }
 }
 /// <summary>
 /// Like the other two enum members of this class, this defaults to the enum's zero value only if
 /// the field is never assigned; the constructor always sets it from its argument.
 /// </summary>
 private CSGeneratorEnums.EBackTestingMode _m_uBTMode;
 public CSGeneratorEnums.EBackTestingMode m_uBTMode
 {
  get
  {
   return _m_uBTMode;
  }
  set
  {
   _m_uBTMode = value;
  }
 }
 private System.ValueType _m_lAskIndex;
 public System.ValueType m_lAskIndex
 {
  get
  {
   return _m_lAskIndex;
  }
  set
  {
   _m_lAskIndex = value;
  }
 }
 private System.ValueType _m_lBidIndex;
 public System.ValueType m_lBidIndex
 {
  get
  {
   return _m_lBidIndex;
  }
  set
  {
   _m_lBidIndex = value;
  }
 }
 private System.ValueType _m_bLIBAvailable;
 public System.ValueType m_bLIBAvailable
 {
  get
  {
   return _m_bLIBAvailable;
  }
  set
  {
   _m_bLIBAvailable = value;
  }
 }
 private System.ValueType _m_LIB_Enabled;
 public System.ValueType m_LIB_Enabled
 {
  get
  {
   return _m_LIB_Enabled;
  }
  set
  {
   _m_LIB_Enabled = value;
  }
 }
 private System.ValueType _m_LIB_unavailable_reason;
 public System.ValueType m_LIB_unavailable_reason
 {
  get
  {
   return _m_LIB_unavailable_reason;
  }
  set
  {
   _m_LIB_unavailable_reason = value;
  }
 }
 private System.ValueType _m_LIB_Res_type;
 public System.ValueType m_LIB_Res_type
 {
  get
  {
   return _m_LIB_Res_type;
  }
  set
  {
   _m_LIB_Res_type = value;
  }
 }
 private System.ValueType _m_LIB_Res_size;
 public System.ValueType m_LIB_Res_size
 {
  get
  {
   return _m_LIB_Res_size;
  }
  set
  {
   _m_LIB_Res_size = value;
  }
 }
 private System.ValueType _m_LIBSkipIdenticalTicks;
 public System.ValueType m_LIBSkipIdenticalTicks
 {
  get
  {
   return _m_LIBSkipIdenticalTicks;
  }
  set
  {
   _m_LIBSkipIdenticalTicks = value;
  }
 }
 private System.ValueType _m_BTOFAMode;
 public System.ValueType m_BTOFAMode
 {
  get
  {
   return _m_BTOFAMode;
  }
  set
  {
   _m_BTOFAMode = value;
  }
 }
 private System.ValueType _m_BTOFAPoints;
 public System.ValueType m_BTOFAPoints
 {
  get
  {
   return _m_BTOFAPoints;
  }
  set
  {
   _m_BTOFAPoints = value;
  }
 }
 private System.ValueType _m_BTOFA_TIF;
 public System.ValueType m_BTOFA_TIF
 {
  get
  {
   return _m_BTOFA_TIF;
  }
  set
  {
   _m_BTOFA_TIF = value;
  }
 }
 private System.ValueType _m_LIBTimeDetalization;
 public System.ValueType m_LIBTimeDetalization
 {
  get
  {
   return _m_LIBTimeDetalization;
  }
  set
  {
   _m_LIBTimeDetalization = value;
  }
 }
 private System.ValueType _m_Currency;
 public System.ValueType m_Currency
 {
  get
  {
   return _m_Currency;
  }
  set
  {
   _m_Currency = value;
  }
 }
 private System.ValueType _m_CalcPnLInSymbolCurrency;
 public System.ValueType m_CalcPnLInSymbolCurrency
 {
  get
  {
   return _m_CalcPnLInSymbolCurrency;
  }
  set
  {
   _m_CalcPnLInSymbolCurrency = value;
  }
 }
 private System.ValueType _m_CalcRealTimeAsHistory;
 public System.ValueType m_CalcRealTimeAsHistory
 {
  get
  {
   return _m_CalcRealTimeAsHistory;
  }
  set
  {
   _m_CalcRealTimeAsHistory = value;
  }
 }
 private System.ValueType _m_IgnoreTickCache;
 public System.ValueType m_IgnoreTickCache
 {
  get
  {
   return _m_IgnoreTickCache;
  }
  set
  {
   _m_IgnoreTickCache = value;
  }
 }
 /// <summary>
 /// Holds 33 names, indices 0 through 32, one per property in declaration order.
 /// </summary>
 public static string[] properties;
 /// <summary>
 /// The runtime runs this once, before the first instance is created or any static member is read,
 /// so properties is already filled by the time any instance exists.
 /// </summary>
 static StrategyProperties()
 {
  // Each literal must match its property name character for character. The compiler does not check
  // this, so renaming a property means editing its string here by hand.
  string
   p0 = "CommissionName", // 0
   p1 = "m_dSlippage", // 1
   p2 = "m_lSlippageType", // 2
   p3 = "m_ulBarReference", // 3
   p4 = "m_dInitCapital", // 4
   p5 = "m_dInterestRate", // 5
   p6 = "m_bEnablePositionLimit", // 6
   p7 = "m_ulAllowEntryCount", // 7
   p8 = "m_lLimitType", // 8
   p9 = "m_ulMaximumPerPosition", // 9
   p10 = "m_lTradeSizeType", // 10
   p11 = "m_ulFixedContracts", // 11
   p12 = "m_dDollarsPerTrade", // 12
   p13 = "m_ulRoundDown", // 13
   p14 = "m_ulMinimumContracts", // 14
   p15 = "m_dPercentOfEquity", // 15
   p16 = "m_uBTMode", // 16
   p17 = "m_lAskIndex", // 17
   p18 = "m_lBidIndex", // 18
   p19 = "m_bLIBAvailable", // 19
   p20 = "m_LIB_Enabled", // 20
   p21 = "m_LIB_unavailable_reason", // 21
   p22 = "m_LIB_Res_type", // 22
   p23 = "m_LIB_Res_size", // 23
   p24 = "m_LIBSkipIdenticalTicks", // 24
   p25 = "m_BTOFAMode", // 25
   p26 = "m_BTOFAPoints", // 26
   p27 = "m_BTOFA_TIF", // 27
   p28 = "m_LIBTimeDetalization", // 28
   p29 = "m_Currency", // 29
   p30 = "m_CalcPnLInSymbolCurrency", // 30
   p31 = "m_CalcRealTimeAsHistory", // 31
   p32 = "m_IgnoreTickCache"; // 32

  // The array is built from the locals in p0 to p32 order, which is also the constructor's
  // parameter order and the declaration order of the properties.
  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
   ,p2 // 2
   ,p3 // 3
   ,p4 // 4
   ,p5 // 5
   ,p6 // 6
   ,p7 // 7
   ,p8 // 8
   ,p9 // 9
   ,p10 // 10
   ,p11 // 11
   ,p12 // 12
   ,p13 // 13
   ,p14 // 14
   ,p15 // 15
   ,p16 // 16
   ,p17 // 17
   ,p18 // 18
   ,p19 // 19
   ,p20 // 20
   ,p21 // 21
   ,p22 // 22
   ,p23 // 23
   ,p24 // 24
   ,p25 // 25
   ,p26 // 26
   ,p27 // 27
   ,p28 // 28
   ,p29 // 29
   ,p30 // 30
   ,p31 // 31
   ,p32 // 32
  };
 }
 /// <summary>
 /// Copies each argument straight into its backing field with no checks, so nulls, out-of-range
 /// numbers and mismatched boxed types are all accepted. As the only declared constructor, it also
 /// means the class has no parameterless constructor. Every instance must therefore supply all 33
 /// values.
 /// </summary>
 public StrategyProperties(string __CommissionName,System.ValueType __m_dSlippage,System.ValueType __m_lSlippageType,System.ValueType __m_ulBarReference,System.ValueType __m_dInitCapital,System.ValueType __m_dInterestRate,System.ValueType __m_bEnablePositionLimit,System.ValueType __m_ulAllowEntryCount,CSGeneratorEnums.EPositionLimitType __m_lLimitType,System.ValueType __m_ulMaximumPerPosition,CSGeneratorEnums.ETradeSizeType __m_lTradeSizeType,System.ValueType __m_ulFixedContracts,System.ValueType __m_dDollarsPerTrade,System.ValueType __m_ulRoundDown,System.ValueType __m_ulMinimumContracts,System.ValueType __m_dPercentOfEquity,CSGeneratorEnums.EBackTestingMode __m_uBTMode,System.ValueType __m_lAskIndex,System.ValueType __m_lBidIndex,System.ValueType __m_bLIBAvailable,System.ValueType __m_LIB_Enabled,System.ValueType __m_LIB_unavailable_reason,System.ValueType __m_LIB_Res_type,System.ValueType __m_LIB_Res_size,System.ValueType __m_LIBSkipIdenticalTicks,System.ValueType __m_BTOFAMode,System.ValueType __m_BTOFAPoints,System.ValueType __m_BTOFA_TIF,System.ValueType __m_LIBTimeDetalization,System.ValueType __m_Currency,System.ValueType __m_CalcPnLInSymbolCurrency,System.ValueType __m_CalcRealTimeAsHistory,System.ValueType __m_IgnoreTickCache)
 {
  _CommissionName = __CommissionName;
  _m_dSlippage = __m_dSlippage;
  _m_lSlippageType = __m_lSlippageType;
  _m_ulBarReference = __m_ulBarReference;
  _m_dInitCapital = __m_dInitCapital;
  _m_dInterestRate = __m_dInterestRate;
  _m_bEnablePositionLimit = __m_bEnablePositionLimit;
  _m_ulAllowEntryCount = __m_ulAllowEntryCount;
  _m_lLimitType = __m_lLimitType;
  _m_ulMaximumPerPosition = __m_ulMaximumPerPosition;
  _m_lTradeSizeType = __m_lTradeSizeType;
  _m_ulFixedContracts = __m_ulFixedContracts;
  _m_dDollarsPerTrade = __m_dDollarsPerTrade;
  _m_ulRoundDown = __m_ulRoundDown;
  _m_ulMinimumContracts = __m_ulMinimumContracts;
  _m_dPercentOfEquity = __m_dPercentOfEquity;
  _m_uBTMode = __m_uBTMode;
  _m_lAskIndex = __m_lAskIndex;
  _m_lBidIndex = __m_lBidIndex;
  _m_bLIBAvailable = __m_bLIBAvailable;
  _m_LIB_Enabled = __m_LIB_Enabled;
  _m_LIB_unavailable_reason = __m_LIB_unavailable_reason;
  _m_LIB_Res_type = __m_LIB_Res_type;
  _m_LIB_Res_size = __m_LIB_Res_size;
  _m_LIBSkipIdenticalTicks = __m_LIBSkipIdenticalTicks;
  _m_BTOFAMode = __m_BTOFAMode;
  _m_BTOFAPoints = __m_BTOFAPoints;
  _m_BTOFA_TIF = __m_BTOFA_TIF;
  _m_LIBTimeDetalization = __m_LIBTimeDetalization;
  _m_Currency = __m_Currency;
  _m_CalcPnLInSymbolCurrency = __m_CalcPnLInSymbolCurrency;
  _m_CalcRealTimeAsHistory = __m_CalcRealTimeAsHistory;
  _m_IgnoreTickCache = __m_IgnoreTickCache;
 }
}
/// <summary>
/// Bundles a boxed command id with a StrategyProperties record and an ATBrokerSettings object. Both
/// objects are held by reference, so changes later made through the caller's references show
/// through these properties.
/// </summary>
public class StrategyATSwitchOnCmd
{
 /// <summary>
 /// This is boxed like the other identifiers, so comparing two cmdID values with == compares object
 /// references, not numbers. Use Equals to compare the boxed values.
 /// </summary>
 private System.ValueType _cmdID;
 public System.ValueType cmdID
 {
  get
  {
   return _cmdID;
  }
  set
  {
   _cmdID = value;
  }
 }
 private StrategyProperties _StrategyProperties;
 public StrategyProperties StrategyProperties
 {
  get
  {
   return _StrategyProperties;
  }
  set
  {
   _StrategyProperties = value;
  }
 }
 private ATBrokerSettings _ATBrokerSetting;
 public ATBrokerSettings ATBrokerSetting
 {
  get
  {
   return _ATBrokerSetting;
  }
  set
  {
   _ATBrokerSetting = value;
  }
 }
 /// <summary>
 /// Three entries: cmdID at 0, StrategyProperties at 1, ATBrokerSetting at 2. The names match the
 /// properties, not their types.
 /// </summary>
 public static string[] properties;
 static StrategyATSwitchOnCmd()
 {
  string
   p0 = "cmdID", // 0
   p1 = "StrategyProperties", // 1
   p2 = "ATBrokerSetting"; // 2

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
   ,p2 // 2
  };
 }
 /// <summary>
 /// Any argument may be null: the two object references and the boxed cmdID are stored without
 /// checks.
 /// </summary>
 public StrategyATSwitchOnCmd(System.ValueType __cmdID,StrategyProperties __StrategyProperties,ATBrokerSettings __ATBrokerSetting)
 {
  _cmdID = __cmdID;
  _StrategyProperties = __StrategyProperties;
  _ATBrokerSetting = __ATBrokerSetting;
 }
}
/// <summary>
/// Has the same first three members, names and array indices as StrategyATSwitchOnCmd, with
/// DynamicTradingProps appended at index 3. Code reading the first three entries by position sees
/// the same names in both classes. The two are unrelated types, though, so neither can be passed
/// where the other is expected.
/// </summary>
public class StrategyATSwitchOnCmd2
{
 private System.ValueType _cmdID;
 public System.ValueType cmdID
 {
  get
  {
   return _cmdID;
  }
  set
  {
   _cmdID = value;
  }
 }
 private StrategyProperties _StrategyProperties;
 public StrategyProperties StrategyProperties
 {
  get
  {
   return _StrategyProperties;
  }
  set
  {
   _StrategyProperties = value;
  }
 }
 private ATBrokerSettings _ATBrokerSetting;
 public ATBrokerSettings ATBrokerSetting
 {
  get
  {
   return _ATBrokerSetting;
  }
  set
  {
   _ATBrokerSetting = value;
  }
 }
 /// <summary>
 /// Stored by reference like the other two object members. A null is accepted, so readers must not
 /// assume it is present.
 /// </summary>
 private DynamicTradingProps _DynamicTradingProps;
 public DynamicTradingProps DynamicTradingProps
 {
  get
  {
   return _DynamicTradingProps;
  }
  set
  {
   _DynamicTradingProps = value;
  }
 }
 /// <summary>
 /// Four entries, one more than StrategyATSwitchOnCmd.properties; code that loops over Length
 /// handles both classes.
 /// </summary>
 public static string[] properties;
 static StrategyATSwitchOnCmd2()
 {
  string
   p0 = "cmdID", // 0
   p1 = "StrategyProperties", // 1
   p2 = "ATBrokerSetting", // 2
   p3 = "DynamicTradingProps"; // 3

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
   ,p2 // 2
   ,p3 // 3
  };
 }
 /// <summary>
 /// The parameter order matches the properties array, with the DynamicTradingProps argument last.
 /// </summary>
 public StrategyATSwitchOnCmd2(System.ValueType __cmdID,StrategyProperties __StrategyProperties,ATBrokerSettings __ATBrokerSetting,DynamicTradingProps __DynamicTradingProps)
 {
  _cmdID = __cmdID;
  _StrategyProperties = __StrategyProperties;
  _ATBrokerSetting = __ATBrokerSetting;
  _DynamicTradingProps = __DynamicTradingProps;
 }
}
/// <summary>
/// An event record with a boxed eventID, two enum results, a boxed flag and an array of
/// OrderPackOrder entries. The two enum members can never be null, while the flag and the array
/// can.
/// </summary>
public class AssignInitialMarketPositionEvent
{
 private System.ValueType _eventID;
 public System.ValueType eventID
 {
  get
  {
   return _eventID;
  }
  set
  {
   _eventID = value;
  }
 }
 private CSGeneratorEnums.EMarketPosSyncDlgShowMode _atmpsDialogMode;
 public CSGeneratorEnums.EMarketPosSyncDlgShowMode atmpsDialogMode
 {
  get
  {
   return _atmpsDialogMode;
  }
  set
  {
   _atmpsDialogMode = value;
  }
 }
 /// <summary>
 /// Boxed like the other flags in this document, so a reader must unbox it to the exact struct type
 /// stored and check for null first.
 /// </summary>
 private System.ValueType _isDialogueWasShown;
 public System.ValueType isDialogueWasShown
 {
  get
  {
   return _isDialogueWasShown;
  }
  set
  {
   _isDialogueWasShown = value;
  }
 }
 private CSGeneratorEnums.EATMSResult _atmpsResult;
 public CSGeneratorEnums.EATMSResult atmpsResult
 {
  get
  {
   return _atmpsResult;
  }
  set
  {
   _atmpsResult = value;
  }
 }
 /// <summary>
 /// The array is stored by reference, not copied, so elements changed in the caller's array after
 /// construction are visible here. Null and empty arrays are both accepted, so check for null
 /// before reading Length.
 /// </summary>
 private OrderPackOrder[] _intialActiveEntries;
 public OrderPackOrder[] intialActiveEntries
 {
  get
  {
   return _intialActiveEntries;
  }
  set
  {
   _intialActiveEntries = value;
  }
 }
 /// <summary>
 /// Five entries in declaration order; the spelling of each entry follows its property name
 /// exactly.
 /// </summary>
 public static string[] properties;
 static AssignInitialMarketPositionEvent()
 {
  string
   p0 = "eventID", // 0
   p1 = "atmpsDialogMode", // 1
   p2 = "isDialogueWasShown", // 2
   p3 = "atmpsResult", // 3
   p4 = "intialActiveEntries"; // 4

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
   ,p2 // 2
   ,p3 // 3
   ,p4 // 4
  };
 }
 /// <summary>
 /// The arguments are assigned in parameter order with no checks, and the array argument keeps its
 /// identity.
 /// </summary>
 public AssignInitialMarketPositionEvent(System.ValueType __eventID,CSGeneratorEnums.EMarketPosSyncDlgShowMode __atmpsDialogMode,System.ValueType __isDialogueWasShown,CSGeneratorEnums.EATMSResult __atmpsResult,OrderPackOrder[] __intialActiveEntries)
 {
  _eventID = __eventID;
  _atmpsDialogMode = __atmpsDialogMode;
  _isDialogueWasShown = __isDialogueWasShown;
  _atmpsResult = __atmpsResult;
  _intialActiveEntries = __intialActiveEntries;
 }
}
/// <summary>
/// Pairs a CManualOrder with two boxed identifiers, mcID and cmdID. Unlike the other command
/// classes in this document, the order object comes first, at index 0 of both the array and the
/// constructor, and cmdID comes last at index 2.
/// </summary>
public class ModifyCOrderCmd
{
 /// <summary>
 /// Held by reference, so later changes to the same CManualOrder object are seen here; a null order
 /// is accepted.
 /// </summary>
 private CManualOrder _order;
 public CManualOrder order
 {
  get
  {
   return _order;
  }
  set
  {
   _order = value;
  }
 }
 private System.ValueType _mcID;
 public System.ValueType mcID
 {
  get
  {
   return _mcID;
  }
  set
  {
   _mcID = value;
  }
 }
 private System.ValueType _cmdID;
 public System.ValueType cmdID
 {
  get
  {
   return _cmdID;
  }
  set
  {
   _cmdID = value;
  }
 }
 public static string[] properties;
 static ModifyCOrderCmd()
 {
  string
   p0 = "order", // 0
   p1 = "mcID", // 1
   p2 = "cmdID"; // 2

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
   ,p2 // 2
  };
 }
 /// <summary>
 /// Position-based code must use this order (order, mcID, cmdID) and not the cmdID-first order of
 /// the other command classes.
 /// </summary>
 public ModifyCOrderCmd(CManualOrder __order,System.ValueType __mcID,System.ValueType __cmdID)
 {
  _order = __order;
  _mcID = __mcID;
  _cmdID = __cmdID;
 }
}
/// <summary>
/// Describes one symbol with 15 members: five strings, two enums and eight boxed values. PositionID
/// and PositionIDLite each hold one by reference, so a single instance can be shared by several
/// position ids, and changing it affects all of them.
/// </summary>
public class ATCSSymbol
{
 /// <summary>
 /// The five strings, from name to dataFeed, start as null and stay null if the constructor
 /// receives null; nothing here checks that they are empty or null.
 /// </summary>
 private string _name;
 public string name
 {
  get
  {
   return _name;
  }
  set
  {
   _name = value;
  }
 }
 private string _root;
 public string root
 {
  get
  {
   return _root;
  }
  set
  {
   _root = value;
  }
 }
 private string _description;
 public string description
 {
  get
  {
   return _description;
  }
  set
  {
   _description = value;
  }
 }
 private string _exchange;
 public string exchange
 {
  get
  {
   return _exchange;
  }
  set
  {
   _exchange = value;
  }
 }
 private string _dataFeed;
 public string dataFeed
 {
  get
  {
   return _dataFeed;
  }
  set
  {
   _dataFeed = value;
  }
 }
 private CSGeneratorEnums.tagTSCATEGORIES _symbolCategory;
 public CSGeneratorEnums.tagTSCATEGORIES symbolCategory
 {
  get
  {
   return _symbolCategory;
  }
  set
  {
   _symbolCategory = value;
  }
 }
 /// <summary>
 /// The boxed struct is stored exactly as the caller supplies it; nothing here converts, checks or
 /// normalizes the date.
 /// </summary>
 private System.ValueType _expirationDate;
 public System.ValueType expirationDate
 {
  get
  {
   return _expirationDate;
  }
  set
  {
   _expirationDate = value;
  }
 }
 private System.ValueType _priceScaleCode;
 public System.ValueType priceScaleCode
 {
  get
  {
   return _priceScaleCode;
  }
  set
  {
   _priceScaleCode = value;
  }
 }
 /// <summary>
 /// Stored apart from priceScaleCode, with nothing linking the two, so setting one through its
 /// property leaves the other unchanged.
 /// </summary>
 private System.ValueType _priceScale;
 public System.ValueType priceScale
 {
  get
  {
   return _priceScale;
  }
  set
  {
   _priceScale = value;
  }
 }
 private System.ValueType _minMove;
 public System.ValueType minMove
 {
  get
  {
   return _minMove;
  }
  set
  {
   _minMove = value;
  }
 }
 private System.ValueType _bigPointValue;
 public System.ValueType bigPointValue
 {
  get
  {
   return _bigPointValue;
  }
  set
  {
   _bigPointValue = value;
  }
 }
 private System.ValueType _PutOrCall;
 public System.ValueType PutOrCall
 {
  get
  {
   return _PutOrCall;
  }
  set
  {
   _PutOrCall = value;
  }
 }
 private System.ValueType _strikePrice;
 public System.ValueType strikePrice
 {
  get
  {
   return _strikePrice;
  }
  set
  {
   _strikePrice = value;
  }
 }
 private System.ValueType _meaninglessFieldsMask;
 public System.ValueType meaninglessFieldsMask
 {
  get
  {
   return _meaninglessFieldsMask;
  }
  set
  {
   _meaninglessFieldsMask = value;
  }
 }
 private CSGeneratorEnums.tagTSCURRENCY _currencyCode;
 public CSGeneratorEnums.tagTSCURRENCY currencyCode
 {
  get
  {
   return _currencyCode;
  }
  set
  {
   _currencyCode = value;
  }
 }
 /// <summary>
 /// Fifteen entries, indices 0 through 14, with currencyCode last to match the final constructor
 /// parameter.
 /// </summary>
 public static string[] properties;
 static ATCSSymbol()
 {
  string
   p0 = "name", // 0
   p1 = "root", // 1
   p2 = "description", // 2
   p3 = "exchange", // 3
   p4 = "dataFeed", // 4
   p5 = "symbolCategory", // 5
   p6 = "expirationDate", // 6
   p7 = "priceScaleCode", // 7
   p8 = "priceScale", // 8
   p9 = "minMove", // 9
   p10 = "bigPointValue", // 10
   p11 = "PutOrCall", // 11
   p12 = "strikePrice", // 12
   p13 = "meaninglessFieldsMask", // 13
   p14 = "currencyCode"; // 14

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
   ,p2 // 2
   ,p3 // 3
   ,p4 // 4
   ,p5 // 5
   ,p6 // 6
   ,p7 // 7
   ,p8 // 8
   ,p9 // 9
   ,p10 // 10
   ,p11 // 11
   ,p12 // 12
   ,p13 // 13
   ,p14 // 14
  };
 }
 /// <summary>
 /// Assigns all 15 members with no checks, in the same order as the properties array.
 /// </summary>
 public ATCSSymbol(string __name,string __root,string __description,string __exchange,string __dataFeed,CSGeneratorEnums.tagTSCATEGORIES __symbolCategory,System.ValueType __expirationDate,System.ValueType __priceScaleCode,System.ValueType __priceScale,System.ValueType __minMove,System.ValueType __bigPointValue,System.ValueType __PutOrCall,System.ValueType __strikePrice,System.ValueType __meaninglessFieldsMask,CSGeneratorEnums.tagTSCURRENCY __currencyCode)
 {
  _name = __name;
  _root = __root;
  _description = __description;
  _exchange = __exchange;
  _dataFeed = __dataFeed;
  _symbolCategory = __symbolCategory;
  _expirationDate = __expirationDate;
  _priceScaleCode = __priceScaleCode;
  _priceScale = __priceScale;
  _minMove = __minMove;
  _bigPointValue = __bigPointValue;
  _PutOrCall = __PutOrCall;
  _strikePrice = __strikePrice;
  _meaninglessFieldsMask = __meaninglessFieldsMask;
  _currencyCode = __currencyCode;
 }
}
/// <summary>
/// Carries only account and symbol, the first and last members of PositionID.
/// DestroyATMtradingCtxEvent uses it, while the other position-based messages use the full
/// PositionID. The array indices differ: symbol is index 1 here but index 3 in PositionID, so
/// position-based code cannot treat the two arrays alike.
/// </summary>
public class PositionIDLite
{
 private string _account;
 public string account
 {
  get
  {
   return _account;
  }
  set
  {
   _account = value;
  }
 }
 private ATCSSymbol _symbol;
 public ATCSSymbol symbol
 {
  get
  {
   return _symbol;
  }
  set
  {
   _symbol = value;
  }
 }
 /// <summary>
 /// Two entries: account at 0, symbol at 1.
 /// </summary>
 public static string[] properties;
 static PositionIDLite()
 {
  string
   p0 = "account", // 0
   p1 = "symbol"; // 1

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
  };
 }
 public PositionIDLite(string __account,ATCSSymbol __symbol)
 {
  _account = __account;
  _symbol = __symbol;
 }
}
/// <summary>
/// Identifies a position by account, profileName, pluginName and an ATCSSymbol. It is the key type
/// shared by every ATM command and event below except DestroyATMtradingCtxEvent. Its three strings
/// may be null, and the symbol is held by reference.
/// </summary>
public class PositionID
{
 private string _account;
 public string account
 {
  get
  {
   return _account;
  }
  set
  {
   _account = value;
  }
 }
 private string _profileName;
 public string profileName
 {
  get
  {
   return _profileName;
  }
  set
  {
   _profileName = value;
  }
 }
 private string _pluginName;
 public string pluginName
 {
  get
  {
   return _pluginName;
  }
  set
  {
   _pluginName = value;
  }
 }
 private ATCSSymbol _symbol;
 public ATCSSymbol symbol
 {
  get
  {
   return _symbol;
  }
  set
  {
   _symbol = value;
  }
 }
 /// <summary>
 /// Four entries in declaration order, with symbol last at index 3.
 /// </summary>
 public static string[] properties;
 static PositionID()
 {
  string
   p0 = "account", // 0
   p1 = "profileName", // 1
   p2 = "pluginName", // 2
   p3 = "symbol"; // 3

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
   ,p2 // 2
   ,p3 // 3
  };
 }
 /// <summary>
 /// The three strings and the symbol reference are stored as given, with no checks.
 /// </summary>
 public PositionID(string __account,string __profileName,string __pluginName,ATCSSymbol __symbol)
 {
  _account = __account;
  _profileName = __profileName;
  _pluginName = __pluginName;
  _symbol = __symbol;
 }
}
/// <summary>
/// A boxed eventID with a full PositionID. It is laid out exactly like OnATMPositionClosed, so only
/// the type tells the two events apart.
/// </summary>
public class CreateATMtradingCtxEvent
{
 private System.ValueType _eventID;
 public System.ValueType eventID
 {
  get
  {
   return _eventID;
  }
  set
  {
   _eventID = value;
  }
 }
 private PositionID _positionID;
 public PositionID positionID
 {
  get
  {
   return _positionID;
  }
  set
  {
   _positionID = value;
  }
 }
 public static string[] properties;
 static CreateATMtradingCtxEvent()
 {
  string
   p0 = "eventID", // 0
   p1 = "positionID"; // 1

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
  };
 }
 /// <summary>
 /// Both arguments are accepted as null.
 /// </summary>
 public CreateATMtradingCtxEvent(System.ValueType __eventID,PositionID __positionID)
 {
  _eventID = __eventID;
  _positionID = __positionID;
 }
}
/// <summary>
/// A boxed cmdID with a full PositionID. PlaceATMToATMCtxCmd, CancelATMCmdtoATMCtx and
/// ModifyATMCmdtoATMCtx have the same two members and the same array, so code choosing an action
/// must test the type, not the shape.
/// </summary>
public class PlaceOrderToATMCtxCmd
{
 private System.ValueType _cmdID;
 public System.ValueType cmdID
 {
  get
  {
   return _cmdID;
  }
  set
  {
   _cmdID = value;
  }
 }
 private PositionID _positionID;
 public PositionID positionID
 {
  get
  {
   return _positionID;
  }
  set
  {
   _positionID = value;
  }
 }
 /// <summary>
 /// Two entries, cmdID at 0 and positionID at 1, the same as every other cmdID-plus-PositionID
 /// class here.
 /// </summary>
 public static string[] properties;
 static PlaceOrderToATMCtxCmd()
 {
  string
   p0 = "cmdID", // 0
   p1 = "positionID"; // 1

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
  };
 }
 public PlaceOrderToATMCtxCmd(System.ValueType __cmdID,PositionID __positionID)
 {
  _cmdID = __cmdID;
  _positionID = __positionID;
 }
}
/// <summary>
/// Carries an eventID and a full PositionID, the same shape as CreateATMtradingCtxEvent.
/// </summary>
public class OnATMPositionClosed
{
 private System.ValueType _eventID;
 public System.ValueType eventID
 {
  get
  {
   return _eventID;
  }
  set
  {
   _eventID = value;
  }
 }
 private PositionID _positionID;
 public PositionID positionID
 {
  get
  {
   return _positionID;
  }
  set
  {
   _positionID = value;
  }
 }
 public static string[] properties;
 static OnATMPositionClosed()
 {
  string
   p0 = "eventID", // 0
   p1 = "positionID"; // 1

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
  };
 }
 public OnATMPositionClosed(System.ValueType __eventID,PositionID __positionID)
 {
  _eventID = __eventID;
  _positionID = __positionID;
 }
}
/// <summary>
/// Holds a cmdID, not an eventID, but is otherwise laid out like OnATMPositionClosed. Index 0 of
/// its array is therefore named cmdID, and code reading that entry by name must expect cmdID here.
/// </summary>
public class OnATMAutoAttach2Position
{
 private System.ValueType _cmdID;
 public System.ValueType cmdID
 {
  get
  {
   return _cmdID;
  }
  set
  {
   _cmdID = value;
  }
 }
 private PositionID _positionID;
 public PositionID positionID
 {
  get
  {
   return _positionID;
  }
  set
  {
   _positionID = value;
  }
 }
 public static string[] properties;
 static OnATMAutoAttach2Position()
 {
  string
   p0 = "cmdID", // 0
   p1 = "positionID"; // 1

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
  };
 }
 public OnATMAutoAttach2Position(System.ValueType __cmdID,PositionID __positionID)
 {
  _cmdID = __cmdID;
  _positionID = __positionID;
 }
}
/// <summary>
/// Has the same members, array and constructor signature as PlaceOrderToATMCtxCmd; the two differ
/// only by type.
/// </summary>
public class PlaceATMToATMCtxCmd
{
 private System.ValueType _cmdID;
 public System.ValueType cmdID
 {
  get
  {
   return _cmdID;
  }
  set
  {
   _cmdID = value;
  }
 }
 private PositionID _positionID;
 public PositionID positionID
 {
  get
  {
   return _positionID;
  }
  set
  {
   _positionID = value;
  }
 }
 public static string[] properties;
 static PlaceATMToATMCtxCmd()
 {
  string
   p0 = "cmdID", // 0
   p1 = "positionID"; // 1

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
  };
 }
 public PlaceATMToATMCtxCmd(System.ValueType __cmdID,PositionID __positionID)
 {
  _cmdID = __cmdID;
  _positionID = __positionID;
 }
}
/// <summary>
/// A cmdID with a full PositionID, like the other command classes around it; its constructor stores
/// both arguments as given.
/// </summary>
public class CancelATMCmdtoATMCtx
{
 private System.ValueType _cmdID;
 public System.ValueType cmdID
 {
  get
  {
   return _cmdID;
  }
  set
  {
   _cmdID = value;
  }
 }
 private PositionID _positionID;
 public PositionID positionID
 {
  get
  {
   return _positionID;
  }
  set
  {
   _positionID = value;
  }
 }
 public static string[] properties;
 static CancelATMCmdtoATMCtx()
 {
  string
   p0 = "cmdID", // 0
   p1 = "positionID"; // 1

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
  };
 }
 public CancelATMCmdtoATMCtx(System.ValueType __cmdID,PositionID __positionID)
 {
  _cmdID = __cmdID;
  _positionID = __positionID;
 }
}
/// <summary>
/// The same layout as CancelATMCmdtoATMCtx. Swapping one type for the other compiles only where the
/// declared type is changed too, because the two classes are unrelated.
/// </summary>
public class ModifyATMCmdtoATMCtx
{
 private System.ValueType _cmdID;
 public System.ValueType cmdID
 {
  get
  {
   return _cmdID;
  }
  set
  {
   _cmdID = value;
  }
 }
 private PositionID _positionID;
 public PositionID positionID
 {
  get
  {
   return _positionID;
  }
  set
  {
   _positionID = value;
  }
 }
 public static string[] properties;
 static ModifyATMCmdtoATMCtx()
 {
  string
   p0 = "cmdID", // 0
   p1 = "positionID"; // 1

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
  };
 }
 public ModifyATMCmdtoATMCtx(System.ValueType __cmdID,PositionID __positionID)
 {
  _cmdID = __cmdID;
  _positionID = __positionID;
 }
}
/// <summary>
/// The only message here keyed by PositionIDLite, so it carries no profileName or pluginName.
/// Matching it against a PositionID from the other events can use only account and symbol.
/// </summary>
public class DestroyATMtradingCtxEvent
{
 private System.ValueType _eventID;
 public System.ValueType eventID
 {
  get
  {
   return _eventID;
  }
  set
  {
   _eventID = value;
  }
 }
 private PositionIDLite _positionID;
 public PositionIDLite positionID
 {
  get
  {
   return _positionID;
  }
  set
  {
   _positionID = value;
  }
 }
 public static string[] properties;
 static DestroyATMtradingCtxEvent()
 {
  string
   p0 = "eventID", // 0
   p1 = "positionID"; // 1

  properties = new string[] 
  {
   p0 // 0
   ,p1 // 1
  };
 }
 /// <summary>
 /// The PositionIDLite argument is stored by reference and may be null.
 /// </summary>
 public DestroyATMtradingCtxEvent(System.ValueType __eventID,PositionIDLite __positionID)
 {
  _eventID = __eventID;
  _positionID = __positionID;
 }
}
}
