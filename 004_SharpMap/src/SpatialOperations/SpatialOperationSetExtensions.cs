/*
 * Extension methods that edit a chain of spatial operations held in a set. Each operation's
 * "input" is linked to the output of the operation before it, or to the set's input, and the set's
 * output is linked to the last plain (non-set) operation. AddOperation goes through
 * AddSpatialOperation to either AppendOperation or InsertOperation; an operation flagged
 * StartsNewSet is first wrapped in a new child set whose Parent is the outer set. RemoveOperation
 * relinks successors to the removed operation's predecessor or to the set input, and removes child
 * sets left empty up the Parent chain. Failures are logged and reported as false or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DelftTools.Utils.Collections.Generic;
using log4net;
using SharpMap.Api.SpatialOperations;

namespace SharpMap.SpatialOperations
{
    public static class SpatialOperationSetExtensions
    {
        /// <summary>
        /// Receives the error messages for connections and removals that are refused or fail.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(SpatialOperationSetExtensions));

        // Add an operation to this set.
        // The specified operation is added at the end of the chain unless a predecessor is specified.
        public static ISpatialOperation AddOperation(this ISpatialOperationSet set, ISpatialOperation operation,
                                                     ISpatialOperation previousOperation = null)
        {
            // The operation goes into a new child set, and the caller gets that new set back
            // rather than the operation.
            if (operation.StartsNewSet)
            {
                //take the set input in this operation and add operations to it  
                var newSet = new SpatialOperationSet { Parent = set };

                // Only the FeatureType of the operation's current input is copied, into a new
                // input named "input" owned by newSet.
                var lastOperationInputData = operation.GetInput();
                if (lastOperationInputData != null)
                {
                    //there may be some specialized inputs, dont adopt them
                    newSet.Inputs.Add(new SpatialOperationData(newSet)
                    {
                        Name = "input",
                        FeatureType = lastOperationInputData.FeatureType
                    });
                }

                // Subscription is switched off only around the add into newSet and is restored
                // before the result is checked, so it is restored even when the add fails.
                newSet.UnSubscribeToOperationCollectionChanged();
                // newSet holds no operations yet, so this appends and links the operation to
                // newSet's own input.
                bool added = newSet.AddSpatialOperation(operation);
                newSet.SubscribeToOperationCollectionChanged();
                if (!added)
                {
                    return null;
                }

                // If the outer set rejects newSet, null is returned and newSet never enters the
                // outer set's Operations.
                if (!set.AddSpatialOperation(newSet, previousOperation))
                {
                    return null;
                }

                return newSet;
            }

            // A plain operation is appended, or inserted after previousOperation when one is
            // given.
            if (!set.AddSpatialOperation(operation, previousOperation))
            {
                return null;
            }
            return operation;
        }

        /// <summary>
        /// Returns true only when the operation was actually taken out of the set.
        /// </summary>
        public static bool RemoveOperation(this ISpatialOperationSet set, ISpatialOperation operation)
        {
            // A proxy is swapped for its Source so that the wrapped operation is the one removed.
            var proxy = operation as SpatialOperationSetProxy;
            if (proxy != null)
            {
                operation = proxy.Source;
            }

            // A nested set is refused when any of its children's outputs feeds another operation's
            // non-"input" input; otherwise it is only removed from Operations, with no relinking.
            var setHolder = operation as ISpatialOperationSet;
            if (setHolder != null)
            {
                if (setHolder.Operations.Any(childOperation => childOperation.IsUsedAsInput())) return false;

                return set.Operations.Remove(operation);
            }

            //no proxys and no sets
            if (operation.IsUsedAsInput()) return false;

            // The index only checks membership: an operation that is not in this set returns
            // false.
            int index = set.Operations.IndexOf(operation);
            if (index <= -1) return false;

            // The predecessor is the operation whose Output is this operation's input source; it
            // is null when the operation reads the set input or has no input.
            var previousOperation = operation.GetInput() == null ? null : set.Operations.FirstOrDefault(o => Equals(o.Output, operation.GetInput().Source));

            // Every operation reading this operation's output is collected, not only the first.
            var successors = set.Operations.Where(
                o => o.GetInput() != null && Equals(o.GetInput().Source, operation.Output)).ToList();

            // All successors are checked before any link changes, so a refused removal leaves the
            // chain untouched.
            if (previousOperation != null)
            {
                //can't remove if so...
                if (successors.Any(o => !CanConnectOperations(previousOperation, o)))
                {
                    Log.ErrorFormat("Operation {0} cannot be deleted.", operation.Name);
                    return false;
                }

                foreach (var successor in successors)
                {
                    // Each successor now reads directly from the predecessor, bridging the gap.
                    successor.LinkInput("input", previousOperation.Output);
                }

                if (!successors.Any())
                {
                    // The removed operation ended the chain, so the set output moves back to the
                    // predecessor's output.
                    set.LinkOutputs(previousOperation);
                }
            }
            else
            {
                //can't remove if so...
                if (successors.Any(o => !set.CanInsertSpatialOperation(o)))
                {
                    Log.ErrorFormat("Operation {0} cannot be deleted.", operation.Name);
                    return false;
                }

                foreach (var successor in successors)
                {
                    // Without a predecessor, the successors fall back to reading the set's own
                    // input.
                    successor.LinkInput("input", set.GetInput());
                }

                if (!successors.Any())
                {
                    // With neither predecessor nor successor, the set output points straight at
                    // the set input.
                    set.Output.Source = set.GetInput();
                }
            }

            set.Operations.Remove(operation);

            // remove if no operations left
            if (!set.Operations.Any() && set.Parent != null)
            {
                // A child set emptied by this removal is removed from its parent, which can
                // cascade further up; the result of that call is ignored.
                RemoveOperation(set.Parent, set);
            }

            return true;
        }

        /// <summary>
        /// Searches every operation under the root set for an input other than "input" whose Source
        /// is this operation's Output, compared by reference; it is false when the top of the
        /// Parent chain is not a set.
        /// </summary>
        public static bool IsUsedAsInput(this ISpatialOperation childOperation)
        {
            var rootSet = GetRootSet(childOperation);

            if (rootSet != null)
            {
                if (rootSet.GetOperationsRecursive().Any(op => op.Inputs.Any(input => input.Name != "input" && input.Source == childOperation.Output)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Follows Parent links until one is null; that top element is returned as a set, or null
        /// if it is not one.
        /// </summary>
        private static ISpatialOperationSet GetRootSet(this ISpatialOperation spatialOperation)
        {
            return spatialOperation.Parent == null ? (spatialOperation as ISpatialOperationSet) : GetRootSet(spatialOperation.Parent);
        }

        /// <summary>
        /// With no previousOperation the operation goes to the end of the chain; otherwise it goes
        /// directly after previousOperation.
        /// </summary>
        private static bool AddSpatialOperation(this ISpatialOperationSet set, ISpatialOperation operation, ISpatialOperation previousOperation = null)
        {
            return previousOperation != null ? 
                InsertOperation(set, operation, previousOperation) : AppendOperation(set, operation);
        }

        /// <summary>
        /// Nested sets are skipped; for Operations [A, S, B] with S a set this gives B.Output, and
        /// for [S] alone it gives the set's input.
        /// </summary>
        public static ISpatialOperationData GetLastOperationData(this ISpatialOperationSet spatialOperationSet)
        {
            var lastOperation = spatialOperationSet.Operations.LastOrDefault(operation => !(operation is ISpatialOperationSet));
            
            if (lastOperation != null)
            {
                return lastOperation.Output;
            }
            return spatialOperationSet.GetInput();
        }

        /// <summary>
        /// add a new operation to an outer set
        /// </summary>
        private static bool AppendOperation(this ISpatialOperationSet parentSet, ISpatialOperation operation)
        {
            // An operation without an input skips linking and only has its output linked and is
            // added.
            if(operation.GetInput()!=null)
            {
                // Nested sets are skipped, so the predecessor is the last plain operation.
                var lastOperation = parentSet.Operations.LastOrDefault(o => !(o is ISpatialOperationSet));

                if (lastOperation != null)
                {
                    if (!CanConnectOperations(lastOperation, operation))
                    {
                        Log.ErrorFormat("Operation '{0}' is incompatible with previous operation '{1}'.", operation.Name, lastOperation.Name);
                        return false;
                    }
                    
                    try
                    {
                        // Exceptions from linking become a logged false rather than propagating.
                        operation.LinkInput("input", lastOperation.Output);
                    }
                    catch
                    {
                        Log.ErrorFormat("Operation '{0}' could not link input to last operation '{1}'.", operation.Name, lastOperation.Name);
                        return false;
                    }
                   
                }
                else if (!parentSet.CanInsertSpatialOperation(operation))
                {
                    Log.ErrorFormat("Operation '{0}' is incompatible with set'{1}'.", operation.Name, parentSet.Name);
                    return false;
                }
                else
                {
                    try
                    {
                        // Here the operation is the first plain one, and CanInsertSpatialOperation
                        // has already checked it against the set input type.
                        operation.LinkInput("input", parentSet.GetInput());
                    }
                    catch
                    {
                        Log.ErrorFormat("Operation '{0}' could not link input to parent set '{1}'.", operation.Name, parentSet.Name);
                        return false;
                    }
                }
            }

            // Only a plain operation becomes the source of the set output; an appended nested set
            // leaves it unchanged.
            if (!(operation is ISpatialOperationSet))
            {
                try
                {
                    parentSet.LinkOutputs(operation);
                }
                catch
                {
                    Log.ErrorFormat("Operation '{0}' could not link output to parent set '{1}'.", operation.Name, parentSet.Name);
                    return false;
                }
            }

            // Parent and membership are assigned only after every linking step has succeeded.
            operation.Parent = parentSet;
            parentSet.Operations.Add(operation);
            return true;
        }

        /// <summary>
        /// insert new operation between the previousOperation and a next
        /// </summary>
        private static bool InsertOperation(this ISpatialOperationSet parentSet, ISpatialOperation operation, ISpatialOperation previousOperation)
        {
            if(!CanConnectOperations(previousOperation, operation))
            {
                Log.ErrorFormat("Operation '{0}' is incompatible with previous operation '{1}'.", operation.Name, previousOperation.Name);
                return false;
            }

            // Only the first operation reading previousOperation's output is treated as the
            // successor and rewired.
            var successor = parentSet.Operations.FirstOrDefault(o => o.GetInput() != null && Equals(o.GetInput().Source, previousOperation.Output));
            // A successor that is itself a set keeps its link to previousOperation.
            if (successor != null && !(successor is ISpatialOperationSet))
            {
                if (!CanConnectOperations(operation, successor))
                {
                    Log.ErrorFormat("Operation '{0}' is incompatible with previous operation '{1}'.", successor.Name, operation.Name);
                    return false;
                }

                try
                {
                    // The successor is rewired to the new operation before the new operation links
                    // to previousOperation.
                    successor.LinkInput("input", operation.Output);
                }
                catch
                {
                    Log.ErrorFormat("Operation '{0}' could not link input to output of operation '{1}'.", successor.Name, operation.Name);
                    return false;
                }
            }

            try
            {
                operation.LinkInput("input", previousOperation.Output);
            }
            catch
            {
                Log.ErrorFormat("Operation '{0}' could not link input to output of previous operation '{1}'.", operation.Name, previousOperation.Name);
                return false;
            }

            // With no successor the new operation ends the chain, so the set output follows it,
            // as when one is appended.
            if (successor == null && !(operation is ISpatialOperationSet))
            {
                parentSet.LinkOutputs(operation);
            }

            // The operation is placed right after previousOperation; if previousOperation is not
            // in the set, IndexOf gives -1 and the insert happens at position 0.
            var index = parentSet.Operations.IndexOf(previousOperation);

            operation.Parent = parentSet;
            parentSet.Operations.Insert(index + 1, operation);
            return true;
        }

        /// <summary>
        /// The second operation must have an input named "input". The first operation's type comes
        /// from its Output, or from its input when the output type is null. For example, an input
        /// type of IFeature accepts an output type implementing IFeature.
        /// </summary>
        private static bool CanConnectOperations(ISpatialOperation firstOperation, ISpatialOperation secondOperation)
        {
            if (secondOperation.Inputs.All(i => i.Name != "input")) return false;

            //this doesnt hold for sets that dont have explicit inputs
            var secondFeatureType = secondOperation.GetInput().FeatureType;
            
            // An operation that has not run yet has no output type; it gives what its input takes.
            var firstFeatureType = firstOperation.Output.FeatureType ?? (firstOperation.GetInput() == null ? null : firstOperation.GetInput().FeatureType);

            return secondFeatureType.IsAssignableFrom(firstFeatureType);
        }

        /// <summary>
        /// True only when both inputs exist and the operation's input type is assignable from the
        /// set's input type.
        /// </summary>
        private static bool CanInsertSpatialOperation(this ISpatialOperation set, ISpatialOperation operation)
        {
            var operationInput = operation.GetInput();
            var setInput = set.GetInput();
            if (operationInput != null && setInput != null)
            {
                return operationInput.FeatureType.IsAssignableFrom(setInput.FeatureType);
            }
            return false;
        }

        /// <summary>
        /// The set's output data takes the last operation's output as its Source, so the result of
        /// the chain is what the set exposes.
        /// </summary>
        private static void LinkOutputs(this ISpatialOperation set, ISpatialOperation lastOperation)
        {
            set.Output.Source = lastOperation.Output;
        } 
    }
}
