// Stand-in for the maker's utility library DelftTools.Utils: a list that reports its changes (before,
// cancellable, and after), and passes on the property changes of its items and the changes of items
// that are collections themselves (sender is the item or the list that changed).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DelftTools.Utils.Collections.Generic
{
    public interface IEventedList<T> : IList<T>, INotifyCollectionChange, INotifyPropertyChanged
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

        public event NotifyCollectionChangingEventHandler CollectionChanging;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>The property changes of the items, with the item as sender.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public bool SkipChildItemEventBubbling { get; set; }

        protected override void InsertItem(int index, T item)
        {
            if (Changing(NotifyCollectionChangeAction.Add, item, index))
            {
                return;
            }
            base.InsertItem(index, item);
            Subscribe(item, true);
            OnCollectionChanged(this, new NotifyCollectionChangingEventArgs(NotifyCollectionChangeAction.Add, item, index));
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            if (Changing(NotifyCollectionChangeAction.Remove, item, index))
            {
                return;
            }
            base.RemoveItem(index);
            Subscribe(item, false);
            OnCollectionChanged(this, new NotifyCollectionChangingEventArgs(NotifyCollectionChangeAction.Remove, item, index));
        }

        protected override void SetItem(int index, T item)
        {
            var oldItem = this[index];
            if (Changing(NotifyCollectionChangeAction.Replace, item, index))
            {
                return;
            }
            Subscribe(oldItem, false);
            base.SetItem(index, item);
            Subscribe(item, true);
            OnCollectionChanged(this, new NotifyCollectionChangingEventArgs(NotifyCollectionChangeAction.Replace, item, index) { OldItem = oldItem });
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

        /// <summary>Raises CollectionChanging; true when a handler cancelled the change.</summary>
        private bool Changing(NotifyCollectionChangeAction action, T item, int index)
        {
            var args = new NotifyCollectionChangingEventArgs(action, item, index);
            CollectionChanging?.Invoke(this, args);
            return args.Cancel;
        }

        private void Subscribe(T item, bool subscribe)
        {
            var notifier = item as INotifyPropertyChanged;
            if (notifier != null)
            {
                notifier.PropertyChanged -= OnPropertyChanged;
                if (subscribe)
                {
                    notifier.PropertyChanged += OnPropertyChanged;
                }
            }
            var collection = item as INotifyCollectionChange;
            if (collection == null || SkipChildItemEventBubbling)
            {
                return;
            }
            collection.CollectionChanged -= OnCollectionChanged;
            if (subscribe)
            {
                collection.CollectionChanged += OnCollectionChanged;
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(sender, e);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangingEventArgs e)
        {
            CollectionChanged?.Invoke(sender, e);
        }
    }
}
