/*
 * Defines opaque, fixed-size structs for native interop, plus a host class that holds a raw
 * pointer to a native drawing controller. Calling Dispose releases that controller and suppresses
 * finalization.
 */
using System;
using System.Runtime.InteropServices;

using ChartingPlugin;

namespace details
{
    #region temp

    internal sealed partial class VPDrawingControllerHost : IVPDrawController, IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            // The controller is released only when disposing is true, and a call with false does
            // nothing.
            if (disposing)
            {
                ReleaseController();
            }
        }

        unsafe RendaRo.IVPDrawingController* m_draw_controller;

    }
    #endregion temp
}




/// <summary>
/// The Size attribute fixes the struct at 36 bytes even though only one int is declared, so its
/// layout matches the native size without exposing the real fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct _s__RTTICompleteObjectLocator2
{
    int _1;
}

namespace RendaRo
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct IVPDrawingController
    {
        long _1;
    }
}

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CEvent
    {
        long _1;
    }
}

namespace ATL.j.__l2
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct keymap
    {
        long _1;
    }
}

namespace ATL.k.__l2
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct typemap
    {
        long _1;
    }
}
