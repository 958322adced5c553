using System.Collections.Generic;
using System.ComponentModel;
using DelftTools.Utils.Collections.Generic;
using DelftTools.Utils.Data;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Extensions.CoordinateSystems;

namespace SharpMap.Api.SpatialOperations
{
    /// <summary>
    /// A step that makes its Output from its named Inputs ("input", "mask", ...) when executed.
    /// </summary>
    public interface ISpatialOperation : IUnique<long>, INotifyPropertyChanged
    {
        string Name { get; set; }

        IEventedList<ISpatialOperationData> Inputs { get; set; }

        ISpatialOperationData Output { get; set; }

        bool Enabled { get; set; }

        /// <summary>True when an input changed since the last Execute.</summary>
        bool Dirty { get; }

        ICoordinateSystem CoordinateSystem { get; set; }

        ISpatialOperationSet Parent { get; set; }

        /// <summary>True for an operation that starts a set of its own when added to a set.</summary>
        bool StartsNewSet { get; }

        void Transform(ICoordinateTransformation transformation);

        IEnumerable<IFeatureProvider> GetAllFeatureProviders();

        void Execute();

        void SetDirty();
    }
}
