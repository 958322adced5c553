// Stand-in for the maker's utility library DelftTools.Utils: the Entity aspect, whose weaving (a
// PostSharp aspect) is not available. Plumbing only; the entities raise their events by hand.
using System;

namespace DelftTools.Utils.Aop
{
    [AttributeUsage(AttributeTargets.Class)]
    public class EntityAttribute : Attribute
    {
        public bool FireOnCollectionChange { get; set; }

        public bool FireOwnerEvents { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class NoNotifyPropertyChangeAttribute : Attribute
    {
    }
}
