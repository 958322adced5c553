/*
 * Groups palette entries into a folder whose Items list is evented. The folder listens to
 * whichever list is current and passes each of that list's CollectionChanged events on through its
 * own CollectionChanged, so one subscription on the folder covers edits to its list.
 */
using DelftTools.Utils;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections;
using DelftTools.Utils.Collections.Generic;

namespace DeltaShell.Plugins.Toolbox.Entities
{
    [Entity]
    public class ToolboxItemFolder : ToolboxItem, INotifyCollectionChange
    {
        private IEventedList<ToolboxItem> items;

        /// <summary>
        /// Reports the changes of the items, of the items in subfolders too.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event NotifyCollectionChangingEventHandler CollectionChanging;

        public bool SkipChildItemEventBubbling { get; set; }

        public virtual IEventedList<ToolboxItem> Items
        {
            get { return items; }
            set
            {
                // Detaching from the old list first stops a replaced list from still raising this
                // folder's event; null is accepted on both sides.
                if (items != null)
                {
                    items.CollectionChanged -= OnItemsCollectionChanged;
                }
                items = value;
                if (items != null)
                {
                    items.CollectionChanged += OnItemsCollectionChanged;
                }
                OnPropertyChanged(nameof(Items));
            }
        }

        public ToolboxItemFolder()
        {
        }

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangingEventArgs e)
        {
            // The list, not the folder, is passed on as the sender.
            CollectionChanged?.Invoke(sender, e);
        }
    }
}
