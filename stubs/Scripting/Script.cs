// Stand-in for the maker's scripting plug-in (DeltaShell.Plugins.Scripting): a named piece of Python
// code.
namespace DeltaShell.Plugins.Scripting
{
    public class Script
    {
        public string Name { get; set; }

        public string Code { get; set; }
    }
}
