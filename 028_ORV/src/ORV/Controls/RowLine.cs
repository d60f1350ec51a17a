/*
 * Shared contracts for the results viewer. It declares an interface for building and updating a 3D
 * surface chart, and small enums for chart, table filter and view choices. It also declares COM
 * interop interfaces, marked with ComImport and TypeIdentifier, for reading optimization results
 * and for saving or loading reports. For the IUnknown-based interfaces, method order defines the
 * vtable slots, so it must match the native definition.
 */
using System;
using System.Collections.Generic;
using OptimizeManager;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace ORV.Controls
{
    /// <summary>
    /// Contract for an object that produces 3D surface and water-level models as ModelVisual3D
    /// objects. Callers feed it chart transforms and cameras through the update methods.
    /// </summary>
    public interface ISurfaceCreator
    {
        int SelectedFunc{get;set;}
        int SelectedAxisXInput { get; set; }
        int SelectedAxisYInput { get; set; }

        System.Collections.Generic.IList<System.Windows.Media.Media3D.ModelVisual3D> MakeSurfaceModel();
        System.Windows.Media.Media3D.ModelVisual3D MakeWaterlevelModel(double wlRelAltitude);


        void UpdateProjectionMatrix(WPFChart3D.TransformMatrix transform);
        void UpdateCamera(System.Windows.Media.Media3D.Camera camera);

        void OnTransformChart(System.Windows.Controls.Viewport3D mainViewport, WPFChart3D.TransformMatrix transform);

        List<SurfaceMaker.Vertex3D> VisblePoints { get; }
        

        IEnumerable<System.Windows.Media.Geometry> WireFrameSurfaceModel { get; }
        double WaterLevelPosiotn { get; }
        DataRange Range { get; set; }
    }
    public enum ESurfaceType { ePlain, eGA }
    public enum EColoringType { eDeep, eSmootness }
    public enum RegView2D
    {
        MultipleFunctions,
        SingleFunction
    }
}

namespace ORV.Controls.Chart2D
{
    /// <summary>
    /// Client, ClientX, ClientY and None take the values 0 to 3, and XY, X and Y reuse three of
    /// them. A switch therefore cannot list a name and its alias as separate cases.
    /// </summary>
    public enum TypeManipulatorArea
    {
        Client,
        ClientX,
        ClientY,
        None,
        // The names the zoom manipulator uses (same values).
        XY = Client,
        X = ClientX,
        Y = ClientY
    }
}


namespace OptimizationResultsDataProvider
{
    namespace interop
    {
        /// <summary>
        /// TypeIdentifier marks an embedded interop type; the runtime treats types with the same
        /// scope GUID and name as equivalent across assemblies.
        /// </summary>
        [TypeIdentifier("D1BCB8CB-59AD-34A8-8634-80F205B09822", "OptimizationResultsDataProvider.interop.DataTypeComplete")]
        public enum DataTypeComplete
        {
            /// <summary>
            /// GetDataType returns these values across COM, so 0, 1 and 2 must match the native
            /// enum.
            /// </summary>
            FULL_DATA = 0,
            PARTIAL_DATA,
            GA_DATA
        }
    }
}


namespace OptimizationResultsDataProvider.interop
{
    #region Create Wrapper

    /// <summary>
    /// Result data is addressed by row, from 0 to GetDataLength, and then by input index (below
    /// GetInputCount) or function index (below GetFunctionCount).
    /// </summary>
    [ComImport]
    [Guid("846d8199-552f-4aa7-bfc6-1704a8f517e9")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOptimizationResultsDataSource
    {
        uint GetInputCount();

        uint GetFunctionCount();

        /// <summary>
        /// BStr marshalling turns the returned BSTR into a managed string and frees the native one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInputName([In] uint ulInputIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFunctionName([In] uint ulValueIndex);

        uint GetDataLength();

        double GetInput([In] uint ulDataIndex, [In] uint ulInputIndex);

        double GetValue([In] uint ulDataIndex, [In] uint ulFuncIndex);

        DataTypeComplete GetDataType();
        [return: MarshalAs(UnmanagedType.BStr)] 
        string GetSignalName([In] uint ulInputIndex);
    }
    #endregion
}

    #region Results Helper
namespace OptimizeManager.interop
{
    /// <summary>
    /// Unlike the data source, this interface returns counts and captions through out parameters.
    /// Cell values come back as VARIANTs marshalled to object.
    /// </summary>
    [ComImport,
    Guid("d5ae7333-aaf5-4fc6-8228-7bd4b0f5a41c"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    TypeIdentifier]
    public interface IOptimizationResultsHelper
    {
        void GetRowCount(out uint pCount);
        void GetColumnCount(out uint pCount);

        void GetColumnCaption([In]uint colIndex, [MarshalAs(UnmanagedType.BStr)] out string pName);

        /// <summary>
        /// The runtime type of pValue depends on the VARIANT that the native side fills in.
        /// </summary>
        void GetItemValue([In]uint rawIndex, [In] uint colIndex, [MarshalAs(UnmanagedType.Struct)] out object pValue);
        void GetInputsColumnCount(out uint count);
        void GetInputValue([In] uint rawIndex, [In] uint inp_col_Index, [MarshalAs(UnmanagedType.Struct)] out object pValue);

        void ApplyRowInputs([In] uint uRowNumber);

        void SaveResults([In, MarshalAs(UnmanagedType.BStr)] string file_name);
        int GetDataCompleteType();

        uint GetApplyInputsCnt();

        /// <summary>
        /// Three results come back per row and input: a name, the value as text, and a fixed flag.
        /// </summary>
        void GetInputForApply([In] uint uRowNumber, [In] uint uInputIdx, [MarshalAs(UnmanagedType.BStr)] out string input_name, [MarshalAs(UnmanagedType.BStr)] out string input_value, out bool is_Fixed);

    };
    
    /// <summary>
    /// With no InterfaceType attribute this defaults to a dual interface. DispId 2, 3 and 5 fix the
    /// dispatch IDs used for late-bound calls.
    /// </summary>
    [ComImport,TypeIdentifier, Guid("4e890837-f9f1-4df4-8a8b-60599a9a72e8") ]
    public interface IReportContainer
    { 
        [DispId(2)]
        void SaveMCReport([In,MarshalAs(UnmanagedType.BStr)]string file_name);
        [DispId(3)]
        void LoadMCReport([In, MarshalAs(UnmanagedType.BStr)]string file_name);
        [DispId(5)]
        void GetCurrentOptCriterion([MarshalAs(UnmanagedType.BStr)] out string _criterion_name, out ECriterionFunctorType _ctype);        
    }
}
    #endregion
namespace ORV.Controls.TableHelper
{
    #region ENUMS
    /// <summary>
    /// Values run from 0 (More) to 5 (LessEqually) in declaration order.
    /// </summary>
    public enum EFilterOperation
    {
        More,
        Less,
        NotEqually,
        Equally,
        MoreEqually,
        LessEqually
    }
    public enum EFilterLogic
    {
        And,
        Or
    }
    #endregion
}

namespace ORV.Controls.Chart3D_LightningChart.Enums
{
    #region ENUMS
    /// <summary>
    /// Values 0 to 4 are all distinct; Multicolor and Frame are new cases, not aliases.
    /// </summary>
    public enum ETypePopulateView
    {
        Transparent,
        WireframeNotSelected,
        HideNotSelected,
        // The names the LightningChart view model uses (another version of this enum).
        Multicolor,
        Frame
    }
    #endregion
}
