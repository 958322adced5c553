/*
 * Exercises the compiled numeric modules through their static members. __Pyx_InitSites fills each
 * module's __site_ fields with call sites bound to an IronPython code context, and the sites then
 * evaluate with Python semantics. Other tests cover the complex-number helpers that write into the
 * std structs, the process-wide module uninitializer, a native comparison delegate, and the
 * optional-argument structs.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using clr___odrpack;
using clr__cephes;
using clr_fblas;
using clr_specfun;
using IronPython.Hosting;
using IronPython.Runtime;
using Microsoft.Scripting.Hosting.Providers;
using Xunit;

namespace Tests.NumericModules
{
    public class NumericModuleTests
    {
        /// <summary>
        /// Each test makes a fresh engine and a module with empty globals, and passes that module's
        /// global context to InitSites.
        /// </summary>
        private static CodeContext CreateContext()
        {
            var python = (PythonContext)HostingHelpers.GetLanguageContext(Python.CreateEngine());
            return new ModuleContext(new PythonDictionary(), python).GlobalContext;
        }

        /// <summary>
        /// Reads every public static field whose name starts with __site_. Fields that hold no
        /// CallSite drop out of the later counts.
        /// </summary>
        private static object[] Sites(Type module)
        {
            return module.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => field.Name.StartsWith("__site_"))
                .Select(field => field.GetValue(null)).ToArray();
        }

        [Fact]
        public void InitSitesBindsEverySiteToTheContext()
        {
            var context = CreateContext();
            module___odrpack.__Pyx_InitSites(context);
            module_specfun.__Pyx_InitSites(context);

            // After binding, 400 odrpack fields and 338 specfun fields hold call sites.
            Assert.Equal(400, Sites(typeof(module___odrpack)).Count(site => site is CallSite));
            Assert.Equal(338, Sites(typeof(module_specfun)).Count(site => site is CallSite));
            var shape = new PythonTuple(new object[] { 2, 3 });
            var site = module___odrpack.__site_getindex_103_23;
            // Indexing the tuple (2, 3) at 1 gives 3.
            Assert.Equal(3, site.Target(site, shape, 1));
        }

        [Fact]
        public void BoundSitesGivePythonsAnswers()
        {
            var context = CreateContext();
            module___odrpack.__Pyx_InitSites(context);
            module_specfun.__Pyx_InitSites(context);

            var modulo = module_specfun.__site_op_mod_1647_60;
            // Python's modulo takes the divisor's sign, so -7 % 3 = 2, where C# gives -1.
            Assert.Equal(2, modulo.Target(modulo, -7, 3));
            var format = module___odrpack.__site_op_mod_73_27;
            // Applied to a string, % formats rather than divides.
            Assert.Equal("7 points", format.Target(format, "%d points", 7));
            var toInt = module_specfun.__site_cvt_68_0;
            // 5.7 truncates to 5, while 2^40 lies beyond the 32-bit range and overflows.
            Assert.Equal(5, toInt.Target(toInt, 5.7));
            Assert.Throws<OverflowException>(() => toInt.Target(toInt, 1L << 40));
            var isTrue = module_specfun.__site_istrue_1638_59;
            // An empty tuple is false in Python.
            Assert.False(isTrue.Target(isTrue, new PythonTuple()));
            var missing = module___odrpack.__site_get_func_name_70_19;
            // The int 1 has no func_name, so the lookup fails.
            Assert.ThrowsAny<Exception>(() => missing.Target(missing, 1, context));
        }

        [Fact]
        public unsafe void ModuleStartsWithItsNameAndBuildsComplexValuesFromParts()
        {
            Assert.Equal("scipy.linalg.fblas", module_fblas.__module__);
            Assert.Null(module_fblas.__pyx_ptype_5numpy_ndarray);

            var doubles = stackalloc double[2];
            // The helper writes the real part then the imaginary part into the 16 bytes and
            // returns the pointer it was given.
            Assert.True(module_fblas.__pyx_t_double_complex_from_parts((std.i*)doubles, 3, -4) == (std.i*)doubles);
            Assert.Equal(new[] { 3.0, -4.0 }, new[] { doubles[0], doubles[1] });
            var floats = stackalloc float[2];
            // This float variant fills the 8-byte std.h layout the same way.
            module_fblas.__pyx_t_float_complex_from_parts((std.h*)floats, 1.5f, -2f);
            Assert.Equal(new[] { 1.5f, -2f }, new[] { floats[0], floats[1] });
            std.o value;
            module__cephes.__pyx_t_double_complex_from_parts(&value, 0.5, 2);
            Assert.Equal(0.5, value.real);
            Assert.Equal(2, value.imag);
        }

        [Fact]
        public void UninitializerKeepsRegisteredHandlers()
        {
            // The uninitializer is shared by the process. The count is read first because other
            // handlers may already be registered, and the added handler stays registered for the
            // rest of the process.
            var uninitializer = CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer;
            var count = uninitializer.Count;
            EventHandler handler = (sender, arguments) => { };
            uninitializer.AddHandler(handler);
            Assert.Equal(count + 1, uninitializer.Count);
            // Peek returns the handler added last.
            Assert.Same(handler, uninitializer.Peek());
        }

        [Fact]
        public unsafe void CallbackTypesAndOptionalArgumentsServeTheirCallers()
        {
            // The delegate makes a round trip through a native function pointer: comparing 1 with
            // 2 gives -1. GC.KeepAlive at the end keeps the delegate alive, because the pointer
            // alone does not.
            __pyx_delegate_t_5scipy_6signal_11sigtoolsmod_DOUBLE_compare compare = (a, b) => (*a).CompareTo(*b);
            var pointer = Marshal.GetFunctionPointerForDelegate(compare);
            var native = Marshal.GetDelegateForFunctionPointer<__pyx_delegate_t_5scipy_6signal_11sigtoolsmod_DOUBLE_compare>(pointer);
            double low = 1, high = 2;
            Assert.Equal(-1, native(&low, &high));

            // By Cython convention __pyx_n counts the optional arguments supplied, so a default
            // struct means none were given, and __pyx_n = 1 means only precision is set.
            var options = new __pyx_opt_args_5scipy_7special_7specfun_fw_asfortranarray();
            Assert.Equal(0, options.__pyx_n);
            var spline = new FIFT.__pyx_opt_args_5scipy_6signal_6spline_symiirorder1 { __pyx_n = 1, precision = 1e-6 };
            Assert.Equal(1e-6, spline.precision);
            GC.KeepAlive(compare);
        }
    }
}
