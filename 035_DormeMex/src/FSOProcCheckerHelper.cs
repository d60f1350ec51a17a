/*
 * Wraps two native calls from a hosting helper library: the start call returns its bool result,
 * and the end call discards it.
 */
using System.Runtime.InteropServices;

public static class FSOProcCheckerHelper
{
    [DllImport("ManagedRuntimeHostingHelpers.dll")]
    private static extern bool GT_OnProcessStart();
    [DllImport("ManagedRuntimeHostingHelpers.dll")]
    private static extern bool GT_OnProcessEnd();

    public static bool OnContainerStart()
    {
        return GT_OnProcessStart();
    }

    public static void OnProcEnd()
    {
        GT_OnProcessEnd();
    }
}
