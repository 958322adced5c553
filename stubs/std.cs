// Stand-in for the C++/CLI runtime helper `std` that the compiled numeric modules (003, 014) use:
// the complex-number structs of the native code and C++ operator new/delete over unmanaged memory.
using System.Runtime.InteropServices;

public static unsafe class std
{
    /// <summary>float complex: real part at offset 0, imaginary part at offset 4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct h { }

    /// <summary>double complex: real part at offset 0, imaginary part at offset 8.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct i { }

    public struct o
    {
        public double real;
        public double imag;
    }

    public struct r
    {
        public float real;
        public float imag;
    }

    public static void* @new(uint size)
    {
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    public static void delete(void* pointer)
    {
        Marshal.FreeHGlobal((System.IntPtr)pointer);
    }
}
