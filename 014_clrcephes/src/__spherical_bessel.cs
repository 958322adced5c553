/*
 * Declares delegate types for function signatures used across the special-function code. Each is
 * marked Cdecl, so a marshaled instance or function pointer follows the C calling convention. The
 * signatures cover array accessors and constructors, polynomial evaluation, loop callbacks and a
 * complex scalar function. Types with raw pointer parameters or returns are declared unsafe, which
 * requires an unsafe context at every call site.
 */
using NumpyDotNet;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Security.Permissions;
/// <summary>
/// Same parameter shape as a NumPy ufunc inner loop: an array of data pointers, pointers to counts
/// and strides, and an opaque user pointer.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate void __pyx_delegate_t_5scipy_7special_15orthogonal_eval__loop_id_d(sbyte** p0, int* p1, int* p2, void* p3);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate object __pyx_delegate_t_5numpy_PyArray_NDIM(object p0);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate object __pyx_delegate_t_5numpy_PyArray_Check(object p0);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate void* __pyx_delegate_t_5numpy_PyArray_DATA(ndarray p0);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate int* __pyx_delegate_t_5numpy_PyArray_DIMS(ndarray p0);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate int __pyx_delegate_t_5numpy_PyArray_SIZE(ndarray p0);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate int __pyx_delegate_t_5numpy_PyArray_CHKFLAGS(ndarray p0, int p1);
/// <summary>
/// Takes five object arguments; the FromAny signature below takes six.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate object __pyx_delegate_t_5numpy_PyArray_FROMANY(object p0, object p1, object p2, object p3, object p4);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate object __pyx_delegate_t_5numpy_PyArray_FromAny(object p0, object p1, object p2, object p3, object p4, object p5);
/// <summary>
/// Takes a dimension count and a pointer to that many lengths, followed by two integer options.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate object __pyx_delegate_t_5numpy_PyArray_ZEROS(int p0, int* p1, int p2, int p3);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate object __pyx_delegate_t_5numpy_PyArray_EMPTY(int p0, int* p1, int p2, int p3);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate object __pyx_delegate_t_5numpy_PyArray_New(void* p0, int p1, int* p2, int p3, int* p4, void* p5, int p6, int p7, void* p8);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void __pyx_delegate_t_5numpy_import_array();
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate double __pyx_delegate_t_5scipy_7special_15orthogonal_eval_eval_poly_chebyt(int p0, double p1);
/// <summary>
/// Parameters are unnamed, and the optional-arguments struct is passed by value as the final
/// parameter.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate ndarray __pyx_delegate_t_5scipy_7special_7specfun_fw_asfortranarray(object __unnamed000, int __unnamed001, int __unnamed002, int* __unnamed003, int __unnamed004, int __unnamed005, __pyx_opt_args_5scipy_7special_7specfun_fw_asfortranarray __pyx_optional_args);
/// <summary>
/// Has the same loop-callback shape as the first delegate in this file.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate void __pyx_delegate_t_5scipy_7special_8lambertw__apply_func_to_1d_vec(sbyte** p0, int* p1, int* p2, void* p3);
/// <summary>
/// Takes a pointer to a std.o together with a std.o passed by value, plus an int and a double, and
/// returns a std.o pointer.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate std.o* __pyx_delegate_t_5scipy_7special_8lambertw_lambertw_scalar(std.o* p0, std.o p1, int p2, double p3);
