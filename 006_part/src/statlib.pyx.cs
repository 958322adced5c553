/*
 * Declares a plain holder class with two public integer fields and no methods.
 */
using System.Numerics;
using IronPython;
using IronPython.Runtime;
using IronPython.Runtime.Operations;
using Microsoft.Scripting;
using Microsoft.Scripting.Runtime;
using NumpyDotNet;

public class __pyx_opt_args_5scipy_5stats_7statlib_fw_asfortranarray {
  public int __pyx_n;
  public int alignment;
}
