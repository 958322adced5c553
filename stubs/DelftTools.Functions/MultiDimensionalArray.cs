// Stand-in for the maker's function library (DelftTools.Functions): an array of values with a shape,
// indexed flat (row-major) or by one index per dimension.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DelftTools.Functions
{
    public interface IMultiDimensionalArray : IList
    {
        int[] Shape { get; }

        object this[params int[] index] { get; set; }
    }

    public interface IMultiDimensionalArray<T> : IMultiDimensionalArray, IList<T>
    {
        new int Count { get; }

        new T this[int index] { get; set; }

        new T this[params int[] index] { get; set; }
    }

    public class MultiDimensionalArray<T> : IMultiDimensionalArray<T>
    {
        private readonly List<T> values;

        /// <summary>A one-dimensional array of the values.</summary>
        public MultiDimensionalArray(IEnumerable<T> values)
        {
            this.values = values.ToList();
            Shape = new[] { this.values.Count };
        }

        /// <summary>An array of the given shape, filled with the default value.</summary>
        public MultiDimensionalArray(T defaultValue, params int[] shape)
        {
            Shape = shape;
            values = Enumerable.Repeat(defaultValue, shape.Aggregate(1, (a, b) => a * b)).ToList();
        }

        public int[] Shape { get; private set; }

        public int Count
        {
            get { return values.Count; }
        }

        public T this[int index]
        {
            get { return values[index]; }
            set { values[index] = value; }
        }

        public T this[params int[] index]
        {
            get { return values[FlatIndex(index)]; }
            set { values[FlatIndex(index)] = value; }
        }

        object IMultiDimensionalArray.this[params int[] index]
        {
            get { return this[index]; }
            set { this[index] = (T)value; }
        }

        object IList.this[int index]
        {
            get { return values[index]; }
            set { values[index] = (T)value; }
        }

        private int FlatIndex(int[] index)
        {
            if (index.Length == 1)
            {
                return index[0];
            }
            var flat = 0;
            for (var i = 0; i < index.Length; i++)
            {
                flat = flat * Shape[i] + index[i];
            }
            return flat;
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return values; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        public void Add(T item)
        {
            values.Add(item);
            Shape = new[] { values.Count };
        }

        int IList.Add(object value)
        {
            Add((T)value);
            return values.Count - 1;
        }

        public void Clear()
        {
            values.Clear();
            Shape = new[] { 0 };
        }

        public bool Contains(T item)
        {
            return values.Contains(item);
        }

        bool IList.Contains(object value)
        {
            return value is T && values.Contains((T)value);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            values.CopyTo(array, arrayIndex);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)values).CopyTo(array, index);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return values.GetEnumerator();
        }

        public int IndexOf(T item)
        {
            return values.IndexOf(item);
        }

        int IList.IndexOf(object value)
        {
            return value is T ? values.IndexOf((T)value) : -1;
        }

        public void Insert(int index, T item)
        {
            values.Insert(index, item);
            Shape = new[] { values.Count };
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (T)value);
        }

        public bool Remove(T item)
        {
            var removed = values.Remove(item);
            Shape = new[] { values.Count };
            return removed;
        }

        void IList.Remove(object value)
        {
            Remove((T)value);
        }

        public void RemoveAt(int index)
        {
            values.RemoveAt(index);
            Shape = new[] { values.Count };
        }
    }
}
