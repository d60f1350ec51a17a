using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Diagnostics;
using BraraVex;


namespace BrineLia
{
  public class ComAutomationServerHelpers
  {
    [DllImport("ole32.dll")]
    private static extern void CreateBindCtx(int reserved, out IBindCtx ppbc);

    [DllImport("ole32.dll")]
    private static extern int GetRunningObjectTable(int reserved,
                                            out IRunningObjectTable prot);

    [DllImport("ole32.dll")]
    private static extern int CreateItemMoniker(
                                [MarshalAs(UnmanagedType.LPWStr)]
        string lpszDelim, [MarshalAs(UnmanagedType.LPWStr)] 
        string lpszItem, out IMoniker ppmk);


    /// <summary>
    /// Retrieves a running object out of the ROT for the specified ProgId
    /// </summary>
    /// <param name="szObjName">Name of the object to retrieve (ProgId)</param>
    /// <returns>null on failure</returns>
    private static object GetObjectFromROT(string szObjName)
    {
      //show running objects (only for internal purpose)
      PrintRot();

      object objReturn = null;

      IRunningObjectTable ROT;
      int retVal = GetRunningObjectTable(0, out ROT);

      // If any step returns a non-zero HRESULT, null is returned instead of an exception being
      // thrown.
      if (retVal == 0)
      {
        IMoniker iMonkier;
        // The ProgId is wrapped in an item moniker with a null delimiter, so the registered name
        // must match exactly.
        retVal = CreateItemMoniker(null, szObjName, out iMonkier);

        if (retVal == 0)
        {
          retVal = ROT.GetObject(iMonkier, out objReturn);
        }
      }

      return objReturn;
    }




    /// <summary>
    /// Writes the runing object table in the debug console
    /// (for debugging purposes only)
    /// </summary>
    private static void PrintRot()
    {
      //get ROT
      IRunningObjectTable rot;
      GetRunningObjectTable(0, out rot);

      //enumerate all running objects
      IEnumMoniker monikerEnumerator;
      rot.EnumRunning(out monikerEnumerator);

      // A zero pointer tells Next not to report the fetched count. The loop ends when Next stops
      // returning S_OK.
      IntPtr fetched = new IntPtr();
      IMoniker[] moniker = new IMoniker[1];
      while (monikerEnumerator.Next(1, moniker, fetched) == 0)
      {
        IBindCtx bindContext;
        // A new bind context is created for each moniker because GetDisplayName needs one.
        CreateBindCtx(0, out bindContext);

        string name;
        moniker[0].GetDisplayName(bindContext, null, out name);

        Debug.WriteLine(name);
      }
    }

    /// <summary>
    /// Connect to procces id of braravex (MC only)
    /// </summary>
    /// <param name="Process2Attach">Progra id of running MC</param>
    /// <returns>braravex server</returns>
    public static IBraraVexServer Attach(string Process2Attach)
    {
      object result = GetObjectFromROT(Process2Attach);
      // A null result casts to null. A running object that does not implement IBraraVexServer
      // throws InvalidCastException.
      return (IBraraVexServer)result;
    }
  }
}
