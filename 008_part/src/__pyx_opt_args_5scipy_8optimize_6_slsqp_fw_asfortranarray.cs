/*
 * Carries two public integer fields, __pyx_n and alignment, which start at zero because the empty
 * constructor sets nothing.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

public class __pyx_opt_args_5scipy_8optimize_6_slsqp_fw_asfortranarray {
    public int __pyx_n;
    public int alignment;
    public __pyx_opt_args_5scipy_8optimize_6_slsqp_fw_asfortranarray() { }
}
