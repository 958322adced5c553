/*
 * Presents an ISpatialOperationSet as a group of map layers: the optional original input layer
 * comes first, then one child layer per operation, and a nested set becomes a nested instance of
 * this class. The SpatialOperationSet setter builds that tree and subscribes to the set's events.
 * After that, Add, Remove and Reset changes to the set's Operations keep operationLayers and
 * Layers in step, and each removal re-points the remaining child layers at their operations'
 * current providers. The visibility helpers hide every operation, then reveal one operation's
 * output and chosen inputs, or the original input. New child layers get copies of the theme, the
 * theme group and the coordinate transformation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DelftTools.Utils;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections;
using DelftTools.Utils.Collections.Generic;
using DelftTools.Utils.Reflection;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.CoordinateSystems;
using log4net;
using SharpMap.Api;
using SharpMap.Api.Layers;
using SharpMap.Api.SpatialOperations;
using SharpMap.Data.Providers;
using SharpMap.Editors.Interactors;
using SharpMap.Rendering;
using SharpMap.Rendering.Thematics;
using SharpMap.SpatialOperations;

namespace SharpMap.Layers
{
    /// <summary>
    /// A group layer that combines several spatial operations into layers.
    /// Input/Output data layers are added/removed on insert/delete
    /// </summary>
    public class SpatialOperationSetLayer : GroupLayer, INameable
    {
        /// <summary>
        /// Backing field. The setter moves the event subscriptions from the old set to the new one,
        /// so assign it only through the property.
        /// </summary>
        private ISpatialOperationSet spatialOperationSet;
        /// <summary>
        /// The layer passed at construction. It is reused itself as the first child rather than
        /// copied, and it also supplies CoordinateSystem. It is null when no layer was given.
        /// </summary>
        private readonly ILayer inputLayer;

        public override string ThemeGroup
        {
            get
            {
                return base.ThemeGroup;
            }
            // Pushes the group to the direct children only. A nested layer of this class passes it
            // further down through this same override.
            set
            {
                base.ThemeGroup = value;
                foreach (ILayer layer in Layers)
                {
                    layer.ThemeGroup = value;
                }
            }
        }

        /// <summary>
        /// Child layers kept at the same indices as SpatialOperationSet.Operations, so
        /// operationLayers[i] belongs to Operations[i]. Layers holds the same layers plus the input
        /// layer, so its indices are offset and are looked up rather than assumed.
        /// </summary>
        private readonly List<ILayer> operationLayers = new List<ILayer>();

        /// <summary>
        /// Creates an new instance of SpatialOperationSetLayer
        /// </summary>
        public SpatialOperationSetLayer()
        {
        }

        /// <summary>
        /// Creates an new instance of SpatialOperationSetLayer
        /// </summary>
        /// <param name="name">The name of the layer</param>
        /// <param name="layer">The layer to base this SpatialOperationSetLayer on</param>
        public SpatialOperationSetLayer(string name, ILayer layer = null)
            : base(name)
        {
            // Must be assigned before the SpatialOperationSet assignment below, because that
            // setter inserts inputLayer as the first child.
            inputLayer = layer;

            AutoUpdateThemeOnDataSourceChanged = true;
            // The setter runs before the input data is added, so the tree is built from an empty
            // set; later operations arrive through the collection-changed handler.
            SpatialOperationSet = new SpatialOperationSet { Name = name };

            // setup inital input operation
            if (layer != null)
            {
                CoordinateTransformation = layer.CoordinateTransformation;

                // Wraps the layer's data source in a proxy provider and registers it as the set's
                // "input" data, so operations can read the original features.
                var inputOperation = new SpatialOperationData(SpatialOperationSet) { Name = "input", FeatureType = layer.DataSource.FeatureType, Provider = new FeatureProviderProxy { Source = layer.DataSource } };
                SpatialOperationSet.Inputs.Add(inputOperation);

                NameIsReadOnly = layer.NameIsReadOnly; //sync up the readonly name flag
            }
        }

        /// <summary>
        /// Create a new instance, using a seleced Spatial Operation Set and layer to base this layer on
        /// </summary>
        /// <param name="spatialOperationSet">The selected SpatialOperationSet</param>
        /// <param name="layer">The layer</param>
        public SpatialOperationSetLayer(SpatialOperationSetProxy spatialOperationSet, ILayer layer = null)
            : base(spatialOperationSet.Name)
        {
            // Assigned before the property for the same reason as in the other constructor.
            inputLayer = layer;

            AutoUpdateThemeOnDataSourceChanged = true;
            SpatialOperationSet = spatialOperationSet;

            if (layer != null)
            {
                CoordinateTransformation = layer.CoordinateTransformation;

                // Points the original layer at the proxy set's "input" provider; SetDataToLayer
                // puts the layer's previous name back afterwards.
                SetDataToLayer(inputLayer, SpatialOperationSet.GetInput("input").Provider);

                NameIsReadOnly = layer.NameIsReadOnly; //sync up the readonly name flag
            }
        }

        public virtual ISpatialOperationSet SpatialOperationSet
        {
            get
            {
                return spatialOperationSet;
            }
            // Replacing the set rebuilds all children. Layers is cleared, the input layer goes
            // back in, each operation gets a layer at its own index, render orders are renumbered,
            // and the last enabled output is shown. Handlers are first detached from the previous
            // set so that set no longer drives this layer.
            protected set
            {
                if (spatialOperationSet != null)
                {
                    spatialOperationSet.CollectionChanged -= SpatialOperationsOnCollectionChanged;
                    spatialOperationSet.PropertyChanged -= SpatialOperationSetPropertyChanged;
                }

                spatialOperationSet = value;
                Layers.Clear();

                if (spatialOperationSet != null)
                {
                    // note: original input layer is used, to make it consistent with input layer in other components (eg editing input)
                    if (inputLayer != null && !Layers.Contains(inputLayer))
                    {
                        // Placed at index 0, ahead of every operation layer.
                        Layers.Insert(0, inputLayer);
                    }

                    // Ascending order, with i used as both operation index and insert index, keeps
                    // operationLayers aligned with Operations.
                    for (int i = 0; i < spatialOperationSet.Operations.Count; i++)
                    {
                        InsertSpatialOperationLayer(i, spatialOperationSet.Operations[i]);
                    }

                    ResetRenderOrders();

                    // bind input/outputs change
                    // note: spatial operation set is not recursively bound to this set
                    // but to all layers. That means if a child set changes some of its 
                    // children, this set will not notice.
                    spatialOperationSet.CollectionChanged += SpatialOperationsOnCollectionChanged;
                    spatialOperationSet.PropertyChanged += SpatialOperationSetPropertyChanged;

                    // ShowOutputOnly is virtual, so a subclass override also runs here, including
                    // during construction.
                    ShowOutputOnly();
                }
            }
        }

        /// <summary>
        /// After the base update, rescales a gradient theme to the current data range; this is
        /// skipped when automatic theme updates are off.
        /// </summary>
        protected override void UpdateCurrentTheme()
        {
            base.UpdateCurrentTheme();

            if (!AutoUpdateThemeOnDataSourceChanged)
                return;

            // update the theme
            var gradientTheme = theme as GradientTheme;
            double min, max;
            if (gradientTheme != null && GetDataMinMax(gradientTheme.AttributeName, out min, out max))
            {
                gradientTheme.ScaleTo(min, max);
            }
        }

        /// <summary>
        /// With a theme group, the range comes from the whole group on the map (Map is cast to the
        /// concrete Map class), so every layer of the group shares one colour scale. Otherwise the
        /// layer's own MinDataValue and MaxDataValue are used and the method reports success.
        /// </summary>
        private bool GetDataMinMax(string attributeName, out double min, out double max)
        {
            if (!String.IsNullOrEmpty(ThemeGroup))
            {
                return ((Map) Map).GetDataMinMaxForThemeGroup(ThemeGroup, attributeName, out min, out max);
            }
            else
            {
                min = MinDataValue;
                max = MaxDataValue;

                return true;
            }
        }

        /// <summary>
        /// Numbers the layers from GetAllLayers(false) in enumeration order; three layers get 0, 1
        /// and 2.
        /// </summary>
        private void ResetRenderOrders()
        {
            int order = 0;
            foreach (ILayer child in GetAllLayers(false))
            {
                child.RenderOrder = order++;
            }
        }

        /// <summary>
        /// Dirty changes are ignored. Only a proxy-backed set renames this layer: the read-only
        /// flag is lifted just long enough to copy the set's name and is then restored, so a locked
        /// name still follows the set.
        /// </summary>
        private void SpatialOperationSetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string name = e.PropertyName;
            if (name == TypeUtils.GetMemberName<SpatialOperation>(s => s.Dirty))
            {
                return;
            }

            if (spatialOperationSet is SpatialOperationSetProxy && e.PropertyName == TypeUtils.GetMemberName(() => spatialOperationSet.Name))
            {
                // update name
                var readOnly = NameIsReadOnly;
                NameIsReadOnly = false;
                Name = spatialOperationSet.Name;
                NameIsReadOnly = readOnly;
            }
        }

        /// <summary>
        /// An operation layer matches by its Operation. A nested set layer matches by the set it
        /// wraps, with a proxy unwrapped to its Source, because Operations holds the real set while
        /// the layer holds the proxy built in InsertSpatialOperationLayer.
        /// </summary>
        private bool MatchLayer(ILayer layer, ISpatialOperation spatialOperation)
        {
            var layerWithOperation = layer as SpatialOperationLayer ;
            if (layerWithOperation != null)
            {
                return Equals(layerWithOperation.Operation, spatialOperation);
            }
            var layerWithOperationSet = layer as SpatialOperationSetLayer;
            if (layerWithOperationSet != null)
            {
                // A nested set layer holds a proxy of the set.
                var proxy = layerWithOperationSet.SpatialOperationSet as SpatialOperationSetProxy;
                return Equals(proxy != null ? proxy.Source : layerWithOperationSet.SpatialOperationSet, spatialOperation);
            }

            return false;
        }

        /// <summary>
        /// Returns the first layer from GetAllLayers(true) that MatchLayer pairs with the
        /// operation, or null.
        /// </summary>
        private ILayer FindChildLayer(ISpatialOperation operation)
        {
            return GetAllLayers(true).FirstOrDefault(l => MatchLayer(l, operation));
        }

        /// <summary>
        /// Assigning DataSource can change the layer's name, so the name is captured first and
        /// written back afterwards. For a coverage layer whose provider serves coverages, the
        /// provider's first feature becomes the layer's Coverage.
        /// </summary>
        private static void SetDataToLayer(ILayer layer, IFeatureProvider featureProvider)
        {
            layer.DataSource = featureProvider;

            var layerName = layer.Name;
            if (layer is ICoverageLayer && typeof(ICoverage).IsAssignableFrom(featureProvider.FeatureType))
            {
                ((ICoverageLayer) layer).Coverage = featureProvider.GetFeature(0) as ICoverage;
            }

            // reset name, so dirty layers update their name
            ResetLayerName(layer, layerName);
        }

        /// <summary>
        /// Acts only when the name differs. For a Layer, the read-only flag is cleared around the
        /// rename and then restored to its earlier value. Any other ILayer with a read-only name
        /// keeps its current name.
        /// </summary>
        private static void ResetLayerName(ILayer layer, string name)
        {
            if (layer.Name != name)
            {
                var readOnly = layer.NameIsReadOnly;

                if (layer is Layer && layer.NameIsReadOnly)
                {
                    ((Layer) layer).NameIsReadOnly = false;
                }

                if(!layer.NameIsReadOnly)
                    layer.Name = name;

                if (layer is Layer && layer.NameIsReadOnly != readOnly)
                {
                    ((Layer) layer).NameIsReadOnly = readOnly;
                }
            }
        }

        /// <summary>
        /// Gets the layer this layer is derived from
        /// </summary>
        public virtual ILayer InputLayer
        {
            get { return inputLayer; }
        }

        /// <summary>
        /// Manages the add/remove single operation actions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Event for collection changes</param>
        private void SpatialOperationsOnCollectionChanged(object sender, NotifyCollectionChangingEventArgs e)
        {
            // The item is null when it is not an operation. Layers move only when the sender is
            // this set's own Operations collection, so events from other collections are skipped.
            // Reset passes without an item.
            var operation = e.Item as ISpatialOperation;
            // operations are not belonging to this set - recursive bind not working for sets as nested layers are not sets, but planes
            if ((operation != null || e.Action == NotifyCollectionChangeAction.Reset) && Equals(SpatialOperationSet.Operations, sender))
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangeAction.Add:
                        InsertSpatialOperationLayer(e.Index, operation);
                        break;
                    case NotifyCollectionChangeAction.Remove:
                        RemoveSpatialOperationLayer(e.Index);
                        break;
                    case NotifyCollectionChangeAction.Replace:
                        // Replace is not supported and throws, so a changed operation has to
                        // arrive as a Remove followed by an Add.
                        throw new NotImplementedException("Replacing spatial operations not implemented in map layers");
                    case NotifyCollectionChangeAction.Reset:
                        var operationCount = operationLayers.Count;
                        // Removes from the last index down to the first so each index still points
                        // at a live entry; with three layers the calls are 2, 1, 0.
                        Enumerable.Range(0, operationCount).Reverse().ForEach(RemoveSpatialOperationLayer);
                        break;
                }
            }

            // show the last results                
            if (SpatialOperationSet.Parent == null)
            {
                // Only a top-level set (no Parent) changes what is shown, and this runs for any
                // Add reaching the handler. An added operation has its output revealed. When the
                // item is not an operation, operation is null, no layer is found and the original
                // input is shown instead.
                switch (e.Action)
                {
                    case NotifyCollectionChangeAction.Add:
                        ShowOperation(operation, true);
                        break;
                }
            }

            // Renumbers after every event, since inserted or removed layers shift the order.
            ResetRenderOrders();
        }

        /// <summary>
        /// Builds the child layer for Operations[index], then inserts it into operationLayers at
        /// that index and into Layers right after the previous operation's layer.
        /// </summary>
        private void InsertSpatialOperationLayer(int index, ISpatialOperation operation)
        {
            GroupLayer childLayer;
            var childSet = operation as ISpatialOperationSet;
            if (childSet != null)
            {
                // A nested set is wrapped in a proxy and shown as a nested layer of this class
                // without an input layer; that layer's own setter then builds its children.
                var childSetProxy = new SpatialOperationSetProxy() { Source = childSet };
                var childSetLayer = new SpatialOperationSetLayer(childSetProxy)
                                 {
                                     Map = Map, 
                                     ShowInTreeView = false, 
                                     Visible = true, 
                                     ThemeGroup = ThemeGroup
                                 };
                if (Theme != null)
                {
                    childSetLayer.Theme = (ITheme) Theme.Clone();
                }
                childLayer = childSetLayer;
            }
            else
            {
                // A plain operation gets a group whose children are one layer per input, in Inputs
                // order, followed by the output layer last. RefreshChildLayerDataSources depends
                // on that layout.
                childLayer = new SpatialOperationLayer(operation)
                                    {
                                        Map = Map, 
                                        ShowInTreeView = false, 
                                        Visible = true, 
                                        ThemeGroup = ThemeGroup
                                    };
                if (Theme != null)
                {
                    childLayer.Theme = (ITheme) Theme.Clone();
                }

                // set opaque input data. As the number of inputs can change, this is done at first invocation
                foreach (ISpatialOperationData inputData in operation.Inputs)
                {
                    // Input layers start hidden and read-only with a clone of this layer's theme.
                    // An input named "mask" does not get the cloned theme and is made editable.
                    var inputLayer = SharpMapLayerFactory.CreateLayer(inputData.Provider);
                    inputLayer.Map = Map;
                    inputLayer.Name = inputData.Name;
                    inputLayer.Visible = false;
                    inputLayer.ReadOnly = true;
                    inputLayer.ThemeGroup = ThemeGroup;
                    inputLayer.AutoUpdateThemeOnDataSourceChanged = true;

                    if (inputData.Name != "mask" && Theme != null)
                    {
                        inputLayer.Theme = (ITheme) Theme.Clone();
                    }

                    // Theme of last layer applied on operation
                    inputLayer.ThemeIsDirty = true;
                    if (inputData.Name == "mask") // make mask editable
                    {                        
                        inputLayer.ReadOnly = false;
                        inputLayer.FeatureEditor = new Feature2DEditor(null); // just to show correct editor, does not do anything                       
                    }
                    
                    childLayer.Layers.Add(inputLayer);
                }

                // The output layer is the only child of a new operation layer that starts visible.
                var outputLayer = SharpMapLayerFactory.CreateLayer(operation.Output.Provider);
                outputLayer.Name = operation.Output.Name;
                outputLayer.Map = Map;
                outputLayer.Visible = true;
                outputLayer.ReadOnly = true;
                outputLayer.ThemeGroup = ThemeGroup;
                outputLayer.AutoUpdateThemeOnDataSourceChanged = true;

                if (Theme != null)
                {
                    outputLayer.Theme = (ITheme) Theme.Clone();
                }

                // Theme of last layer applied on operation
                outputLayer.ThemeIsDirty = true;

                childLayer.Layers.Add(outputLayer);
                childLayer.CoordinateTransformation = CoordinateTransformation;
            }

            // Computed before operationLayers.Insert, because FindIndexToInsert reads the entry at
            // index - 1 as the list stands before insertion.
            var layersIndex = FindIndexToInsert(index);
            operationLayers.Insert(index, childLayer);
            Layers.Insert(layersIndex, childLayer);

            RenderRequired = true;
        }

        /// <summary>
        /// With no operation layers yet, or for operation index 0, the result is Layers.Count,
        /// which means append. Otherwise the result is the slot just after the previous operation's
        /// layer. Example: Layers [input, A, B] and operationLayers [A, B]; inserting at operation
        /// index 1 finds A at Layers index 1 and returns 2, giving [input, A, new, B].
        /// </summary>
        private int FindIndexToInsert(int operationIndex)
        {
            if (operationLayers.Count == 0)
            {
                return Layers.Count;
            }
            if (operationIndex == 0)
            {
                return Layers.Count;
            }
            var previousLayerVirtual = operationLayers[operationIndex - 1];
            var realIndex = Layers.IndexOf(previousLayerVirtual);
            return realIndex + 1;
        }

        /// <summary>
        /// Drops the entry from operationLayers first. If the set still has operations, their
        /// layers are re-pointed at current providers; only then is the layer removed from Layers.
        /// </summary>
        private void RemoveSpatialOperationLayer(int index)
        {
            var virtualLayer = operationLayers[index];
            operationLayers.RemoveAt(index);
            
            // refresh datasource infos
            if (spatialOperationSet.Operations.Any())
            {
                RefreshChildLayerDataSources(spatialOperationSet.Operations);
            }

            Layers.Remove(virtualLayer);

            RenderRequired = true;
        }

        public override ICoordinateSystem CoordinateSystem
        {
            get
            {
                if (inputLayer != null)
                {
                    return inputLayer.CoordinateSystem;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Assigning the same set through the setter rebuilds the clone's children and subscribes
        /// the clone to that set's events, so the original and the clone share one set object and
        /// both follow its changes.
        /// </summary>
        public override object Clone()
        {
            var clone = (SpatialOperationSetLayer) base.Clone();
            clone.SpatialOperationSet = SpatialOperationSet;
            return clone;
        }

        /// <summary>
        /// This method actually make the selected operation visible on the map.
        /// </summary>
        /// <param name="operation">The selected operation (could be no operation.)</param>
        /// <param name="showOutput">Make true to show the output.</param>
        /// <param name="inputNames">Names of the inputs to show.</param>
        private void ShowOperation(ISpatialOperation operation, bool showOutput, params string[] inputNames)
        {
            var spatialOperationLayer = FindSpatialOperationLayerRecursive(operation);
            // The original input layer is revealed only when no operation is given.
            var showOriginalInput = (operation == null);
            ShowLayer(spatialOperationLayer, showOutput, showOriginalInput, inputNames);
        }

        /// <summary>
        /// Searches the layer corresponding with the input operation
        /// </summary>
        /// <param name="operation"></param>
        /// <returns></returns>
        private SpatialOperationLayer FindSpatialOperationLayerRecursive(ISpatialOperation operation)
        {
            // Depth-first over operationLayers: a nested set layer is searched inside before it is
            // tested itself, and the first match wins. Returns null when nothing matches.
            foreach (var layer in operationLayers)
            {
                var spaOpLayer = layer as SpatialOperationSetLayer;
                if (spaOpLayer != null)
                {
                    var result = spaOpLayer.FindSpatialOperationLayerRecursive(operation);
                    if (result != null)
                    {
                        return result;
                    }
                }
                var usablelayer = layer as SpatialOperationLayer;
                if (usablelayer != null && Equals(usablelayer.Operation, operation))
                {
                    return usablelayer;
                }
            }
            return null;
        }

        /// <summary>
        /// An overridable virtual function. Either overire ShowOutputOnly OR ShowOriginalInput. Do not overide both and do not overload. 
        /// </summary>
        public virtual void ShowOutputOnly()
        {
            // Picks the last top-level operation layer whose operation is Enabled; nested set
            // layers are not considered. If none is found, all operations are hidden and the
            // original input is shown.
            var operationLayer = operationLayers.OfType<SpatialOperationLayer>().LastOrDefault(l => l.Operation.Enabled);
            ShowLayer(operationLayer, showOutput: true, showOriginalInput: true);
        }

        /// <summary>
        /// An overridable virtual function. Either overire ShowOutputOnly OR ShowOriginalInput. Do not overide both and do not overload. 
        /// </summary>
        public virtual void ShowOriginalInput()
        {
            // Has an effect only for a top-level set.
            if (SpatialOperationSet.Parent == null)
            {
                SetAllOperationsInvisible();
                if (InputLayer != null)
                {
                    InputLayer.Visible = true;
                }
                
            }
        }

        /// <summary>
        /// Always hides all operations first. With a layer, that layer is made visible, then its
        /// output if requested, then each named input. Without one, only the original input layer
        /// may reappear, and only when showOriginalInput is true.
        /// </summary>
        private void ShowLayer(SpatialOperationLayer operationLayer, bool showOutput, bool showOriginalInput,
                               params string[] inputsToShow)
        {
            if (operationLayer != null) // normal operation selected
            {
                SetAllOperationsInvisible();
                operationLayer.Visible = true;
                if (showOutput)
                {
                    operationLayer.SetOutputVisible(true);
                }
                foreach (var inputName in inputsToShow)
                {
                    operationLayer.SetInputVisible(inputName, true);
                }
            }
            else // no operation selected. Just make the input layers visible.
            {
                SetAllOperationsInvisible();
                if (inputLayer != null && showOriginalInput)
                {
                    inputLayer.Visible = true;
                }
            }
        }

        /// <summary>
        /// Walks the direct children. An operation layer keeps its own Visible flag but has its
        /// inputs and output hidden, a nested set layer recurses, and any other child, including
        /// the original input layer, is hidden outright.
        /// </summary>
        private void SetAllOperationsInvisible()
        {
            Layers.ForEach(childLayer =>
            {
                var spatialOperationLayer = childLayer as SpatialOperationLayer; // handles both Layer and layer operations
                if (spatialOperationLayer != null)
                {
                    spatialOperationLayer.SetAllInputsVisible(false);
                    spatialOperationLayer.SetOutputVisible(false);
                }
                else
                {
                    var operationLayer = childLayer as SpatialOperationSetLayer;
                    if (operationLayer != null)
                    {
                        operationLayer.SetAllOperationsInvisible();
                    }
                    else
                    {
                        childLayer.Visible = false;
                    }

                }
            });
        }

        /// <summary>
        /// For each operation that has a child layer, a nested set layer refreshes its own
        /// operations recursively. An operation layer has child layer i re-pointed at
        /// Inputs[i].Provider and its last child at the output provider. This relies on the
        /// inputs-then-output order built in InsertSpatialOperationLayer.
        /// </summary>
        [EditAction]
        private void RefreshChildLayerDataSources(IEnumerable<ISpatialOperation> childOperations)
        {
            var childLayers = childOperations.Select(FindChildLayer).Where(l => l != null).ToList();

            foreach (var childLayer in childLayers)
            {
                var childOperationLayer = childLayer as SpatialOperationSetLayer;

                if (childOperationLayer != null)
                {
                    childOperationLayer.RefreshChildLayerDataSources(childOperationLayer.SpatialOperationSet.Operations);
                }

                var operationLayer = childLayer as SpatialOperationLayer;
                if (operationLayer != null)
                {
                    // refresh input datasources
                    for (int i = 0; i < operationLayer.Operation.Inputs.Count; i++)
                    {
                        var inputData = operationLayer.Operation.Inputs[i];

                        // this might cause this routine to run recursively...
                        SetDataToLayer(operationLayer.Layers[i], inputData.Provider);
                    }

                    // output can be dirty, too
                    SetDataToLayer(operationLayer.Layers.Last(), operationLayer.Operation.Output.Provider);
                }
            }
        }
    }
}
