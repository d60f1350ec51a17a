/*
 * Turns a relation control into path geometry: an open figure for the connecting line plus a
 * closed arrowhead triangle at the target. When the control has a root canvas, the source and
 * target rects come from that canvas's ElemsRelationsRect, and
 * GraphConverterHelper.CalculateAttachPoint picks both attach points. The route's shape then
 * depends on whether the rects' horizontal and vertical spans overlap and on IsAwait, and other
 * relations whose bounding boxes overlap shift the route's end sideways. Without a root canvas,
 * positions are measured from the source and target elements relative to the control's parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Data;
using WPFGraph.ViewElements;
using WPFGraph.Model;
namespace WPFGraph.Converters
{
    public class RelationRouteToPathConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        /// <summary>
        /// values[0] must be the relation control; null or any other value returns an empty
        /// collection.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            #region VisualEntityRelationControl

            PathFigureCollection pfc = new PathFigureCollection(2);

            VisualEntityRelationControl VERC = values[0] as VisualEntityRelationControl;
            if (VERC != null && VERC.RootCanvas != null)
            {
                GraphCanvas graphCanvas = VERC.RootCanvas;

                // The rect pairs (Val1 the element, Val2 its Rect) are copied into one array, so
                // both end lookups and the loop over other relations search the same data.
                // SingleOrDefault throws if an element appears in more than one pair.
                var rects = graphCanvas.ElemsRelationsRect.ToArray();

                var shapeStart = rects.SingleOrDefault(el => el.Val1 == VERC.Source);
                var shapeEnd = rects.SingleOrDefault(el => el.Val1 == VERC.Target);

                // If either end has no rect, nothing is drawn and the empty collection is
                // returned.
                if (shapeStart != null && shapeEnd != null)
                {
                    // True when the horizontal spans overlap: the larger left edge lies before the
                    // right edge of the rect that starts further left. X 0 width 100 with X 50
                    // width 100 gives 50 < 100, true; X 0 width 40 with X 50 gives 50 < 40, false.
                    // The next line does the same for vertical spans.
                    bool isOutSideHor = Math.Max(shapeStart.Val2.X, shapeEnd.Val2.X) < ((shapeStart.Val2.X < shapeEnd.Val2.X) ? (shapeStart.Val2.X + shapeStart.Val2.Width) : (shapeEnd.Val2.X + shapeEnd.Val2.Width));
                    bool isOutSideVer = Math.Max(shapeStart.Val2.Y, shapeEnd.Val2.Y) < ((shapeStart.Val2.Y < shapeEnd.Val2.Y) ? (shapeStart.Val2.Y + shapeStart.Val2.Height) : (shapeEnd.Val2.Y + shapeEnd.Val2.Height));
                    Point startAttachPoint;
                    Point endAttachPoint;
                    GraphConverterHelper.CalculateAttachPoint(shapeStart.Val2, shapeEnd.Val2, isOutSideHor, isOutSideVer, VERC.IsAwait, out startAttachPoint, out endAttachPoint);
                    List<PathSegment> ps = new List<PathSegment>();
                    double sizeDirectoryHalf = 5.0D;
                    Vector vec = startAttachPoint - endAttachPoint;
                    // Corner size is a quarter of the vertical distance, capped at 10: a distance
                    // of 20 gives 5, one of 60 gives 10.
                    double directoryBezierSize = Math.Abs(vec.Y / 4.0D);
                    if (directoryBezierSize > 10.0D) directoryBezierSize = 10.0D;
                    Vector vecNorm = new Vector();

                    Rect groupRect = GetGroupRect(shapeStart.Val2, shapeEnd.Val2);
                    // Taken only for await relations whose rects overlap on exactly one axis; the
                    // last two conditions together amount to an exclusive or.
                    if (VERC.IsAwait && (isOutSideHor || isOutSideVer) && isOutSideHor != isOutSideVer)
                    {
                        if (isOutSideHor)
                        {
                            // One curve to a point 5 right and 5 up from the end, with its second
                            // control point pulled 30 further right. The vertical-overlap branch
                            // mirrors this: 5 left and 5 down, with the control point 30 below the
                            // end.
                            ps.Add(new BezierSegment(startAttachPoint, new Point(startAttachPoint.X + vec.X + 30, endAttachPoint.Y + vec.Y / 2), new Point(endAttachPoint.X + sizeDirectoryHalf, endAttachPoint.Y - sizeDirectoryHalf), true));
                        }
                        else
                        {
                            ps.Add(new BezierSegment(startAttachPoint, new Point(startAttachPoint.X - vec.X / 2, endAttachPoint.Y + 30), new Point(endAttachPoint.X - sizeDirectoryHalf, endAttachPoint.Y + sizeDirectoryHalf), true));
                        }
                        // vec becomes the (5,-5) or (-5,5) offset, so the arrowhead follows the
                        // curve's last direction rather than the start-to-end line.
                        vec = (ps.Last() as BezierSegment).Point3 - endAttachPoint;
                    }
                    else
                    {
                        // Neither span overlaps. Other cases add no segments here, so the figure
                        // is a straight line from the start to the arrow base.
                        if (!isOutSideHor && !isOutSideVer)
                        {
                            double middleOffset = endAttachPoint.X;
                            // ±5 with the sign of vec.X; a vec.X of zero gives -5.
                            double vecSighSizeHalf = ValByValSign(sizeDirectoryHalf, vec.X);
                            // Each other relation whose bounding box intersects this one moves the
                            // final vertical leg 5 further from the start side. With end X 200 and
                            // start X 100, vec.X is -100 and the step is -5, so two intersecting
                            // relations put the leg at 210.
                            foreach (VisualEntityRelationControl subVERC in graphCanvas.ElemsVER.Where(r => r != VERC))
                            {
                                var subShapeStart = rects.SingleOrDefault(el => el.Val1 == subVERC.Source);
                                var subShapeEnd = rects.SingleOrDefault(el => el.Val1 == subVERC.Target);
                                // A relation whose source or target has no rect is skipped.
                                if (subShapeStart == null || subShapeEnd == null) continue;
                                Rect subGroupRect = GetGroupRect(subShapeStart.Val2, subShapeEnd.Val2);
                                if (groupRect.IntersectsWith(subGroupRect))
                                {
                                    middleOffset -= vecSighSizeHalf;
                                }
                            }
                            endAttachPoint = new Point(middleOffset, endAttachPoint.Y);

                            // Route: a short vertical step toward the end, a rounded corner
                            // turning horizontal, a run to one corner size before the end X, then
                            // a rounded corner back to vertical. Offsets use vec from before the
                            // end was shifted.
                            Point StLnPoint_1 = new Point(startAttachPoint.X, startAttachPoint.Y - ValByValSign(directoryBezierSize, vec.Y));
                            ps.Add(new LineSegment(StLnPoint_1, true));
                            Point StLnPoint_2 = new Point(StLnPoint_1.X - ValByValSign(directoryBezierSize, vec.X), StLnPoint_1.Y - ValByValSign(directoryBezierSize, vec.Y));
                            ps.Add(new BezierSegment(StLnPoint_1, new Point(StLnPoint_1.X, StLnPoint_2.Y), StLnPoint_2, true));
                            Point StLnPoint_3 = new Point(endAttachPoint.X + ValByValSign(directoryBezierSize, vec.X), StLnPoint_2.Y);
                            ps.Add(new LineSegment(StLnPoint_3, true));
                            Point StLnPoint_4 = new Point(endAttachPoint.X, StLnPoint_3.Y - ValByValSign(directoryBezierSize, vec.Y));
                            ps.Add(new BezierSegment(StLnPoint_3, new Point(StLnPoint_4.X, StLnPoint_3.Y), StLnPoint_4, true));
                            vec = (ps.Last() as BezierSegment).Point3 - endAttachPoint;
                        }
                    }


                    //Делаем стрелку.
                    vecNorm = vec / vec.Length * sizeDirectoryHalf;
                    // vecNorm is vec scaled to length 5, so the arrow base sits 5 from the tip;
                    // vecNorm_1 is perpendicular to it at 0.3 of that length. For vec (0,-10), the
                    // base is tip+(0,-5) and the corners are tip+(-1.5,-5) and tip+(1.5,-5).
                    Vector vecNorm_1 = new Vector(-vecNorm.Y, vecNorm.X) * 0.3;
                    ps.Add(new LineSegment(endAttachPoint + vecNorm, true));

                    // The line figure is open and stops at the arrow base; the second figure is a
                    // closed triangle from the tip through both base corners.
                    pfc.Add(new PathFigure(startAttachPoint, ps, false));
                    pfc.Add(new PathFigure(endAttachPoint, new PathSegment[] { new LineSegment(endAttachPoint + vecNorm - vecNorm_1, true),
                                                                         new LineSegment(endAttachPoint + vecNorm + vecNorm_1, true) }, true));
                }
            }
            else if (VERC != null)
            {
                // Each rect is the element's origin translated into the control's parent plus its
                // actual size, so it reflects the last layout pass.
                var shapeStart = new Rect(VERC.Source.TranslatePoint(new Point(), VERC.Parent as UIElement), new Size() { Width = VERC.Source.ActualWidth, Height = VERC.Source.ActualHeight });
                var shapeEnd = new Rect(VERC.Target.TranslatePoint(new Point(), VERC.Parent as UIElement), new Size() { Width = VERC.Target.ActualWidth, Height = VERC.Target.ActualHeight });

                List<PathSegment> ps = new List<PathSegment>();

                Point startAttachPoint = new Point(shapeStart.X + shapeStart.Width, shapeStart.Y + shapeStart.Height / 2);
                Point endAttachPoint = new Point(shapeEnd.X, shapeEnd.Y + shapeEnd.Height / 2);
                //Направляем начало стрелки раньше, чтобы она загнулась на конце

                double middleOffset = endAttachPoint.X - 20;
                double fAngle = (5.0f) * (Math.PI / 180);
                // The cosine term is multiplied by zero, and the mirror below applies when the
                // start is higher, so the bend X is middleOffset minus |dy|·sin 5° either way.
                // With end X 300 and a vertical gap of 100: 280 − 8.72 ≈ 271.3.
                double newPointX = middleOffset + (middleOffset - middleOffset) * Math.Cos(fAngle) + (endAttachPoint.Y - startAttachPoint.Y) * Math.Sin(fAngle);
                if (startAttachPoint.Y < endAttachPoint.Y)
                {
                    newPointX -= ((newPointX - middleOffset) * 2d);
                }
                ps.Add(new LineSegment(new Point(newPointX, startAttachPoint.Y), true));
                ps.Add(new LineSegment(new Point(endAttachPoint.X - 20, endAttachPoint.Y), true));

                // vec is always (-20, 0), so this arrowhead always points right, with its base 5
                // left of the target edge.
                Vector vec = new Point(endAttachPoint.X - 20, endAttachPoint.Y) - endAttachPoint;
                Vector vecNorm = (vec / (vec.Length == 0.0D ? 1.0D : vec.Length)) * 5.0D;
                Vector vecNorm_1 = new Vector(-vecNorm.Y, vecNorm.X) * 0.3;

                ps.Add(new LineSegment(endAttachPoint + vecNorm, true));

                pfc.Add(new PathFigure(startAttachPoint, ps, false));
                pfc.Add(new PathFigure(endAttachPoint, new PathSegment[] { new LineSegment(endAttachPoint + vecNorm - vecNorm_1, true),
                                                                     new LineSegment(endAttachPoint + vecNorm + vecNorm_1, true) }, true));
            }
            #endregion

            return pfc;
        }

        /// <summary>
        /// With isOuter true, the result is the bounding box of both rects. With false, the corners
        /// are the smaller right/bottom and the larger left/top; because Rect(Point, Point) orders
        /// them, the result is the overlap when the rects intersect and the gap between them
        /// otherwise.
        /// </summary>
        private Rect GetGroupRect(Rect r1, Rect r2, bool isOuter = true)
        {
            if (isOuter == true)
                return new Rect(new Point(Math.Min(r1.X, r2.X), Math.Min(r1.Y, r2.Y)), new Point(Math.Max(r1.Right, r2.Right), Math.Max(r1.Bottom, r2.Bottom)));
            else
                return new Rect(new Point(Math.Min(r1.Right, r2.Right), Math.Min(r1.Bottom, r2.Bottom)), new Point(Math.Max(r1.Left, r2.Left), Math.Max(r1.Top, r2.Top)));
        }

        //Если знак val совпадает со знаком второго параметра return val иначе return val*-1
        private double ValByValSign(double val, double valSign)
        {
            // Gives val the sign of valSign: (10, 3) returns 10 and (10, -3) returns -10. A
            // valSign of zero counts as a different sign, so (10, 0) returns -10.
            if ((valSign < 0 && val < 0) || (valSign > 0 && val > 0))
                return val;
            else
                return val * -1;
        }

        /// <summary>
        /// One-way only: geometry cannot be turned back into controls.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
