using System;
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
public static class TPOVAHighLow
{
  //TPO_TotalBlocks
  //Calculates the total blocks within the bars range
  public static long TPO_TotalBlocks(
    this PowerLanguage.IInstrumentTPO TPOBars, 
    int _bb)
  {
      // Without a TPO resolution there are no blocks to count, so the total is zero.
      if (!TPOBars.Settings.IsTPOResolution)
          return 0;

      //Calculate total Blocks
      long totalBlocks = TPOBars.BlocksByPrice(TPOBars.LevelLow[_bb], _bb);
      // Walks every tick level from low to high; the low level is counted before the loop, so the
      // loop starts one tick above it.
      for (double CurPrice = TPOBars.LevelLow[_bb] + TPOBars.Settings.TPOTickSize;
            CurPrice <= TPOBars.LevelHigh[_bb];
            CurPrice += TPOBars.Settings.TPOTickSize)
      {
          totalBlocks += TPOBars.BlocksByPrice(CurPrice, _bb);
      }

      return totalBlocks;
  }

  //TPO_VAHighLow
  //Calculates the High and Low of the Value Area of a VAPercent based on the
  //Total Blocks, POC and the bars' Levels High and Low
  //VAPercent is the percent of the TPO Profile used to calculate the Value Area
  public static bool TPO_VAHighLow(
    this PowerLanguage.IInstrumentTPO TPOBars, 
    int VAPercent,
    int _bb,
    ref double VAHigh,
    ref double VALow)
  {
      // The -1 outputs mark a failed call; they stay -1 whenever false is returned.
      VAHigh = VALow = -1;
      if (!TPOBars.Settings.IsTPOResolution || VAPercent <= 0 || VAPercent > 100)
        return false;

      try
      {

          double TPOTickSize = TPOBars.Settings.TPOTickSize;
          //Calculate total Blocks
          long totalBlocks = TPO_TotalBlocks(TPOBars, _bb);

          //Calculate Threshold for Value Area Division
          long VAStartThreshold = totalBlocks * VAPercent / 100;

          //If a price level has a threshold consider all bars within that price level
          if (TPOBars.POCBlocks[_bb] >= VAStartThreshold)
          {
              VAHigh = VALow = TPOBars.POCPrice[_bb];
              return true;
          }

          // If the threshold exceeds the total less the smaller end level, the area must span the
          // whole range, so the walk is skipped.
          if (VAStartThreshold > totalBlocks -
                                 Math.Min(TPOBars.BlocksByPrice(TPOBars.LevelLow[_bb], _bb),
                                          TPOBars.BlocksByPrice(TPOBars.LevelHigh[_bb], _bb)))
          {
              VAHigh = TPOBars.LevelHigh[_bb];
              VALow = TPOBars.LevelLow[_bb];
              return true;
          }

          double MaxBlockPrice = TPOBars.POCPrice[_bb]; double MinBlockPrice = TPOBars.POCPrice[_bb];
          double MaxPrice;
          double MinPrice;
          long MaxBlocks;
          long MinBlocks;
          // The area grows out from the point of control, adding one price level per step until
          // the threshold is met.
          long curblocks = TPOBars.POCBlocks[_bb];

          //Calculate VAH and VAL
          while (curblocks < VAStartThreshold)
          {
              //Check if there are still blocks higher than the highest price
              if (MaxBlockPrice < TPOBars.LevelHigh[_bb])
              {
                  //Check if there are still blocks lower than the lowest price
                  if (MinBlockPrice > TPOBars.LevelLow[_bb])
                  {
                      //Calculate the MaxPrice by checking if there are block existing higher
                      MaxPrice = MaxBlockPrice + TPOBars.Settings.TPOTickSize;
                      MaxBlocks = TPOBars.BlocksByPrice(MaxPrice, _bb);
                      // Skips empty tick levels above the current high, but stops at LevelHigh;
                      // MaxBlocks may then still be zero.
                      for (int c = 2; MaxBlocks <= 0 && MaxBlockPrice + c * TPOTickSize <= TPOBars.LevelHigh[_bb]; ++c)
                      {
                          MaxPrice = MaxBlockPrice + c * TPOTickSize;
                          MaxBlocks = TPOBars.BlocksByPrice(MaxPrice, _bb);
                      }

                      //Calculate the MinPrice by checking if there are block existing lower
                      MinPrice = MinBlockPrice - TPOBars.Settings.TPOTickSize;
                      MinBlocks = TPOBars.BlocksByPrice(MinPrice, _bb);
                      // Skips empty tick levels below the current low, but stops at LevelLow.
                      for (int c = 2; MinBlocks <= 0 && MinBlockPrice - c * TPOTickSize >= TPOBars.LevelLow[_bb]; ++c)
                      {
                          MinPrice = MinBlockPrice - c * TPOTickSize;
                          MinBlocks = TPOBars.BlocksByPrice(MinPrice, _bb);
                      }

                      //Choose the prices based on the max number of blocks
                      if (MaxBlocks >= MinBlocks)
                      {
                          MaxBlockPrice = MaxPrice;
                          curblocks += MaxBlocks;
                      }
                      else
                      {
                          MinBlockPrice = MinPrice;
                          curblocks += MinBlocks;
                      }
                  }
                  else
                  {
                      // The low edge is already at LevelLow, so only the high edge can grow.
                      MaxBlockPrice += TPOBars.Settings.TPOTickSize;
                      curblocks += TPOBars.BlocksByPrice(MaxBlockPrice, _bb);
                  }
              }
              else
              {
                  // The high edge is already at LevelHigh, so only the low edge can grow.
                  MinBlockPrice -= TPOBars.Settings.TPOTickSize;
                  curblocks += TPOBars.BlocksByPrice(MinBlockPrice, _bb);
              }
          }

          VAHigh = MaxBlockPrice;
          VALow = MinBlockPrice;
      }
      catch (Exception)
      {
        // Any exception from the profile reads makes the call fail, with both outputs left at -1.
        return false;
      }

      return true;
  }

  //TPO_VAHigh
  //Calculates the High of the Value Area of a VAPercent based on the
  //Total Blocks, POC and the TPOBars' Levels High and Low
  //VAPercent is the percent of the TPO Profile used to calculate the Value Area
  public static double TPO_VAHigh(
    this PowerLanguage.IInstrumentTPO TPOBars,
    int VAPercent)
  {
    double VAHigh = 0; double VALow = 0;
    // These overloads use bar 0 and ignore the success flag, so a failure returns -1.
    TPO_VAHighLow(TPOBars, VAPercent, 0, ref VAHigh, ref VALow);

    return VAHigh;
  }

  //TPO_VALow
  //Calculates the Low of the Value Area of a VAPercent based on the
  //Total Blocks, POC and the bars' Levels High and Low
  //VAPercent is the percent of the TPO Profile used to calculate the Value Area
  public static double TPO_VALow(
    this PowerLanguage.IInstrumentTPO TPOBars,
    int VAPercent)
  {
    double VAHigh = 0; double VALow = 0;
    TPO_VAHighLow(TPOBars, VAPercent, 0, ref VAHigh, ref VALow);

    return VALow;
  }

  //TPO_VAHigh
  //Calculates the High of the Value Area of a VAPercent based on the
  //Total Blocks, POC and the TPOBars' Levels High and Low
  //VAPercent is the percent of the TPO Profile used to calculate the Value Area
  public static double TPO_VAHigh(
    this PowerLanguage.IInstrumentTPO TPOBars,
    int VAPercent,
    int _bb)
  {
    double VAHigh = 0; double VALow = 0;
    TPO_VAHighLow(TPOBars, VAPercent, _bb, ref VAHigh, ref VALow);

    return VAHigh;
  }

  //TPO_VALow
  //Calculates the Low of the Value Area of a VAPercent based on the
  //Total Blocks, POC and the bars' Levels High and Low
  //VAPercent is the percent of the TPO Profile used to calculate the Value Area
  public static double TPO_VALow(
    this PowerLanguage.IInstrumentTPO TPOBars,
    int VAPercent,
    int _bb)
  {
      double VAHigh = 0;
      double VALow = 0;
      TPO_VAHighLow(TPOBars, VAPercent, _bb, ref VAHigh, ref VALow);

    return VALow;
  }
}

}
