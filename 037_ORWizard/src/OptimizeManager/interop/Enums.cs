/*
 * Defines the integer enums passed through the optimization manager's COM interfaces: algorithm
 * group, criterion category and direction, GA type, optimization type, and the walk-forward
 * interval, out-of-sample size and segment settings. Each TypeIdentifier pairs a scope GUID with a
 * full type name, so embedded copies of an enum in different assemblies are treated as one type.
 */
using System.Runtime.InteropServices;

namespace OptimizeManager.interop
{
  [TypeIdentifier("22DBE5B5-1882-472E-A8F7-535998528970", "OptimizeManager.interop.EAlgorithmGroup")]
  public enum EAlgorithmGroup
  {
    AG_Brutforce = 0,
    AG_Genetic = (AG_Brutforce + 1),
  };

  [TypeIdentifier("22DBE5B5-1882-472E-A8F7-535998528970", "OptimizeManager.interop.ECriterionCategory")]
  public enum ECriterionCategory
  {
    eCC_Standard = 0,
    eCC_Custom = (eCC_Standard + 1),
  };

  // No TypeIdentifier, so that the report viewer (ORV) can use this one copy.
  public enum ECriterionFunctorType
  {
    eCFT_Less = 0,
    eCFT_Greater = (eCFT_Less + 1),
  };

  [TypeIdentifier("22DBE5B5-1882-472E-A8F7-535998528970", "OptimizeManager.interop.EGAAlorithmType")]
  public enum EGAAlorithmType
  {
    GA_TypeBasic = 0,
    GA_TypeIncremental = (GA_TypeBasic + 1),
    /// <summary>
    /// Equals 2, one past the last real GA type, so it counts the two types above.
    /// </summary>
    GA_TypeCount = (GA_TypeIncremental + 1),
  }

  [TypeIdentifier("22DBE5B5-1882-472E-A8F7-535998528970", "OptimizeManager.interop.EOptimizationType")]
  public enum EOptimizationType
  {
    eOT_Classic = 0,
    eOT_WalkForward = (eOT_Classic + 1),
    eOT_Matrix = (eOT_WalkForward + 1),
  }

  [TypeIdentifier("22DBE5B5-1882-472E-A8F7-535998528970", "OptimizeManager.interop.EWFIntervalType")]
  public enum EWFIntervalType
  {
    eWFIT_BarsBack = 0,
    eWFIT_DaysBack = (eWFIT_BarsBack + 1),
    // The names the wizard's walk-forward model uses, from another version of this interop.
    eWFIT_BarsBased = eWFIT_BarsBack,
    eWFIT_DateBased = eWFIT_DaysBack,
  }

  [TypeIdentifier("22DBE5B5-1882-472E-A8F7-535998528970", "OptimizeManager.interop.EWFOOSSizelType")]
  public enum EWFOOSSizelType
  {
    eWFOOS_AsIS = 0,
    eWFOOS_AsPercentOfFirstRun = (eWFOOS_AsIS + 1),
    /// <summary>
    /// Also 0, the same value as eWFOOS_AsIS, so the two cannot be told apart at run time.
    /// </summary>
    eWFOOS_AsStatedInBars = eWFOOS_AsIS,
  }

  [TypeIdentifier("22DBE5B5-1882-472E-A8F7-535998528970", "OptimizeManager.interop.EWFSegmentType")]
  public enum EWFSegmentType
  {
    eWFST_NumOfRuns = 0,
    eWFST_TimeSpan = (eWFST_NumOfRuns + 1),
    /// <summary>
    /// Also 1, the same value as eWFST_TimeSpan.
    /// </summary>
    eWFST_IS_and_OOS = eWFST_TimeSpan,
  }
}
