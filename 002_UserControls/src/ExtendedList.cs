/*
 * Wraps a private List<T> behind IList<T> and raises events as items go in or out. Add and Insert
 * raise ItemAdded, Remove raises ItemRemoved, AddRange and RemoveRange raise the range events, and
 * Clear raises ItemsCleared; RemoveAt and the indexer setter raise none.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UserControls
{
    public class ExtendedList<T> : IList<T>
    {
        private List<T> items;

        public event EventHandler<ListChangedEventArgs<T>> ItemAdded;
        public event EventHandler<ListChangedEventArgs<T>> ItemRemoved;
        public event EventHandler<ListChangedEventArgs<T>> ItemRangeAdded;
        public event EventHandler<ListChangedEventArgs<T>> ItemRangeRemoved;
        public event EventHandler<EventArgs> ItemsCleared;

        /// <summary>
        /// Copies the given list, so later changes to either list do not affect the other.
        /// </summary>
        public ExtendedList(List<T> list)
        {
            items = new List<T>(list);
        }

        /// <summary>
        /// Copies only the items; handlers subscribed to the source list are not carried over.
        /// </summary>
        public ExtendedList(ExtendedList<T> list)
        {
            items = new List<T>(list.items);
        }

        public ExtendedList()
        {
            items = new List<T>();
        }

        #region ExtList implemenation

        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        /// <summary>
        /// ItemAdded is raised before the item is placed, so a handler that reads the list still
        /// sees it without the new item.
        /// </summary>
        public void Insert(int index, T item)
        {
            if (ItemAdded != null)
                ItemAdded(this, new ListChangedEventArgs<T>() {item = item });
            items.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public T this[int index]
        {
            get
            {
                return items[index];
            }
            set
            {
                items[index] = value;
            }
        }

        public void Add(T item)
        {
            if (ItemAdded != null)
                ItemAdded(this, new ListChangedEventArgs<T>() { item = item });

            items.Add(item);
        }

        public void Clear()
        {
            // Items are removed first, and ItemsCleared is raised even when the list was already
            // empty.
            items.Clear();
            if (ItemsCleared != null)
                ItemsCleared.Invoke(this, new EventArgs());
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Only the first equal item is removed, and ItemRemoved is raised after the removal and
        /// only when the item was present.
        /// </summary>
        public bool Remove(T item)
        {
            if (items.Contains(item))
            {
                bool result = items.Remove(item);
                if (ItemRemoved != null)
                {
                    ItemRemoved(this, new ListChangedEventArgs<T>() { item = item });
                }
                return result;
            }
            else
                return false;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion

        #region IList Members

        public bool IsReadOnly
        {
            get { return false; }
        }
        #endregion

        public void AddRange(List<T> collection)
        {
            items.AddRange(collection.ToList());
            // The event hands out the caller's own list, not the copy that was added, and is
            // skipped when that list is empty.
            if (collection.Count > 0 && ItemRangeAdded != null)
            {
                ItemRangeAdded(this, new ListChangedEventArgs<T>()
                {
                    collection=collection
                });
            }
            
        }

        public void RemoveRange(List<T> collection)
        {
            // Every copy of the given items is removed; other items keep their repeats. The inner
            // list is replaced.
            items = items.Where(item => !collection.Contains(item)).ToList();
            // The event is raised whenever the given list is non-empty, even if none of its items
            // were in this list.
            if (collection.Count > 0 && ItemRangeRemoved != null)
            {
                ItemRangeRemoved(this, new ListChangedEventArgs<T>() 
                {
                    collection = collection
                });
            }
        }
    }

    /// <summary>
    /// Each event sets only one member: item for single-item events and collection for range
    /// events; the other keeps its default.
    /// </summary>
    public class ListChangedEventArgs<T>:EventArgs
    {

        public T item { get; set; }

        public IEnumerable<T> collection { get; set; }

    }
}
