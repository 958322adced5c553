/*
 * Plain mutable holder pairing the integer __pyx_n with a double precision.
 */
using System.Numerics;
namespace FIFT
{
    public class __pyx_opt_args_5scipy_6signal_6spline_symiirorder1
    {
    public int __pyx_n;
    public double precision;
    /// <summary>
    /// Leaves both fields at their defaults: zero and 0.0.
    /// </summary>
    public __pyx_opt_args_5scipy_6signal_6spline_symiirorder1()
        {
        }
    }
}
