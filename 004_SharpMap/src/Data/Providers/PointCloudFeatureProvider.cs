/*
 * Presents the point values of a PointCloud as features of type IPointValue. Features, GetFeature
 * and GetFeatureCount all read PointCloud.PointValues, and the coordinate system is the cloud's
 * own. Assigning a new cloud raises FeaturesChanged. Changes inside the current cloud raise
 * nothing here.
 */
using System;
using System.Collections;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using NetTopologySuite.Extensions.Coverages;
using SharpMap.Api;

namespace SharpMap.Data.Providers
{
    /// <summary>The samples of a point cloud as features; a new provider holds an empty cloud.</summary>
    public class PointCloudFeatureProvider : IFeatureProvider
    {
        public PointCloudFeatureProvider()
        {
            // This assignment raises FeaturesChanged too, but no handler can be attached yet.
            PointCloud = new PointCloud();
        }

        private PointCloud pointCloud;

        /// <summary>A new point cloud is a change of the features.</summary>
        public PointCloud PointCloud
        {
            get { return pointCloud; }
            set
            {
                // The field is set before the event is raised, so handlers already see the new
                // cloud.
                pointCloud = value;
                FeaturesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler FeaturesChanged;

        public IList Features
        {
            // The cast requires PointValues to implement the non-generic IList.
            get { return (IList)PointCloud.PointValues; }
        }

        public Type FeatureType
        {
            get { return typeof(IPointValue); }
        }

        public ICoordinateSystem CoordinateSystem
        {
            get { return PointCloud.CoordinateSystem; }
            set { PointCloud.CoordinateSystem = value; }
        }

        public IFeature GetFeature(int index)
        {
            return PointCloud.PointValues[index];
        }

        public int GetFeatureCount()
        {
            return PointCloud.PointValues.Count;
        }
    }
}
