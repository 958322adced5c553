// Stand-in for the maker's controls library (DelftTools.Controls and .Swf.TreeViewControls): a
// WinForms tree bound to data through node presenters. A node shows what its presenter's UpdateNode
// gives, its children are the presenter's child objects, and nodes follow the changes of their data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DelftTools.Controls.Swf;
using DelftTools.Utils.Collections;

namespace DelftTools.Controls
{
    public interface ITreeNode
    {
        string Text { get; set; }

        Image Image { get; set; }

        object Tag { get; }

        ITreeNode Parent { get; }

        void EnsureVisible();
    }

    public interface ITreeView
    {
        ITreeNode SelectedNode { get; set; }

        event EventHandler SelectedNodeChanged;

        ITreeNode GetNodeByTag(object tag, bool refresh);

        void DeleteNodeData();

        void StartLabelEdit();
    }

    public interface ITreeNodePresenter
    {
        ITreeView TreeView { get; set; }

        Type NodeTagType { get; }

        void UpdateNode(ITreeNode parentNode, ITreeNode node, object nodeData);

        IEnumerable GetChildNodeObjects(object parentNodeData, ITreeNode node);

        IMenuItem GetContextMenu(ITreeNode sender, object nodeData);

        bool CanRenameNode(ITreeNode node);

        bool CanRenameNodeTo(ITreeNode node, string newName);

        void OnNodeRenamed(object data, string newName);

        bool CanRemove(object parentNodeData, object nodeData);

        bool RemoveNodeData(object parentNodeData, object nodeData);

        void OnPropertyChanged(object sender, ITreeNode node, PropertyChangedEventArgs e);
    }
}

namespace DelftTools.Controls.Swf.TreeViewControls
{
    public abstract class TreeViewNodePresenterBase<T> : ITreeNodePresenter
    {
        public ITreeView TreeView { get; set; }

        public Type NodeTagType
        {
            get { return typeof(T); }
        }

        public abstract void UpdateNode(ITreeNode parentNode, ITreeNode node, T nodeData);

        public virtual IEnumerable GetChildNodeObjects(T parentNodeData, ITreeNode node)
        {
            return Enumerable.Empty<object>();
        }

        public virtual IMenuItem GetContextMenu(ITreeNode sender, object nodeData)
        {
            return null;
        }

        public virtual bool CanRenameNode(ITreeNode node)
        {
            return false;
        }

        public virtual bool CanRenameNodeTo(ITreeNode node, string newName)
        {
            return !string.IsNullOrEmpty(newName);
        }

        public virtual void OnNodeRenamed(T data, string newName)
        {
        }

        protected virtual bool CanRemove(T nodeData)
        {
            return false;
        }

        protected virtual bool RemoveNodeData(object parentNodeData, T nodeData)
        {
            return false;
        }

        protected virtual void OnPropertyChanged(T item, ITreeNode node, PropertyChangedEventArgs e)
        {
            if (node != null)
            {
                UpdateNode(node.Parent, node, item);
            }
        }

        void ITreeNodePresenter.UpdateNode(ITreeNode parentNode, ITreeNode node, object nodeData)
        {
            UpdateNode(parentNode, node, (T)nodeData);
        }

        IEnumerable ITreeNodePresenter.GetChildNodeObjects(object parentNodeData, ITreeNode node)
        {
            return GetChildNodeObjects((T)parentNodeData, node);
        }

        void ITreeNodePresenter.OnNodeRenamed(object data, string newName)
        {
            OnNodeRenamed((T)data, newName);
        }

        bool ITreeNodePresenter.CanRemove(object parentNodeData, object nodeData)
        {
            return CanRemove((T)nodeData);
        }

        bool ITreeNodePresenter.RemoveNodeData(object parentNodeData, object nodeData)
        {
            return RemoveNodeData(parentNodeData, (T)nodeData);
        }

        void ITreeNodePresenter.OnPropertyChanged(object sender, ITreeNode node, PropertyChangedEventArgs e)
        {
            OnPropertyChanged((T)sender, node, e);
        }
    }

    public class TreeView : System.Windows.Forms.TreeView, ITreeView
    {
        private readonly Dictionary<object, TreeNode> nodesByChildList = new Dictionary<object, TreeNode>();
        private object data;

        public TreeView()
        {
            NodePresenters = new List<ITreeNodePresenter>();
            ImageList = new ImageList();
        }

        public event EventHandler SelectedNodeChanged;

        public IList<ITreeNodePresenter> NodePresenters { get; private set; }

        public bool SelectNodeOnRightMouseClick { get; set; }

        /// <summary>The stand-in lets the platform draw the nodes, with their images from the ImageList.</summary>
        public new TreeViewDrawMode DrawMode { get; set; }

        public object Data
        {
            get { return data; }
            set
            {
                var collection = data as INotifyCollectionChange;
                if (collection != null)
                {
                    collection.CollectionChanged -= DataCollectionChanged;
                }
                foreach (var node in Nodes.OfType<TreeNode>())
                {
                    Forget(node);
                }
                Nodes.Clear();
                data = value;
                collection = data as INotifyCollectionChange;
                if (collection != null)
                {
                    collection.CollectionChanged += DataCollectionChanged;
                }
                if (data != null)
                {
                    var root = new TreeNode(this, data);
                    Nodes.Add(root);
                    root.Expand();
                }
            }
        }

        ITreeNode ITreeView.SelectedNode
        {
            get { return SelectedNode as TreeNode; }
            set { SelectedNode = (TreeNode)value; }
        }

        public ITreeNode GetNodeByTag(object tag, bool refresh)
        {
            return AllNodes(Nodes).FirstOrDefault(n => n.Tag == tag);
        }

        public void DeleteNodeData()
        {
            var node = SelectedNode as TreeNode;
            var presenter = node == null ? null : node.Presenter;
            var parentData = node == null || node.Parent == null ? null : node.Parent.Tag;
            if (presenter != null && presenter.CanRemove(parentData, node.Tag))
            {
                presenter.RemoveNodeData(parentData, node.Tag);
            }
        }

        public void StartLabelEdit()
        {
            if (SelectedNode != null)
            {
                SelectedNode.BeginEdit();
            }
        }

        internal ITreeNodePresenter GetPresenter(object nodeData)
        {
            return NodePresenters.FirstOrDefault(p => p.NodeTagType.IsInstanceOfType(nodeData));
        }

        internal void RegisterChildList(object childList, TreeNode node)
        {
            if (childList is INotifyCollectionChange)
            {
                nodesByChildList[childList] = node;
            }
        }

        /// <summary>Lets go of a node that leaves the tree, and of its children.</summary>
        internal void Forget(TreeNode node)
        {
            foreach (var child in node.Nodes.OfType<TreeNode>())
            {
                Forget(child);
            }
            node.Detach();
            foreach (var pair in nodesByChildList.Where(p => p.Value == node).ToList())
            {
                nodesByChildList.Remove(pair.Key);
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            SelectedNodeChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The children of an expanded node show what their presenters give now.</summary>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            foreach (var child in e.Node.Nodes.OfType<TreeNode>())
            {
                child.RefreshChildNodes(false);
            }
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            var node = e.Node as TreeNode;
            if (e.Button != MouseButtons.Right || node == null)
            {
                return;
            }
            if (SelectNodeOnRightMouseClick)
            {
                SelectedNode = node;
            }
            var menu = node.Presenter == null ? null : node.Presenter.GetContextMenu(node, node.Tag) as MenuItemContextMenuStripAdapter;
            if (menu != null)
            {
                menu.ContextMenuStrip.Show(this, e.Location);
            }
        }

        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnBeforeLabelEdit(e);
            var node = e.Node as TreeNode;
            e.CancelEdit = node == null || node.Presenter == null || !node.Presenter.CanRenameNode(node);
        }

        /// <summary>The node keeps its text: it follows its data once the rename has reached it.</summary>
        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            var node = (TreeNode)e.Node;
            e.CancelEdit = true;
            if (e.Label != null && node.Presenter.CanRenameNodeTo(node, e.Label))
            {
                node.Presenter.OnNodeRenamed(node.Tag, e.Label);
            }
        }

        private void DataCollectionChanged(object sender, NotifyCollectionChangingEventArgs e)
        {
            TreeNode node;
            if (nodesByChildList.TryGetValue(sender, out node))
            {
                node.RefreshChildNodes(false);
            }
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            return nodes.OfType<TreeNode>().SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));
        }
    }

    public class TreeNode : System.Windows.Forms.TreeNode, ITreeNode
    {
        private readonly TreeView treeView;
        private Image image;

        public TreeNode(TreeView treeView, object data)
        {
            this.treeView = treeView;
            Tag = data;
            Presenter = treeView.GetPresenter(data);
            var notifier = data as INotifyPropertyChanged;
            if (notifier != null)
            {
                notifier.PropertyChanged += DataPropertyChanged;
            }
            if (Presenter != null)
            {
                Presenter.TreeView = treeView;
                Presenter.UpdateNode(null, this, data);
            }
            RefreshChildNodes(false);
        }

        public ITreeNodePresenter Presenter { get; private set; }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                var key = value == null ? "" : value.GetHashCode().ToString();
                if (value != null && !treeView.ImageList.Images.ContainsKey(key))
                {
                    treeView.ImageList.Images.Add(key, value);
                }
                ImageKey = SelectedImageKey = key;
            }
        }

        ITreeNode ITreeNode.Parent
        {
            get { return Parent as TreeNode; }
        }

        /// <summary>Builds the child nodes anew from the presenter, keeping the nodes of children that stay.</summary>
        public void RefreshChildNodes(bool forced)
        {
            var children = Presenter == null ? null : Presenter.GetChildNodeObjects(Tag, this);
            var kept = Nodes.OfType<TreeNode>().ToList();
            Nodes.Clear();
            if (children != null)
            {
                treeView.RegisterChildList(children, this);
                foreach (var child in children)
                {
                    var node = kept.FirstOrDefault(n => n.Tag == child);
                    kept.Remove(node);
                    Nodes.Add(node ?? new TreeNode(treeView, child));
                }
            }
            foreach (var node in kept)
            {
                treeView.Forget(node);
            }
        }

        internal void Detach()
        {
            var notifier = Tag as INotifyPropertyChanged;
            if (notifier != null)
            {
                notifier.PropertyChanged -= DataPropertyChanged;
            }
        }

        private void DataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Presenter != null)
            {
                Presenter.OnPropertyChanged(sender, this, e);
            }
        }
    }
}
