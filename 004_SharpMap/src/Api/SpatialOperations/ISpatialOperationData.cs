using System;
using System.ComponentModel;

namespace SharpMap.Api.SpatialOperations
{
    /// <summary>
    /// An input or output of an operation: its own Provider, or that of the Source it is linked to.
    /// </summary>
    public interface ISpatialOperationData : INotifyPropertyChanged
    {
        string Name { get; set; }

        Type FeatureType { get; set; }

        bool Dirty { get; }

        IFeatureProvider Provider { get; set; }

        ISpatialOperationData Source { get; set; }

        ISpatialOperation Operation { get; set; }

        void SetDirty();
    }
}
