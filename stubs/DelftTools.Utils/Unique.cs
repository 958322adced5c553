// Stand-in for the maker's utility library DelftTools.Utils: objects with an id, and objects with a
// name.
namespace DelftTools.Utils.Data
{
    public interface IUnique<T>
    {
        T Id { get; set; }
    }

    public class Unique<T> : IUnique<T>
    {
        public virtual T Id { get; set; }
    }
}

namespace DelftTools.Utils
{
    public interface INameable
    {
        string Name { get; set; }
    }
}

namespace DelftTools.Utils.Editing
{
    public interface IEditableObject
    {
        bool IsEditing { get; }
    }
}
