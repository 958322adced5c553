// Stand-in for the maker's utility library DelftTools.Utils: the Entity aspect (a PostSharp aspect; the
// weaver is not available), and the other aspect attributes, plumbing only. Where woven code calls the
// aspect (ThemeItem), it performs intercepted sets and raises the change events; the other entities
// raise their events by hand.
using System;
using System.ComponentModel;
using DelftTools.Utils.Collections;
using PostSharp.Aspects;

namespace DelftTools.Utils.Aop
{
    [AttributeUsage(AttributeTargets.Class)]
    public class EntityAttribute : InstanceLevelAspect, INotifyPropertyChange, INotifyCollectionChange, INotifyPropertyChanging
    {
        public enum EntityEventType
        {
            PropertyChanging,
            PropertyChanged,
            CollectionChanging,
            CollectionChanged
        }

        public bool FireOnCollectionChange { get; set; }

        public bool FireOwnerEvents { get; set; }

        public bool HasParent { get; set; }

        public bool SkipChildItemEventBubbling { get; set; }

        /// <summary>The owner's hook for every event the aspect raises.</summary>
        public Action<object, EventArgs, EntityEventType> OnEntityEventMethod { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        public event NotifyCollectionChangingEventHandler CollectionChanging;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public override object CreateInstance(AdviceArgs adviceArgs)
        {
            return new EntityAttribute { FireOnCollectionChange = FireOnCollectionChange, FireOwnerEvents = FireOwnerEvents };
        }

        public void OnPropertySet(LocationInterceptionArgs args)
        {
            Raise(args.Instance, new PropertyChangingEventArgs(args.LocationName), EntityEventType.PropertyChanging);
            args.ProceedSetValue();
            Raise(args.Instance, new PropertyChangedEventArgs(args.LocationName), EntityEventType.PropertyChanged);
        }

        public void OnFieldSet(LocationInterceptionArgs args)
        {
            args.ProceedSetValue();
        }

        public void OnEntityEvent(object sender, EventArgs e, EntityEventType entityEventType)
        {
            switch (entityEventType)
            {
                case EntityEventType.PropertyChanging:
                    PropertyChanging?.Invoke(sender, (PropertyChangingEventArgs)e);
                    break;
                case EntityEventType.PropertyChanged:
                    PropertyChanged?.Invoke(sender, (PropertyChangedEventArgs)e);
                    break;
                case EntityEventType.CollectionChanging:
                    CollectionChanging?.Invoke(sender, (NotifyCollectionChangingEventArgs)e);
                    break;
                default:
                    CollectionChanged?.Invoke(sender, (NotifyCollectionChangingEventArgs)e);
                    break;
            }
        }

        public void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Raise(sender, e, EntityEventType.PropertyChanged);
        }

        public void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            Raise(sender, e, EntityEventType.PropertyChanging);
        }

        public void OnCollectionChanged(object sender, NotifyCollectionChangingEventArgs e)
        {
            Raise(sender, e, EntityEventType.CollectionChanged);
        }

        public void OnCollectionChanging(object sender, NotifyCollectionChangingEventArgs e)
        {
            Raise(sender, e, EntityEventType.CollectionChanging);
        }

        /// <summary>Through the owner's hook when it has one, which hands the event back to OnEntityEvent.</summary>
        private void Raise(object sender, EventArgs e, EntityEventType entityEventType)
        {
            if (OnEntityEventMethod != null)
            {
                OnEntityEventMethod(sender, e, entityEventType);
            }
            else
            {
                OnEntityEvent(sender, e, entityEventType);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class NoNotifyPropertyChangeAttribute : Attribute
    {
    }

    /// <summary>Marks a property whose value is owned elsewhere, not by this object.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AggregationAttribute : Attribute
    {
    }

    /// <summary>Marks a method or property setter that is one edit action (for undo).</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public class EditActionAttribute : Attribute
    {
    }
}
