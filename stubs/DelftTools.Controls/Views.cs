// Stand-in for the maker's controls library (DelftTools.Controls): views, view infos and commands.
using System;
using System.Drawing;

namespace DelftTools.Controls
{
    public interface IView : IDisposable
    {
        object Data { get; set; }

        string Text { get; set; }

        Image Image { get; set; }

        ViewInfo ViewInfo { get; set; }

        bool Visible { get; }

        void EnsureVisible(object item);
    }

    /// <summary>Which view shows which kind of data.</summary>
    public class ViewInfo
    {
        public Type DataType { get; set; }

        public Type ViewType { get; set; }
    }

    public interface ICommand
    {
        bool Enabled { get; }

        bool Checked { get; }

        void Execute(params object[] arguments);
    }

    public abstract class Command : ICommand
    {
        public virtual bool Enabled
        {
            get { return true; }
        }

        public virtual bool Checked
        {
            get { return false; }
        }

        public void Execute(params object[] arguments)
        {
            OnExecute(arguments);
        }

        protected abstract void OnExecute(params object[] arguments);
    }

    public interface IMenuItem
    {
    }
}
