/*
 * Keeps an ordered list of spatial operations, their input data and one output, and is itself an
 * operation, so sets can nest. When the Inputs or Operations list is replaced, Listen moves the
 * list's changing and changed events over to the new list and raises them again through the set's
 * own events. The constructor attaches OnCollectionChanging to that forwarded changing event. From
 * then on, a new or replacing operation is run at once, the later steps that read "input" are run
 * again, and the change is cancelled if the operation throws. A data item named "input" that is
 * added becomes the output's source. Dirty is cleared after a full run and after each handled
 * change, and SetDirty sets it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections;
using DelftTools.Utils.Collections.Generic;
using DelftTools.Utils.Data;
using DelftTools.Utils;
using GeoAPI.CoordinateSystems.Transformations;
using GeoAPI.Extensions.CoordinateSystems;
using SharpMap.Api;
using SharpMap.Api.SpatialOperations;
using log4net;

namespace SharpMap.SpatialOperations
{
    [Entity]
    public class SpatialOperationSet : Unique<long>, ISpatialOperationSet
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (SpatialOperationSet));
        private string name;
        private IEventedList<ISpatialOperationData> inputs;
        private IEventedList<ISpatialOperation> operations;
        private bool dirty;
        private ISpatialOperationData output;
        private bool enabled;
        /// <summary>
        /// Used only as a fallback for CoordinateSystem when this set has no inputs.
        /// </summary>
        private ISpatialOperationSet parent;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Changes of the operations and inputs, also those of nested sets.</summary>
        public event NotifyCollectionChangingEventHandler CollectionChanging;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public bool SkipChildItemEventBubbling { get; set; }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void ListCollectionChanging(object sender, NotifyCollectionChangingEventArgs e)
        {
            // The original sender is passed on, so handlers see the list that changed rather than
            // this set.
            CollectionChanging?.Invoke(sender, e);
        }

        private void ListCollectionChanged(object sender, NotifyCollectionChangingEventArgs e)
        {
            CollectionChanged?.Invoke(sender, e);
        }

        /// <summary>Passes on the events of the list that replaces the old one.</summary>
        private void Listen<T>(IEventedList<T> oldList, IEventedList<T> newList)
        {
            // Both are null-checked because the first assignment from the constructor has no old
            // list, and a null new list just stops forwarding.
            if (oldList != null)
            {
                oldList.CollectionChanging -= ListCollectionChanging;
                oldList.CollectionChanged -= ListCollectionChanged;
            }
            if (newList != null)
            {
                newList.CollectionChanging += ListCollectionChanging;
                newList.CollectionChanged += ListCollectionChanged;
            }
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value; OnPropertyChanged(nameof(Name)); }
        }

        public virtual IEventedList<ISpatialOperationData> Inputs
        {
            get { return inputs; }
            // Listen runs before the field is overwritten because it needs the old list to
            // unsubscribe from it.
            set { Listen(inputs, value); inputs = value; }
        }

        public virtual IEventedList<ISpatialOperation> Operations
        {
            get { return operations; }
            set { Listen(operations, value); operations = value; }
        }

        public virtual bool Dirty
        {
            get { return dirty; }
            protected set { dirty = value; OnPropertyChanged(nameof(Dirty)); }
        }

        public virtual ICoordinateSystem CoordinateSystem
        {
            get
            {
                // With no inputs the parent's system is used, which gives null for a top-level
                // set.
                if (!Inputs.Any()) 
                {
                    return Parent != null ? Parent.CoordinateSystem : null;
                }

                // for now return the coordinate system of the
                // first feature provider.
                return Inputs[0].Provider != null ? Inputs[0].Provider.CoordinateSystem : null;
            }
            set
            {
                // inputs
                foreach(var input in Inputs.Concat(new[] { Output }))
                {
                    // The output is included with the inputs; null providers are skipped, and only
                    // providers whose system differs are written.
                    if (input.Provider != null && input.Provider.CoordinateSystem != value)
                    {
                        input.Provider.CoordinateSystem = value;
                    }
                }

                // nested operations
                foreach (var operation in Operations)
                {
                    // Nested sets take the same value through this same setter, so the assignment
                    // reaches every level.
                    operation.CoordinateSystem = value;
                }
            }
        }

        public virtual IEnumerable<ISpatialOperation> GetOperationsRecursive()
        {
            // The walk is depth-first with each set before its contents. For example, set A
            // holding op1, set B with op2, then op3 yields A, op1, B, op2, op3.
            yield return this;
            foreach (var o in Operations)
            {
                var setO = o as ISpatialOperationSet;

                if (setO != null)
                {
                    foreach (var operation in setO.GetOperationsRecursive())
                    {
                        yield return operation;
                    }
                    continue;
                }

                yield return o;
            }
        }

        public virtual void SubscribeToOperationCollectionChanged()
        {
            // Because both lists forward into this event, the handler sees changes to Inputs and
            // Operations. Subscribing twice makes the handler run twice for each change.
            CollectionChanging += OnCollectionChanging;
        }

        public virtual void UnSubscribeToOperationCollectionChanged()
        {
            CollectionChanging -= OnCollectionChanging;
        }

        public virtual ISpatialOperationData Output
        {
            get { return output; }
            set { output = value; }
        }

        public virtual bool Enabled
        {
            get { return enabled; }
            set { enabled = value; OnPropertyChanged(nameof(Enabled)); }
        }

        public SpatialOperationSet()
        {
            // The lists are created before Output and before the subscription, so the
            // constructor's own setup never reaches OnCollectionChanging.
            Operations = new EventedList<ISpatialOperation>();
            Inputs = new EventedList<ISpatialOperationData>();
            Output = new SpatialOperationData(this) { Name = "output"};
            Enabled = true;
            SubscribeToOperationCollectionChanged();
        }

        public virtual void Transform(ICoordinateTransformation transformation)
        {
            IEnumerable<IFeatureProvider> providers = GetAllFeatureProviders();
            // A null provider, such as an output that has none, is dropped before transforming.
            List<IFeatureProvider> fps = providers.Where(fp=>fp!=null).ToList();

            foreach (var fp in fps)
            {
                SpatialOperation.Transform(fp, transformation);
                // The target system is assigned after the data is transformed, so each provider's
                // system matches its new coordinates.
                fp.CoordinateSystem = (ICoordinateSystem)transformation.TargetCS;
            }
        }

        public virtual IEnumerable<IFeatureProvider> GetAllFeatureProviders()
        {
            // The order is inputs, then nested operations' providers, then the output. Distinct
            // keeps a provider shared by several steps from being transformed twice, though one
            // null entry can remain.
            return Inputs.Select(i => i.Provider).Concat(Operations.SelectMany(o => o.GetAllFeatureProviders())).Concat
                (new[] {Output.Provider}).Distinct();
        }

        public virtual void Execute()
        {
            // Runs in list order and stops at the first failure; the error is logged, not
            // rethrown, and Dirty keeps its current value.
            foreach (var operation in Operations)
            {
                try
                {
                    operation.Execute();
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Spatial operation failed to execute: {0}", ex.Message);
                    return;
                }
            }

            Dirty = false;
        }

        private void ExecuteOperationsFrom(int startIndex)
        {
            // A start past the end means there is nothing to run again.
            if (startIndex >= Operations.Count)
            {
                return;
            }

            // Only steps that take a data item named "input" are run again. For example, when
            // inserting at index 1 into three operations, the new one runs first, then those now
            // at 1 and 2, which will end up at 2 and 3.
            Operations.Skip(startIndex).Where(o => o.Inputs.Any(input => input.Name == "input")).
                ForEach(o => o.Execute());
        }

        [Aggregation]
        public virtual ISpatialOperationSet Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// Handles changes to the set's own collections while they are changing, before they take
        /// effect. A data item named "input" being added becomes the output's source. An added or
        /// replacing operation is executed first. If it throws, the change is cancelled.
        /// </summary>
        void OnCollectionChanging(object sender, NotifyCollectionChangingEventArgs e)
        {
            var dataItem = e.Item as ISpatialOperationData;

            // Data items are never executed. Only an Add named "input" is wired to the output, and
            // removing that item leaves Output.Source unchanged.
            if (dataItem != null)
            {
                if (e.Action == NotifyCollectionChangeAction.Add &&
                    dataItem.Name == "input")
                    {
                        Output.Source = dataItem; // output data input hook
                }
                return;
            }

            var operation = e.Item as ISpatialOperation;

            // A removed operation is not run, so its failure can't keep it in the list.
            if(operation == null || e.Action == NotifyCollectionChangeAction.Remove)
            {
                return;
            }
            
            try
            {
                operation.Execute();
                // The change has not been applied yet, so the item now at e.Index is the one the
                // new operation will push back, or replace. Re-running from there, past a replaced
                // one, refreshes every later step that reads from "input".
                ExecuteOperationsFrom(e.Action == NotifyCollectionChangeAction.Replace ? e.Index + 1 : e.Index);
            }
            catch (Exception ex)
            {
                // The failure is logged rather than rethrown, so whoever changes the list sees no
                // exception, only a change that does not take effect.
                Log.Error("Execution of spatial operation failed: " + ex.Message);
                Log.InfoFormat("Canceled adding of operation {0}", operation.Name);
                e.Cancel = true;
            }
            finally
            {
                // The finally block clears Dirty even when the change was cancelled.
                Dirty = false;
            }
        }

        [EditAction]
        public virtual void SetDirty()
        {
            //if previous is already dirty do not set dirty to true
            if (!Dirty)
            {
                // The early check means the output is only told once, on the first change from
                // clean to dirty.
                Dirty = true;

                //Also tell operation output to update dirty state; 
                // at this moment we only need a one way relation since isdirty is not used top down. 
                if (Output != null)
                {
                    Output.SetDirty();
                }
            }
        }

        public virtual bool StartsNewSet
        {
            // Always false here; it is virtual so a derived set can return a different value.
            get { return false; }
        }
    }
}
