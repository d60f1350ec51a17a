/*
 * Draws depth-of-market levels on the chart. Each calculation deletes the previous drawings. It
 * then draws, for every DOMPrice in Data.Value, a horizontal line at its price, longer as its size
 * nears maxsize, plus a bold white label showing the size. The two lists keep the drawings between
 * calls so that the next call can delete them.
 */
using System.Collections.Generic;
using PowerLanguage.Function;

namespace PowerLanguage.Function {
    public class draw_DOM_level : FunctionSimple<double> {
        private readonly List<ITrendLineObject> TrendLines = new List<ITrendLineObject>();
        private readonly List<ITextObject> Labels = new List<ITextObject>();

        public draw_DOM_level(CStudyControl ctx) : base(ctx) {
        }

        public ISeries<DOMPrice[]> Data { get; set; }
        public ISeries<double> maxsize { get; set; }
        public System.Drawing.Color From { get; set; }
        public System.Drawing.Color To { get; set; }

        private static void ClearDrawings<T>(ICollection<T> o) where T : IDrawObject {
            foreach (IDrawObject i in o) {
                i.Delete();
            }
            o.Clear();
        }

        /// <summary>
        /// Works in OLE automation dates. The line starts sizeratio of the span back from the right
        /// screen edge towards the last bar and ends 10% back. A last bar at 100.0, an edge at
        /// 100.5 and a ratio of 0.4 give t1 100.3 and t2 100.45.
        /// </summary>
        private void CalculateTimes(double sizeratio, out System.DateTime t1, out System.DateTime t2){
            double dt1 = Bars.LastBarTime.ToOADate();
            double dt2 = Environment.RightScreenTime.ToOADate();
            t1 = System.DateTime.FromOADate(dt2 - (dt2 - dt1) * sizeratio);
            t2 = System.DateTime.FromOADate(dt2 - (dt2 - dt1)*0.1);
        }

        protected override double CalcBar() {
            ClearDrawings<ITrendLineObject>(this.TrendLines);
            ClearDrawings<ITextObject>(this.Labels);
            int i = 0;
            foreach (var level in Data.Value) {
                System.DateTime t1, t2;
                this.CalculateTimes(level.Size / maxsize.Value, out t1, out t2);

                ITrendLineObject trend = base.DrwTrendLine.Create(new ChartPoint(t1, level.Price), new ChartPoint(t2, level.Price));
                trend.ExtRight = true;

                // The color follows the level's position in the list, passed against a range of 0
                // to 10.
                trend.Color = PublicFunctions.GradientColor(i, 0, 10, From, To);
                trend.Size = 10;
                TrendLines.Add(trend);

                ITextObject t = base.DrwText.Create(new ChartPoint(t2, level.Price), level.Size.ToString());
                t.SetFont(System.Drawing.FontStyle.Bold, true);
                t.Color = System.Drawing.Color.White;
                this.Labels.Add(t);
                i++;
            }
            return 0;
        }
    }
}
