/*
 * Abstract base that declares every IVPDrawController member abstract, so subclasses implement all
 * five and can be passed wherever the interface is expected.
 */
using System;

namespace ChartingPlugin
{
    public abstract class VPDrawingControllerBase : IVPDrawController
    {
        #region IVPDrawController Members

        public abstract void HorizontalBoundsChanged(DateTime _left, DateTime _right);

        public abstract void StatusChanged(bool _status);

        public abstract void PleaseUpdateMyBounds();

        public abstract bool IsSelected();

        public abstract void HorizontalBoundsChangedEx(DateTime _left, int _barsCount);
        #endregion
    }
}
