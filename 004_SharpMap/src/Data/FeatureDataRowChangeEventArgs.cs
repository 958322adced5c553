/*
 * Event arguments that add no members to EventArgs and carry no data.
 */
using System;

namespace SharpMap.Data
{
    public class FeatureDataRowChangeEventArgs : EventArgs
    {
    }
}
