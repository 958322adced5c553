// Stand-in for PostSharp, the aspect weaver, which no registry serves: the namespaces the code imports
// and the runtime types that woven code (ThemeItem) calls. An intercepted set proceeds to the field; the
// Entity aspect then reports the change. Elsewhere the aspects' work is written by hand where a job
// needs it.
using System;
using DelftTools.Utils.Aop;

namespace PostSharp.Extensibility
{
    public enum MulticastInheritance
    {
        None
    }
}

namespace PostSharp.Aspects
{
    public class Arguments
    {
        public static readonly Arguments Empty = new Arguments();
    }

    public class AdviceArgs
    {
        public AdviceArgs(object instance)
        {
            Instance = instance;
        }

        public object Instance { get; private set; }
    }

    public interface ICloneAwareAspect
    {
    }

    /// <summary>An aspect of which each instance of the target class gets its own copy.</summary>
    public abstract class InstanceLevelAspect : Attribute, ICloneAwareAspect
    {
        public abstract object CreateInstance(AdviceArgs adviceArgs);

        public virtual void RuntimeInitializeInstance()
        {
        }

        public virtual void OnCloned(ICloneAwareAspect original)
        {
        }
    }

    /// <summary>A set of a property or field, intercepted; ProceedSetValue performs it.</summary>
    public abstract class LocationInterceptionArgs
    {
        protected LocationInterceptionArgs(object instance)
        {
            Instance = instance;
        }

        public object Instance { get; protected set; }

        public string LocationName { get; set; }

        public abstract void ProceedSetValue();
    }
}

namespace PostSharp.Aspects.Internals
{
    public abstract class LocationBinding<T>
    {
        public abstract void SetValue(ref object instance, Arguments index, T value, object aspectArgs);

        public abstract T GetValue(ref object instance, Arguments index, object aspectArgs);
    }

    public class LocationInterceptionArgsImpl<T> : LocationInterceptionArgs
    {
        private readonly Arguments index;

        public LocationInterceptionArgsImpl(object instance, Arguments index) : base(instance)
        {
            this.index = index;
        }

        public LocationBinding<T> TypedBinding { get; set; }

        public T TypedValue { get; set; }

        public override void ProceedSetValue()
        {
            var instance = Instance;
            TypedBinding.SetValue(ref instance, index, TypedValue, this);
        }
    }
}

namespace PostSharp.ImplementationDetails_67d773f1
{
    /// <summary>Holds the Entity aspect from which each woven instance gets its own.</summary>
    public static class AspectHolder24
    {
        public static readonly object EntityAspect24 = new EntityAttribute();
    }
}
