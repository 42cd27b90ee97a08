using System;
using System.Windows.Forms;
using System.Collections.Generic;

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
}
