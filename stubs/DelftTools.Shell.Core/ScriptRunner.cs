// Stand-in for the script runner of the maker's host application (DelftTools.Shell.Core): it hands
// on to IronPython, with one engine and one scope for all scripts of the application.
using System;
using System.Linq;
using IronPython.Hosting;
using log4net;
using Microsoft.Scripting.Hosting;

namespace DelftTools.Shell.Core
{
    public class ScriptRunner
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ScriptRunner));

        private readonly ScriptEngine engine = Python.CreateEngine();
        private readonly ScriptScope scope;

        public ScriptRunner()
        {
            scope = engine.CreateScope();
        }

        /// <summary>Runs the code; a Python error is logged, not thrown.</summary>
        public void RunScript(string code)
        {
            try
            {
                engine.Execute(code, scope);
            }
            catch (Exception e)
            {
                Log.Error(engine.GetService<ExceptionOperations>().FormatException(e));
            }
        }

        public void AddAdditionalSearchPath(string path)
        {
            var paths = engine.GetSearchPaths().ToList();
            if (!paths.Contains(path))
            {
                paths.Add(path);
                engine.SetSearchPaths(paths);
            }
        }

        public void RemoveAdditionalSearchPath(string path)
        {
            var paths = engine.GetSearchPaths().ToList();
            if (paths.Remove(path))
            {
                engine.SetSearchPaths(paths);
            }
        }
    }
}
