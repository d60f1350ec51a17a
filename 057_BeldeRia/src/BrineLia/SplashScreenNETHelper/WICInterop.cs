/*
 * Declares P/Invoke bindings to the Windows Imaging Component proxy exports in WindowsCodecs.dll,
 * with just enough enums and a rectangle struct to call them. A caller first gets a factory
 * pointer from CreateImagingFactory. It then passes that pointer to the factory functions to build
 * a decoder from a COM stream, a format converter and a flip rotator, and each of these objects is
 * initialized with a source bitmap. Every function returns an HRESULT as an int and hands out COM
 * objects as raw IntPtr values, so marshaling does not manage their lifetime.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace BrineLia.SplashScreenNETHelper
{
    internal enum DitherType
    {
        DitherTypeNone = 0
    }

    /// <summary>
    /// Fields run in x, y, width, height order under default sequential layout, matching the native
    /// rectangle layout.
    /// </summary>
    internal struct Int32Rect
    {
        internal int x;
        internal int y;
        internal int width;
        internal int height;
    }

    internal enum WICBitmapTransformOptions
    {
        WICBitmapTransformFlipVertical = 16
    }

    internal enum WICDecodeOptions
    {
        WICDecodeMetadataCacheOnDemand = 0
    }

    internal enum WICPaletteType
    {
        WICPaletteTypeCustom = 0
    }

    internal static class WICCodec
    {
        internal const int WINCODEC_SDK_VERSION = 566;

        [DllImport("WindowsCodecs.dll", EntryPoint = "WICCreateImagingFactory_Proxy")]
        public static extern int CreateImagingFactory(uint SDKVersion, out IntPtr ppICodecFactory);
    }

    internal static class WICImagingFactory
    {
        /// <summary>
        /// The first argument is the factory pointer from CreateImagingFactory, and ppIDecode
        /// receives the decoder created from the stream.
        /// </summary>
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICImagingFactory_CreateDecoderFromStream_Proxy")]
        internal static extern int CreateDecoderFromStream(IntPtr pICodecFactory, IStream pIStream, ref Guid guidVendor, WICDecodeOptions metadataFlags, out IntPtr ppIDecode);

        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICImagingFactory_CreateFormatConverter_Proxy")]
        internal static extern int CreateFormatConverter(IntPtr pICodecFactory, out IntPtr ppFormatConverter);

        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICImagingFactory_CreateBitmapFlipRotator_Proxy")]
        internal static extern int CreateBitmapFlipRotator(IntPtr pICodecFactory, out IntPtr ppBitmapFlipRotator);
    }

    internal static class WICFormatConverter
    {
        /// <summary>
        /// THIS_PTR is a converter from CreateFormatConverter, and pISource is the bitmap to
        /// convert to dstPixelFormatGuid.
        /// </summary>
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICFormatConverter_Initialize_Proxy")]
        internal static extern int Initialize(IntPtr THIS_PTR, IntPtr pISource, ref Guid dstPixelFormatGuid, DitherType dither, IntPtr pIPalette, double alphaThresholdPercent, WICPaletteType paletteTranslate);
    }

    internal static class WICBitmapFlipRotator
    {
        [DllImport("WindowsCodecs.dll", EntryPoint = "IWICBitmapFlipRotator_Initialize_Proxy")]
        internal static extern int Initialize(IntPtr THIS_PTR, IntPtr pISource, WICBitmapTransformOptions options);
    }
}
