// Stand-in for PostSharp, the aspect weaver, which no registry serves: the namespaces the code imports.
// The aspects' work is written by hand where a job needs it.
namespace PostSharp.Extensibility
{
    public enum MulticastInheritance
    {
        None
    }
}
