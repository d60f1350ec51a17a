/*
 * Supplies a fixed tiny result set, with two rows and a single function column, so the viewer can
 * be built without real data. Its disposal does nothing.
 */
using ORV.OResultData;
using System.Windows;

namespace ORV
{
    class FakeDataOR:OResultDataBase
    {
        public FakeDataOR()
        {
            _funcNames      = new string[] { "ololo" };
            _inputNames     = new string[] { "inp1"  };
            _signalNames    = null;
            _sigInpNames    = new string[] { "sigInp" };
            // Two rows of one function value each; RowCount comes from _inputs, which also has two
            // rows.
            _values         = new double[2, 1] { { 1 }, { 2 } };
            _inputs         = new double[2, 2] { { 1,2 }, { 3, 4 } };
            _complete_type  = ResultCompleteType.Full;
        }

        public override bool IsMCReport
        {
            get { return false; }
        }

        public override void Dispose()
        {
        }
    }
}
