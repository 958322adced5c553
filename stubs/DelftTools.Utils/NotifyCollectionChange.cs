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
    }

    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangingEventArgs e);

    public interface INotifyCollectionChange
    {
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
