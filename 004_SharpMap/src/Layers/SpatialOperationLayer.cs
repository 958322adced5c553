using System;
using System.ComponentModel;
using System.Linq;
using DelftTools.Utils;
using DelftTools.Utils.Aop;
using TypeUtils = DelftTools.Utils.Reflection.TypeUtils;
using SharpMap.Api;
using SharpMap.Api.Layers;
using SharpMap.Api.SpatialOperations;
using PostSharp.Aspects;

namespace SharpMap.Layers
{
    /// <summary>
    /// Layer that renders a specific spatial operation
    /// </summary>
    public class SpatialOperationLayer : GroupLayer
    {
        /// <summary>
        /// Initializes a new layer
        /// </summary>
        public SpatialOperationLayer()
        {
            // layers in this group are not named explicitly
            NameIsReadOnly = true;
        }

        /// <summary>
        /// Initializes a new layer
        /// </summary>
        /// <param name="operation"></param>
        public SpatialOperationLayer(ISpatialOperation operation)
        {
            Name = operation.Name;
            Operation = operation;

            // layers in this group are not named explicitly
            NameIsReadOnly = true;
            // The handler is added here and never removed, so the operation keeps a reference to
            // this layer.
            operation.PropertyChanged += OperationPropertyChanged;
        }
        
        /// <summary>
        /// Sets the theme group of this layer and of all its child layers
        /// </summary>
        [EditAction]
        public override string ThemeGroup
        {
            get
            {
                return base.ThemeGroup;
            }
            set
            {
                base.ThemeGroup = value;

                // also set value for child layers
                foreach (var layer in Layers)
                {
                    // Child layers are updated only when the value is set; layers added later keep
                    // their own theme group.
                    layer.ThemeGroup = value;
                }
            }
        }

        private void OperationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // update visibility
            if(e.PropertyName == TypeUtils.GetMemberName(() => Operation.Enabled) &&
                !Operation.Enabled)
            {
                SetAllInputsVisible(false);
                SetOutputVisible(false);
            }
            // The operation passes on the changes of its inputs and output with the data as sender.
            if (sender is ISpatialOperationData)
            {
                var spatialOperationData = sender as ISpatialOperationData;
                if(e.PropertyName == TypeUtils.GetMemberName(() => spatialOperationData.Provider) ||
                    e.PropertyName == TypeUtils.GetMemberName(() => spatialOperationData.Source))
                {
                    RefreshDataSource(spatialOperationData);
                    RenderRequired = true;
                }
            }
        }

        private void RefreshDataSource(ISpatialOperationData spatialOperationData)
        {
            // Inputs and child layers share an index: input i is shown by Layers[i], so the child
            // layers must be kept in the same order as Operation.Inputs. Data is matched by its
            // root source, so a derived data item still finds the layer of the input it came from.
            int index = Operation.Inputs.IndexOf(Operation.Inputs.FirstOrDefault(d => MatchSpatialOperationData(spatialOperationData, d)));

            //map input data to layer (input/output)
            if (index == -1)
            {
                // Data that matches no input is applied only if it shares a root with the output;
                // anything else is ignored.
                if (MatchSpatialOperationData(spatialOperationData, Operation.Output))
                {
                    SetDataToLayer(OutputLayer, spatialOperationData.Provider);
                }
            }
            else
            {
                var layer = Layers[index];
                SetDataToLayer(layer, spatialOperationData.Provider);
            }
        }

        private static bool MatchSpatialOperationData(ISpatialOperationData first, ISpatialOperationData second)
        {
            return Equals(GetSourceRecursive(first), GetSourceRecursive(second));
        }

        private static ISpatialOperationData GetSourceRecursive(ISpatialOperationData spatialOperationData)
        {
            var current = spatialOperationData;
            // The loop follows Source links until it reaches data that has none; a cycle in the
            // Source chain would never end.
            while(current.Source != null)
            {
                current = current.Source;
            }
            return current;
        }
        
        private static void SetDataToLayer(ILayer layer, IFeatureProvider featureProvider)
        {
            layer.DataSource = featureProvider;

            //prevent SharpMap from renaming output layer
            var bufferLayerName = layer.Name;

            // The name is read after DataSource has been set but before the coverage is assigned,
            // so only a rename caused by assigning the coverage is undone.
            if(layer is ICoverageLayer && featureProvider != null && typeof(GeoAPI.Extensions.Coverages.ICoverage).IsAssignableFrom(featureProvider.FeatureType))
            {
                ((ICoverageLayer) layer).Coverage = featureProvider.GetFeature(0) as GeoAPI.Extensions.Coverages.ICoverage;
            }

            // The cast yields null for an ILayer that is not a Layer, and in that case the name is
            // not restored.
            ResetLayerName(layer as Layer, bufferLayerName);
        }

        private static void ResetLayerName(Layer layer, string name)
        {
            if(layer == null ||
                layer.Name == name)
                return;

            // The name is set only while NameIsReadOnly is temporarily cleared, and the previous
            // setting is restored afterwards so that the layer's lock is left as it was.
            var previousNameReadOnlyValue = layer.NameIsReadOnly;
            if(layer.NameIsReadOnly)
            {
                layer.NameIsReadOnly = false;
            }
            if(!layer.NameIsReadOnly)
            {
                layer.Name = name;
            }
            layer.NameIsReadOnly = previousNameReadOnlyValue;
        }

        /// <summary>
        /// Gets or sets the operation overlay this layer visualizes
        /// </summary>
        public virtual ISpatialOperation Operation { get; protected set; }

        /// <summary>
        /// Layer that contains operation's output
        /// </summary>
        private ILayer OutputLayer
        {
            get
            {
                // The output layer is always the last child, after one layer per input; an empty
                // group throws here.
                return Layers.Last();
            }
        }

        /// <summary>
        /// Sets the visibility of the output layer
        /// </summary>
        public virtual void SetOutputVisible(bool visible)
        {
            OutputLayer.Visible = visible;
        }

        /// <summary>
        /// Sets the visibility of the specified input layer
        /// </summary>
        public virtual void SetInputVisible(string inputName, bool visible)
        {
            foreach (var layer in Layers)
            {
                // The output layer is skipped, so an output that has the same name as an input is
                // never toggled; only the first matching input is changed.
                if (layer != OutputLayer && layer.Name.Equals(inputName))
                {
                    layer.Visible = visible;
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the visibility of all the input layers
        /// </summary>
        public virtual void SetAllInputsVisible(bool visible)
        {
            foreach (var layer in Layers)
            {
                if (layer != OutputLayer)
                {
                    layer.Visible = visible;
                }
            }
        }

        public override object Clone()
        {
            var spatialOperationLayer = ((SpatialOperationLayer) base.Clone());

            // The clone shares the same operation instance instead of copying it, and it is not
            // subscribed to that operation's change events.
            spatialOperationLayer.Operation = Operation;

            return spatialOperationLayer;
        }
    }
}
