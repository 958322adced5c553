/*
 * Shows a toolbox entity as a tree and routes user actions on its items to a collection of
 * pluggable item handlers. Assigning the Toolbox property pushes the toolbox into the tree and
 * every handler, then replaces the file-system synchronizer. Handlers added or removed later
 * receive the current toolbox or null through the evented list's change event. Right-clicking an
 * item builds a context menu from the handlers that claim it. Double-clicking either activates the
 * item through the first handler able to, or asks the host to open a view for a script member.
 * Host callbacks are cleared on dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DelftTools.Controls;
using DelftTools.Controls.Swf;
using DelftTools.Controls.Swf.TreeViewControls;
using DelftTools.Utils.Collections.Generic;
using DeltaShell.Plugins.Scripting;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Gui.NodePresenters;
using DeltaShell.Plugins.Toolbox.Handlers;
using log4net;
using DelftTools.Utils.Collections;
using DeltaShell.Plugins.Toolbox.Gui.Properties;

namespace DeltaShell.Plugins.Toolbox.Gui.Views
{
    public class ToolboxTreeView : UserControl, IView
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ToolboxTreeView));
        private ToolboxFileSystemSynchronizer synchronizer;
        private Entities.Toolbox toolbox;
        /// <summary>
        /// Backed by an EventedList whose change event keeps each handler's Toolbox in step with
        /// this control; exposed only as ICollection through Handlers.
        /// </summary>
        private readonly IList<IToolboxItemHandler> handlers;
        private readonly ToolboxItemNodePresenter toolboxItemNodePresenter;
        private Func<string, IList<ScriptMemberInfo>> getScriptSummary;

        private IContainer components;
        private DelftTools.Controls.Swf.TreeViewControls.TreeView treeView;
        private FolderBrowserDialog folderBrowserDialog1;

        public ToolboxTreeView()
        {
            InitializeComponent();
            var handlerList = new EventedList<IToolboxItemHandler>();
            handlerList.CollectionChanged += ToolboxTreeView_CollectionChanged;
            handlers = handlerList;
            // Kept in a field so a GetScriptSummary function assigned later can be forwarded to
            // it.
            toolboxItemNodePresenter = new ToolboxItemNodePresenter { GetToolboxItemContextMenu = GetToolboxItemContextMenu };
            // Presenters for the toolbox root, its items and script members; the root presenter
            // calls SetScriptingFolder when a folder change is requested.
            treeView.NodePresenters.Add(new ToolboxNodePresenter { ChangeScriptingFolder = SetScriptingFolder });
            treeView.NodePresenters.Add(toolboxItemNodePresenter);
            treeView.NodePresenters.Add(new ScriptMemberInfoNodePresenter());
            treeView.DoubleClick += TreeViewDoubleClick;
        }

        public ITreeView TreeView
        {
            get
            {
                return treeView;
            }
        }

        public ICollection<IToolboxItemHandler> Handlers
        {
            get
            {
                return handlers;
            }
        }

        public Entities.Toolbox Toolbox
        {
            get
            {
                return toolbox;
            }
            set
            {
                SetToolBox(value);
            }
        }
        
        #region IView
        public object Data
        {
            get
            {
                return toolbox;
            }
            // Assignments are ignored; the shown data changes only through Toolbox.
            set
            {}
        }

        public Image Image { get; set; }
        public ViewInfo ViewInfo { get; set; }

        bool IView.Visible
        {
            get
            {
                return Visible;
            }
        }

        #endregion IView

        /// <summary>
        /// Action invoked to set the toolbox scripting folder to the SelectedPath of the FolderBrowserDialog.
        /// </summary>
        public Action<string> SetToolboxScriptingFolder { get; set; }

        /// <summary>
        /// Function used to get the content of script files for display. 
        /// </summary>
        public Func<string, IList<ScriptMemberInfo>> GetScriptSummary {
            get { return getScriptSummary; }
            set
            {
                getScriptSummary = value;
                // Forwarded so item nodes can list the members of script files.
                toolboxItemNodePresenter.GetScriptSummary = value;
            }
        }

        /// <summary>
        /// Action that will be invoked when a 'zoom' into a member of a (filepath based) toolboxitem is requested.
        /// This should *not* require activating the toolboxitem (it can, but then the 'external changes should be synchronized)
        /// </summary>
        public Action<ToolboxItemScriptFile, ScriptMemberInfo> OpenViewFor { get; set; }

        public void EnsureVisible(object item)
        {
        }

        /// <summary>
        /// Does nothing unless the host supplied SetToolboxScriptingFolder. The local copy of the
        /// toolbox lets it be detached (disposing the synchronizer and clearing the tree and
        /// handlers) while the host switches folders, then reattached, which builds a new
        /// synchronizer.
        /// </summary>
        private void SetScriptingFolder()
        {
            if(SetToolboxScriptingFolder == null)
            {
                return;
            }

            if(folderBrowserDialog1.ShowDialog() == DialogResult.OK 
                    && Directory.Exists(folderBrowserDialog1.SelectedPath))
            {
                var toolbox = this.toolbox;
                SetToolBox(null);
                SetToolboxScriptingFolder(folderBrowserDialog1.SelectedPath);
                SetToolBox(toolbox);
            }
        }

        /// <summary>
        /// Order: field, tree and handlers first, then the old synchronizer is disposed and a new
        /// one is created with this control as its SynchronizingObject; a null toolbox leaves no
        /// synchronizer.
        /// </summary>
        private void SetToolBox(Entities.Toolbox toolbox)
        {
            this.toolbox = toolbox;
            treeView.Data = toolbox;
            Handlers.ForEach(h => h.Toolbox = toolbox);
            if(synchronizer != null)
            {
                synchronizer.Dispose();
            }
            synchronizer = toolbox != null ? new ToolboxFileSystemSynchronizer(toolbox) { SynchronizingObject = this } : null;
        }

        private IMenuItem GetToolboxItemContextMenu(ToolboxItem toolboxItem)
        {
            var contextMenuStrip = new ContextMenuStrip();

            // One entry per handler that is intended for the item; it is disabled when that
            // handler cannot activate it.
            foreach (var h in handlers.Where(h => h.IsIntendedFor(toolboxItem)))
            {
                var menuItem = new ToolStripMenuItem
                {
                    Text = h.Name,
                    Enabled = h.CanActivate(toolboxItem),
                    Image = h.Image
                };
                // The click lambda captures this local handler together with the item.
                var handler = h;
                menuItem.Click += (sender, args) =>
                {
                    if (!handler.Activate(toolboxItem))
                    {
                        Log.Error(string.Format(Resources.ToolboxTreeView_GetToolboxItemContextMenu_Failed_to___0__, handler.Name));
                    }
                };
                contextMenuStrip.Items.Add(menuItem);
            }

            // The first handler's entry is drawn bold; with no matching handlers an empty menu is
            // still returned.
            if (contextMenuStrip.Items.Count > 0)
            {
                contextMenuStrip.Items[0].Font = new Font(contextMenuStrip.Items[0].Font, FontStyle.Bold);
            }

            return new MenuItemContextMenuStripAdapter(contextMenuStrip);
        }

        private void TreeViewDoubleClick(object sender, EventArgs e)
        {
            if (treeView.SelectedNode == null)
            {
                return;
            }

            // Tag is checked for both types independently; a node that is neither is ignored.
            var toolboxItem = treeView.SelectedNode.Tag as ToolboxItem;
            if (toolboxItem != null)
            {
                Activate(toolboxItem);
            }

            var scriptMemberInfo = treeView.SelectedNode.Tag as ScriptMemberInfo;
            if(scriptMemberInfo != null && OpenViewFor != null)
            {
                // A member node is expected to sit under a script-file node; if the parent's Tag
                // is not a ToolboxItemScriptFile, nothing opens.
                var scriptFile = treeView.SelectedNode.Parent.Tag as ToolboxItemScriptFile;
                if(scriptFile == null)
                {
                    return;
                }
                OpenViewFor(scriptFile, scriptMemberInfo);
            }
        }

        private void Activate(ToolboxItem item)
        {
            // Unlike the context menu, the handler is chosen by CanActivate alone, taking the
            // first in collection order; if none qualifies the double-click does nothing.
            var handler = handlers.FirstOrDefault(h => h.CanActivate(item));
            if (handler == null)
            {
                return;
            }

            if(!handler.Activate(item))
            {
                Log.ErrorFormat(Resources.ToolboxTreeView_Activate_Could_not_activate__0_, item.Name);
            }
        }

        /// <summary>
        /// Items that are not handlers are ignored. Only Add and Remove are handled; any other
        /// action, such as a reset, throws ArgumentOutOfRangeException.
        /// </summary>
        private void ToolboxTreeView_CollectionChanged(object sender, NotifyCollectionChangingEventArgs e)
        {
            var handler = e.Item as IToolboxItemHandler;
            if (handler == null)
            {
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangeAction.Add: handler.Toolbox = toolbox;
                    break;
                case NotifyCollectionChangeAction.Remove: handler.Toolbox = null;
                    break;
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The synchronizer is disposed, the callbacks are cleared and the tree is detached
        /// whatever the disposing flag says; the designer components are disposed only when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (synchronizer != null)
            {
                synchronizer.Dispose();
            }

            toolboxItemNodePresenter.GetScriptSummary = null;
            SetToolboxScriptingFolder = null;
            OpenViewFor = null;

            treeView.Data = null;
            toolbox = null;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree owner-draws every node, keeps its selection when unfocused, and allows label
        /// editing. It selects a node on right-click, so the context menu targets the clicked item.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ToolboxTreeView));
            folderBrowserDialog1 = new FolderBrowserDialog();
            treeView = new DelftTools.Controls.Swf.TreeViewControls.TreeView();
            SuspendLayout();

            folderBrowserDialog1.RootFolder = Environment.SpecialFolder.MyComputer;

            treeView.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(treeView, "treeView");
            treeView.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            treeView.HideSelection = false;
            treeView.LabelEdit = true;
            treeView.Name = "treeView";
            treeView.SelectNodeOnRightMouseClick = true;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(treeView);
            Name = "ToolboxTreeView";
            ResumeLayout(false);
        }
    }
}
