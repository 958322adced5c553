/*
 * Builds the dynamic call sites that the module's static code uses to run Python operations on
 * untyped objects. These cover conversions to int, double, long and bool; calls with one, two,
 * three or six positional arguments; the +, >=, <=, %, & and |= operators; and attribute lookups
 * by name. The single method __Pyx_InitSites creates every site from a binder obtained through the
 * CodeContext it receives and stores it in a static field of the class, so the sites are state
 * shared across the whole module. Each site starts with an empty rule cache and learns only the
 * types it is actually handed, which is why every operation point gets its own field. The method
 * must run before any of these fields is read, because an unassigned static field is null and
 * invoking through it fails.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Dynamic;
using System.Linq.Expressions;
using System.Numerics;
using IronPython.Runtime;
using IronPython.Runtime.Binding;
using IronPython.Compiler;
using IronPython.Compiler.Ast;
using Microsoft.Scripting.Actions;
using Microsoft.Scripting.Ast;
using Microsoft.Scripting.Runtime;
using Microsoft.Scripting.Utils;
using IronPython.Runtime.Exceptions;
using IronPython.Runtime.Operations;
using IronPython.Runtime.Types;
using PythonList = IronPython.Runtime.PythonList;

namespace clr_specfun {
public static partial class module_specfun {
/// <summary>
/// Every binder below is requested through this context, so all the sites follow the Python
/// semantics of that context's language. Calling the method again puts a fresh site in every field
/// and drops the rules the earlier sites had cached. Code that kept a reference to an old site goes
/// on using that old site. No statement here depends on another, except that each CallSignature
/// local must exist before the site built from it, so groups can be moved or reordered freely.
/// </summary>
public static void __Pyx_InitSites(CodeContext/*!*/ __pyx_context) {
    // This is a conversion site whose target takes one object and returns a C# int, so its result
    // can only lie in the 32-bit range -2147483648 to 2147483647. ExplicitCast selects the
    // throwing form of conversion: when the binder cannot convert a value, the call raises instead
    // of quietly returning a default, which is what the Try kinds of ConversionResultKind would
    // do.
    __site_cvt_68_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    // This site is built exactly like the one above but is a separate object with its own cache.
    // If the first only ever sees Python ints and this one only booleans, each keeps a rule for
    // its own type alone and never pays to check the other's.
    __site_cvt_68_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    // The target returns a C# double. A Python float passes through with its value, and a Python
    // int such as 3 comes back as 3.0. Because the return type is fixed by the Func signature,
    // nothing read through this field can come back as an int object.
    __site_cvt_68_0_2 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    // CallSignature(1) describes one plain positional argument, with no keywords and no star
    // arguments. That count must match the Func type of the site it feeds: context, callable, one
    // argument and an object result.
    CallSignature __pyx_8 = new CallSignature(1);
    // The CodeContext appears twice. It is used here to build the binder, and it is passed again
    // as the first argument each time the site's target is invoked, so every call supplies the
    // context it should run under. The callable comes second and the single argument third.
    __site_call1_89_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_8));
    CallSignature __pyx_6 = new CallSignature(1);
    // This is another one-argument invoke site with its own signature instance. Because the
    // signatures are never shared between sites, changing one site's arity means changing only its
    // own CallSignature and Func type, both together.
    __site_call1_91_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_6));
    CallSignature __pyx_301 = new CallSignature(1);
    __site_call1_96_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_301));
    CallSignature __pyx_303 = new CallSignature(1);
    __site_call1_98_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_303));
    CallSignature __pyx_305 = new CallSignature(1);
    __site_call1_102_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_305));
    CallSignature __pyx_307 = new CallSignature(1);
    __site_call1_104_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_307));
    // This group creates two int sites followed by two double sites. Which field a value is read
    // through decides the C# type it arrives as: the _0_2 and _0_3 sites can never hand back a
    // whole-number int, and the int sites can never hand back 2.5.
    __site_cvt_109_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_109_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_109_0_2 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    __site_cvt_109_0_3 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    // The six one-argument invoke sites that follow differ only in their fields. Keeping them
    // apart means a place that always calls the same builtin settles into a single cached rule,
    // instead of sharing a cache with places that call other things.
    CallSignature __pyx_1304 = new CallSignature(1);
    __site_call1_132_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1304));
    CallSignature __pyx_1302 = new CallSignature(1);
    __site_call1_134_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1302));
    CallSignature __pyx_1300 = new CallSignature(1);
    __site_call1_138_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1300));
    CallSignature __pyx_1298 = new CallSignature(1);
    __site_call1_140_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1298));
    CallSignature __pyx_1294 = new CallSignature(1);
    __site_call1_144_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1294));
    CallSignature __pyx_1292 = new CallSignature(1);
    __site_call1_146_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1292));
    // This group has a single int conversion, built the same way as the other int sites. A value
    // outside the 32-bit range, such as 3000000000, cannot be produced by its target.
    __site_cvt_151_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1218 = new CallSignature(1);
    __site_call1_173_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1218));
    // This is the next group's int conversion. Since binders come from the same context, two sites
    // that convert the same Python value reach the same answer; only their caches differ.
    __site_cvt_194_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1156 = new CallSignature(1);
    __site_call1_210_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1156));
    CallSignature __pyx_1154 = new CallSignature(1);
    __site_call1_214_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1154));
    // Like its neighbours, this int site yields a value between -2147483648 and 2147483647 or
    // raises. It is never a silent zero, because the kind is ExplicitCast rather than ExplicitTry.
    __site_cvt_219_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1096 = new CallSignature(1);
    __site_call1_235_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1096));
    CallSignature __pyx_1094 = new CallSignature(1);
    __site_call1_239_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1094));
    // This int conversion opens a group followed by five one-argument invoke sites, which is the
    // largest run of plain calls in this part of the method.
    __site_cvt_244_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1042 = new CallSignature(1);
    __site_call1_270_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1042));
    CallSignature __pyx_1040 = new CallSignature(1);
    __site_call1_274_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1040));
    CallSignature __pyx_1038 = new CallSignature(1);
    __site_call1_278_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1038));
    CallSignature __pyx_1036 = new CallSignature(1);
    __site_call1_282_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1036));
    CallSignature __pyx_1034 = new CallSignature(1);
    __site_call1_286_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1034));
    // Here two int conversions precede one double conversion. For Python inputs 4, 5 and 6, the
    // first two fields give C# ints 4 and 5, and the third gives the double 6.0.
    __site_cvt_291_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_291_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_291_0_2 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_959 = new CallSignature(1);
    __site_call1_311_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_959));
    CallSignature __pyx_957 = new CallSignature(1);
    __site_call1_313_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_957));
    CallSignature __pyx_955 = new CallSignature(1);
    __site_call1_317_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_955));
    CallSignature __pyx_953 = new CallSignature(1);
    __site_call1_321_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_953));
    // This is a lone int conversion followed by two invoke sites. It is the same shape as several
    // other small groups, but each has independent fields.
    __site_cvt_326_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_879 = new CallSignature(1);
    __site_call1_342_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_879));
    CallSignature __pyx_877 = new CallSignature(1);
    __site_call1_346_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_877));
    // This int site begins a group with three invoke sites after it. Each is bound to the same
    // context yet keeps separate cached rules.
    __site_cvt_351_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_791 = new CallSignature(1);
    __site_call1_373_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_791));
    CallSignature __pyx_789 = new CallSignature(1);
    __site_call1_377_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_789));
    CallSignature __pyx_787 = new CallSignature(1);
    __site_call1_381_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_787));
    // Both sites in this pair convert to int, and no double site belongs to the group. Their
    // results are therefore whole numbers in 32-bit range.
    __site_cvt_386_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_386_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_699 = new CallSignature(1);
    __site_call1_409_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_699));
    CallSignature __pyx_697 = new CallSignature(1);
    __site_call1_413_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_697));
    CallSignature __pyx_695 = new CallSignature(1);
    __site_call1_417_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_695));
    CallSignature __pyx_693 = new CallSignature(1);
    __site_call1_421_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_693));
    CallSignature __pyx_691 = new CallSignature(1);
    __site_call1_425_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_691));
    // This is a single int conversion; the two invoke sites created next are unrelated to it apart
    // from sharing the context.
    __site_cvt_430_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_669 = new CallSignature(1);
    __site_call1_446_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_669));
    CallSignature __pyx_667 = new CallSignature(1);
    __site_call1_450_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_667));
    // This group repeats the int, int, double pattern. The double site accepts ints as well as
    // floats, so passing 2 to it gives 2.0.
    __site_cvt_455_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_455_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_455_0_2 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_557 = new CallSignature(1);
    __site_call1_473_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_557));
    CallSignature __pyx_555 = new CallSignature(1);
    __site_call1_475_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_555));
    CallSignature __pyx_553 = new CallSignature(1);
    __site_call1_479_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_553));
    // One int and one double conversion make up this group. If the two fields were swapped in use,
    // a value meant to be fractional would be forced to a whole number, or a count would arrive as
    // a double.
    __site_cvt_484_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_484_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_507 = new CallSignature(1);
    __site_call1_503_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_507));
    CallSignature __pyx_505 = new CallSignature(1);
    __site_call1_507_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_505));
    CallSignature __pyx_503 = new CallSignature(1);
    __site_call1_511_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_503));
    // This pair converts only to double. A Python int such as 10 and a float such as 0.5 both
    // yield C# doubles, 10.0 and 0.5, through either field.
    __site_cvt_516_0 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    __site_cvt_516_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_465 = new CallSignature(1);
    __site_call1_538_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_465));
    CallSignature __pyx_463 = new CallSignature(1);
    __site_call1_542_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_463));
    CallSignature __pyx_461 = new CallSignature(1);
    __site_call1_546_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_461));
    // This int conversion is followed by three one-argument invoke sites, each with its own
    // CallSignature instance.
    __site_cvt_551_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_425 = new CallSignature(1);
    __site_call1_569_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_425));
    CallSignature __pyx_423 = new CallSignature(1);
    __site_call1_573_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_423));
    CallSignature __pyx_421 = new CallSignature(1);
    __site_call1_577_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_421));
    // The int site follows the same rules as the others: it is explicit, it throws on failure, and
    // its result is limited to 32 bits.
    __site_cvt_582_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_347 = new CallSignature(1);
    __site_call1_600_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_347));
    CallSignature __pyx_345 = new CallSignature(1);
    __site_call1_604_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_345));
    CallSignature __pyx_343 = new CallSignature(1);
    __site_call1_608_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_343));
    // Two more double sites come next. Neither changes the value of a Python float, so 1e308
    // passes through unchanged, while a value beyond double range cannot be represented.
    __site_cvt_613_0 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    __site_cvt_613_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_283 = new CallSignature(1);
    // The sites in this group form a small arithmetic and comparison sequence: a call, an
    // addition, a >= comparison and a truth test. Each operation gets its own site so that each
    // learns its own operand types.
    __site_call1_636_16 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_283));
    // Python + on ints never wraps: 2147483647 + 1 gives 2147483648 exactly, because Python ints
    // have unbounded size. On strings and lists the same site concatenates, so "ab" + "c" gives
    // "abc".
    __site_op_add_636_25 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    // Comparison sites return object rather than bool. The >= result is whatever the operands'
    // comparison produces, for example True for 5 >= 3, and it still needs the truth site below to
    // become a C# bool.
    __site_op_ge_636_30 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.GreaterThanOrEqual));
    // This site converts an arbitrary object to a C# bool by Python truth rules. False, None, 0,
    // 0.0 and empty containers give false, True and 1 give true, and other objects decide through
    // their own truth methods.
    __site_istrue_636_30 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_273 = new CallSignature(1);
    __site_call1_637_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_273));
    CallSignature __pyx_269 = new CallSignature(1);
    __site_call1_638_21 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_269));
    __site_op_add_638_30 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    // Whatever its name suggests, this site converts to a 32-bit C# int. A sum from an add site
    // that reaches 2147483648, which Python computes exactly, cannot be expressed in its result.
    __site_cvt___pyx_t_5numpy_npy_intp_638_30 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_265 = new CallSignature(1);
    __site_call1_640_20 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_265));
    __site_op_add_640_29 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    // Two separate <= sites precede a single truth-test site. Each comparison caches its own
    // operand types; 1 <= 2 yields True and 3 <= 2 yields False, and both arrive as objects.
    __site_op_le_640_14 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThanOrEqual));
    __site_op_le_640_33 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThanOrEqual));
    // This truth site serves this group alone; its rule for Python bool values is not shared with
    // the other istrue sites, even though they behave the same.
    __site_istrue_640_14 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_261 = new CallSignature(1);
    __site_call1_641_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_261));
    CallSignature __pyx_257 = new CallSignature(1);
    // This starts a second set with the same shape as the one just above: call, add, int
    // conversion, then call, add, two <= sites and a truth test. The fields are distinct, so no
    // cached rule carries over between the two sets.
    __site_call1_642_21 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_257));
    __site_op_add_642_30 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    // This is also a 32-bit int conversion, whatever its name suggests. A sum of 2147483647 and 1
    // from the add site above cannot fit in it.
    __site_cvt___pyx_t_5numpy_npy_intp_642_30 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_253 = new CallSignature(1);
    __site_call1_644_20 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_253));
    __site_op_add_644_29 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    __site_op_le_644_14 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThanOrEqual));
    __site_op_le_644_33 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThanOrEqual));
    // This truth site converts the object produced by this set's <= sites, under the same rules as
    // the other istrue sites.
    __site_istrue_644_14 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_247 = new CallSignature(1);
    __site_call1_645_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_247));
    // This is an int conversion with two invoke sites after it, the same as several earlier
    // groups.
    __site_cvt_650_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_225 = new CallSignature(1);
    __site_call1_666_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_225));
    CallSignature __pyx_223 = new CallSignature(1);
    __site_call1_670_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_223));
    // One int and one double conversion belong to this group. The double site turns an int input
    // such as 12 into 12.0.
    __site_cvt_675_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_675_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_203 = new CallSignature(1);
    __site_call1_697_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_203));
    CallSignature __pyx_201 = new CallSignature(1);
    __site_call1_701_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_201));
    CallSignature __pyx_199 = new CallSignature(1);
    __site_call1_705_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_199));
    // This int conversion leads into three invoke sites.
    __site_cvt_710_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_179 = new CallSignature(1);
    __site_call1_732_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_179));
    CallSignature __pyx_177 = new CallSignature(1);
    __site_call1_736_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_177));
    CallSignature __pyx_175 = new CallSignature(1);
    __site_call1_740_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_175));
    // This group has two int conversions and one double, the same order as several other groups,
    // followed by four one-argument invoke sites.
    __site_cvt_745_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_745_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_745_0_2 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_157 = new CallSignature(1);
    __site_call1_765_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_157));
    CallSignature __pyx_155 = new CallSignature(1);
    __site_call1_767_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_155));
    CallSignature __pyx_153 = new CallSignature(1);
    __site_call1_771_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_153));
    CallSignature __pyx_151 = new CallSignature(1);
    __site_call1_775_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_151));
    // Three double conversions sit in a row with no int site between them. An int argument such as
    // 7 becomes 7.0 through any of them, and each records rules only for the types passed to it.
    __site_cvt_780_0 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    __site_cvt_780_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    __site_cvt_780_0_2 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    // This group mirrors the int, int, double pattern and is followed by six invoke sites, the
    // longest run of calls after a conversion group in the method.
    __site_cvt_800_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_800_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_800_0_2 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_127 = new CallSignature(1);
    __site_call1_822_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_127));
    CallSignature __pyx_125 = new CallSignature(1);
    __site_call1_824_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_125));
    CallSignature __pyx_123 = new CallSignature(1);
    __site_call1_828_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_123));
    CallSignature __pyx_121 = new CallSignature(1);
    __site_call1_830_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_121));
    CallSignature __pyx_119 = new CallSignature(1);
    __site_call1_834_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_119));
    CallSignature __pyx_117 = new CallSignature(1);
    __site_call1_836_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_117));
    // Both conversions here target int. With no double site in the group, every value read through
    // these fields must be representable as a 32-bit whole number.
    __site_cvt_841_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_841_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_103 = new CallSignature(1);
    __site_call1_858_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_103));
    CallSignature __pyx_101 = new CallSignature(1);
    __site_call1_860_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_101));
    CallSignature __pyx_99 = new CallSignature(1);
    __site_call1_864_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_99));
    // Six conversions mix int and double in the order int, int, double, double, int, double.
    // Swapping _0_3 (double) and _0_4 (int) in use would change the type of the value received,
    // not just its cache.
    __site_cvt_869_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_869_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_869_0_2 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    __site_cvt_869_0_3 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    __site_cvt_869_0_4 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_869_0_5 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_79 = new CallSignature(1);
    __site_call1_891_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_79));
    CallSignature __pyx_77 = new CallSignature(1);
    __site_call1_893_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_77));
    CallSignature __pyx_75 = new CallSignature(1);
    __site_call1_895_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_75));
    CallSignature __pyx_73 = new CallSignature(1);
    __site_call1_897_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_73));
    // This is an int and double pair followed by four invoke sites. Each invoke site expects
    // exactly one positional argument, because its Func fixes the arity.
    __site_cvt_902_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_902_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_53 = new CallSignature(1);
    __site_call1_921_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_53));
    CallSignature __pyx_51 = new CallSignature(1);
    __site_call1_923_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_51));
    CallSignature __pyx_49 = new CallSignature(1);
    __site_call1_927_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_49));
    CallSignature __pyx_47 = new CallSignature(1);
    __site_call1_931_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_47));
    // This int conversion stands alone before a longer block of calls, additions and comparisons.
    __site_cvt_936_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_17 = new CallSignature(1);
    // This block has a call, a >= comparison and a truth test, and then two sets of call, add, int
    // conversion and two <= comparisons. The operation kinds are fixed by ExpressionType here, not
    // by the operand types, which the binder examines on each call.
    __site_call1_954_15 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_17));
    // The >= site compares two objects by Python rules, so comparing a number with a string raises
    // a TypeError under Python 3 semantics.
    __site_op_ge_954_19 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.GreaterThanOrEqual));
    __site_istrue_954_19 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_15 = new CallSignature(1);
    __site_call1_955_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_15));
    CallSignature __pyx_13 = new CallSignature(1);
    __site_call1_956_22 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_13));
    __site_op_add_956_26 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    // This 32-bit conversion receives the sum formed by the add site just above it in the set. For
    // 100 + 1 it produces 101, while a sum over 2147483647 cannot appear in its result.
    __site_cvt___pyx_t_5numpy_npy_intp_956_26 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_11 = new CallSignature(1);
    __site_call1_958_20 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_11));
    __site_op_add_958_24 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    // This pair of <= sites feeds one truth site, so a result such as False from either comparison
    // must pass through the istrue conversion before C# code can branch on it.
    __site_op_le_958_14 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThanOrEqual));
    __site_op_le_958_28 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThanOrEqual));
    __site_istrue_958_14 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_9 = new CallSignature(1);
    __site_call1_959_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_9));
    CallSignature __pyx_7 = new CallSignature(1);
    __site_call1_960_22 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_7));
    __site_op_add_960_26 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    // This is the second int conversion of the block. It is a distinct field from the earlier one,
    // so each caches rules only for what it sees.
    __site_cvt___pyx_t_5numpy_npy_intp_960_26 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_5 = new CallSignature(1);
    __site_call1_962_20 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_5));
    __site_op_add_962_24 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    __site_op_le_962_14 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThanOrEqual));
    __site_op_le_962_28 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThanOrEqual));
    // This truth site closes the second set. Its input is an object from a comparison or another
    // operation, and its output is a C# bool.
    __site_istrue_962_14 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_3 = new CallSignature(1);
    __site_call1_963_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_3));
    // This int and double pair begins a group that ends with three invoke sites.
    __site_cvt_968_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_968_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1066 = new CallSignature(1);
    __site_call1_987_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1066));
    CallSignature __pyx_1064 = new CallSignature(1);
    __site_call1_991_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1064));
    CallSignature __pyx_1062 = new CallSignature(1);
    __site_call1_995_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1062));
    // Two int conversions and two double conversions make up this group. The double fields accept
    // int inputs and widen them, so 9 becomes 9.0.
    __site_cvt_1000_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1000_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1000_0_2 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    __site_cvt_1000_0_3 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1986 = new CallSignature(1);
    __site_call1_1019_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1986));
    CallSignature __pyx_1984 = new CallSignature(1);
    __site_call1_1021_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1984));
    // This is an int and double pair followed by two invoke sites.
    __site_cvt_1030_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1030_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1920 = new CallSignature(1);
    __site_call1_1052_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1920));
    CallSignature __pyx_1918 = new CallSignature(1);
    __site_call1_1056_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1918));
    CallSignature __pyx_1916 = new CallSignature(1);
    __site_call1_1060_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1916));
    // The same int and double pairing appears here, followed by three invoke sites.
    __site_cvt_1065_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1065_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1900 = new CallSignature(1);
    __site_call1_1087_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1900));
    CallSignature __pyx_1898 = new CallSignature(1);
    __site_call1_1091_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1898));
    CallSignature __pyx_1896 = new CallSignature(1);
    __site_call1_1095_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1896));
    // This is another int and double pair, with three one-argument invoke sites after it.
    __site_cvt_1100_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1100_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1866 = new CallSignature(1);
    __site_call1_1121_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1866));
    CallSignature __pyx_1864 = new CallSignature(1);
    __site_call1_1125_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1864));
    CallSignature __pyx_1862 = new CallSignature(1);
    __site_call1_1129_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1862));
    CallSignature __pyx_1860 = new CallSignature(1);
    __site_call1_1133_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1860));
    // All three conversions in this group are to int, and none is to double. Every value read
    // through them is a whole number in 32-bit range or the conversion raises.
    __site_cvt_1138_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1138_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1138_0_2 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1838 = new CallSignature(1);
    __site_call1_1158_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1838));
    CallSignature __pyx_1836 = new CallSignature(1);
    __site_call1_1160_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1836));
    CallSignature __pyx_1834 = new CallSignature(1);
    __site_call1_1162_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1834));
    CallSignature __pyx_1832 = new CallSignature(1);
    __site_call1_1166_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1832));
    CallSignature __pyx_1830 = new CallSignature(1);
    __site_call1_1170_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1830));
    // A single int conversion comes before five invoke sites.
    __site_cvt_1175_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1750 = new CallSignature(1);
    __site_call1_1201_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1750));
    CallSignature __pyx_1748 = new CallSignature(1);
    __site_call1_1205_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1748));
    CallSignature __pyx_1746 = new CallSignature(1);
    __site_call1_1209_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1746));
    CallSignature __pyx_1744 = new CallSignature(1);
    __site_call1_1213_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1744));
    CallSignature __pyx_1742 = new CallSignature(1);
    __site_call1_1217_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1742));
    // This is an int and double pair with three invoke sites.
    __site_cvt_1222_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1222_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1688 = new CallSignature(1);
    __site_call1_1244_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1688));
    CallSignature __pyx_1686 = new CallSignature(1);
    __site_call1_1248_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1686));
    CallSignature __pyx_1684 = new CallSignature(1);
    __site_call1_1252_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1684));
    // This group has two int conversions and one double, followed by four invoke sites.
    __site_cvt_1257_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1257_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1257_0_2 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1664 = new CallSignature(1);
    __site_call1_1277_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1664));
    CallSignature __pyx_1662 = new CallSignature(1);
    __site_call1_1279_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1662));
    CallSignature __pyx_1660 = new CallSignature(1);
    __site_call1_1283_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1660));
    CallSignature __pyx_1658 = new CallSignature(1);
    __site_call1_1287_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1658));
    // This group has two int conversions followed by three invoke sites.
    __site_cvt_1292_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1292_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1642 = new CallSignature(1);
    __site_call1_1309_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1642));
    CallSignature __pyx_1640 = new CallSignature(1);
    __site_call1_1311_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1640));
    CallSignature __pyx_1638 = new CallSignature(1);
    __site_call1_1315_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1638));
    // Here two int conversions are followed by six invoke sites, each holding its own signature
    // instance.
    __site_cvt_1320_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1320_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1598 = new CallSignature(1);
    __site_call1_1343_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1598));
    CallSignature __pyx_1596 = new CallSignature(1);
    __site_call1_1345_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1596));
    CallSignature __pyx_1594 = new CallSignature(1);
    __site_call1_1349_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1594));
    CallSignature __pyx_1592 = new CallSignature(1);
    __site_call1_1353_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1592));
    CallSignature __pyx_1590 = new CallSignature(1);
    __site_call1_1357_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1590));
    CallSignature __pyx_1588 = new CallSignature(1);
    __site_call1_1361_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1588));
    // This is an int and double pair; the double field turns a Python int such as 4 into 4.0.
    __site_cvt_1366_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1366_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1568 = new CallSignature(1);
    __site_call1_1388_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1568));
    CallSignature __pyx_1566 = new CallSignature(1);
    __site_call1_1392_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1566));
    CallSignature __pyx_1564 = new CallSignature(1);
    __site_call1_1396_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1564));
    // A single int conversion comes before three invoke sites.
    __site_cvt_1401_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1534 = new CallSignature(1);
    __site_call1_1419_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1534));
    CallSignature __pyx_1532 = new CallSignature(1);
    __site_call1_1423_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1532));
    CallSignature __pyx_1530 = new CallSignature(1);
    __site_call1_1427_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1530));
    // This int and double pair is followed by four invoke sites.
    __site_cvt_1432_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1432_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1512 = new CallSignature(1);
    __site_call1_1454_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1512));
    CallSignature __pyx_1510 = new CallSignature(1);
    __site_call1_1456_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1510));
    CallSignature __pyx_1508 = new CallSignature(1);
    __site_call1_1460_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1508));
    CallSignature __pyx_1506 = new CallSignature(1);
    __site_call1_1464_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1506));
    // Both conversions here target double, so whole-number inputs arrive with a fractional part of
    // zero.
    __site_cvt_1469_0 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    __site_cvt_1469_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1487 = new CallSignature(1);
    // This repeats the arrangement of call, add, >= and truth test, followed by two sets of call,
    // add, int conversion, two <= and a truth test. As before, every site here is a separate field
    // with its own cache.
    __site_call1_1492_16 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1487));
    __site_op_add_1492_25 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    __site_op_ge_1492_30 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.GreaterThanOrEqual));
    __site_istrue_1492_30 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1483 = new CallSignature(1);
    __site_call1_1493_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1483));
    CallSignature __pyx_1479 = new CallSignature(1);
    __site_call1_1494_21 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1479));
    __site_op_add_1494_30 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    // This is a 32-bit int conversion of a sum: 5 + 2 becomes 7, but a sum of 3000000000 cannot be
    // represented.
    __site_cvt___pyx_t_5numpy_npy_intp_1494_30 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1475 = new CallSignature(1);
    __site_call1_1496_20 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1475));
    __site_op_add_1496_29 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    __site_op_le_1496_14 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThanOrEqual));
    __site_op_le_1496_33 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThanOrEqual));
    // The truth site turns the object result of the <= comparisons into a C# bool, with 0 and
    // False mapping to false.
    __site_istrue_1496_14 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1471 = new CallSignature(1);
    __site_call1_1497_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1471));
    CallSignature __pyx_1467 = new CallSignature(1);
    __site_call1_1498_21 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1467));
    __site_op_add_1498_30 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    __site_cvt___pyx_t_5numpy_npy_intp_1498_30 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1463 = new CallSignature(1);
    __site_call1_1500_20 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1463));
    __site_op_add_1500_29 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Add));
    __site_op_le_1500_14 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThanOrEqual));
    __site_op_le_1500_33 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.LessThanOrEqual));
    __site_istrue_1500_14 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1459 = new CallSignature(1);
    __site_call1_1501_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1459));
    // This group has two int conversions followed by six one-argument invoke sites.
    __site_cvt_1506_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1506_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1455 = new CallSignature(1);
    __site_call1_1530_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1455));
    CallSignature __pyx_1453 = new CallSignature(1);
    __site_call1_1532_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1453));
    CallSignature __pyx_1451 = new CallSignature(1);
    __site_call1_1537_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1451));
    CallSignature __pyx_1449 = new CallSignature(1);
    __site_call1_1539_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1449));
    CallSignature __pyx_1447 = new CallSignature(1);
    __site_call1_1543_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1447));
    CallSignature __pyx_1445 = new CallSignature(1);
    __site_call1_1545_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1445));
    // This group has four conversions: int, int, double and then int again. Because the fourth
    // field is an int site, a fractional value cannot be delivered through it.
    __site_cvt_1550_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1550_0_1 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1550_0_2 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    __site_cvt_1550_0_3 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1425 = new CallSignature(1);
    __site_call1_1572_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1425));
    CallSignature __pyx_1423 = new CallSignature(1);
    __site_call1_1574_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1423));
    CallSignature __pyx_1421 = new CallSignature(1);
    __site_call1_1578_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1421));
    // An int and double pair comes before three invoke sites.
    __site_cvt_1583_0 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    __site_cvt_1583_0_1 = CallSite<Func<CallSite, object, double>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(double), ConversionResultKind.ExplicitCast));
    CallSignature __pyx_1399 = new CallSignature(1);
    __site_call1_1605_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1399));
    CallSignature __pyx_1397 = new CallSignature(1);
    __site_call1_1607_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1397));
    CallSignature __pyx_1395 = new CallSignature(1);
    __site_call1_1611_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1395));
    CallSignature __pyx_1393 = new CallSignature(1);
    __site_call1_1615_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1393));
    CallSignature __pyx_1389 = new CallSignature(1);
    // This is a lone one-argument invoke site, with no conversion group immediately before it.
    __site_call1_1633_27 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1389));
    // This truth site converts an object to bool by Python rules; for instance, an empty list
    // gives false and a non-empty one gives true.
    __site_istrue_1638_59 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
    // This is an int conversion with the same 32-bit range and throwing behaviour as the other int
    // sites.
    __site_cvt_int_1645_29 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    // Python % dispatches on the left operand's type. On numbers the remainder takes the sign of
    // the divisor, so -7 % 3 gives 2, where C# gives -1. On strings it performs % formatting
    // instead.
    __site_op_mod_1647_60 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.Modulo));
    CallSignature __pyx_1385 = new CallSignature(1);
    // This one-argument invoke site follows the % site. The callable and its argument are supplied
    // when the target is invoked.
    __site_call1_1647_24 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1385));
    // This is an attribute lookup site for the name append. Its target takes the object first and
    // the context second, the reverse of the invoke sites, which take the context first.
    __site_get_append_199_18 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "append", false));
    CallSignature __pyx_1382 = new CallSignature(1);
    // Looking up an attribute and calling it are two dynamic operations. A get site yields the
    // callable, such as a bound method, and a one-argument invoke site like this one calls it.
    __site_call1_199_25 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1382));
    // This attribute lookup is for the name zeros. The name is fixed when the site is created, so
    // the same site cannot be reused to read another attribute.
    __site_get_zeros_201_16 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "zeros", false));
    // CallSignature(3) describes three positional arguments, matching a Func whose target takes
    // the context, the callable and three objects.
    CallSignature __pyx_1377 = new CallSignature(3);
    __site_call3_201_22 = CallSite<Func<CallSite, CodeContext, object, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1377));
    // This is a second append lookup, separate from the first so that each caches rules for the
    // object types it is given.
    __site_get_append_207_18 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "append", false));
    CallSignature __pyx_1373 = new CallSignature(1);
    __site_call1_207_25 = CallSite<Func<CallSite, CodeContext, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1373));
    // This attribute lookup for the name empty is paired by its fields with a three-argument
    // invoke site.
    __site_get_empty_209_16 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "empty", false));
    CallSignature __pyx_1368 = new CallSignature(3);
    __site_call3_209_22 = CallSite<Func<CallSite, CodeContext, object, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1368));
    // This is an attribute lookup for the name Array; the next field converts to long.
    __site_get_Array_218_54 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
    // This site converts to a 64-bit C# long, with a range of -9223372036854775808 to
    // 9223372036854775807. A value such as 3000000000, too large for the int sites, fits here.
    __site_cvt_PY_LONG_LONG_218_54 = CallSite<Func<CallSite, object, long>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(long), ConversionResultKind.ExplicitCast));
    __site_get_Array_222_49 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
    __site_cvt_PY_LONG_LONG_222_49 = CallSite<Func<CallSite, object, long>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(long), ConversionResultKind.ExplicitCast));
    // This is another Array lookup with its long conversion, built the same way and cached
    // separately.
    __site_get_Array_226_49 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
    __site_cvt_PY_LONG_LONG_226_49 = CallSite<Func<CallSite, object, long>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(long), ConversionResultKind.ExplicitCast));
    __site_get_Array_230_49 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "Array", false));
    __site_cvt_PY_LONG_LONG_230_49 = CallSite<Func<CallSite, object, long>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(long), ConversionResultKind.ExplicitCast));
    // A nested access such as a.b needs one get site per attribute name. Here NpyArray and FromAny
    // each get their own site, followed by a six-argument invoke site.
    __site_get_NpyArray_235_22 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "NpyArray", false));
    __site_get_FromAny_235_31 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "FromAny", false));
    // CallSignature(6) sets six positional arguments. The Func type of the site has exactly six
    // argument slots after the callable, so it cannot be invoked with five or seven.
    CallSignature __pyx_1349 = new CallSignature(6);
    __site_call6_235_39 = CallSite<Func<CallSite, CodeContext, object, object, object, object, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1349));
    // ExpressionType.And maps to Python's & operator, which is bitwise on ints: 6 & 4 gives 4 and
    // 6 & 1 gives 0. The truth site after it turns 4 into true and 0 into false.
    __site_op_and_238_13 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.And));
    __site_istrue_238_13 = CallSite<Func<CallSite, object, bool>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(bool), ConversionResultKind.ExplicitCast));
    // OrAssign is Python's in-place |=. The binder tries the left operand's in-place form first
    // and falls back to plain |, so for ints 1 |= 2 produces a new object 3.
    __site_op_ior_239_14 = CallSite<Func<CallSite, object, object, object>>.Create(PythonOps.MakeBinaryOperationAction(__pyx_context, ExpressionType.OrAssign));
    // This int conversion has the same 32-bit range as the other int sites, and it raises on
    // failure.
    __site_cvt_int_240_77 = CallSite<Func<CallSite, object, int>>.Create(PythonOps.MakeConversionAction(__pyx_context, typeof(int), ConversionResultKind.ExplicitCast));
    // CallSignature(2) describes two positional arguments, so the Func for the site takes the
    // context, the callable and two objects.
    CallSignature __pyx_1347 = new CallSignature(2);
    __site_call2_243_21 = CallSite<Func<CallSite, CodeContext, object, object, object, object>>.Create(PythonOps.MakeInvokeAction(__pyx_context, __pyx_1347));
    // This is an attribute lookup for the name ndim. As with the other get sites, the object whose
    // attribute is read is supplied on each call.
    __site_get_ndim_246_14 = CallSite<Func<CallSite, object, CodeContext, object>>.Create(PythonOps.MakeGetAction(__pyx_context, "ndim", false));
}
}}
