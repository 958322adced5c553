/*
 * Writes real and imaginary parts into caller-supplied complex storage in place and returns that
 * pointer for chaining.
 */
using NumpyDotNet;
using System.Numerics;
namespace clr__cephes {
public static partial class module__cephes {
  public static unsafe std.o* __pyx_t_double_complex_from_parts(std.o* a, double x, double y) {
    a->real = x;
    a->imag = y;
    return a;
  }

  public static unsafe std.r* __pyx_t_float_complex_from_parts(std.r* a, float x, float y) {
    a->real = x;
    a->imag = y;
    return a;
  }
}
}
