// Stand-in for the GUI of the maker's host application (DelftTools.Shell.Gui): the GUI plug-in type
// and what the host offers it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DelftTools.Controls;
using DelftTools.Shell.Core;

namespace DelftTools.Shell.Gui
{
    public abstract class GuiPlugin : IPlugin
    {
        public abstract string Name { get; }

        public abstract string DisplayName { get; }

        public abstract string Description { get; }

        public abstract string Version { get; }

        public virtual string FileFormatVersion
        {
            get { return Version; }
        }

        public virtual Forms.IRibbonCommandHandler RibbonCommandHandler
        {
            get { return null; }
        }

        /// <summary>Set by the host before it activates the plug-in.</summary>
        public IGui Gui { get; set; }

        public virtual void Activate()
        {
        }

        public virtual void Deactivate()
        {
        }

        public virtual IEnumerable<PropertyInfo> GetPropertyInfos()
        {
            return Enumerable.Empty<PropertyInfo>();
        }
    }

    public interface IGui
    {
        IApplication Application { get; }

        IEnumerable<GuiPlugin> Plugins { get; }

        object Selection { get; set; }

        IViewList DocumentViews { get; }

        IViewResolver DocumentViewsResolver { get; }

        IViewList ToolWindowViews { get; }
    }

    public interface IViewList : IEnumerable<IView>
    {
        IView ActiveView { get; set; }

        void Add(IView view);

        void Add(IView view, ViewLocation location);

        bool Contains(IView view);

        bool Remove(IView view);

        void SetTooltip(IView view, string tooltip);
    }

    public interface IViewResolver
    {
        bool OpenViewForData(object data, Type viewType, bool alwaysShowDialog);

        IView CreateViewForData(object data, Func<ViewInfo, bool> selectViewInfo);

        void CloseAllViewsFor(object data);
    }

    public enum ViewLocation
    {
        Document,
        Left
    }

    public interface IGuiCommand
    {
        IGui Gui { get; set; }
    }

    /// <summary>Which properties object the property grid shows for which kind of object.</summary>
    public class PropertyInfo
    {
        public Type ObjectType { get; set; }

        public Type PropertyType { get; set; }
    }

    public class ObjectProperties<T>
    {
        protected T data;

        [Browsable(false)]
        public object Data
        {
            get { return data; }
            set { data = (T)value; }
        }
    }
}

namespace DelftTools.Shell.Gui.Forms
{
    public interface IRibbonCommandHandler
    {
        IEnumerable<ICommand> Commands { get; }

        object GetRibbonControl();

        void ValidateItems();

        bool IsContextualTabVisible(string tabGroupName, string tabName);
    }
}
