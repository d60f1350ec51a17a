/*
 * Computes the pair of points where a connector line meets a source rectangle and a target
 * rectangle. Each rectangle gets four candidate points at the middles of its left, top, right and
 * bottom edges. The isOneY flag and which rectangle lies further left or higher decide which pair
 * is returned. When isAwait is set, corner points are built instead and the midpoint arrays go
 * unused.
 */
using System.Windows;

namespace WPFGraph.Converters
{
    internal static class GraphConverterHelper
    {
        /// <summary>
        /// Метод вычисления точек присоединения для двух аргументов
        /// </summary>
        /// <param name="source">Координаты элемента исхода</param>
        /// <param name="target">Координаты цели</param>
        /// <param name="isOneY">Флаг указывающий на то, что присоединение происходит по X или по Y оси</param>
        static public void CalculateAttachPoint(Rect source, Rect target, bool isOneX, bool isOneY, bool isAwait,
                                                out Point calcSource, out Point calcTarget)
        {
            // Edge midpoints of source, indexed 0 left, 1 top, 2 right, 3 bottom; the branches
            // below pick from it by index. For example, source (10,20,100,40) gives left (10,40)
            // and right (110,40).
            Point[] attachPointSource = new Point[]
            {
                    //0 - Left Point
                    new Point(source.X,source.Y + source.Height/2),
                    //1 - Top Point
                    new Point(source.X + source.Width/2, source.Y),
                    //2 - Right Point
                    new Point(source.X + source.Width,source.Y + source.Height/2),
                    //3 - Bottom Point
                    new Point(source.X + source.Width/2, source.Y + source.Height)
            };

            // Same indexing for target, so source index 2 pairs with target index 0 and source 1
            // pairs with target 3.
            Point[] attachPointTarget = new Point[]
            {
                   
                    //0 - Left Point
                    new Point(target.X,target.Y + target.Height/2),
                    //1 - Top Point
                    new Point(target.X + target.Width/2,target.Y),
                    //2 - Right Point
                    new Point(target.X + target.Width, target.Y + target.Height/2),
                    //3 - Bottom Point
                    new Point(target.X + target.Width/2, target.Y + target.Height)
            };


            if (isAwait)
            {
                if (isOneY)
                {
                    // Both points lie on the bottom edges. Each x is the right corner when that
                    // rectangle starts left of the other, otherwise its left corner. With
                    // source.X=10 and target.X=200, the source uses 10+width and the target uses
                    // 200. When the X values are equal, both use their left corners.
                    calcSource = new Point(source.X < target.X ?
                                                    source.X + source.Width : source.X, source.Y + source.Height);

                    calcTarget = new Point(target.X < source.X ?
                                                 target.X + target.Width : target.X, target.Y + target.Height);
                }
                else
                {
                    // Both points lie on the right edges. Each y is the bottom corner for the
                    // rectangle that is higher and the top corner for the other; equal Y gives the
                    // top corner for both.
                    calcSource = new Point(source.X + source.Width, source.Y < target.Y ?
                                                                            source.Y + source.Height : source.Y);

                    calcTarget = new Point(target.X + target.Width, target.Y < source.Y ?
                                                     target.Y + target.Height : target.Y);
                }
            }
            else
            {
                if (isOneY)
                {
                    // If the source lies right of the target, its left midpoint joins the target's
                    // right midpoint; equal X falls to the right-to-left pairing.
                    if (source.X > target.X)
                    {
                        calcSource = attachPointSource[0];
                        calcTarget = attachPointTarget[2];
                    }
                    else
                    {
                        calcSource = attachPointSource[2];
                        calcTarget = attachPointTarget[0];
                    }
                }
                else
                {
                    // WPF Y grows downward, so a larger source.Y means the source sits lower and
                    // links its top to the target's bottom; equal Y uses source bottom to target
                    // top.
                    if (source.Y > target.Y)
                    {
                        calcSource = attachPointSource[1];
                        calcTarget = attachPointTarget[3];
                    }
                    else
                    {
                        calcSource = attachPointSource[3];
                        calcTarget = attachPointTarget[1];
                    }
                }
            }
        }
    }
}
