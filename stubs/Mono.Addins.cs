// Stand-in for Mono.Addins, the add-in engine through which the host finds its plug-ins. Plumbing
// only: the host stand-in is handed its plug-ins directly.
using System;

namespace Mono.Addins
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ExtensionAttribute : Attribute
    {
        public ExtensionAttribute(Type type)
        {
        }
    }
}
