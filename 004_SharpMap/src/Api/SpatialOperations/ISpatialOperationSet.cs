using System.Collections.Generic;
using DelftTools.Utils.Collections;
using DelftTools.Utils.Collections.Generic;

namespace SharpMap.Api.SpatialOperations
{
    /// <summary>A chain of operations, itself an operation; it reports the changes of its operations.</summary>
    public interface ISpatialOperationSet : ISpatialOperation, INotifyCollectionChange
    {
        IEventedList<ISpatialOperation> Operations { get; set; }

        /// <summary>This set and all operations in it and in its sets.</summary>
        IEnumerable<ISpatialOperation> GetOperationsRecursive();
    }
}
