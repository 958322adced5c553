using System;
using System.Collections.Generic;
using System.ComponentModel;
using DelftTools.Utils;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections;
using GeoAPI.CoordinateSystems.Transformations;
using SharpMap.Api;
using SharpMap.Api.SpatialOperations;
using GeoAPI.Extensions.CoordinateSystems;
using System.Linq;
using System.Collections;
using DelftTools.Utils.Collections.Generic;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// Proxy for a SpatialOperationSet.
    /// </summary>
    /// <remarks>
    /// A proxy is necessary, because there is no way to create just a new instance of this, 
    /// it needs to use an existing SpatialOperationSet. Therefore it's not possible to use a proxy class,
    /// as one can not inherit more than one base class, which is necessary when using PostSharp.
    /// </remarks>
    [Entity]
    public class SpatialOperationSetProxy : ISpatialOperationSet
    {
        protected virtual void InitializeAspects()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged { add { Source.PropertyChanged += value; } remove { Source.PropertyChanged -= value; } }
        public event NotifyCollectionChangingEventHandler CollectionChanging { add { Source.CollectionChanging += value; } remove { Source.CollectionChanging -= value; } }
        public event NotifyCollectionChangedEventHandler CollectionChanged { add { Source.CollectionChanged += value; } remove { Source.CollectionChanged -= value; } }
        public bool SkipChildItemEventBubbling { get { return Source.SkipChildItemEventBubbling; } set { Source.SkipChildItemEventBubbling = value; } }

        /// <summary>
        /// Id is stored on the proxy itself and not forwarded, so the proxy and its Source keep
        /// separate ids.
        /// </summary>
        public virtual long Id { get; set; }
        public virtual bool Dirty { get { return Source.Dirty; } }
        public virtual ICoordinateSystem CoordinateSystem
        {
            // With no Source, the coordinate system reads as null.
            get { return Source == null ? null : Source.CoordinateSystem; }
            // Setters here forward only when Source is set; without one, the assigned value is
            // dropped.
            set { if (Source != null) Source.CoordinateSystem = value; }
        }

        public virtual Type GetEntityType()
        {
            // Reports the proxy type, not the type of Source, so the entity is handled as a proxy.
            return typeof(SpatialOperationSetProxy);
        }

        ///<summary>
        /// The operation set this one is a proxy for
        ///</summary>
        public virtual ISpatialOperationSet Source { get; set; }
        
        /// <summary>
        /// The name.
        /// </summary>
        /// <remarks>
        /// This resides in the Source, but as position can be moved around, the name will be obsolete.
        /// </remarks>
        public virtual string Name
        {
            get { return Source.Name; }
            set { if (Source != null) Source.Name = value;}
        }

        public virtual IEventedList<ISpatialOperationData> Inputs
        {
            get { return Source.Inputs; }
            set { if (Source != null) Source.Inputs = value; }
        }

        public virtual IEventedList<ISpatialOperation> Operations
        {
            get { return Source.Operations; }
            set { if (Source != null) Source.Operations = value; }
        }

        public virtual IEnumerable<ISpatialOperation> GetOperationsRecursive()
        {
            return Source.GetOperationsRecursive();
        }

        public virtual ISpatialOperationData Output
        {
            get { return Source.Output; }
            set { if (Source != null) Source.Output = value; }
        }
        public virtual bool Enabled
        {
            get { return Source.Enabled; }
            set{ if (Source != null) Source.Enabled = value; }
        }
        public virtual void Transform(ICoordinateTransformation coordinateTransformation)
        {
            if (Source != null)
                Source.Transform(coordinateTransformation);
        }
        public virtual IEnumerable<IFeatureProvider> GetAllFeatureProviders()
        {
            // Without a Source, an empty sequence is returned instead of null, so callers can
            // always enumerate it.
            if (Source == null)
                return Enumerable.Empty<IFeatureProvider>();

            return Source.GetAllFeatureProviders();
        }
        public virtual void Execute()
        {
            Source.Execute();
        }
        [Aggregation]
        public virtual ISpatialOperationSet Parent
        {
            get { return Source.Parent; }
            set { if (Source != null) Source.Parent = value;}
        }

        public virtual void SetDirty()
        {
            Source.SetDirty();
        }

        public virtual bool StartsNewSet
        {
            // A proxy never starts a new set, whatever its Source reports.
            get { return false; }
        }
    }
}
