// Stand-in for the GUI of the maker's host application (DelftTools.Shell.Gui): a WinForms main window
// with the tool windows on the left, the document views in the middle, and on the right the items of
// the project's root folder above a property grid for the selection. A failed user action is reported
// in the log, and the program goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DelftTools.Controls;
using DelftTools.Shell.Core;
using DeltaShell.Plugins.Scripting;
using DeltaShell.Plugins.Scripting.Gui.Forms;
using log4net;

namespace DelftTools.Shell.Gui
{
    public class HostGui : IGui
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(HostGui));

        private readonly List<GuiPlugin> plugins = new List<GuiPlugin>();
        private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
        private readonly ListBox projectItems = new ListBox { Dock = DockStyle.Fill };
        private readonly MenuStrip menu = new MenuStrip();
        private object selection;

        static HostGui()
        {
            System.Windows.Forms.Application.ThreadException += (s, e) => Log.Error(e.Exception.Message, e.Exception);
        }

        public HostGui(HostApplication application)
        {
            Application = application;
            var documents = new TabControl { Dock = DockStyle.Fill, ShowToolTips = true };
            var toolWindows = new TabControl { Dock = DockStyle.Fill };
            DocumentViews = new ViewList(documents);
            ToolWindowViews = new ViewList(toolWindows);
            var resolver = new ViewResolver(DocumentViews);
            resolver.ViewInfos.Add(new ViewInfo { DataType = typeof(Script), ViewType = typeof(ScriptingView) });
            DocumentViewsResolver = resolver;

            var right = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            right.Panel1.Controls.Add(projectItems);
            right.Panel2.Controls.Add(propertyGrid);
            var middle = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel2 };
            middle.Panel1.Controls.Add(documents);
            middle.Panel2.Controls.Add(right);
            var main = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            main.Panel1.Controls.Add(toolWindows);
            main.Panel2.Controls.Add(middle);
            MainWindow = new Form { Text = "Toolbox host", Width = 1100, Height = 700 };
            MainWindow.Controls.Add(main);
            MainWindow.Controls.Add(menu);
            MainWindow.MainMenuStrip = menu;
            MainWindow.Load += (s, e) =>
            {
                main.SplitterDistance = 300;
                middle.SplitterDistance = middle.Width - 300;
            };

            application.Project.RootFolder.ItemAdded += (s, e) =>
            {
                projectItems.Items.Clear();
                projectItems.Items.AddRange(application.Project.RootFolder.Items.ToArray());
            };
            projectItems.SelectedIndexChanged += (s, e) => Selection = projectItems.SelectedItem;
        }

        public Form MainWindow { get; private set; }

        public IApplication Application { get; private set; }

        public IEnumerable<GuiPlugin> Plugins
        {
            get { return plugins; }
        }

        /// <summary>The property grid shows the selection through the properties object a plug-in gives for it.</summary>
        public object Selection
        {
            get { return selection; }
            set
            {
                selection = value;
                var info = plugins.SelectMany(p => p.GetPropertyInfos()).FirstOrDefault(pi => pi.ObjectType.IsInstanceOfType(value));
                object shown = value;
                if (info != null)
                {
                    shown = Activator.CreateInstance(info.PropertyType);
                    info.PropertyType.GetProperty("Data").SetValue(shown, value);
                }
                propertyGrid.SelectedObject = shown;
            }
        }

        public IViewList DocumentViews { get; private set; }

        public IViewResolver DocumentViewsResolver { get; private set; }

        public IViewList ToolWindowViews { get; private set; }

        public void AddPlugin(GuiPlugin plugin)
        {
            plugin.Gui = this;
            plugins.Add(plugin);
        }

        /// <summary>
        /// Activates the plug-ins in the order they were added. Where WPF runs (not under Mono), it
        /// reads each plug-in's ribbon once and hands itself to the ribbon's GUI commands.
        /// </summary>
        public void Run()
        {
            foreach (var plugin in plugins)
            {
                plugin.Activate();
            }
            if (Type.GetType("Mono.Runtime") != null)
            {
                return;
            }
            foreach (var ribbon in plugins.Select(p => p.RibbonCommandHandler).Where(r => r != null))
            {
                foreach (var command in ribbon.Commands.OfType<IGuiCommand>())
                {
                    command.Gui = this;
                }
            }
        }

        /// <summary>A menu item that executes the command and shows whether it is checked.</summary>
        public void AddMenuCommand(string menuName, string text, ICommand command)
        {
            var menuItem = menu.Items.OfType<ToolStripMenuItem>().FirstOrDefault(i => i.Text == menuName);
            if (menuItem == null)
            {
                menuItem = new ToolStripMenuItem(menuName);
                menu.Items.Add(menuItem);
            }
            var item = new ToolStripMenuItem(text);
            item.Click += (s, e) => command.Execute();
            menuItem.DropDownOpening += (s, e) =>
            {
                item.Checked = command.Checked;
                item.Enabled = command.Enabled;
            };
            menuItem.DropDownItems.Add(item);
        }
    }

    /// <summary>Views as the pages of a tab control.</summary>
    public class ViewList : IViewList
    {
        private readonly TabControl tabs;

        public ViewList(TabControl tabs)
        {
            this.tabs = tabs;
        }

        public IView ActiveView
        {
            get { return tabs.SelectedTab == null ? null : (IView)tabs.SelectedTab.Tag; }
            set { tabs.SelectedTab = Page(value); }
        }

        public void Add(IView view)
        {
            Add(view, ViewLocation.Document);
        }

        public void Add(IView view, ViewLocation location)
        {
            var control = (Control)view;
            control.Dock = DockStyle.Fill;
            var page = new TabPage(view.Text) { Tag = view };
            page.Controls.Add(control);
            tabs.TabPages.Add(page);
            tabs.SelectedTab = page;
        }

        public bool Contains(IView view)
        {
            return Page(view) != null;
        }

        public bool Remove(IView view)
        {
            var page = Page(view);
            if (page == null)
            {
                return false;
            }
            tabs.TabPages.Remove(page);
            page.Controls.Clear();
            return true;
        }

        public void SetTooltip(IView view, string tooltip)
        {
            Page(view).ToolTipText = tooltip;
        }

        public IEnumerator<IView> GetEnumerator()
        {
            return tabs.TabPages.Cast<TabPage>().Select(p => (IView)p.Tag).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private TabPage Page(IView view)
        {
            return tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == view);
        }
    }

    /// <summary>Finds, creates and closes the document views of data through the registered view infos.</summary>
    public class ViewResolver : IViewResolver
    {
        private readonly IViewList views;

        public ViewResolver(IViewList views)
        {
            this.views = views;
            ViewInfos = new List<ViewInfo>();
        }

        public IList<ViewInfo> ViewInfos { get; private set; }

        public bool OpenViewForData(object data, Type viewType, bool alwaysShowDialog)
        {
            var view = views.FirstOrDefault(v => v.Data == data && (viewType == null || viewType.IsInstanceOfType(v)));
            if (view == null)
            {
                view = CreateViewForData(data, vi => viewType == null || vi.ViewType == viewType);
                if (view == null)
                {
                    return false;
                }
                views.Add(view);
            }
            views.ActiveView = view;
            return true;
        }

        public IView CreateViewForData(object data, Func<ViewInfo, bool> selectViewInfo)
        {
            var viewInfo = ViewInfos.FirstOrDefault(vi => vi.DataType.IsInstanceOfType(data) && selectViewInfo(vi));
            if (viewInfo == null)
            {
                return null;
            }
            var view = (IView)Activator.CreateInstance(viewInfo.ViewType);
            view.ViewInfo = viewInfo;
            view.Data = data;
            return view;
        }

        public void CloseAllViewsFor(object data)
        {
            foreach (var view in views.Where(v => v.Data == data).ToList())
            {
                views.Remove(view);
                view.Dispose();
            }
        }
    }
}
