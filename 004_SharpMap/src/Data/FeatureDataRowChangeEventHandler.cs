/*
 * Signature for handlers of feature data row changes, receiving sender and change details.
 */
namespace SharpMap.Data
{
    public delegate void FeatureDataRowChangeEventHandler(object sender, FeatureDataRowChangeEventArgs e);
}
