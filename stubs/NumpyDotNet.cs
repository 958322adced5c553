// Stand-in for NumpyDotNet, the .NET port of numpy: the modules name its array type only in
// delegate signatures.
namespace NumpyDotNet
{
    public class ndarray
    {
    }
}
