/*
 * Creates the Dynamic Language Runtime call sites held in the static __site_ members of this
 * partial class and stores each one for later use. Every site is bound to the one CodeContext
 * passed to __Pyx_InitSites. The sites cover attribute reads by name, calls with a fixed count of
 * positional arguments, indexing, index assignment, Python binary operators, and conversions of
 * results to int, long, double or bool. Nothing runs through a site here: a site acts only when
 * later code invokes its Target delegate. So this method must finish before any member reads a
 * __site_ field, and calling it again replaces each site with a new one bound to the new context.
 */
using System;
using System.Linq.Expressions;
using IronPython.Runtime;
using IronPython.Runtime.Exceptions;
using IronPython.Runtime.Operations;
using IronPython.Runtime.Types;
using IronPython.Runtime.Binding;
using Microsoft.Scripting;
using Microsoft.Scripting.Actions;
using Microsoft.Scripting.Runtime;
using Microsoft.Scripting.Utils;
using System.Runtime.CompilerServices;
using System.Numerics;

namespace clr___odrpack {
    public static partial class module___odrpack {

        #region Generated __Pyx_InitSites

        /// <summary>
        /// Every binder created below captures __pyx_context, so the operations later run through
        /// these sites resolve names, operators and conversions under that one context. The
        /// assignments are independent of one another, so their order inside the method does not
        /// matter. What matters is that no caller uses a site before the whole method has returned;
        /// until then a field may still hold its default value. Each CallSite.Create call builds a
        /// new site with an empty rule cache that fills as the site is first invoked.
        /// </summary>
        public static void __Pyx_InitSites(CodeContext/*!*/ __pyx_context) {
            // Reads the member named itemsize from whatever object is passed at invoke time. For
            // get sites the delegate takes the target object first and the CodeContext second.
            // This is the reverse of the invoke sites below, where the CodeContext comes before
            // the callee. Swapping the two when calling Target would not compile, because the
            // parameter types differ.
            __site_get_itemsize_47_91 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "itemsize", false));
            // Turns an object into a C# int. ConversionResultKind.ExplicitCast makes the
            // conversion throw when no conversion to int exists, instead of handing back a
            // default. A value that cannot become an int therefore surfaces as an exception where
            // the site is invoked, never as a silent zero.
            __site_cvt_cvt_int_47_91 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            // One-argument invoke site. It is used as Target(site, context, callee, arg) and
            // performs callee(arg), returning the result as object. For example, passing a
            // function f and the value 5 runs f(5). CallSignature(1) fixes the arity at one
            // positional argument, and the delegate type has exactly one argument slot after the
            // callee to match.
            __site_call1_61_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // Two-argument invoke site. Target(site, context, callee, a, b) performs callee(a, b);
            // with a callee that adds its inputs and arguments 2 and 3, the site returns 5. The
            // delegate shape has two object slots after the callee, matching CallSignature(2). A
            // mismatch between the two would give a binder that expects a different argument count
            // than the delegate supplies.
            __site_call2_64_22 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            // Reads the member named func_name from the target object and returns it as an untyped
            // object. No conversion site follows, so the value leaves this site still as a plain
            // object.
            __site_get_func_name_70_19 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "func_name", false));
            // Binds Python's % operator. With a str on the left this is %-formatting, so 'n=%d' %
            // 3 gives 'n=3'. With two ints it is the remainder, taking the sign of the right
            // operand, so -7 % 3 gives 2. Operand types that support neither form raise TypeError
            // when the site is invoked.
            __site_op_mod_73_27 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Modulo));
            // ExpressionType.AddAssign maps to Python's in-place +=, which tries __iadd__ before
            // falling back to __add__. For immutable values such as str or int, the result is a
            // new object rather than a change to the left operand. The caller must therefore store
            // the object this site returns, or the addition is lost.
            __site_op_iadd_73_16 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.AddAssign));
            // A separate one-argument invoke site with the same signature as the earlier one. Each
            // site keeps its own rule cache, so this one only specializes to the callee and
            // argument types seen where it is used. Sharing one field between uses would still
            // give correct results, but the two uses would mix their types in a single cache.
            __site_call1_74_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_call1_80_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // MakeGetIndexAction with 2 counts the target plus one index, so Target(site, obj,
            // key) evaluates obj[key]. A tuple key such as (0, 1) is still one index object, so
            // the count stays 2. A missing key or an out-of-range position raises the container's
            // own error at invoke time.
            __site_getindex_103_23 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_getindex_105_27 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            // Binds Python's + operator. Numbers add, so 2 + 3 gives 5, and sequences concatenate,
            // so [1] + [2] gives [1, 2]. Mismatched operands, such as a str and an int, raise
            // TypeError when invoked. Unlike the += site above, this one never changes its left
            // operand.
            __site_op_add_106_20 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
            // More index reads with the same obj[key] shape. Each has its own field, so each
            // caches the container and key types it meets at its own point of use.
            __site_getindex_110_37 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_getindex_113_52 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_getindex_118_52 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            // Python != returns an object, not a C# bool, because comparison can be overloaded to
            // return any value. That is why a != site is always paired with a bool conversion
            // site. The conversion on the next line reduces the comparison result to a value C#
            // can branch on.
            __site_op_ne_122_45 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.NotEqual));
            // Converting to bool with ExplicitCast applies Python truth testing to the object. A
            // number counts as false when it is zero, and a container counts as false when it is
            // empty. For instance, the False produced by 3 != 3 comes out as false, and the True
            // from 3 != 4 comes out as true.
            __site_istrue_122_45 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            // A one-argument invoke site that follows the comparison pair. The callee and argument
            // are supplied only when Target is invoked, so creating the site here calls nothing.
            // Any effect it has happens only when later code reaches the point that uses it.
            __site_call1_123_31 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // The same triple repeats several times below: a != site, a truth-test site, and a
            // one-argument invoke site. Each triple uses fresh fields. Editing one use, or passing
            // it different operand types, cannot disturb the rules another triple has cached.
            __site_op_ne_126_45 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.NotEqual));
            __site_istrue_126_45 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_127_31 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_getindex_132_52 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_op_ne_136_45 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.NotEqual));
            __site_istrue_136_45 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_137_31 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_op_ne_140_45 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.NotEqual));
            __site_istrue_140_45 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_141_31 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_op_ne_144_45 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.NotEqual));
            __site_istrue_144_45 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_145_31 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // Looks up the member named isSequenceType on a target object. The result is an object
            // that the next site calls with one argument, and the third site turns that call's
            // return value into a bool. Splitting the work across three sites matches the three
            // Python steps: the attribute read, the call, and the truth test.
            __site_get_isSequenceType_333_37 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "isSequenceType", false));
            __site_call1_333_52 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_istrue_333_52 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            // Another % site, separate from the earlier one, followed by a one-argument invoke
            // site. The two are independent fields; whether the output of one feeds the other
            // depends only on the code that invokes them.
            __site_op_mod_334_48 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Modulo));
            __site_call1_334_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // Several int conversion sites share one base name and differ only by a trailing _1 to
            // _4. They perform the same conversion on different inputs. Each keeps its own cache,
            // so an input that is sometimes a Python int and sometimes a BigInteger affects only
            // its own site.
            __site_cvt_cvt_int_337_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_cvt_cvt_int_337_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_cvt_cvt_int_337_0_2 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            // Conversion to C# double. Python ints and floats both convert, so 3 becomes 3.0. An
            // object with no path to double makes the site throw, because ExplicitCast does not
            // fall back to a default value.
            __site_cvt_cvt_double_337_0 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
            __site_cvt_cvt_double_337_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
            __site_cvt_cvt_double_337_0_2 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
            // Two more int conversion sites with the same binder as the ones above. Because they
            // are separate fields, values fed to one do not affect the rules cached by the other.
            __site_cvt_cvt_int_337_0_3 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_cvt_cvt_int_337_0_4 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            // In this pair, the return value of a one-argument call goes straight into a truth
            // test. The callee may therefore return any Python object, such as a number, a
            // container or None, and the next site decides whether it counts as true.
            __site_call1_362_19 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_istrue_362_19 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_362_41 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_isSequenceType_363_19 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "isSequenceType", false));
            __site_call1_363_34 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_istrue_363_34 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_363_61 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_isSequenceType_364_19 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "isSequenceType", false));
            __site_call1_364_34 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_istrue_364_34 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            // The object returned by this call is turned into a C# double by the site on the next
            // line. If the callee returns something with no conversion to double, the failure is
            // raised by that conversion site, not by the call itself.
            __site_call1_366_21 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // Double conversion for the value produced by the preceding call. A Python int result
            // such as 2 is widened to 2.0 on the way through.
            __site_cvt_cvt_double_366_21 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
            __site_call1_368_27 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_isSequenceType_369_19 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "isSequenceType", false));
            __site_call1_369_34 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_istrue_369_34 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_370_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_isSequenceType_372_38 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "isSequenceType", false));
            __site_call1_372_53 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_istrue_372_53 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            // Here a two-argument call is followed by a truth test, so callee(a, b) may return any
            // object. With a callee that tests membership, a True result becomes the C# true that
            // the next site yields.
            __site_call2_372_76 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            // Converts the result of the preceding two-argument call to bool using Python truth
            // rules.
            __site_istrue_372_76 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_373_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_isSequenceType_374_38 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "isSequenceType", false));
            __site_call1_374_53 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_istrue_374_53 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call2_374_76 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            __site_istrue_374_76 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_375_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_call1_377_41 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_istrue_377_41 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_378_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_call1_379_41 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_istrue_379_41 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_380_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // A run of two-argument invoke sites, one field each. Each performs callee(a, b) for
            // the values passed at invoke time. They are created with identical binders, yet their
            // caches stay separate because each field holds its own CallSite.
            __site_call2_385_15 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            __site_call2_386_15 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            __site_call2_387_15 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            __site_call2_388_15 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            __site_call2_389_15 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            __site_call2_390_15 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            __site_call2_391_15 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            __site_call2_392_15 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            __site_call2_393_15 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            // Truth-test sites that have no comparison site next to them convert an object already
            // in hand. That object could be a value returned earlier or a flag-like argument. Each
            // evaluates the Python truth value of its input and returns a C# bool.
            __site_istrue_395_48 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_396_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_istrue_397_49 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_398_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_call1_404_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_call1_407_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // Reads the member named shape. The next site indexes the result and the one after
            // converts the chosen entry to int. If shape is a tuple such as (3, 4), indexing with
            // 0 gives 3 and with 1 gives 4; the int site then turns that entry into a C# int.
            __site_get_shape_409_13 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_409_19 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            // Int conversion of the indexed shape entry. An entry that cannot be converted to int
            // raises at this site.
            __site_cvt_cvt_int_409_19 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_get_shape_410_17 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_410_23 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            // Compares a value read through the shape and index sites with Python !=. The site on
            // the next line then reduces the object that comparison returns to a C# bool.
            __site_op_ne_410_13 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.NotEqual));
            __site_istrue_410_13 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_411_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // Reads the member named ndim, compares it with Python ==, and converts the result
            // with a truth test. For example, an object whose ndim is 1, compared with 1, produces
            // True, and the following site turns that into the C# true.
            __site_get_ndim_412_19 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_412_25 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_412_25 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_412_36 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_412_42 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_cvt_cvt_int_412_13 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_call1_416_16 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_cvt_cvt_int_416_16 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_call1_423_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_shape_424_13 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_424_19 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_cvt_cvt_int_424_19 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_get_ndim_427_14 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_427_20 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_427_20 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_427_31 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_427_37 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_cvt_cvt_int_427_8 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_call1_430_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_shape_431_14 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_431_20 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_cvt_cvt_int_431_20 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            // Index assignment site. Target(site, obj, key, value) performs obj[key] = value and
            // returns an object. The delegate takes three object inputs after the site: the
            // container, the key and the value to store.
            __site_setindex_437_10 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_istrue_438_26 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_440_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_cvt_cvt_double_440_23 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
            // Another index assignment site. It stores into whatever container and key are passed
            // when it is invoked, independently of the earlier one.
            __site_setindex_445_14 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_call1_448_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // The isSequenceType lookup, call and truth test appear again as three fresh fields,
            // with the same step-by-step order as before.
            __site_get_isSequenceType_449_17 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "isSequenceType", false));
            __site_call1_449_32 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_istrue_449_32 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_452_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_ndim_454_13 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_454_19 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_454_19 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_457_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_457_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_457_21 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            // Shape, index and == sites in a row. This compares one entry of the shape with
            // another value, so with shape (5, 2), index 0 and right operand 5, the comparison
            // yields True.
            __site_get_shape_457_32 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_457_38 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_op_eq_457_42 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_457_42 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_462_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_462_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_462_21 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            // Here shape itself, rather than one of its entries, goes straight into ==, so the
            // whole value is compared. If shape is a tuple, (3,) == (3,) is True while (3,) == (3,
            // 1) is False. The next truth-test site turns either result into a C# bool.
            __site_get_shape_462_32 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_op_eq_462_39 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_462_39 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_467_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_467_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_467_21 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_467_32 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_op_eq_467_39 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_467_39 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_472_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_472_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_472_21 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_472_32 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_op_eq_472_39 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_472_39 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_477_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_477_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_477_21 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_477_32 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_op_eq_477_39 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_477_39 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_482_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // Index assignment site, followed by truth-test and double conversion sites. Each is
            // created independently; any link between them comes only from the code that invokes
            // them.
            __site_setindex_488_10 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_istrue_489_26 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_491_23 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_cvt_cvt_double_491_23 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
            __site_setindex_496_14 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_call1_500_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_isSequenceType_501_17 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "isSequenceType", false));
            __site_call1_501_32 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_istrue_501_32 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_504_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // The ndim and shape comparison groups repeat here with new fields. They mix == tests
            // on ndim, on a single shape entry, and on shape as a whole, and each comparison is
            // followed by its own truth-test site.
            __site_get_ndim_506_13 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_506_19 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_506_19 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_509_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_509_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_509_21 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_509_32 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_509_38 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_op_eq_509_42 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_509_42 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_514_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_514_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_514_21 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_514_32 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_op_eq_514_39 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_514_39 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_519_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_519_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_519_21 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_519_32 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_op_eq_519_39 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_519_39 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_524_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_524_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_524_21 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_524_32 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_op_eq_524_39 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_524_39 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_529_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_529_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_529_21 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_529_32 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_op_eq_529_39 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_529_39 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_533_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // Index assignment site followed by a shape entry compared with !=. Each comparison
            // result is passed through a separate truth-test site before C# code can use it.
            __site_setindex_538_13 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_get_shape_541_33 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_541_39 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_op_ne_541_43 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.NotEqual));
            __site_istrue_541_43 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_542_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_setindex_548_13 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            // A one-argument invoke site, then another set of ndim and shape == checks. The groups
            // have the same shape as the earlier ones, and each field caches rules only for the
            // values it sees.
            __site_call1_553_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_ndim_555_16 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_555_22 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_555_22 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_555_36 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_555_42 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_op_eq_555_46 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_555_46 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_557_18 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_557_24 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_557_24 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_557_38 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_557_44 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_op_eq_557_48 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_557_48 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_559_18 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_559_24 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_559_24 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_559_38 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_op_eq_559_45 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_559_45 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_562_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // A one-argument call whose result is converted straight to int by the next site. A
            // callee that returns a length, for instance 4, yields the C# int 4.
            __site_call1_567_35 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_cvt_cvt_int_567_35 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_call1_571_35 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_cvt_cvt_int_571_35 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            // Index assignment and a shape != check, as above, each with its own fields.
            __site_setindex_576_12 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_get_shape_579_31 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_579_37 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_op_ne_579_41 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.NotEqual));
            __site_istrue_579_41 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_580_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_setindex_586_12 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_call1_591_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // The ndim and shape equality groups appear once more, again in new fields.
            __site_get_ndim_593_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_593_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_593_21 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_593_34 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_593_40 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_op_eq_593_44 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_593_44 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_595_17 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_595_23 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_595_23 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_595_36 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_595_42 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_op_eq_595_46 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_595_46 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_597_17 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_597_23 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_597_23 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_597_36 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_op_eq_597_43 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_597_43 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_600_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // Index assignment, then a shape entry compared with !=, then its truth test.
            __site_setindex_605_12 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_get_shape_608_31 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_608_37 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_op_ne_608_41 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.NotEqual));
            __site_istrue_608_41 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_609_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_setindex_615_12 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_call1_620_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // A further copy of the ndim and shape == groups, keeping the same pattern of
            // comparison followed by a separate truth test.
            __site_get_ndim_622_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_622_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_622_21 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_622_34 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_622_40 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_op_eq_622_44 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_622_44 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_624_17 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_624_23 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_624_23 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_624_36 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_624_42 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            __site_op_eq_624_46 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_624_46 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_ndim_626_17 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            __site_op_eq_626_23 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_626_23 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_get_shape_626_36 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_op_eq_626_43 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_626_43 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_629_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // Consecutive one-argument invoke sites, each a separate field used at its own point.
            __site_call1_650_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_call1_655_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_call1_660_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_shape_662_15 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_662_21 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            // Python < on a value read from shape and then indexed. With an entry of 2 and a right
            // operand of 5, 2 < 5 gives True, and the next site returns the C# true. Operand types
            // that cannot be ordered raise TypeError when invoked.
            __site_op_lt_662_25 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThan));
            __site_istrue_662_25 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_663_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_call1_672_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_shape_674_16 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "shape", false));
            __site_getindex_674_22 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeGetIndexAction(__pyx_context, 2));
            // A second < group with the same shape read, index, compare and truth-test order as
            // the one above.
            __site_op_lt_674_26 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThan));
            __site_istrue_674_26 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_675_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_call1_685_28 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // A run of index assignment sites, each created for a single store into the container,
            // key and value given at invoke time.
            __site_setindex_688_14 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_setindex_689_14 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_setindex_690_14 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_setindex_691_14 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            __site_setindex_692_14 = CallSite<Func<CallSite, object, object, object, object>>.Create(PythonOps.MakeSetIndexAction(__pyx_context, 2));
            // Python == whose result passes through a truth test, followed by a one-argument
            // invoke site. As with the other comparisons, the == result is an object until the
            // bool site converts it.
            __site_op_eq_710_14 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Equal));
            __site_istrue_710_14 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            __site_call1_711_26 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // Fetches the bound member named append from a target object. The next site invokes it
            // with one argument. For a list [1] and argument 2, this leaves the list as [1, 2].
            // The member is looked up each time this site runs, not once here.
            __site_get_append_323_18 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "append", false));
            __site_call1_323_25 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // Reads the member named zeros. The three-argument invoke site on the next line calls
            // the result as callee(a, b, c). That delegate carries the CodeContext, the callee and
            // exactly three argument objects, and returns an object.
            __site_get_zeros_325_16 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "zeros", false));
            __site_call3_325_22 = CallSite<Func<CallSite, CodeContext, object, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(3)));
            // append, a one-argument call, empty and a three-argument call repeat in two more
            // groups. Each member name is resolved at invoke time on whatever object the caller
            // passes in.
            __site_get_append_331_18 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "append", false));
            __site_call1_331_25 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_empty_333_16 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "empty", false));
            __site_call3_333_22 = CallSite<Func<CallSite, CodeContext, object, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(3)));
            __site_get_append_339_18 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "append", false));
            __site_call1_339_25 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_empty_341_16 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "empty", false));
            __site_call3_341_22 = CallSite<Func<CallSite, CodeContext, object, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(3)));
            // Reads the member named Array. The next site converts an object to int: the type
            // named in that field, __pyx_t_5numpy_npy_intp, is produced here as a 32-bit C# int. A
            // value outside the Int32 range therefore cannot come out of that site.
            __site_get_Array_356_53 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            __site_cvt_cvt___pyx_t_5numpy_npy_intp_356_53 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_get_Array_359_48 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            __site_cvt_cvt___pyx_t_5numpy_npy_intp_359_48 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_get_Array_362_48 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            __site_cvt_cvt___pyx_t_5numpy_npy_intp_362_48 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_get_Array_365_69 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            __site_cvt_cvt___pyx_t_5numpy_npy_intp_365_69 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_get_Array_368_52 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            __site_cvt_cvt___pyx_t_5numpy_npy_intp_368_52 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            // Reads the member named ndarray, then reads ArrayReturn from whatever that returns,
            // and then calls the result with one argument. The three steps run in that order, with
            // each site taking the previous site's object as input.
            __site_get_ndarray_375_22 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndarray", false));
            __site_get_ArrayReturn_375_30 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ArrayReturn", false));
            __site_call1_375_42 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_get_Array_378_47 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            // Conversion to C# long. A value named with PY_LONG_LONG is handled as a 64-bit
            // integer, so values beyond the Int32 range that the npy_intp sites reject can pass
            // through this site.
            __site_cvt_cvt_PY_LONG_LONG_378_47 = CallSite<Func<CallSite, object, long>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(long), ConversionResultKind.ExplicitCast));
            // Reads the member named ndim without a comparison, leaving the value as an object for
            // the caller to use.
            __site_get_ndim_381_14 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
            // More Array reads, each paired with an int or long conversion. The field name states
            // which target type applies, and a failed conversion raises at the conversion site.
            __site_get_Array_384_48 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            __site_cvt_cvt___pyx_t_5numpy_npy_intp_384_48 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_get_Array_387_51 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            __site_cvt_cvt___pyx_t_5numpy_npy_intp_387_51 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_get_Array_390_51 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            __site_cvt_cvt_PY_LONG_LONG_390_51 = CallSite<Func<CallSite, object, long>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(long), ConversionResultKind.ExplicitCast));
            __site_get_Array_393_34 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            __site_cvt_cvt___pyx_t_5numpy_npy_intp_393_34 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_get_Array_396_48 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            __site_cvt_cvt___pyx_t_5numpy_npy_intp_396_48 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            // Reads NpyArray, then Zero from the result, calls that with one argument, and
            // converts the outcome to int. The chain only succeeds if every member exists and the
            // final value converts, so a failure at any step raises at that step's site.
            __site_get_NpyArray_401_40 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "NpyArray", false));
            __site_get_Zero_401_49 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Zero", false));
            __site_call1_401_54 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            __site_cvt_cvt___pyx_t_5numpy_npy_intp_401_54 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            // Reads the member named Dtype and converts a value to long with the 64-bit conversion
            // site on the next line.
            __site_get_Dtype_409_62 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Dtype", false));
            __site_cvt_cvt_PY_LONG_LONG_409_62 = CallSite<Func<CallSite, object, long>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(long), ConversionResultKind.ExplicitCast));
            // Reads NpyArray and then FromAny, and calls the result with six positional arguments.
            // The six-argument delegate is invoked as Target(site, context, callee, a1, a2, a3,
            // a4, a5, a6). It carries seven object inputs, the callee plus six arguments, and one
            // object result.
            __site_get_NpyArray_414_22 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "NpyArray", false));
            __site_get_FromAny_414_31 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "FromAny", false));
            __site_call6_414_39 = CallSite<Func<CallSite, CodeContext, object, object, object, object, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(6)));
            // Python & on two objects, which for ints is bitwise: 6 & 3 gives 2. The result goes
            // through the truth-test site on the next line, so an & that leaves no bits set, such
            // as 4 & 3 giving 0, reads as false.
            __site_op_and_423_13 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.And));
            __site_istrue_423_13 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            // Python |=, done in place when the left operand supports it. For ints it returns a
            // new object, so 4 |= 1 produces 5, and the caller must keep the returned value. The
            // two int conversion sites that follow turn values into C# ints.
            __site_op_ior_424_14 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.OrAssign));
            __site_cvt_cvt_int_425_77 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_cvt_cvt_int_428_78 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            // Reads NpyArray and then CheckFromAny, and calls the result with six arguments. This
            // group has the same delegate shape as the FromAny group but uses separate fields and
            // caches.
            __site_get_NpyArray_434_22 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "NpyArray", false));
            __site_get_CheckFromAny_434_31 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "CheckFromAny", false));
            __site_call6_434_44 = CallSite<Func<CallSite, CodeContext, object, object, object, object, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(6)));
            // Reads the member named ndarray and then calls an object with two arguments through
            // the next site, as callee(a, b).
            __site_get_ndarray_438_29 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndarray", false));
            __site_call2_438_21 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            // Reads NpyCoreApi, then CastToType, converts a value to int, and calls CastToType
            // with three arguments. The int conversion lets a C# int be prepared for that call; a
            // value that is not convertible raises before the call is made.
            __site_get_NpyCoreApi_443_22 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "NpyCoreApi", false));
            __site_get_CastToType_443_33 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "CastToType", false));
            __site_cvt_cvt_int_443_100 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_call3_443_44 = CallSite<Func<CallSite, CodeContext, object, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(3)));
            // Reads NpyDescr, then DescrConverter, and calls the latter with one argument. Any
            // object it returns comes back untyped for the caller to use.
            __site_get_NpyDescr_451_22 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "NpyDescr", false));
            __site_get_DescrConverter_451_31 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "DescrConverter", false));
            __site_call1_451_46 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(1)));
            // A two-argument call whose result is converted to bool. The field name uses cvt_bool
            // instead of istrue, but the binder is the same ExplicitCast conversion to bool, so
            // Python truth rules apply.
            __site_call2_456_21 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            __site_cvt_bool_456_45 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
            // Reads the member named ScalarGeneric and calls a target with two arguments through
            // the following site. Like the others, both steps resolve only when invoked.
            __site_get_ScalarGeneric_456_73 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ScalarGeneric", false));
            __site_call2_456_58 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, new CallSignature(2)));
            // The last Array reads, each with a 32-bit int conversion. As with the earlier
            // npy_intp sites, a value outside the Int32 range makes the conversion raise.
            __site_get_Array_459_51 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            __site_cvt_cvt___pyx_t_5numpy_npy_intp_459_51 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
            __site_get_Array_462_58 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
            __site_cvt_cvt___pyx_t_5numpy_npy_intp_462_58 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
        }
        #endregion
    }
}
