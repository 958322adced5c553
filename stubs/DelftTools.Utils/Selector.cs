// Stand-in for the maker's utility library DelftTools.Utils: a read-only list whose items are computed
// from an index, e.g. a view of another list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DelftTools.Utils
{
    public abstract class Selector<T> : IList<T>
    {
        public abstract int Count { get; }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public T this[int index]
        {
            get { return Get(index); }
            set { throw new NotSupportedException(); }
        }

        protected abstract T Get(int index);

        public IEnumerator<T> GetEnumerator()
        {
            for (var i = 0; i < Count; i++)
            {
                yield return Get(i);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int IndexOf(T item)
        {
            var comparer = EqualityComparer<T>.Default;
            for (var i = 0; i < Count; i++)
            {
                if (comparer.Equals(Get(i), item))
                {
                    return i;
                }
            }
            return -1;
        }

        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.ToList().CopyTo(array, arrayIndex);
        }

        public void Add(T item)
        {
            throw new NotSupportedException();
        }

        public void Insert(int index, T item)
        {
            throw new NotSupportedException();
        }

        public bool Remove(T item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }
    }
}
