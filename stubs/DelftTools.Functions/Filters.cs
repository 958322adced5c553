// Stand-in for the maker's function library (DelftTools.Functions.Filters): filters that select
// values of a function by the values of one of its arguments.
using System.Collections;
using System.Collections.Generic;

namespace DelftTools.Functions.Filters
{
    public interface IVariableFilter
    {
        IVariable Variable { get; }
    }

    public interface IVariableValueFilter : IVariableFilter
    {
        IList Values { get; }
    }

    public class VariableValueFilter<T> : IVariableValueFilter
    {
        public VariableValueFilter(IVariable variable, T value)
        {
            Variable = variable;
            Values = new List<T> { value };
        }

        public IVariable Variable { get; private set; }

        public IList Values { get; private set; }
    }
}
