/*
 * Wraps a single PositionIDLite value, set by the constructor and exposed through one read/write
 * property, so the properties array has one entry.
 */
using System;

namespace eltavio
{
    public class CPlacedOrder
    {
        private PositionIDLite _positionIDLite;

        public static String[] properties = {"positionIDLite"};

        public CPlacedOrder(PositionIDLite __positionIDLite
)
        {
_positionIDLite = __positionIDLite;
        }

        public PositionIDLite positionIDLite {
            get {
return _positionIDLite; }
            set { _positionIDLite = value; }
        }
    }
}
