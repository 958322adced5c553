/*
 * Bounding rectangle stored as four consecutive doubles with packing 1, giving a fixed 32-byte
 * layout of minimum then maximum coordinates.
 */
using System.Runtime.InteropServices;

namespace SharpMap.Data.Providers.EGIS.ShapeFileLib
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Box
    {
        internal double xmin;
        internal double ymin;
        internal double xmax;
        internal double ymax;
    }
}
