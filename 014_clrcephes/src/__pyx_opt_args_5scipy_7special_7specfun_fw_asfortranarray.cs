/*
 * A mutable record of two public integer fields, both set to zero by its constructor; callers set
 * them directly.
 */
using System.Numerics;

using IronPython.Runtime;
using IronPython.Runtime.Exceptions;
using IronPython.Runtime.Operations;
using IronPython.Runtime.Types;
using IronPython;

using Microsoft.Scripting;
using Microsoft.Scripting.Actions;
using Microsoft.Scripting.Generation;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Utils;

public class __pyx_opt_args_5scipy_7special_7specfun_fw_asfortranarray {
  public int __pyx_n;
  public int alignment;
  public __pyx_opt_args_5scipy_7special_7specfun_fw_asfortranarray() {
    // A new instance holds zero in both fields until a caller assigns other values.
    this.__pyx_n = 0;
    this.alignment = 0;
  }
}
