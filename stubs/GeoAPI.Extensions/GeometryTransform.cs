// Stand-in for the coordinate-system add-on of NetTopologySuite 1.x (not in NetTopologySuite 2.6):
// transforms geometries with a math transform.
using GeoAPI.CoordinateSystems.Transformations;
using NetTopologySuite.Geometries;

namespace NetTopologySuite.CoordinateSystems.Transformations
{
    public static class GeometryTransform
    {
        /// <summary>A transformed copy of the geometry.</summary>
        public static Geometry TransformGeometry(GeometryFactory factory, Geometry geometry, IMathTransform transform)
        {
            var copy = factory.CreateGeometry(geometry);
            copy.Apply(new TransformFilter(transform));
            copy.GeometryChanged();
            return copy;
        }

        private class TransformFilter : IEntireCoordinateSequenceFilter
        {
            private readonly IMathTransform transform;

            public TransformFilter(IMathTransform transform)
            {
                this.transform = transform;
            }

            public bool Done
            {
                get { return false; }
            }

            public bool GeometryChanged
            {
                get { return true; }
            }

            public void Filter(CoordinateSequence sequence)
            {
                for (var i = 0; i < sequence.Count; i++)
                {
                    var xy = transform.Transform(new[] { sequence.GetX(i), sequence.GetY(i) });
                    sequence.SetX(i, xy[0]);
                    sequence.SetY(i, xy[1]);
                }
            }
        }
    }
}
