using GeoAPI.Geometries;
using NetTopologySuite.Geometries;

namespace SharpMap.CoordinateSystems.Transformations
{
    /// <summary>Transforms geometries with a math transform: a transformed copy is returned.</summary>
    public static class GeometryTransform
    {
        public static IGeometry TransformGeometry(IGeometry geometry, IMathTransform transform)
        {
            var copy = geometry.Copy();
            copy.Apply(new TransformFilter(transform));
            copy.GeometryChanged();
            return copy;
        }

        public static IPoint TransformPoint(IPoint point, IMathTransform transform)
        {
            return (IPoint)TransformGeometry(point, transform);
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
