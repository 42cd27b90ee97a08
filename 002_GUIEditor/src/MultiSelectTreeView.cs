using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace GUIEditor
{
    /// <summary>
    /// Collection of all enums used by the MultiSelectTreeView class.
    /// </summary>
    public enum MultiSelectActions
    {
        ///<summary>Event fired when new node is added to Selection Container</summary>
        NodeAdded,
        ///<summary>Event fired when multiple nodes are added to Selection Container</summary>
        MultipleNodesAdded,
        ///<summary>Event fired when a node is removed from Selection Container</summary>
        NodeRemoved,
        ///<summary>Event fired when multiple nodes are removed from Selection Container</summary>
        MultipleNodesRemoved,
        ///<summary>Event fired when we need to ensure that the new seletion is valid, and can be selected</summary>
        VerifySelect,
        ///<summary>Event fired when we need to ensure that the new seletion is valid, and can be selected</summary>
        VerifyMultiSelect,
    }

    /// <summary>
    /// Multi Select Tree View
    /// </summary>
    public delegate void MultiSelectTreeViewEventHandler(
        object sender,
        MultiSelectTreeViewEventArgs e
        );

    /// <summary>
    /// Delegate that should handle an event triggered after a node is 
    /// added to or removed from the Selection Container
    /// </summary>
    /// <param name="node">The affected node</param>
    public delegate void NodeContainerEventHandler(
        TreeNode node
        );

    /// <summary>
    /// Delegate that should handle an event triggered after the Selection Container
    /// is cleared.<br/>
    /// Since all nodes are loaded into a list and cleared, this object is passed
    /// to the assigned handler so the developer can apply post-processing to the 
    /// selected nodes that are no longer selected.
    /// </summary>
    /// <param name="nodes">List of TreeView Nodes that are no longer selected in the TreeView</param>
    public delegate void NodeContainerClearedEventHandler(
        List< TreeNode > nodes
        );

    public class MultiSelectTreeViewEventArgs : EventArgs
    {
        public List<TreeNode> Nodes;
        public MultiSelectActions MultiSelectAction;
        public bool Cancel;

        public MultiSelectTreeViewEventArgs(List<TreeNode> nodes, MultiSelectActions action)
        {
            Nodes = nodes;
            MultiSelectAction = action;
        }
    }

    /// <summary>
    /// Tree view whose selection is a set of nodes: a click selects one node, Ctrl+click toggles
    /// a node and Shift+click selects the visible nodes from the last clicked node.
    /// </summary>
    public class MultiSelectTreeView : TreeView
    {
        /// <summary>
        /// The selected nodes. Add, Remove and Clear raise BeforeMultiSelect (which may refuse
        /// the change or drop nodes from it) and AfterMultiSelect unless events are suspended.
        /// </summary>
        public class NodeSelection : IEnumerable
        {
            private MultiSelectTreeView Tree;
            private List<TreeNode> Nodes = new List<TreeNode>();

            internal NodeSelection(MultiSelectTreeView tree) { Tree = tree; }

            public int Count { get { return Nodes.Count; } }
            public TreeNode this[int index] { get { return Nodes[index]; } }
            public bool Contains(TreeNode node) { return Nodes.Contains(node); }
            public IEnumerator GetEnumerator() { return Nodes.GetEnumerator(); }

            public void Add(TreeNode node) { Change(new List<TreeNode> { node }, MultiSelectActions.NodeAdded, true); }
            public void Remove(TreeNode node) { Change(new List<TreeNode> { node }, MultiSelectActions.NodeRemoved, false); }
            public void Clear() { Change(new List<TreeNode>(Nodes), MultiSelectActions.MultipleNodesRemoved, false); }

            internal void Change(List<TreeNode> nodes, MultiSelectActions action, bool add)
            {
                nodes.RemoveAll(node => node == null || Nodes.Contains(node) == add);
                if (nodes.Count == 0)
                    return;
                MultiSelectTreeViewEventArgs e = new MultiSelectTreeViewEventArgs(nodes, action);
                if (!Tree.SuspendMultiSelectEvents && Tree.BeforeMultiSelect != null)
                {
                    Tree.BeforeMultiSelect(Tree, e);
                    if (e.Cancel || nodes.Count == 0)
                        return;
                }
                foreach (TreeNode node in nodes)
                {
                    if (add) Nodes.Add(node); else Nodes.Remove(node);
                    node.BackColor = add ? SystemColors.Highlight : Color.Empty;
                }
                if (!Tree.SuspendMultiSelectEvents && Tree.AfterMultiSelect != null)
                    Tree.AfterMultiSelect(Tree, e);
            }
        }

        private TreeNode Anchor;

        public bool SuspendMultiSelectEvents;
        public readonly NodeSelection SelectedNodes;
        public event MultiSelectTreeViewEventHandler BeforeMultiSelect;
        public event MultiSelectTreeViewEventHandler AfterMultiSelect;

        public MultiSelectTreeView(IContainer container)
        {
            container.Add(this);
            SelectedNodes = new NodeSelection(this);
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            if (!e.Cancel && !SuspendMultiSelectEvents && BeforeMultiSelect != null)
            {
                MultiSelectTreeViewEventArgs verify = new MultiSelectTreeViewEventArgs(new List<TreeNode> { e.Node }, MultiSelectActions.VerifySelect);
                BeforeMultiSelect(this, verify);
                e.Cancel = verify.Cancel;
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            Select_Node(e.Node, e.Action == TreeViewAction.ByMouse ? ModifierKeys : Keys.None);
        }

        /// <summary>
        /// A click on the node that is already the tree's SelectedNode raises no select events,
        /// so it is handled here.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            TreeNode node = GetNodeAt(e.X, e.Y);
            if (e.Button == MouseButtons.Left && node != null && node == SelectedNode && node.Bounds.Contains(e.Location))
                Select_Node(node, ModifierKeys);
        }

        private void Select_Node(TreeNode node, Keys modifiers)
        {
            if ((modifiers & Keys.Control) != 0)
            {
                if (SelectedNodes.Contains(node)) SelectedNodes.Remove(node); else SelectedNodes.Add(node);
                Anchor = node;
                return;
            }
            if ((modifiers & Keys.Shift) != 0 && Anchor != null && Anchor.TreeView == this)
            {
                List<TreeNode> range = Visible_Range(Anchor, node) ?? Visible_Range(node, Anchor) ?? new List<TreeNode> { node };
                SelectedNodes.Clear();
                SelectedNodes.Change(range, MultiSelectActions.MultipleNodesAdded, true);
                return;
            }
            Anchor = node;
            if (SelectedNodes.Count != 1 || SelectedNodes[0] != node)
            {
                SelectedNodes.Clear();
                SelectedNodes.Add(node);
            }
        }

        private static List<TreeNode> Visible_Range(TreeNode first, TreeNode last)
        {
            List<TreeNode> range = new List<TreeNode>();
            for (TreeNode node = first; node != null; node = node.NextVisibleNode)
            {
                range.Add(node);
                if (node == last)
                    return range;
            }
            return null;
        }
    }
}
