/*
 * Holds two public integer fields, with no methods or checks, so callers set and read __pyx_n and
 * alignment directly.
 */
using System.Runtime.CompilerServices;
using NumpyDotNet;
using IronPython.Runtime;
using IronPython.Runtime.Exceptions;
using IronPython.Runtime.Operations;
using IronPython.Runtime.Types;
using IronPython.Runtime.Binding;
using Microsoft.Scripting;
using Microsoft.Scripting.Generation;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Runtime;
using Microsoft.Scripting.Utils;

public class __pyx_opt_args_5scipy_6linalg_5fblas_fw_asfortranarray {
        /// <summary>
        /// Both fields default to zero when an instance is created without setting them.
        /// </summary>
        public int __pyx_n;
        public int alignment;
}
