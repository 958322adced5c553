// Stand-in for the maker's utility library DelftTools.Utils: a list that reports its changes, and
// passes on the changes of items that are collections themselves (sender is the list that changed).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DelftTools.Utils.Collections.Generic
{
    public interface IEventedList<T> : IList<T>, INotifyCollectionChange
    {
    }

    public class EventedList<T> : Collection<T>, IEventedList<T>
    {
        public EventedList()
        {
        }

        public EventedList(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Subscribe(item, true);
            OnCollectionChanged(this, new NotifyCollectionChangingEventArgs(NotifyCollectionChangeAction.Add, item, index));
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            Subscribe(item, false);
            OnCollectionChanged(this, new NotifyCollectionChangingEventArgs(NotifyCollectionChangeAction.Remove, item, index));
        }

        protected override void SetItem(int index, T item)
        {
            Subscribe(this[index], false);
            base.SetItem(index, item);
            Subscribe(item, true);
            OnCollectionChanged(this, new NotifyCollectionChangingEventArgs(NotifyCollectionChangeAction.Replace, item, index));
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                Subscribe(item, false);
            }
            base.ClearItems();
            OnCollectionChanged(this, new NotifyCollectionChangingEventArgs(NotifyCollectionChangeAction.Reset, null, -1));
        }

        private void Subscribe(T item, bool subscribe)
        {
            var collection = item as INotifyCollectionChange;
            if (collection == null)
            {
                return;
            }
            collection.CollectionChanged -= OnCollectionChanged;
            if (subscribe)
            {
                collection.CollectionChanged += OnCollectionChanged;
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangingEventArgs e)
        {
            CollectionChanged?.Invoke(sender, e);
        }
    }
}
