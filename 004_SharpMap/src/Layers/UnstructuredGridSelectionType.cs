using System;

namespace SharpMap.Layers
{
    /// <summary>
    /// The grid elements that can be selected
    /// </summary>
    [Flags]
    public enum UnstructuredGridSelectionType
    {
        /// <summary>
        /// Flag values, so several element kinds can be selected together.
        /// </summary>
        Verices = 1,
        Edges = 2,
        Cells = 4
    }
}
