/*
 * Provides the shared base for spatial operations: it owns an evented list of inputs and one
 * output, and turns changes in them into a dirty flag that spreads to the parent set and the
 * output. Inputs are looked up by the names "input" and "mask", and the mask's feature geometries
 * are reshaped into polygons, lines or points for subclasses. Execute either runs the subclass's
 * OnExecute or, when disabled, passes the main input's provider through a proxy (or an empty
 * provider) to the output, then copies the feature type and clears Dirty. The coordinate system is
 * read from the first input or the parent and written to every provider, and Transform reprojects
 * each provider's data in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DelftTools.Functions;
using DelftTools.Functions.Filters;
using DelftTools.Functions.Generic;
using DelftTools.Utils;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections;
using DelftTools.Utils.Collections.Generic;
using DelftTools.Utils.Data;
using DelftTools.Utils.Reflection;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;
using NetTopologySuite.Extensions.Coverages;
using NetTopologySuite.Geometries;
using NetTopologySuite.CoordinateSystems.Transformations;
using SharpMap.Api;
using SharpMap.Api.SpatialOperations;
using SharpMap.Data.Providers;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// Base class for spatial operations implementation
    /// </summary>
    [Entity]
    public abstract class SpatialOperation : Unique<long>, ISpatialOperation
    {
        /// <summary>
        /// Input names are matched by GetInput; an input named "mask" also has its features watched
        /// for geometry edits.
        /// </summary>
        public const string MainInputName = "input";
        public const string OutputName = "output";
        public const string MaskInputName = "mask";

        private bool enabled;
        private string name;
        private bool dirty;

        /// <summary>
        /// Constructor
        /// </summary>
        protected SpatialOperation()
        {
            // The handlers below are attached to this list instance, so changes to its items drive
            // dirty marking and event forwarding.
            Inputs = new EventedList<ISpatialOperationData>();

            Inputs.PropertyChanged += InputsPropertyChanged;
            Inputs.CollectionChanged += InputsCollectionChanged;

            // The output is owned by this operation; its own Dirty changes come back through
            // OutputPropertyChanged.
            Output = new SpatialOperationData(this) { Name = OutputName };
            Output.PropertyChanged += OutputPropertyChanged;
            // Going through the property raises PropertyChanged and calls SetDirty, so a new
            // operation starts dirty; the disable guard cannot block here because the value is
            // true.
            Enabled = true; //by default
        }

        /// <summary>
        /// Only mask inputs whose provider is set and whose Features list raises PropertyChanged
        /// are tracked; the handler follows add, remove and replace so that geometry edits on mask
        /// features mark this operation dirty. Other actions are ignored.
        /// </summary>
        private void InputsCollectionChanged(object sender, NotifyCollectionChangingEventArgs e)
        {
            var item = (ISpatialOperationData)e.Item;
            if (item.Name != MaskInputName || item.Provider == null)
                return;

            var notifyingFeatures = item.Provider.Features as System.ComponentModel.INotifyPropertyChanged;
            if (notifyingFeatures == null) 
                return;

            switch (e.Action)
            {
                case NotifyCollectionChangeAction.Add:
                    notifyingFeatures.PropertyChanged += ProviderOnFeaturesChanged;
                    break;
                case NotifyCollectionChangeAction.Remove:
                    notifyingFeatures.PropertyChanged -= ProviderOnFeaturesChanged;
                    break;
                case NotifyCollectionChangeAction.Replace:
                    // On replace the outgoing item is in OldItem; its provider may be null, in
                    // which case there is nothing to detach.
                    var oldProvider = ((ISpatialOperationData)e.OldItem).Provider;
                    var oldNotifyingFeatures = oldProvider == null ? null : oldProvider.Features as System.ComponentModel.INotifyPropertyChanged;
                    if (oldNotifyingFeatures != null)
                        oldNotifyingFeatures.PropertyChanged -= ProviderOnFeaturesChanged;
                    notifyingFeatures.PropertyChanged += ProviderOnFeaturesChanged;
                    break;
            }
        }

        /// <summary>
        /// Only geometry edits count; changes to other feature properties leave the operation
        /// clean.
        /// </summary>
        private void ProviderOnFeaturesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Geometry")
            {
                SetDirty();
            }
        }

        /// <summary>
        /// An input turning dirty marks this operation dirty, while turning clean does nothing.
        /// Assigning a provider to the mask input subscribes its features, and the event is
        /// re-raised with the data object, not the operation, as sender.
        /// </summary>
        private void InputsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var data = (ISpatialOperationData)sender;
            if (e.PropertyName == TypeUtils.GetMemberName(() => data.Dirty) && data.Dirty)
                SetDirty();

            if (data.Name == MaskInputName && e.PropertyName == TypeUtils.GetMemberName(() => data.Provider) && data.Provider != null)
            {
                var notifyingFeatures = data.Provider.Features as System.ComponentModel.INotifyPropertyChanged;
                if (notifyingFeatures != null)
                    notifyingFeatures.PropertyChanged += ProviderOnFeaturesChanged;
            }
            PropertyChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// The output's Dirty becoming true marks the operation dirty; the loop with SetDirty ends
        /// because SetDirty returns at once when Dirty is already true.
        /// </summary>
        private void OutputPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var data = (ISpatialOperationData)sender;
            if (e.PropertyName == TypeUtils.GetMemberName(() => data.Dirty) && data.Dirty)
                SetDirty();
            PropertyChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Changes of the operation, and those of its inputs and output with the data as sender
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Operation name
        /// </summary>
        public virtual string Name { get { return name; } set { name = value; OnPropertyChanged(nameof(Name)); } }

        /// <summary>
        /// List of operation inputs
        /// </summary>
        public virtual IEventedList<ISpatialOperationData> Inputs { get; set; }

        /// <summary>
        /// Operation output
        /// </summary>
        public virtual ISpatialOperationData Output { get; set; }

        /// <summary>
        /// Turning the operation on is always accepted, turning it off is silently ignored while
        /// IsUsedAsInput reports true, and every accepted assignment, even to the same value,
        /// raises the event and marks the operation dirty.
        /// </summary>
        public virtual bool Enabled
        {
            get { return enabled; }
            set
            {
                //do not allow to disable the operation if it is being used as an input
                if (this.IsUsedAsInput() && !value) { return; }
                enabled = value;
                OnPropertyChanged(nameof(Enabled));

                SetDirty();
            }
        }

        /// <summary>
        /// Dirty flag
        /// </summary>
        public virtual bool Dirty { get { return dirty; } set { dirty = value; OnPropertyChanged(nameof(Dirty)); } }

        public virtual ICoordinateSystem CoordinateSystem
        {
            get 
            {
                // Inputs[0] is the first input by position, not necessarily the one named "input";
                // the parent set is only consulted when that input has no provider.
                if (Inputs.Any() && Inputs[0].Provider != null)
                {
                    return Inputs[0].Provider.CoordinateSystem;
                }
                else if(Parent!=null)
                {
                    return Parent.CoordinateSystem;
                }

                return null; 
            }

            // The value is not stored: it is pushed to each input and output provider that
            // differs, so later reads still come from the first input's provider or the parent.
            // Entries without a provider are skipped.
            set
            {
                //update all things including output
                foreach (var input in Inputs.Concat(new[] {Output}).Where(sod => sod.Provider != null && sod.Provider.CoordinateSystem != value))
                {
                    input.Provider.CoordinateSystem = value;
                }
            }
        }

        /// <summary>
        /// Data of each non-null provider is reprojected first, then the provider is stamped with
        /// the target system.
        /// </summary>
        public virtual void Transform(ICoordinateTransformation transformation)
        {
            foreach (IFeatureProvider fp in GetAllFeatureProviders().Where(fp => fp != null))
            {
                Transform(fp, transformation);
                fp.CoordinateSystem = (ICoordinateSystem)transformation.TargetCS;
            }
        }

        /// <summary>
        /// Yields the inputs in list order followed by the output, so the output is always last.
        /// </summary>
        public virtual IEnumerable<IFeatureProvider> GetAllFeatureProviders()
        {
            //operations may not have a feature provider assigned yet, so providers may be null
            foreach (var spatialOperationData in Inputs)
            {
                yield return spatialOperationData.Provider;
            }

            yield return Output.Provider;
        }

        /// <summary>
        /// Provider feature types are checked in order and the first match returns: point values
        /// are moved in place, an unstructured grid only gets its coordinate system relabelled, a
        /// discrete grid is rebuilt with transformed X and Y, and anything else has each feature
        /// geometry replaced.
        /// </summary>
        public static void Transform(IFeatureProvider featureProvider, ICoordinateTransformation transformation)
        {
            var transform = transformation.MathTransform;

            //transform the data of any fp
            //transform fews points into different CS!

            if (typeof(IPointValue).IsAssignableFrom(featureProvider.FeatureType))
            {
                //feews points
                foreach (var feewsPoint in featureProvider.Features.OfType<IPointValue>())
                {
                    var res = transform.Transform(new[] { feewsPoint.X, feewsPoint.Y });
                    feewsPoint.X = res[0];
                    feewsPoint.Y = res[1];
                }
                return;
            }

            if (typeof(UnstructuredGridCoverage).IsAssignableFrom(featureProvider.FeatureType))
            {
                // Only the first feature is taken as the mesh; if it is not one, nothing is
                // changed.
                var mesh = featureProvider.Features[0] as UnstructuredGridCoverage;
                if (mesh != null)
                {
                    mesh.CoordinateSystem = (ICoordinateSystem)transformation.TargetCS;
                }
                return;
            }

            if (typeof (IDiscreteGridPointCoverage).IsAssignableFrom(featureProvider.FeatureType))
            {
                // When the first feature is not a grid the code falls through to the general
                // geometry path below.
                var grid = featureProvider.GetFeature(0) as IDiscreteGridPointCoverage;
                if (grid != null)
                {
                    //transform x,y
                    int sx = grid.Size1;
                    int sy = grid.Size2;
                    IMultiDimensionalArray<double> xValues = grid.X.GetValues<double>();
                    IMultiDimensionalArray<double> yValues = grid.Y.GetValues<double>();
                    // X and Y values are paired element by element; for a 3 by 2 grid that is 6
                    // pairs, and the resize keeps 3 by 2 while swapping in the transformed
                    // coordinate arrays.
                    var valuesToTransform = xValues.Zip(yValues, (d, d1) => new double[] {d, d1}).ToList();
                    IList<double[]> transformedValues = transform.TransformList(valuesToTransform);
                    grid.Resize(sx, sy, transformedValues.Select(a => a[0]).ToArray(), transformedValues.Select(a => a[1]).ToArray());
                    ((IComplexFeature)grid).CoordinateSystem = (ICoordinateSystem)transformation.TargetCS;
                    return;
                }
            }

            //convert x,y
            //transform geometries
            var factory = new GeometryFactory();
            // Items that are not IFeature are skipped; every other geometry is replaced by a
            // transformed copy.
            foreach (var f in featureProvider.Features.OfType<IFeature>())
            {
                f.Geometry = GeometryTransform.TransformGeometry(factory, f.Geometry, transform);
            }
        }

        /// <summary>
        /// Executes the operation
        /// </summary>
        public virtual void Execute()
        {
            // A disabled operation does not compute: its output reuses the main input's provider
            // through a proxy, or an empty provider when there is no main input.
            if (!Enabled)
            {
                if (MainInput != null)
                {
                    //proxy is not cloneable since source was not cloneable (classes are POCO but interfaces are not)
                    Output.Provider = new FeatureProviderProxy() {Source = MainInput.Provider};
                }
                else //otherwise create empty providers for all feature/grid types we support
                {
                    Output.Provider = GetEmptyProviderOrNull();
                }


            }
            else
            {
                OnExecute();
            }

            // The feature type is copied only when a provider exists, but Dirty is cleared either
            // way, including when OnExecute left the output without a provider.
            if (Output.Provider != null)
            {
                Output.FeatureType = Output.Provider.FeatureType;
            }
                

            Dirty = false;
        }

        /// <summary>
        /// Called just before operation executes an inherited classes
        /// </summary>
        protected abstract void OnExecute();

        /// <summary>
        /// Operation set where operation is present
        /// </summary>
        [Aggregation]
        public virtual ISpatialOperationSet Parent { get; set; }

        /// <summary>
        /// Gets provider if operation is disabled and does not 'passthrough' the featureprovider of its first input. 
        /// </summary>
        /// <returns>Empty provider or null if not possible</returns>
        protected virtual IFeatureProvider GetEmptyProviderOrNull()
        {
            // The base returns null, so a disabled operation without a main input ends with no
            // output provider unless a subclass overrides this.
            return null;
        }

        /// <summary>
        /// Operation mask
        /// </summary>
        public virtual ISpatialOperationData Mask
        {
            // Null when no input carries the name "mask"; the geometry helpers below then return
            // empty sequences.
            get { return this.GetInput(MaskInputName); }
        }

        public virtual ISpatialOperationData MainInput
        {
            get { return this.GetInput(MainInputName); }
        }

        /// <summary>
        /// Selected mask polygons
        /// </summary>
        protected IEnumerable<Polygon> Polygons
        {
            get
            {
                if (Mask == null || Mask.Provider == null)
                {
                    return Enumerable.Empty<Polygon>();
                }

                // A shape needs more than two coordinates to be taken as a polygon. A polygon is
                // taken as it is (with its holes); for other shapes the ring is built from their
                // coordinates, closed when open. For example, a triangle listed with 3 points passes.
                return Mask.Provider.Features.OfType<IFeature>().Where(f => f.Geometry.Coordinates.Count() > 2).Select(
                    f => f.Geometry as Polygon ?? new Polygon(new LinearRing(Closed(f.Geometry.Coordinates))));
            }
        }

        /// <summary>
        /// Selected mask contours
        /// </summary>
        protected IEnumerable<LineString> Contours
        {
            // Any feature with two or more coordinates becomes a line through all of them,
            // polygons included, so one mask feature can appear in both Polygons and Contours.
            get
            {
                if (Mask == null || Mask.Provider == null)
                {
                    return Enumerable.Empty<LineString>();
                }

                return Mask.Provider.Features.OfType<IFeature>().Where(f => f.Geometry.Coordinates.Count() > 1).Select(
                    f => new LineString(f.Geometry.Coordinates));
            }
        }

        /// <summary>
        /// Selected mask points
        /// </summary>
        protected IEnumerable<Point> Points
        {
            // Only single-coordinate features count as points; lines and polygons are left out.
            get
            {
                if (Mask == null || Mask.Provider == null)
                {
                    return Enumerable.Empty<Point>();
                }

                return Mask.Provider.Features.OfType<IFeature>().Where(f => f.Geometry.Coordinates.Count() == 1).Select(
                    f => new Point(f.Geometry.Coordinate));
            }
        }
        
        /// <summary>
        /// Compares first and last coordinates in 2D; for (0,0),(1,0),(1,1) the last differs, so
        /// (0,0) is appended to give four coordinates. Callers guarantee a non-empty array by
        /// filtering on more than two coordinates.
        /// </summary>
        private static Coordinate[] Closed(Coordinate[] coordinates)
        {
            return coordinates[0].Equals2D(coordinates[coordinates.Length - 1]) ? coordinates : coordinates.Concat(new[] { coordinates[0] }).ToArray();
        }

        /// <summary>
        /// Returns null when no name has been set.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        [EditAction]
        public virtual void SetDirty()
        {
            // The guard stops repeated propagation: once dirty, further calls do nothing until
            // Execute clears the flag.
            if(!Dirty)
            {
                Dirty = true;

                if (Parent != null)
                    Parent.SetDirty();
                
                //propagate calls to output
                Output.SetDirty();
            }
        }

        /// <summary>
        /// Subclasses override this; the base operation never starts a new set.
        /// </summary>
        public virtual bool StartsNewSet
        {
            get
            {
                return false;
            }
        }
    }
}
