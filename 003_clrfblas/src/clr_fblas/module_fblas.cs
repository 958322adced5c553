/*
 * Sets up the static state of a module class. Its static constructor runs once, before the class
 * is first used. It requests six zero-filled unmanaged blocks, alternating 8-byte pairs of floats
 * and 16-byte pairs of doubles, and stores them in private fields. It also sets the module name
 * and leaves two type slots null. Two helpers fill a block of either size from two parts and hand
 * back the same pointer.
 */
using IronPython.Runtime;
using IronPython.Runtime.Exceptions;
using IronPython.Runtime.Operations;
using IronPython.Runtime.Types;
using IronPython.Runtime.Binding;
using Microsoft.Scripting;
using Microsoft.Scripting.Runtime;
using Microsoft.Scripting.Actions;

using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Holds two public ints that both start at zero, since the constructor is empty.
/// </summary>
public class __pyx_opt_args_5scipy_6linalg_7flapack_fw_asfortranarray {
    public int __pyx_n;
    public int alignment;
    public __pyx_opt_args_5scipy_6linalg_7flapack_fw_asfortranarray() {
    }
}

namespace clr_fblas {
    unsafe public static partial class module_fblas {
        public static string __module__;
        public static PythonType __pyx_ptype_5numpy_ndarray;
        public static PythonType __pyx_ptype_5numpy_dtype;

        /// <summary>
        /// The static constructor zero-fills the block behind each field. Odd-numbered fields hold
        /// 8-byte blocks and even-numbered fields hold 16-byte blocks. A field stays null if its
        /// allocation returned null.
        /// </summary>
        private static std.h* __pyx_k_1;
        private static std.i* __pyx_k_2;
        private static std.h* __pyx_k_3;
        private static std.i* __pyx_k_4;
        private static std.h* __pyx_k_5;
        private static std.i* __pyx_k_6;

        /// <summary>
        /// Writes x into bytes 0–3 and y into bytes 4–7 of the block at a, then returns a itself so
        /// the call can be used inline. The block at a must be non-null and at least 8 bytes long.
        /// </summary>
        public static std.h* __pyx_t_float_complex_from_parts(std.h* a, float x, float y) {
            *((float*)((byte*)a + 0)) = x;
            *((float*)((byte*)a + 4)) = y;
            return a;
        }
        /// <summary>
        /// Same pattern with doubles: x goes into bytes 0–7 and y into bytes 8–15, so a needs 16
        /// writable bytes.
        /// </summary>
        public static std.i* __pyx_t_double_complex_from_parts(std.i* a, double x, double y) {
            *((double*)((byte*)a + 0)) = x;
            *((double*)((byte*)a + 8)) = y;
            return a;
        }
        /// <summary>
        /// All six blocks follow one sequence: allocate, zero both halves if the pointer is
        /// non-null, then store the pointer. If any step throws, the exception escapes the static
        /// constructor, which makes initialization of the class fail.
        /// </summary>
        static module_fblas() {
            std.i* __pyx_t_10;
            std.h* __pyx_t_11;
            std.i* __pyx_t_12;
            std.h* __pyx_t_7;
            std.i* __pyx_t_8;
            std.h* __pyx_t_9;
            std.h* __pyx_t_1 = (std.h*)std.@new(8u);
            try {
                // A null allocation skips the writes and stores null instead of raising an error.
                if (__pyx_t_1 != null) {
                    *((float*)((byte*)__pyx_t_1 + 0)) = 0.0f;
                    *((float*)((byte*)__pyx_t_1 + 4)) = 0.0f;
                    __pyx_t_11 = __pyx_t_1;
                }
                else {
                    __pyx_t_11 = null;
                }
            }
            catch (Exception) {
                // Releases the block only on the failure path. On success the block passes to the
                // static field, and nothing in this constructor frees it.
                std.delete(__pyx_t_1);
                throw;
            }
            __pyx_k_1 = __pyx_t_11;
            std.i* __pyx_t_2 = (std.i*)std.@new(16u);
            try {
                if (__pyx_t_2 != null) {
                    *((double*)((byte*)__pyx_t_2 + 0)) = 0.0;
                    *((double*)((byte*)__pyx_t_2 + 8)) = 0.0;
                    __pyx_t_10 = __pyx_t_2;
                }
                else {
                    __pyx_t_10 = null;
                }
            }
            catch (Exception) {
                std.delete(__pyx_t_2);
                throw;
            }
            __pyx_k_2 = __pyx_t_10;
            std.h* __pyx_t_3 = (std.h*)std.@new(8u);
            try {
                if (__pyx_t_3 != null) {
                    *((float*)((byte*)__pyx_t_3 + 0)) = 0.0f;
                    *((float*)((byte*)__pyx_t_3 + 4)) = 0.0f;
                    __pyx_t_7 = __pyx_t_3;
                }
                else {
                    __pyx_t_7 = null;
                }
            }
            catch (Exception) {
                std.delete(__pyx_t_3);
                throw;
            }
            __pyx_k_3 = __pyx_t_7;
            std.i* __pyx_t_4 = (std.i*)std.@new(16u);
            try {
                if (__pyx_t_4 != null) {
                    *((double*)((byte*)__pyx_t_4 + 0)) = 0.0;
                    *((double*)((byte*)__pyx_t_4 + 8)) = 0.0;
                    __pyx_t_12 = __pyx_t_4;
                }
                else {
                    __pyx_t_12 = null;
                }
            }
            catch (Exception) {
                std.delete(__pyx_t_4);
                throw;
            }
            __pyx_k_4 = __pyx_t_12;
            std.h* __pyx_t_5 = (std.h*)std.@new(8u);
            try {
                if (__pyx_t_5 != null) {
                    *((float*)((byte*)__pyx_t_5 + 0)) = 0.0f;
                    *((float*)((byte*)__pyx_t_5 + 4)) = 0.0f;
                    __pyx_t_9 = __pyx_t_5;
                }
                else {
                    __pyx_t_9 = null;
                }
            }
            catch (Exception) {
                std.delete(__pyx_t_5);
                throw;
            }
            __pyx_k_5 = __pyx_t_9;
            std.i* __pyx_t_6 = (std.i*)std.@new(16u);
            try {
                if (__pyx_t_6 != null) {
                    *((double*)((byte*)__pyx_t_6 + 0)) = 0.0;
                    *((double*)((byte*)__pyx_t_6 + 8)) = 0.0;
                    __pyx_t_8 = __pyx_t_6;
                }
                else {
                    __pyx_t_8 = null;
                }
            }
            catch (Exception) {
                std.delete(__pyx_t_6);
                throw;
            }
            __pyx_k_6 = __pyx_t_8;
            __module__ = "scipy.linalg.fblas";
            // Both type slots start out null.
            __pyx_ptype_5numpy_ndarray = null;
            __pyx_ptype_5numpy_dtype = null;
        }
    }
}
