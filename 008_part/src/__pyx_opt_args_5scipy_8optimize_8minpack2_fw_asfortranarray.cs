/*
 * Holds two public integer fields with no behavior of its own; the empty constructor leaves both
 * at zero.
 */
using IronPython.Runtime;
using IronPython.Runtime.Operations;
using IronPython.Runtime.Types;
using IronPython.Runtime.Exceptions;
using IronPython.Modules;
using System.Runtime.CompilerServices;
using Microsoft.Scripting;
using Microsoft.Scripting.Runtime;

public class __pyx_opt_args_5scipy_8optimize_8minpack2_fw_asfortranarray {
    public int __pyx_n;
    /// <summary>
    /// Starts at zero, and nothing here checks its range.
    /// </summary>
    public int alignment;
    public __pyx_opt_args_5scipy_8optimize_8minpack2_fw_asfortranarray()
    {
    }
}
