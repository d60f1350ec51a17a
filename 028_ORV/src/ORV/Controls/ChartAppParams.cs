/*
 * Holds the saved settings of a 3D chart. It keeps a list of surface nodes, each pairing surface
 * parameters with input states and a file name, together with axis selections and water-level,
 * grid and view-type options. Both classes write themselves through ISerializable under named
 * keys, including a Version key. The matching serialization constructor reads them back, and
 * SurfaceNodeParams uses it to upgrade version 1 data. Each class has two equality checks: Compare
 * looks at every property, while CompareFromMessage looks only at axis and input selections, and
 * Chart3DState passes each surface to the same-named check on SurfaceNodeParams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using ORV.Controls;
using ORV.OResultData;
namespace ORV.Controls
{

    /// <summary>
    /// One surface entry of a chart state, written with the static Version (2). Data stored as
    /// version 1 holds a bare SurfaceState under the Surface key, which the serialization
    /// constructor wraps.
    /// </summary>
    [Serializable]
    public class SurfaceNodeParams : ISerializable
    {
        #region Static fields
        /// <summary>
        /// Version ID of this structure
        /// </summary>
        public static int Version = 2;
        #endregion

        /// <summary>
        /// These three values are what GetObjectData writes and Compare checks.
        /// </summary>
        public SurfaceParams Surface{ get; set; }
        public List<ORV.OResultData.InputInfoState> Inputs{ get; set; }
        public string ORSFileName{ get; set; }

        public SurfaceNodeParams()
        {
            // Members start non-null, so a new node never takes Compare's null branches and Inputs
            // can be appended to at once.
            Surface = new SurfaceParams();
            Inputs = new List<InputInfoState>();
            ORSFileName = "";
        }

        #region Seerialization

        /// <summary>
        /// The formatter calls this with the keys written by GetObjectData; a key that is missing
        /// makes the SerializationInfo getters throw.
        /// </summary>
        public SurfaceNodeParams( SerializationInfo info, StreamingContext context )
        {
            if (info == null)
                throw new ArgumentNullException( "info" );

            // This tests the version that was stored, so data saved as version 1 is read as
            // SurfaceState.
            int storedVersion = info.GetInt32( "Version" );
            // Any stored version of 2 or more takes this branch, so a later layout that keeps
            // SurfaceParams under the Surface key still loads here.
            if (storedVersion > 1)
            {
                this.Surface = (SurfaceParams)info.GetValue( "Surface", typeof( SurfaceParams ) );
            }
            else // Version 1 has only SurfaceState structure
            {
                Surface = new SurfaceParams( (SurfaceState)info.GetValue( "Surface", typeof( SurfaceState ) ) );
            }

            // Inputs and ORSFileName are read the same way for every version, so version 1 data
            // must already carry these keys.
            Inputs = (List<InputInfoState>)info.GetValue( "Inputs", typeof( List<InputInfoState> ) );
            ORSFileName = info.GetString( "ORSFileName" );
        }

        /// <summary>
        /// Writes the current static Version rather than the version the object was read with, so
        /// data loaded from version 1 is saved back in the newer layout.
        /// </summary>
        public void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            if (info == null)
                throw new ArgumentNullException( "info" );

            info.AddValue( "Version", Version );
            info.AddValue( "Surface", this.Surface );
            info.AddValue( "Inputs", Inputs );
            info.AddValue( "ORSFileName", ORSFileName );
        }
        #endregion

        #region Compare Functions
        /// <summary>
        /// Returns false at the first difference. It checks the file name, then Surface through
        /// SurfaceParams.Compare, then Inputs pairwise. Null on both sides counts as equal and null
        /// on one side as different.
        /// </summary>
        public bool Compare(object obj)
        {
            SurfaceNodeParams other = obj as SurfaceNodeParams;

            if (other == null)
            {
                return false;
            }
            // Compare File Name
            if (ORSFileName != other.ORSFileName)
            {
                return false;
            }

            // Compare Surface
            if (this.Surface != null && other.Surface != null)
            {
                if (!(this.Surface.Compare(other.Surface)))
                {
                    return false;
                }
            }
            else if (this.Surface != null || other.Surface != null)
            {
                return false;
            }

            // Compare Inputs
            if (Inputs != null && other.Inputs != null)
            {
                // Inputs are matched by position, so the same states in a different order count as
                // unequal; for example, [a, b] against [b, a] fails at i = 0 unless a.Compare(b)
                // holds.
                if(Inputs.Count != other.Inputs.Count)
                {
                    return false;
                }
                for (int i = 0; i < Inputs.Count; i++)
                {
                    if (!(Inputs[i].Compare(other.Inputs[i])))
                    {
                        return false;
                    }
                }
            }
            else if (Inputs != null || other.Inputs != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Narrower check that looks only at Inputs and ignores ORSFileName and Surface;
        /// Chart3DState.CompareFromMessage calls it for each surface.
        /// </summary>
        public bool CompareFromMessage(object obj)
        {
            SurfaceNodeParams other = obj as SurfaceNodeParams;

            if (other == null)
            {
                return false;
            }

            // Compare Inputs
            if (Inputs != null && other.Inputs != null)
            {
                if (Inputs.Count != other.Inputs.Count)
                {
                    return false;
                }
                for (int i = 0; i < Inputs.Count; i++)
                {
                    if (!(Inputs[i].Compare(other.Inputs[i])))
                    {
                        return false;
                    }
                }
            }
            else if (Inputs != null || other.Inputs != null)
            {
                return false;
            }

            return true;
        }
        #endregion

    }
    /// <summary>
    /// Whole 3D chart view state, written as version 1: function and axis selections, the surface
    /// list, and the water-level, grid and view-population options.
    /// </summary>
    [Serializable]
    public class Chart3DState : ISerializable
    {
        #region Static fields
        /// <summary>
        /// Version ID of this structure
        /// </summary>
        public static int Version = 1;
        #endregion

        #region Construction
        /// <summary>
        /// Function and axis indexes start at -1, below any list index. WaterLevelPosition starts
        /// at 500 and WaterZProc at 50, and the surface list starts empty.
        /// </summary>
        public Chart3DState()
        {
            SelectedFuncIndex = -1;
            SelectedXAxis = -1;
            SelectedYAxis = -1;
            SelectedZAxis = -1;
            
            Surfaces = new List<SurfaceNodeParams>();
            ShowWaterLevel = false;
            WaterLevelPosition = 500;
            WaterZProc = 50;
            ShowGrid = false;
            IsViewPopulateInputs = false;
        }
        #endregion

        #region Members

        public int SelectedFuncIndex { get; set; }
        public int SelectedXAxis{ get; set; }
        public int SelectedYAxis{ get; set; }
        public int SelectedZAxis{ get; set; }
        public string SelectedInputNamesXAxis{ get; set; }
        public string SelectedInputNamesYAxis{ get; set; }
        public string SelectedInputNamesZAxis{ get; set; }
        
        public bool IsViewPopulateInputs{ get; set; }

        /// <summary>
        /// Serialized as separate Surface0, Surface1, ... entries plus a SurfaceCount key rather
        /// than as one list object.
        /// </summary>
        public List<SurfaceNodeParams> Surfaces{ get; set; }

        public bool ShowWaterLevel{ get; set; }
        public int WaterLevelPosition{ get; set; }
        public bool ShowGrid{ get; set; }

        public double WaterZProc { get; set; }

        /// <summary>
        /// Both view-type enums are stored as their int values and cast back when read.
        /// </summary>
        public ORV.Controls.Chart3D_LightningChart.Enums.ETypePopulateView TypePopulateSurfacesView { get; set; }
        public ORV.Controls.Chart3D_LightningChart.Enums.ETypePopulateView TypePopulatePlinesView { get; set; }
        #endregion

        #region Seerialization

        /// <summary>
        /// Every value is fetched by key name, so the read order here need not match the write
        /// order in GetObjectData.
        /// </summary>
        public Chart3DState( SerializationInfo info, StreamingContext context )
        {
            if (info == null)
                throw new ArgumentNullException( "info" );

            SelectedFuncIndex = info.GetInt32( "SelectedFuncIndex" );
            SelectedXAxis = info.GetInt32( "SelectedXAxis" );
            SelectedYAxis = info.GetInt32( "SelectedYAxis" );
            ShowWaterLevel = info.GetBoolean( "ShowWaterLevel" );
            WaterLevelPosition = info.GetInt32( "WaterLevelPosition" );
            ShowGrid = info.GetBoolean( "ShowGrid" );

            // Example: with SurfaceCount = 3 the list is presized to 3 and the loop reads
            // Surface0, Surface1 and Surface2.
            int cnt = info.GetInt32( "SurfaceCount" );
            Surfaces = new List<SurfaceNodeParams>( cnt );
            for (int i = 0; i < cnt; i++)
            {
                SurfaceNodeParams s = (SurfaceNodeParams)info.GetValue( "Surface" + i, typeof( SurfaceNodeParams ) );
                Surfaces.Add( s );
            }

            WaterZProc = info.GetDouble( "WaterZProc" );
            IsViewPopulateInputs = info.GetBoolean( "IsViewPopulateInputs" );
            SelectedZAxis = info.GetInt32( "SelectedZAxis" );
            TypePopulateSurfacesView = (ORV.Controls.Chart3D_LightningChart.Enums.ETypePopulateView)info.GetInt32( "TypePopulateSurfacesView" );
            TypePopulatePlinesView = (ORV.Controls.Chart3D_LightningChart.Enums.ETypePopulateView)info.GetInt32( "TypePopulatePlinesView" );
        }

        /// <summary>
        /// Surfaces must be non-null here, since it is enumerated directly.
        /// </summary>
        public void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            if (info == null)
                throw new ArgumentNullException( "info" );
            
            info.AddValue( "Version", Version );
            info.AddValue( "SelectedFuncIndex", SelectedFuncIndex );
            info.AddValue( "SelectedXAxis", SelectedXAxis );
            info.AddValue( "SelectedYAxis", SelectedYAxis );
            info.AddValue( "ShowWaterLevel", ShowWaterLevel );
            info.AddValue( "WaterLevelPosition", WaterLevelPosition );
            info.AddValue( "ShowGrid", ShowGrid );
            // cnt++ takes effect after the key is built, so names start at Surface0 and cnt ends
            // equal to the number of surfaces, which is then stored as SurfaceCount.
            int cnt = 0;
            foreach (var surface in Surfaces)
            {
                info.AddValue( "Surface" + cnt++, surface );
            }
            info.AddValue( "SurfaceCount", cnt );
            info.AddValue( "WaterZProc", WaterZProc );
            info.AddValue( "IsViewPopulateInputs", IsViewPopulateInputs );
            info.AddValue( "SelectedZAxis", SelectedZAxis );
            info.AddValue( "TypePopulateSurfacesView", (int)TypePopulateSurfacesView );
            info.AddValue( "TypePopulatePlinesView", (int)TypePopulatePlinesView );
        }
        #endregion

        #region Compare Functions
        /// <summary>
        /// The water, grid, Z axis and view-type settings are compared after the surfaces,
        /// whether or not the Surfaces are null.
        /// </summary>
        public bool Compare(object obj)
        {
            // Selections are checked first: function index, the X and Y axes, then the three
            // input-name strings by value. A different function index therefore returns false
            // before any surface is looked at.
            Chart3DState other = obj as Chart3DState;
            
            if (other == null)
            {
                return false;
            }

            if (SelectedFuncIndex != other.SelectedFuncIndex)
            {
                return false;
            }
            if (SelectedXAxis != other.SelectedXAxis)
            {
                return false;
            }
            if (SelectedYAxis != other.SelectedYAxis)
            {
                return false;
            }
            if (SelectedInputNamesXAxis != other.SelectedInputNamesXAxis)
            {
                return false;
            }
            if (SelectedInputNamesYAxis != other.SelectedInputNamesYAxis)
            {
                return false;
            }
            if (SelectedInputNamesZAxis != other.SelectedInputNamesZAxis)
            {
                return false;
            }
            // Surfaces are compared pairwise by position with SurfaceNodeParams.Compare, which
            // also covers each node's file name and surface parameters.
            if (Surfaces != null && other.Surfaces != null)
            {
                if(Surfaces.Count != other.Surfaces.Count)
                {
                    return false;
                }
                for (int i = 0; i < Surfaces.Count; i++)
				{
                    if (!(Surfaces[i].Compare(other.Surfaces[i])))
                    {
                        return false;
                    }
                }
            }
            else if (Surfaces != null || other.Surfaces != null)
            {
                return false;
            }
            {
                if (ShowWaterLevel != other.ShowWaterLevel)
                {
                    return false;
                }
                if (WaterLevelPosition != other.WaterLevelPosition)
                {
                    return false;
                }
                if (ShowGrid != other.ShowGrid)
                {
                    return false;
                }
                // WaterZProc is a double compared for exact equality, so 50.0 and 50.0000001 count
                // as different.
                if (WaterZProc != other.WaterZProc)
                {
                    return false;
                }
                if (IsViewPopulateInputs != other.IsViewPopulateInputs)
                {
                    return false;
                }
                if (SelectedZAxis != other.SelectedZAxis)
                {
                    return false;
                }
                if (TypePopulateSurfacesView != other.TypePopulateSurfacesView)
                {
                    return false;
                }
                if (TypePopulatePlinesView != other.TypePopulatePlinesView)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks only the three axis indexes, the three input-name strings and, for each surface,
        /// SurfaceNodeParams.CompareFromMessage, which looks at inputs alone. Function index,
        /// water, grid and view options are ignored.
        /// </summary>
        public bool CompareFromMessage( object obj )
        {
            Chart3DState other = obj as Chart3DState;

            if (other == null)
            {
                return false;
            }

            if (SelectedXAxis != other.SelectedXAxis)
            {
                return false;
            }
            if (SelectedYAxis != other.SelectedYAxis)
            {
                return false;
            }
            if (SelectedZAxis != other.SelectedZAxis)
            {
                return false;
            }
            if (SelectedInputNamesXAxis != other.SelectedInputNamesXAxis)
            {
                return false;
            }
            if (SelectedInputNamesYAxis != other.SelectedInputNamesYAxis)
            {
                return false;
            }
            if (SelectedInputNamesZAxis != other.SelectedInputNamesZAxis)
            {
                return false;
            }
            if (Surfaces != null && other.Surfaces != null)
            {
                if( Surfaces.Count != other.Surfaces.Count )
                {
                    return false;
                }
                for (int i = 0; i < Surfaces.Count; i++ )
                {
                    if (!(Surfaces[i].CompareFromMessage( other.Surfaces[i] )))
                    {
                        return false;
                    }
                }
            }
            else if (Surfaces != null || other.Surfaces != null)
            {
                return false;
            }

            return true;
        }
        #endregion
    }

}
