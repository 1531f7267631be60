// Stand-in for DevExpress.XtraTreeList (TreeList, columns, nodes) on a plain WinForms TreeView; not DevExpress code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum ShowButtonModeEnum { Default, ShowAlways }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }

    /// <summary>
    /// DevExpress's BeforeExpandEventArgs also carries CanExpand, which lets a handler refuse the
    /// expansion; this stub gives a handler no way to cancel.
    /// </summary>
    public class BeforeExpandEventArgs : EventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class TreeListAppearance
    {
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
    }

    public class TreeListOptions
    {
        public bool Editable { get; set; }
        public bool ShowColumns { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowVertLines { get; set; }
    }

    /// <summary>A tree of nodes shown in a TreeView: the first column's value as text, the state image as icon.</summary>
    public class TreeList : UserControl, ISupportInitialize
    {
        internal readonly TreeView View = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        readonly List<TreeListNode> unboundNodes = new List<TreeListNode>();
        TreeListNode focusedNode;
        MouseButtons pressedButton;

        public TreeList()
        {
            Nodes = new TreeListNodes(View.Nodes);
            Controls.Add(View);
            View.AfterSelect += delegate(object sender, TreeViewEventArgs e) { FocusedNode = (TreeListNode)e.Node.Tag; };
            View.BeforeExpand += delegate(object sender, TreeViewCancelEventArgs e)
            {
                if (BeforeExpand != null)
                    BeforeExpand(this, new BeforeExpandEventArgs((TreeListNode)e.Node.Tag));
            };
            View.MouseDown += delegate(object sender, MouseEventArgs e) { pressedButton = e.Button; OnMouseDown(e); };
            // A click anywhere on the tree, over a node or not: Mono's TreeView raises MouseClick only over a node.
            View.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                if (pressedButton != e.Button)
                    return;
                pressedButton = MouseButtons.None;
                OnMouseClick(e);
            };
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeExpandEventHandler BeforeExpand;

        public TreeListNodes Nodes { get; private set; }
        public List<TreeListColumn> Columns { get; } = new List<TreeListColumn>();
        public TreeListAppearance Appearance { get; } = new TreeListAppearance();
        /// <summary>
        /// These option objects are only stored and never read, so unlike DevExpress they change
        /// nothing in how the tree looks or edits.
        /// </summary>
        public TreeListOptions OptionsBehavior { get; } = new TreeListOptions();
        public TreeListOptions OptionsView { get; } = new TreeListOptions();
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public ImageList StateImageList { get { return View.ImageList; } set { View.ImageList = value; } }

        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set
            {
                if (focusedNode == value)
                    return;
                focusedNode = value;
                View.SelectedNode = value == null ? null : value.View;
                if (FocusedNodeChanged != null)
                    FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(value));
            }
        }

        public void SetFocusedNode(TreeListNode node)
        {
            FocusedNode = node;
        }

        public TreeListNode AppendNode(object[] values, TreeListNode parentNode, object tag)
        {
            TreeListNode node = new TreeListNode(values.Length > 0 ? Convert.ToString(values[0]) : "", parentNode);
            node.Tag = tag;
            (parentNode == null ? Nodes : parentNode.Nodes).Add(node);
            return node;
        }

        /// <summary>The designer's form: the parent is given by the id (order of appending) of an earlier node, -1 for a root.</summary>
        public TreeListNode AppendNode(object[] values, int parentId, int imageIndex, int selectImageIndex, int stateImageIndex)
        {
            TreeListNode node = AppendNode(values, parentId < 0 ? null : unboundNodes[parentId], null);
            // imageIndex and selectImageIndex are ignored here, and the state image is shown as
            // the TreeView's own image; DevExpress sets the node's ImageIndex and SelectImageIndex
            // from them.
            node.StateImageIndex = stateImageIndex;
            unboundNodes.Add(node);
            return node;
        }

        /// <summary>
        /// Empty in this stub, while DevExpress suspends the tree's updates between
        /// BeginUnboundLoad and EndUnboundLoad.
        /// </summary>
        public void BeginUnboundLoad() { }
        public void EndUnboundLoad() { }
        public void BeginInit() { }
        public void EndInit() { }

        internal void NodeRemoved(TreeListNode node)
        {
            for (TreeListNode n = focusedNode; n != null; n = n.ParentNode)
                if (n == node)
                    focusedNode = null;
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumnOptions
    {
        public bool AllowEdit { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowMoveToCustomizationForm { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowSort { get; set; }
        public bool ShowInCustomizationForm { get; set; }
    }

    public class TreeListColumn
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public int MinWidth { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public TreeListColumnOptions OptionsColumn { get; } = new TreeListColumnOptions();
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        internal readonly TreeNode View;

        internal TreeListNode(string text, TreeListNode parentNode)
        {
            View = new TreeNode(text) { Tag = this };
            ParentNode = parentNode;
            Nodes = new TreeListNodes(View.Nodes);
        }

        public object Tag { get; set; }
        public TreeListNode ParentNode { get; private set; }
        public TreeListNodes Nodes { get; private set; }
        public TreeListNode RootNode { get { return ParentNode == null ? this : ParentNode.RootNode; } }
        /// <summary>
        /// Read-only here and follows the child count, whereas DevExpress lets HasChildren be set
        /// to show an expand button before any child exists.
        /// </summary>
        public bool HasChildren { get { return Nodes.Count > 0; } }

        public int StateImageIndex
        {
            get { return View.ImageIndex; }
            set { View.ImageIndex = value; View.SelectedImageIndex = value; }
        }

        public bool Expanded
        {
            get { return View.IsExpanded; }
            set { if (value) View.Expand(); else View.Collapse(); }
        }

        /// <summary>Sets the node's value in a column; the one column shown is the node's text.</summary>
        public void SetValue(object column, object value)
        {
            // The column argument is ignored, unlike DevExpress, where only the named column's
            // cell changes.
            View.Text = Convert.ToString(value);
        }
    }

    public class TreeListNodes : IEnumerable
    {
        readonly List<TreeListNode> nodes = new List<TreeListNode>();
        readonly TreeNodeCollection views;

        internal TreeListNodes(TreeNodeCollection views)
        {
            this.views = views;
        }

        public int Count { get { return nodes.Count; } }
        public TreeListNode FirstNode { get { return nodes.Count > 0 ? nodes[0] : null; } }

        internal void Add(TreeListNode node)
        {
            nodes.Add(node);
            views.Add(node.View);
        }

        public void Remove(TreeListNode node)
        {
            if (!nodes.Contains(node))
                return;
            Forget(node);
            nodes.Remove(node);
            views.Remove(node.View);
        }

        public void Clear()
        {
            foreach (TreeListNode node in nodes)
                Forget(node);
            nodes.Clear();
            views.Clear();
        }

        void Forget(TreeListNode node)
        {
            TreeList tree = node.View.TreeView == null ? null : node.View.TreeView.Parent as TreeList;
            if (tree != null)
                tree.NodeRemoved(node);
        }

        public IEnumerator GetEnumerator()
        {
            return nodes.ToArray().GetEnumerator();
        }
    }
}
