/*
 * Holds two public integer fields and no methods, so callers set and read them directly; both
 * start at zero until assigned.
 */
using IronPython.Runtime;
using IronPython.Runtime.Binding;
using IronPython.Runtime.Exceptions;
using IronPython.Runtime.Operations;
using IronPython.Runtime.Types;
using Microsoft.Scripting;
using Microsoft.Scripting.Generation;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Runtime;
using Microsoft.Scripting.Utils;
using System.Numerics;
using System.Runtime.CompilerServices;

public class __pyx_opt_args_5scipy_8optimize_5_nnls_fw_asfortranarray
{
    public int __pyx_n;
    public int alignment;
}
