// Stand-in for GeoAPI's coordinate systems and transformations and the maker's extensions of them,
// handed on to ProjNET 2.0. The factory knows EPSG 4326 (WGS 84), 3857 (web mercator) and the WGS 84
// UTM zones (326xx north, 327xx south).
using System;
using System.Collections.Generic;
using GeoAPI.CoordinateSystems.Transformations;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;
using ICoordinateTransformation = GeoAPI.CoordinateSystems.Transformations.ICoordinateTransformation;

namespace GeoAPI.CoordinateSystems
{
    public interface ICoordinateSystem
    {
        string Name { get; }
    }
}

namespace GeoAPI.CoordinateSystems.Transformations
{
    public interface IMathTransform
    {
        IMathTransform Inverse();

        double[] Transform(double[] point);

        IList<double[]> TransformList(IList<double[]> points);
    }

    public interface ICoordinateTransformation
    {
        IMathTransform MathTransform { get; }

        GeoAPI.CoordinateSystems.ICoordinateSystem SourceCS { get; }

        GeoAPI.CoordinateSystems.ICoordinateSystem TargetCS { get; }
    }
}

namespace GeoAPI.Extensions.CoordinateSystems
{
    public interface ICoordinateSystem : GeoAPI.CoordinateSystems.ICoordinateSystem, ICloneable
    {
        /// <summary>True for longitude and latitude in degrees.</summary>
        bool IsGeographic { get; }
    }

    public interface ICoordinateSystemFactory
    {
        ICoordinateSystem CreateFromEPSG(int code);

        ICoordinateTransformation CreateTransformation(ICoordinateSystem source, ICoordinateSystem target);
    }

    public class CoordinateSystemFactory : ICoordinateSystemFactory
    {
        public ICoordinateSystem CreateFromEPSG(int code)
        {
            if (code == 4326)
            {
                return new ProjNetCoordinateSystem(GeographicCoordinateSystem.WGS84);
            }
            if (code == 3857)
            {
                return new ProjNetCoordinateSystem(ProjectedCoordinateSystem.WebMercator);
            }
            if (code > 32600 && code <= 32660 || code > 32700 && code <= 32760)
            {
                return new ProjNetCoordinateSystem(ProjectedCoordinateSystem.WGS84_UTM(code % 100, code < 32700));
            }
            throw new NotSupportedException("EPSG:" + code);
        }

        public ICoordinateTransformation CreateTransformation(ICoordinateSystem source, ICoordinateSystem target)
        {
            var transformation = new CoordinateTransformationFactory().CreateFromCoordinateSystems(
                ((ProjNetCoordinateSystem)source).System, ((ProjNetCoordinateSystem)target).System);
            return new Transformation(source, target, new MathTransformAdapter(transformation.MathTransform));
        }

        private class ProjNetCoordinateSystem : ICoordinateSystem
        {
            public ProjNetCoordinateSystem(CoordinateSystem system)
            {
                System = system;
            }

            public CoordinateSystem System { get; private set; }

            public string Name
            {
                get { return System.Name; }
            }

            public bool IsGeographic
            {
                get { return System is GeographicCoordinateSystem; }
            }

            public object Clone()
            {
                return new ProjNetCoordinateSystem(System);
            }
        }

        private class Transformation : ICoordinateTransformation
        {
            public Transformation(ICoordinateSystem source, ICoordinateSystem target, IMathTransform mathTransform)
            {
                SourceCS = source;
                TargetCS = target;
                MathTransform = mathTransform;
            }

            public IMathTransform MathTransform { get; private set; }

            public GeoAPI.CoordinateSystems.ICoordinateSystem SourceCS { get; private set; }

            public GeoAPI.CoordinateSystems.ICoordinateSystem TargetCS { get; private set; }
        }

        private class MathTransformAdapter : IMathTransform
        {
            private readonly MathTransform transform;

            public MathTransformAdapter(MathTransform transform)
            {
                this.transform = transform;
            }

            public IMathTransform Inverse()
            {
                return new MathTransformAdapter(transform.Inverse());
            }

            public double[] Transform(double[] point)
            {
                return transform.Transform(point);
            }

            public IList<double[]> TransformList(IList<double[]> points)
            {
                return transform.TransformList(points);
            }
        }
    }
}
