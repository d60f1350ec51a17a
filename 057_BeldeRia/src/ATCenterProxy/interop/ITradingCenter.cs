/*
 * Imports a COM interface by its GUID, exposing two boolean alert switches as properties.
 */
using System;
using System.Runtime.InteropServices;
namespace ATCenterProxy.interop
{
    [Guid("C68E99AC-EA4C-4415-9447-F5B5A2B677DE"), ComImport]
    public interface ITradingCenter
    {
        bool SoundAlerts
        {
            // Getter and setter share dispatch ID 8, so both reach one COM property.
            [param: In]
            [DispId(8)]
            set;
            [DispId(8)]
            get;
        }

        bool ErrorAlerts
        {
            [param: In]
            [DispId(9)]
            set;
            [DispId(9)]
            get;
        }
    }
}
