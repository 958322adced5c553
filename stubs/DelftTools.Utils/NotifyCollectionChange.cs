// Stand-in for the maker's utility library DelftTools.Utils: collection-change events of its evented
// collections.
using System;

namespace DelftTools.Utils.Collections
{
    public enum NotifyCollectionChangeAction
    {
        Add,
        Remove,
        Replace,
        Reset
    }

    public class NotifyCollectionChangingEventArgs : EventArgs
    {
        public NotifyCollectionChangingEventArgs(NotifyCollectionChangeAction action, object item, int index)
        {
            Action = action;
            Item = item;
            Index = index;
        }

        public NotifyCollectionChangeAction Action { get; private set; }

        public object Item { get; private set; }

        public int Index { get; private set; }

        /// <summary>The item replaced, for Replace.</summary>
        public object OldItem { get; set; }

        /// <summary>Set by a CollectionChanging handler to stop the change.</summary>
        public bool Cancel { get; set; }
    }

    public delegate void NotifyCollectionChangingEventHandler(object sender, NotifyCollectionChangingEventArgs e);

    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangingEventArgs e);

    public interface INotifyCollectionChanging
    {
        event NotifyCollectionChangingEventHandler CollectionChanging;
    }

    public interface INotifyCollectionChanged
    {
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }

    public interface INotifyCollectionChange : INotifyCollectionChanging, INotifyCollectionChanged
    {
        /// <summary>When set, the changes of items that are collections themselves are not passed on.</summary>
        bool SkipChildItemEventBubbling { get; set; }
    }
}
