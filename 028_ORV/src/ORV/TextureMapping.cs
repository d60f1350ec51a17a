/*
 * Builds a color ramp from a list of gradient stops and bakes it into 64x64 texture brushes for
 * front and back DiffuseMaterials. The ramp maps a value k in 0..1 to a color by linear
 * interpolation between neighboring stops. The constructor fills five default stops and then
 * builds both materials. The GetMappingPosition overloads translate between k, or a color, and
 * positions in that texture.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Media.Media3D;

namespace ORV
{  
    public class TextureMapping
    {
        /// <summary>
        /// Defaults, in order: blue, cyan, green, yellow and red.
        /// </summary>
        private ObservableCollection<Color> _colors;

        public ObservableCollection<Color> GradientStopColors
        {
            get { return _colors; }
            
        }

        private DiffuseMaterial m_material;
        private DiffuseMaterial m_back_material;

        public DiffuseMaterial Material
        {
            get { return m_material; }
            set { m_material = value; }
        }

        public DiffuseMaterial BackMaterial
        {
            get { return m_back_material; }
            set { m_back_material = value; }
        }

        public TextureMapping()
        {
            _colors = new ObservableCollection<Color>();
            _colors.Add(Color.FromRgb(0, 0, 255));
            _colors.Add(Color.FromRgb(0, 255, 255));
            _colors.Add(Color.FromRgb(0, 255, 0));
            _colors.Add(Color.FromRgb(255, 255, 0));
            _colors.Add(Color.FromRgb(255, 0, 0));
            // The handler takes no action, so changing the stops does not refresh Material or
            // BackMaterial. SetPseudoMaping rebuilds them from the current stops.
            _colors.CollectionChanged += new NotifyCollectionChangedEventHandler(ColorsOnCollectionChanged);
            SetPseudoMaping();
        }

        void ColorsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
        }

        /// <summary>
        /// Writes bytes in B, G, R order to match Bgr24. A pixel starts at nY*nL + nX*3, so row 1,
        /// column 2 with stride L starts at byte L + 6. There is no bounds check.
        /// </summary>
        public unsafe static void SetPixel(byte* pStart, int nY, int nX, int nL, Color color)
        {
            *(pStart + nY * nL + nX * 3) = Convert.ToByte(color.B);
            *(pStart + nY * nL + nX * 3 + 1) = Convert.ToByte(color.G);
            *(pStart + nY * nL + nX * 3 + 2) = Convert.ToByte(color.R);
        }
        
        /// <summary>
        /// Each get creates a new bitmap. Pixels run row-major, and index i*64+j divided by 4095
        /// gives k, so the first pixel gets k = 0 and the last gets k = 1. The back buffer may be
        /// written only between Lock and Unlock, and AddDirtyRect makes the change show.
        /// </summary>
        public unsafe ImageBrush Brush
        {
            get
            {
                WriteableBitmap imageSource = new WriteableBitmap(64, 64, 96, 96, PixelFormats.Bgr24, null);
                imageSource.Lock();
                byte* pData = (byte*)imageSource.BackBuffer;
                int w = imageSource.BackBufferStride;
                for(int i=0; i<64; i++)
                {
                    for(int j=0; j<64; j++)
                    {
                        int ind = i*64 + j;
                        double k = ind / 4095.0;
                        Color color = calcTextureColor(k);

                        SetPixel(pData, i, j, w, color);
                    }
                }
                imageSource.AddDirtyRect(new Int32Rect(0, 0, 64, 64));
                imageSource.Unlock();
                ImageBrush imageBrush = new ImageBrush(imageSource);
                return imageBrush;
            }
        }

        public unsafe ImageBrush BackBrush
        {
            get
            {
                WriteableBitmap imageSource = new WriteableBitmap(64, 64, 96, 96, PixelFormats.Bgr24, null);
                imageSource.Lock();
                byte* pData = (byte*)imageSource.BackBuffer;
                int w = imageSource.BackBufferStride;
                for(int i=0; i<64; i++)
                {
                    for(int j=0; j<64; j++)
                    {
                        int ind = i*64 + j;
                        double k = ind / 4095.0;
                        Color color = calcTextureColor(k);
                        // The back face is the same ramp at half brightness: red 255 becomes 127
                        // through integer division.
                        color.R = (byte) (color.R / 2);
                        color.G = (byte) (color.G / 2);
                        color.B = (byte) (color.B / 2);
                        SetPixel(pData, i, j, w, color);
                    }
                }
                imageSource.AddDirtyRect(new Int32Rect(0, 0, 64, 64));
                imageSource.Unlock();
                ImageBrush imageBrush = new ImageBrush(imageSource);
                return imageBrush;
            }
        }

        /// <summary>
        /// Uses the current stops. It runs once from the constructor and again only when called.
        /// </summary>
        public void SetPseudoMaping()
        {
            m_material = new DiffuseMaterial();
            m_material.Brush = Brush;
            m_back_material = new DiffuseMaterial();
            m_back_material.Brush = BackBrush;
        }

        /// <summary>
        /// Returns whole-pixel coordinates (column, row), not normalized ones, and k is not clamped
        /// here. For k = 0.5: ind = 2047, j = 31, i = 63, so the result is (63, 31).
        /// </summary>
        public Point GetMappingPosition(double k, out Color color)
        {
            int ind = (int)(4095*k);
            int j = (int)(ind/64.0);
            int i = ind - j*64;
            color = calcTextureColor(k);
            return new Point(i, j);
        }

        /// <summary>
        /// Inverts the default blue, cyan, green, yellow, red ramp by comparing channels. Each
        /// branch covers one quarter of k. The formulas do not read _colors. The result is
        /// normalized by 64. Pure green fails the first test and meets the second, so k = 0.5, ind
        /// = 2047 and the result is (63/64, 31/64).
        /// </summary>
        public Point GetMappingPosition(Color color)
        {
            double r = (double)color.R / 255;
            double g = (double)color.G / 255;
            double b = (double)color.B / 255;
            double k = 0;
            if(b >= g && b > r){ k = 0.25*g; }
            else if(g > b && b >= r){ k = 0.25 + 0.25*(1 - b); }
            else if(g >= r && r > b){ k = 0.5 + 0.25*r; }
            else{ k = 0.75 + 0.25*(1 - g); }
            // The clamp keeps ind within the 4096 texture pixels.
            int ind = (int) (k*4095);
            if(ind<0 ){ ind = 0; }
            if(ind>4095){ ind = 4095; }
            int j = ind/64;
            int i = ind%64;
            double x = i;
            double y = j;
            return new Point(x/64.0, y/64.0);
        }

        /// <summary>
        /// Interpolates from stop part to stop part+1, so part must be at most Count-2. Channels
        /// are clamped to 0..255 and then truncated to bytes.
        /// </summary>
        private Color calcPartColor(int part, double k)
        {
            double r1 = _colors[part].R;
            double g1 = _colors[part].G;
            double b1 = _colors[part].B;
            double dr = _colors[part + 1].R - r1;
            double dg = _colors[part + 1].G - g1;
            double db = _colors[part + 1].B - b1;
            double temp_r = r1 + dr * k;
            double temp_g = g1 + dg * k;
            double temp_b = b1 + db * k;
            if(temp_r < 0){ temp_r = 0.0; }
            if(temp_r > 255){ temp_r = 255.0; }
            if(temp_g < 0){ temp_g = 0.0; }
            if(temp_g > 255){ temp_g = 255.0; }
            if(temp_b < 0){ temp_b = 0.0; }
            if(temp_b > 255){ temp_b = 255.0; }
            byte r = (byte) temp_r;
            byte g = (byte) temp_g;
            byte b = (byte) temp_b;
            return Color.FromRgb(r, g, b);
        }

        /// <summary>
        /// Needs at least two stops. With five stops, step is 0.25. For k = 0.6: index 2, kRelative
        /// 0.4, which lies between green and yellow and gives (102, 255, 0).
        /// </summary>
        public Color calcTextureColor(double k)
        {
            if(k < 0){ k = 0; }
            if(k > 1) {k = 1;}
            int intervalsCount = _colors.Count - 1;
            double step = 1.0 / (_colors.Count - 1);
            int indexOfStart = (int) (k / step);
            // At k = 1, k/step equals the interval count, so the last interval is used with
            // kRelative 1. That yields the final stop.
            if(indexOfStart >= intervalsCount){ indexOfStart = intervalsCount - 1; }
            double kRelative = (k - indexOfStart * step) / step;
            return calcPartColor(indexOfStart, kRelative);
        }

        /// <summary>
        /// Same result as calcTextureColor, which also clamps k to 0..1.
        /// </summary>
        public Color PseudoColor(double k)
        {
            return calcTextureColor(k);
        }
    }
}
