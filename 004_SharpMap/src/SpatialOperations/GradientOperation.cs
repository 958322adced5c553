/*
 * Fills the masked area with a linear ramp of values along the direction Angle, given in degrees.
 * OnExecute projects every mask polygon coordinate onto that direction to find the ramp's extent,
 * then hands over to the base class, whose GetValueForFeature calls map each point's projection
 * from StartValue at the low end to StopValue at the high end.
 */
using System;
using System.Linq;
using DelftTools.Utils.Aop;
using NetTopologySuite.Geometries;

namespace SharpMap.SpatialOperations
{
    [Entity]
    public class GradientOperation : ValueOperationBase
    {
        private double cosAngle;
        private double sinAngle;
        private double minXValue;
        private double maxXValue;
        private double angle;
        private double startValue;
        private double stopValue;

        public virtual double Angle
        {
            get { return angle; }
            set
            {
                angle = value;
                SetDirty();
            }
        }

        public virtual double StartValue
        {
            get { return startValue; }
            set 
            { 
                startValue = value;
                SetDirty();
            }
        }

        public virtual double StopValue
        {
            get { return stopValue; }
            set 
            { 
                stopValue = value;
                SetDirty();
            }
        }

        /// <summary>
        /// The cached cosine, sine and extent must be set before base.OnExecute, because
        /// GetValueForFeature reads them for every point.
        /// </summary>
        protected override void OnExecute()
        {
            //precomputations for projecting onto x-axis and computing bounding rectangle
            cosAngle = Math.Cos(Math.PI * (Angle % 360) / 180);
            sinAngle = Math.Sin(Math.PI * (Angle % 360) / 180);
            var points = Polygons.SelectMany(p => p.Coordinates).Select(c => c.X * cosAngle + c.Y * sinAngle).ToList();
            minXValue = points.Min();
            maxXValue = points.Max();

            base.OnExecute();
        }

        protected override double GetValueForFeature(double x, double y)
        {
            // Example: Angle 0 makes the projection x; with polygon x from 0 to 10, StartValue 0
            // and StopValue 100, a point at x 2.5 gets t 0.25 and value 25.
            var t = (x * cosAngle + y * sinAngle - minXValue) / (maxXValue - minXValue);
            return t * StopValue + (1 - t) * StartValue;
        }
    }
}
