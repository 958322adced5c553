// Stand-in for the maker's utility library DelftTools.Utils: the change-notification interface of its
// entities.
using System.ComponentModel;

namespace DelftTools.Utils
{
    public interface INotifyPropertyChange : INotifyPropertyChanged, INotifyPropertyChanging
    {
        bool HasParent { get; set; }
    }
}
