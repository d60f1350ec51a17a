/*
 * Canvas that holds a graph object and the entity and relation controls drawn for it. Setting
 * Graph runs Graph_PropertyChanged, which rejects any non-null value that is not an IGraph and
 * then calls the virtual RenderGraph. The base RenderGraph only empties ElemsVE, ElemsVER and the
 * rectangle cache. ElemsRelationsRect lazily groups the controls in ElemsVER by each source and
 * target element, pairing each element with its bounds in canvas coordinates and the relations
 * that touch it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPFGraph.Interface;
using WPFGraph.Model;

namespace WPFGraph.ViewElements
{
    public class GraphCanvas : Canvas, IGraphRender
    {
        #region Dependency properties

        /// <summary>
        /// Reference graph object
        /// </summary>
        public static readonly DependencyProperty GraphProperty = DependencyProperty.Register("Graph", typeof(object), typeof(GraphCanvas), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, Graph_PropertyChanged));
        public object Graph
        {
            get { return GetValue(GraphProperty); }
            set { SetValue(GraphProperty, value); }
        }

        /// <summary>
        /// Listener
        /// </summary>
        protected static void Graph_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            GraphCanvas d = (GraphCanvas)obj;

            IGraph g;

            // The property is registered as object, so the IGraph check happens here at runtime;
            // null is accepted and still triggers a render, which clears the lists.
            if (e.NewValue != null && (g = e.NewValue as IGraph) == null)
            {
                throw new Exception("Graph must be IGraph object");
            }

            d.RenderGraph();
        }

        #endregion Dependency properties

        #region All in canvas controls

        public List<VisualEntityControl> ElemsVE { get; private set; }

        public List<VisualEntityRelationControl> ElemsVER { get; private set; }

        private List<HelperStruct<FrameworkElement, Rect, List<VisualEntityRelationControl>>> _elemsRelationsRect;

        /// <summary>
        /// Helper property
        /// </summary>
        public IEnumerable<HelperStruct<FrameworkElement, Rect, List<VisualEntityRelationControl>>> ElemsRelationsRect
        {
            get
            {
                // The cache is rebuilt only while it is empty; once filled it stays until
                // RenderGraph clears it, so bounds captured in that build are reused even if
                // elements later move or resize.
                if (_elemsRelationsRect == null || !_elemsRelationsRect.Any())
                {
                    _elemsRelationsRect = FillRelationsRectHelp();
                }

                return _elemsRelationsRect;
            }
        }

        /// <summary>
        /// Help fill for ElemsRelationsRect
        /// </summary>
        public List<HelperStruct<FrameworkElement, Rect, List<VisualEntityRelationControl>>> FillRelationsRectHelp()
        {
            List<HelperStruct<FrameworkElement, Rect, List<VisualEntityRelationControl>>> resultCol = new List<HelperStruct<FrameworkElement, Rect, List<VisualEntityRelationControl>>>();

            HelperStruct<FrameworkElement, Rect, List<VisualEntityRelationControl>> hsElem;

            foreach (VisualEntityRelationControl eVer in ElemsVER)
            {
                // Find-or-create keeps one entry per element, compared by reference, so
                // SingleOrDefault never meets a duplicate. For relations r1 A→B and r2 B→C the
                // result is A:[r1], B:[r1, r2], C:[r2]; a relation whose source and target are the
                // same element is listed twice in that entry.
                hsElem = resultCol.SingleOrDefault(e => e.Val1 == eVer.Source);

                if (hsElem == null)
                {
                    FrameworkElement fre = eVer.Source;
                    // Bounds are the element's top-left corner translated into this canvas's
                    // coordinates plus its ActualWidth and ActualHeight, which are zero until the
                    // element has been laid out.
                    Rect rect = new Rect(fre.TranslatePoint(new Point(0, 0), this), new Size { Width = fre.ActualWidth, Height = fre.ActualHeight });
                    hsElem = new HelperStruct<FrameworkElement, Rect, List<VisualEntityRelationControl>>(fre, rect, new List<VisualEntityRelationControl>());
                    resultCol.Add(hsElem);
                }
                hsElem.Val3.Add(eVer);

                //target
                hsElem = resultCol.SingleOrDefault(e => e.Val1 == eVer.Target);

                if (hsElem == null)
                {
                    FrameworkElement fre = eVer.Target;
                    Rect rect = new Rect(fre.TranslatePoint(new Point(0, 0), this), new Size { Width = fre.ActualWidth, Height = fre.ActualHeight });
                    hsElem = new HelperStruct<FrameworkElement, Rect, List<VisualEntityRelationControl>>(fre, rect, new List<VisualEntityRelationControl>());
                    resultCol.Add(hsElem);
                }
                hsElem.Val3.Add(eVer);
            }

            return resultCol;
        }

        #endregion All in canvas controls

        #region CTOR

        public GraphCanvas()
        {
            ElemsVE = new List<VisualEntityControl>();
            ElemsVER = new List<VisualEntityRelationControl>();

            //helper
            _elemsRelationsRect = new List<HelperStruct<FrameworkElement, Rect, List<VisualEntityRelationControl>>>();
        }

        #endregion CTOR

        public virtual void RenderGraph()
        {
            ElemsVE.Clear();
            ElemsVER.Clear();
            _elemsRelationsRect.Clear();
        }
    }
}
