// Stand-in for the maker's function library (DelftTools.Functions): a function of argument variables
// with component variables holding its values, and the variables themselves. A function's values are
// those of its first component; a filter on an argument (e.g. one time) selects the matching slice.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DelftTools.Functions.Filters;
using DelftTools.Utils.Collections.Generic;

namespace DelftTools.Functions
{
    public interface IFunction : INotifyPropertyChanged
    {
        string Name { get; set; }

        IEventedList<IVariable> Arguments { get; }

        IEventedList<IVariable> Components { get; }

        /// <summary>The filters that make this function a view of its parent.</summary>
        IList<IVariableFilter> Filters { get; }

        IFunction Parent { get; set; }

        event EventHandler<FunctionValuesChangingEventArgs> ValuesChanged;

        IMultiDimensionalArray GetValues(params IVariableFilter[] filters);

        IMultiDimensionalArray<T> GetValues<T>(params IVariableFilter[] filters);

        void SetValues(IEnumerable values, params IVariableFilter[] filters);
    }

    public interface IVariable : IFunction
    {
        Type ValueType { get; }

        IMultiDimensionalArray Values { get; }

        /// <summary>All values, also those a filter of this variable hides.</summary>
        IMultiDimensionalArray AllValues { get; }

        object NoDataValue { get; set; }

        IList NoDataValues { get; }

        object MinValue { get; }

        object MaxValue { get; }

        /// <summary>The number of values along this argument.</summary>
        int FixedSize { get; set; }
    }

    public class FunctionValuesChangingEventArgs : EventArgs
    {
    }

    public class Function : IFunction
    {
        public Function()
        {
            Arguments = new EventedList<IVariable>();
            Components = new EventedList<IVariable>();
            Filters = new List<IVariableFilter>();
        }

        public string Name { get; set; }

        public IEventedList<IVariable> Arguments { get; private set; }

        public IEventedList<IVariable> Components { get; private set; }

        public IList<IVariableFilter> Filters { get; private set; }

        public IFunction Parent { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<FunctionValuesChangingEventArgs> ValuesChanged;

        /// <summary>The values of the first component that every filter (on an argument) lets through.</summary>
        public virtual IMultiDimensionalArray GetValues(params IVariableFilter[] filters)
        {
            return GetValues<object>(filters);
        }

        public virtual IMultiDimensionalArray<T> GetValues<T>(params IVariableFilter[] filters)
        {
            var values = Components[0].Values.Cast<object>().ToList();
            var shape = Arguments.Select(a => a.Values.Count).ToArray();
            var selected = Enumerable.Range(0, values.Count).Where(i => Selected(i, shape, Filters.Concat(filters))).ToList();
            return new MultiDimensionalArray<T>(selected.Select(i => (T)Convert.ChangeType(values[i], typeof(T) == typeof(object) ? values[i].GetType() : typeof(T))));
        }

        /// <summary>Sets the values of the first component that every filter lets through, in order.</summary>
        public virtual void SetValues(IEnumerable values, params IVariableFilter[] filters)
        {
            var target = Components[0].Values;
            var shape = Arguments.Select(a => a.Values.Count).ToArray();
            var indices = Enumerable.Range(0, target.Count).Where(i => Selected(i, shape, Filters.Concat(filters))).ToList();
            var position = 0;
            foreach (var value in values)
            {
                target[indices[position++]] = Convert.ChangeType(value, Components[0].ValueType);
            }
            OnValuesChanged();
        }

        protected void OnValuesChanged()
        {
            ValuesChanged?.Invoke(this, new FunctionValuesChangingEventArgs());
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool Selected(int flatIndex, int[] shape, IEnumerable<IVariableFilter> filters)
        {
            foreach (var filter in filters.OfType<IVariableValueFilter>())
            {
                var argument = Arguments.IndexOf(filter.Variable);
                if (argument < 0)
                {
                    continue;
                }
                var index = flatIndex / shape.Skip(argument + 1).Aggregate(1, (a, b) => a * b) % shape[argument];
                if (!filter.Values.Cast<object>().Contains(filter.Variable.Values[index]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}

namespace DelftTools.Functions.Generic
{
    public interface IVariable<T> : IVariable
    {
        new IMultiDimensionalArray<T> Values { get; set; }
    }

    public class Variable<T> : Function, IVariable<T>
    {
        private IMultiDimensionalArray<T> values = new MultiDimensionalArray<T>(Enumerable.Empty<T>());

        public Variable()
        {
            NoDataValues = new List<T>();
        }

        public Variable(string name) : this()
        {
            Name = name;
        }

        public Type ValueType
        {
            get { return typeof(T); }
        }

        public IMultiDimensionalArray<T> Values
        {
            get { return values; }
            set
            {
                values = value;
                OnValuesChanged();
            }
        }

        IMultiDimensionalArray IVariable.Values
        {
            get { return values; }
        }

        public IMultiDimensionalArray AllValues
        {
            get { return values; }
        }

        /// <summary>The first of NoDataValues, or null.</summary>
        public object NoDataValue
        {
            get { return NoDataValues.Count > 0 ? NoDataValues[0] : null; }
            set
            {
                NoDataValues.Clear();
                if (value != null)
                {
                    NoDataValues.Add((T)Convert.ChangeType(value, typeof(T)));
                }
            }
        }

        public IList NoDataValues { get; private set; }

        /// <summary>The smallest value that is not a no-data value.</summary>
        public object MinValue
        {
            get { return DataValues().OrderBy(v => v).Cast<object>().FirstOrDefault(); }
        }

        public object MaxValue
        {
            get { return DataValues().OrderByDescending(v => v).Cast<object>().FirstOrDefault(); }
        }

        public int FixedSize
        {
            get { return values.Count; }
            set { }
        }

        /// <summary>A variable's own values; a filter on the variable itself selects those it holds.</summary>
        public override IMultiDimensionalArray<TValue> GetValues<TValue>(params IVariableFilter[] filters)
        {
            var selected = filters.OfType<IVariableValueFilter>().Where(f => f.Variable == this).ToList();
            return new MultiDimensionalArray<TValue>(values.Where(v => selected.All(f => f.Values.Contains(v))).Select(v => (TValue)(object)v));
        }

        private IEnumerable<T> DataValues()
        {
            return values.Where(v => !NoDataValues.Contains(v) && !(v is double && double.IsNaN((double)(object)v)));
        }
    }
}
