using System.Runtime.InteropServices;

/// <summary>The delegate type for <c>sigtoolsmod.CEXTENDED_filt</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_CEXTENDED_filt(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, uint p6, int p7, int p8);

/// <summary>The delegate type for <c>sigtoolsmod.EXTENDED_filt</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_EXTENDED_filt(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, uint p6, int p7, int p8);

/// <summary>The delegate type for <c>sigtoolsmod.check_malloc</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate sbyte* __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_check_malloc(int p0);

/// <summary>The delegate type for <c>sigtoolsmod.DOUBLE_filt</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_DOUBLE_filt(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, uint p6, int p7, int p8);

/// <summary>The delegate type for <c>sigtoolsmod.CFLOAT_filt</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_CFLOAT_filt(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, uint p6, int p7, int p8);

/// <summary>The delegate type for <c>sigtoolsmod.INT_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_INT_compare(int* p0, int* p1);

/// <summary>The delegate type for <c>sigtoolsmod.LONGLONG_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_LONGLONG_compare(long* p0, long* p1);

/// <summary>The delegate type for <c>sigtoolsmod.CDOUBLE_filt</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_CDOUBLE_filt(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, uint p6, int p7, int p8);

/// <summary>The delegate type for <c>sigtoolsmod.SHORT_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_SHORT_compare(short* p0, short* p1);

/// <summary>The delegate type for <c>sigtoolsmod.UINT_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_UINT_compare(uint* p0, uint* p1);

/// <summary>The delegate type for <c>sigtoolsmod.LONGDOUBLE_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_LONGDOUBLE_compare(double* p0, double* p1);

/// <summary>The delegate type for <c>sigtoolsmod.USHORT_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_USHORT_compare(ushort* p0, ushort* p1);

/// <summary>The delegate type for <c>sigtoolsmod.ULONGLONG_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_ULONGLONG_compare(ulong* p0, ulong* p1);

/// <summary>The delegate type for <c>sigtoolsmod.BYTE_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_BYTE_compare(sbyte* p0, sbyte* p1);

/// <summary>The delegate type for <c>sigtoolsmod.ULONG_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_ULONG_compare(uint* p0, uint* p1);

/// <summary>The delegate type for <c>sigtoolsmod.FLOAT_filt</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_FLOAT_filt(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, uint p6, int p7, int p8);

/// <summary>The delegate type for <c>sigtoolsmod.FLOAT_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_FLOAT_compare(float* p0, float* p1);

/// <summary>The delegate type for <c>sigtoolsmod.DOUBLE_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_DOUBLE_compare(double* p0, double* p1);

/// <summary>The delegate type for <c>sigtoolsmod.UBYTE_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_UBYTE_compare(byte* p0, byte* p1);

/// <summary>The delegate type for <c>sigtoolsmod.OBJECT_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_OBJECT_compare(object p0, object p1);

/// <summary>The delegate type for <c>sigtoolsmod.LONG_compare</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate int __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_LONG_compare(int* p0, int* p1);

/// <summary>The delegate type for <c>lfilter.CDOUBLE_filt</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate object __pyx_delegate_t_5scipy_6signal_7lfilter_CDOUBLE_filt(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, uint p6, int p7, int p8);

/// <summary>The delegate type for <c>lfilter.CEXTENDED_filt</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate object __pyx_delegate_t_5scipy_6signal_7lfilter_CEXTENDED_filt(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, uint p6, int p7, int p8);

/// <summary>The delegate type for <c>lfilter.DOUBLE_filt</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate object __pyx_delegate_t_5scipy_6signal_7lfilter_DOUBLE_filt(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, uint p6, int p7, int p8);

/// <summary>The delegate type for <c>lfilter.CFLOAT_filt</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate object __pyx_delegate_t_5scipy_6signal_7lfilter_CFLOAT_filt(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, uint p6, int p7, int p8);

/// <summary>The delegate type for <c>lfilter.FLOAT_filt</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate object __pyx_delegate_t_5scipy_6signal_7lfilter_FLOAT_filt(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, uint p6, int p7, int p8);

/// <summary>The delegate type for <c>lfilter.EXTENDED_filt</c>.</summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
unsafe public delegate object __pyx_delegate_t_5scipy_6signal_7lfilter_EXTENDED_filt(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, uint p6, int p7, int p8);
