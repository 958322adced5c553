namespace SharpMap.Converters.WellKnownBinary
{
    /// <summary>
    /// Byte order of well-known binary data.
    /// </summary>
    public enum WkbByteOrder : byte
    {
        /// <summary>
        /// Big endian
        /// </summary>
        Xdr = 0,

        /// <summary>
        /// Little endian
        /// </summary>
        Ndr = 1
    }
}
