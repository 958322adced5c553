/*
 * Demonstrates call sites for the modules command. One IronPython engine supplies the Python
 * values and, through a context built on an empty module dictionary, the global context.
 * module___odrpack and module_specfun initialise their sites with that context before any site is
 * invoked. Each site is called through its Target delegate, with the site itself passed first. The
 * last part fills a stack buffer through module_fblas.
 */
using System;
using clr___odrpack;
using clr_fblas;
using clr_specfun;
using IronPython.Hosting;
using IronPython.Runtime;
using Microsoft.Scripting.Hosting.Providers;

namespace Examples
{
    /// <summary>
    /// Sets up the call sites of odrpack and specfun against a real IronPython context, calls one site
    /// of each kind on Python values, and builds a complex value with the fblas helper.
    /// </summary>
    public static class ModulesExample
    {
        public static unsafe void Run()
        {
            var engine = Python.CreateEngine();
            var python = (PythonContext)HostingHelpers.GetLanguageContext(engine);
            var context = new ModuleContext(new PythonDictionary(), python).GlobalContext;
            module___odrpack.__Pyx_InitSites(context);
            module_specfun.__Pyx_InitSites(context);

            var values = engine.Execute<object>("[3, 1]");
            var append = module___odrpack.__site_get_append_323_18.Target(module___odrpack.__site_get_append_323_18, values, context);
            module___odrpack.__site_call1_61_23.Target(module___odrpack.__site_call1_61_23, context, append, 4);
            Console.WriteLine("get + invoke: [3, 1].append(4) -> " + engine.Operations.Format(values));
            var first = module___odrpack.__site_getindex_103_23.Target(module___odrpack.__site_getindex_103_23, values, 0);
            Console.WriteLine("get index:    values[0] -> " + first);
            var text = module___odrpack.__site_op_mod_73_27.Target(module___odrpack.__site_op_mod_73_27, "%d points", 7);
            Console.WriteLine("binary op:    \"%d points\" % 7 -> " + text);
            var sum = module_specfun.__site_op_add_636_25.Target(module_specfun.__site_op_add_636_25, 2.5, 4);
            Console.WriteLine("binary op:    2.5 + 4 -> " + sum);
            // Executing the text 5.7 hands the site a Python float, not a C# string.
            var order = module_specfun.__site_cvt_68_0.Target(module_specfun.__site_cvt_68_0, engine.Execute<object>("5.7"));
            Console.WriteLine("convert:      int(5.7) -> " + order);

            // These two doubles live on the stack and are read back below as the real and
            // imaginary parts. The memory ends when Run returns, so the pointer passed on must not
            // be kept.
            var complex = stackalloc double[2];
            module_fblas.__pyx_t_double_complex_from_parts((std.i*)complex, 3, 4);
            Console.WriteLine("complex:      from parts (3, 4) -> " + complex[0] + " + " + complex[1] + "i");
            Console.WriteLine("module:       " + module_fblas.__module__);
        }
    }
}
